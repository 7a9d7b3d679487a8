// Stand-in for the openp2p library (a Go library bound for Android with gomobile): the
// process-wide P2P network and its command line. It contacts no server and checks no token; the
// peer node is taken to be on this machine, so a join's tunnel relays straight to dstip:dstport.
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace GO.Seq
{
    public interface IGoObject
    {
        int IncRefnum();
    }

    public interface IProxy : IGoObject { }
}

namespace Openp2p
{
    public static class Openp2p
    {
        private static readonly P2PNetwork Network = new();
        private static readonly Dictionary<int, TcpListener> Tunnels = new();

        [DllImport("libc", EntryPoint = "getenv")]
        private static extern IntPtr getenv(string name);

        public static P2PNetwork RunAsModule(string baseDir, string token, long bw, long logLevel)
        {
            var node = Marshal.PtrToStringAnsi(getenv("OPENP2P_NODE"));
            if (!string.IsNullOrEmpty(node))
                Network.Node = node;
            Network.Up = true;
            Log($"running as module, node {Network.Node}, base {baseDir}");
            return Network;
        }

        public static void RunCmd(string args)
        {
            var flags = new Dictionary<string, string>();
            var words = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i + 1 < words.Length; i += 2)
                flags[words[i].TrimStart('-')] = words[i + 1];

            if (string.IsNullOrEmpty(Network.Node) && flags.TryGetValue("node", out var node))
                Network.Node = node;
            if (!flags.TryGetValue("srcport", out var src) || !flags.TryGetValue("dstport", out var dst))
            {
                Log($"node {Network.Node} online");
                return;
            }

            var srcPort = int.Parse(src);
            var dstHost = flags.GetValueOrDefault("dstip", "127.0.0.1");
            var dstPort = int.Parse(dst);
            lock (Tunnels)
            {
                if (Tunnels.ContainsKey(srcPort))
                {
                    Log($"app {flags.GetValueOrDefault("appname")} already listening on {srcPort}");
                    return;
                }
                var listener = new TcpListener(IPAddress.Loopback, srcPort);
                listener.Start();
                Tunnels[srcPort] = listener;
                _ = AcceptAsync(listener, dstHost, dstPort);
            }
            Log($"app {flags.GetValueOrDefault("appname")}: 127.0.0.1:{srcPort} -> {flags.GetValueOrDefault("peernode")} {dstHost}:{dstPort}");
        }

        private static async Task AcceptAsync(TcpListener listener, string dstHost, int dstPort)
        {
            while (true)
            {
                var local = await listener.AcceptTcpClientAsync();
                _ = RelayAsync(local, dstHost, dstPort);
            }
        }

        private static async Task RelayAsync(TcpClient local, string dstHost, int dstPort)
        {
            using (local)
            using (var remote = new TcpClient())
            {
                try
                {
                    await remote.ConnectAsync(dstHost, dstPort);
                    var a = local.GetStream();
                    var b = remote.GetStream();
                    await Task.WhenAll(Pump(a, b, remote.Client), Pump(b, a, local.Client));
                }
                catch (Exception ex)
                {
                    Log($"tunnel to {dstHost}:{dstPort} failed: {ex.Message}");
                }
            }
        }

        private static async Task Pump(NetworkStream from, NetworkStream to, Socket toSocket)
        {
            await from.CopyToAsync(to);
            toSocket.Shutdown(SocketShutdown.Send);
        }

        internal static void Log(string message) => Console.Error.WriteLine("openp2p: " + message);
    }

    public sealed class P2PNetwork
    {
        internal string Node = "";
        internal bool Up;

        public bool Connect(long timeout) => Up;
    }
}
