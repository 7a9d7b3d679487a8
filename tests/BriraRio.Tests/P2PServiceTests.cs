using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using BriraRio.Platforms.Android;

namespace BriraRio.Tests;

/// <summary>
/// P2PServiceAndroid binding OpenP2PService on the Android stand-in, which runs the openp2p
/// stand-in, as the app joins them.
/// </summary>
public class P2PServiceTests
{
    private static Task<string> NextLog(P2PServiceAndroid service, Func<string, bool> match)
    {
        var seen = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        service.LogMessage += (_, line) => { if (match(line)) seen.TrySetResult(line); };
        return seen.Task.WaitAsync(TimeSpan.FromSeconds(15));
    }

    [Fact]
    public async Task Host_StartsTheCoreNamedByTheRoomCode_AndStopDestroysTheService()
    {
        using var service = new P2PServiceAndroid();
        var events = new List<string>();
        service.StatusChanged += (_, status) => events.Add(status);
        service.CoreStarted += (_, _) => events.Add("CoreStarted");
        service.CoreStopped += (_, _) => events.Add("CoreStopped");
        var nodeLog = NextLog(service, line => line.StartsWith("节点名称: "));
        var connected = NextLog(service, line => line == "P2P已连接成功!");

        Assert.True(await service.StartHostAsync("BriraRio_host0001"));
        Assert.Equal(new[] { "服务已连接", "CoreStarted", "房主模式已启动" }, events);
        Assert.Equal("节点名称: BriraRio_host0001", await nodeLog);
        await connected;

        var stopped = NextLog(service, line => line == "P2P已停止");
        Assert.True(await service.StopAsync());
        Assert.Contains("CoreStopped", events);
        Assert.Equal("0", service.Role);
        Assert.False(service.IsRunning);
        await stopped;
    }

    [Fact]
    public async Task ShortToken_GetsAGeneratedNodeName()
    {
        using var service = new P2PServiceAndroid();
        var nodeLog = NextLog(service, line => line.StartsWith("节点名称: "));

        Assert.True(await service.StartHostAsync("abc"));

        Assert.Matches(new Regex("^节点名称: BriraRio_[a-z0-9]{8}$"), await nodeLog);
        await service.StopAsync();
    }

    [Fact]
    public async Task Join_ForwardsTheLocalPortToTheTargetServer()
    {
        var target = new TcpListener(IPAddress.Loopback, 0);
        target.Start();
        var targetPort = ((IPEndPoint)target.LocalEndpoint).Port;
        _ = Task.Run(async () =>
        {
            using var peer = await target.AcceptTcpClientAsync();
            await peer.GetStream().CopyToAsync(peer.GetStream());
        });
        var localPort = FreePort();

        using var service = new P2PServiceAndroid();
        var started = new TaskCompletionSource();
        service.CoreStarted += (_, _) => started.TrySetResult();
        var connected = NextLog(service, line => line == "P2P已连接成功!");
        Assert.True(await service.StartJoinAsync("BriraRio_host0002", targetPort.ToString(), localPort.ToString()));
        await started.Task;
        await connected;

        using var client = new TcpClient();
        await client.ConnectAsync(IPAddress.Loopback, localPort);
        var stream = client.GetStream();
        await stream.WriteAsync("hello"u8.ToArray());
        var echo = new byte[5];
        await stream.ReadExactlyAsync(echo).AsTask().WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal("hello"u8.ToArray(), echo);

        await service.StopAsync();
        target.Stop();
    }

    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}
