/*
 * Drives P2PServiceAndroid through host and join starts, stops and failing starts, and watches its
 * StatusChanged, CoreStarted, CoreStopped and LogMessage events. NextLog turns the first matching
 * log line into a task. Each test registers these waits before the call that produces the line, so
 * no line is missed. Two tests block the Android main looper through Main.Post, which holds back
 * the service connection, to test a start that times out or fails before it binds.
 */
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
        // RunContinuationsAsynchronously stops the awaiting test from resuming inside the event
        // raise. The handler is never removed, so TrySetResult lets later matching lines pass
        // without effect.
        var seen = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        service.LogMessage += (_, line) => { if (match(line)) seen.TrySetResult(line); };
        // If no matching line arrives within 15 s, the wait throws, so the test fails instead of
        // hanging.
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
        // Both waits exist before StartHostAsync runs, so lines logged during the start are
        // caught.
        var nodeLog = NextLog(service, line => line.StartsWith("节点名称: "));
        var connected = NextLog(service, line => line == "P2P已连接成功!");

        Assert.True(await service.StartHostAsync("BriraRio_host0001"));
        // The exact order is expected to be: connected status, CoreStarted, then host-mode status,
        // all before the start task completes.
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

        // A three-character token is expected to be replaced by a generated name: the prefix
        // followed by eight lowercase letters or digits, as the regex requires.
        Assert.True(await service.StartHostAsync("abc"));

        Assert.Matches(new Regex("^节点名称: BriraRio_[a-z0-9]{8}$"), await nodeLog);
        await service.StopAsync();
    }

    [Fact]
    public async Task Join_ForwardsTheLocalPortToTheTargetServer()
    {
        // Port 0 lets the OS choose a free port. The accepted client's bytes are echoed back, so
        // data that returns through localPort proves the forward reached this listener.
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
        // ReadExactlyAsync waits for all five bytes, and the 10 s limit fails the test if the echo
        // never comes back.
        await stream.ReadExactlyAsync(echo).AsTask().WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal("hello"u8.ToArray(), echo);

        await service.StopAsync();
        target.Stop();
    }

    /// <summary>The app's main thread; while it is busy, as on a slow phone, no connect comes.</summary>
    private static readonly Android.OS.Handler Main = new(Android.OS.Looper.MainLooper);

    [Fact]
    public async Task ASecondStartWhileTheFirstIsPending_ReplacesItsBinding_AndTheFirstTimeoutFailsOnlyTheFirst()
    {
        using var service = new P2PServiceAndroid();
        var started = 0;
        service.CoreStarted += (_, _) => started++;
        // The connects come after the first start's 10 s timeout, before the second's.
        Main.Post(() => Thread.Sleep(12000));
        var first = service.StartHostAsync("BriraRio_host0003");
        await Task.Delay(5000);
        var second = service.StartHostAsync("BriraRio_host0003");

        Assert.False(await first.WaitAsync(TimeSpan.FromSeconds(15)));
        Assert.True(await second);
        // CoreStarted is counted exactly once, so the late connect is expected to count only for
        // the second start's binding.
        Assert.Equal(1, started);

        var stopped = NextLog(service, line => line == "P2P已停止");
        await service.StopAsync();
        await stopped;
    }

    [Fact]
    public async Task AStartThatFailsBeforeTheConnect_LeavesNoBinding()
    {
        using var service = new P2PServiceAndroid();
        var started = false;
        service.CoreStarted += (_, _) => started = true;
        using var busy = new ManualResetEventSlim();
        // busy.Wait holds the main thread until Set, so the error below arrives while the start is
        // still waiting for its connect.
        Main.Post(busy.Wait);
        var start = service.StartHostAsync("BriraRio_host0004");
        service.TriggerErrorOccurred("启动P2P失败");
        Assert.False(await start);

        busy.Set();
        // This callback is posted after the release, so awaiting it means every callback queued
        // earlier has run, including any late connect, before started and IsRunning are checked.
        var idle = new TaskCompletionSource();
        Main.Post(idle.SetResult);
        await idle.Task;
        Assert.False(started);
        Assert.False(service.IsRunning);
    }

    /// <summary>
    /// Returns a port that was free when probed; the listener is stopped so that the service can
    /// bind that port itself.
    /// </summary>
    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}
