/*
 * Tests the app through text commands imported from TestPhone (Run for "tab N", "back" and
 * "rotate", Tap by label, Type by placeholder, WaitFor for text) and asserts on the printed
 * screen. The tests share state: TestApi's PanelAlert and cloudalert values, Preferences, the
 * clipboard and the page stack, so each test sets the alert values it relies on. Tests that open a
 * room finish with StopP2P so that the next test finds P2P idle. Extra PlayerListService instances
 * act as other players or as another host against the same TestApi server.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using BriraRio.Services;
using BriraRio.ViewModels;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Storage;
using static BriraRio.Tests.TestPhone;

namespace BriraRio.Tests;

/// <summary>What a person does with the app, run on the device stand-in.</summary>
public class JobTests
{
    /// <summary>Each test starts on 首页, with no page that another test left on top of it.</summary>
    public JobTests()
    {
        Run("tab 1");
        // The stack count includes the tab's root page, so the loop presses back only while pages
        // are pushed above it, at most five times.
        for (var i = 0; i < 5 && Phone.ShownPage!.Navigation.NavigationStack.Count > 1; i++)
            Run("back");
    }

    /// <summary>
    /// Builds the PanelAlert JSON body: Alert("B00001", "竖屏公告") gives
    /// {"Show":true,"TagID":"B00001","Text":"竖屏公告"}. The $$ raw string keeps single braces literal,
    /// and {{...}} interpolates.
    /// </summary>
    private static string Alert(string tag, string text, bool show = true)
        => $$"""{"Show":{{(show ? "true" : "false")}},"TagID":"{{tag}}","Text":"{{text}}"}""";

    /// <summary>Shows 首页 afresh: leaving it and coming back reloads the announcements.</summary>
    private static string ReopenHome()
    {
        Run("tab 3");
        return Run("tab 1");
    }

    /// <summary>
    /// Valid only while the P2P page is shown; on any other page the cast fails.
    /// </summary>
    private static P2PPageViewModel P2P => (P2PPageViewModel)Phone.ShownPage!.BindingContext;

    private static string HostRoom()
    {
        Run("tab 2");
        Tap("开启联机房间");
        WaitFor("玩家管理房间已创建");
        // If the code is not on screen, the match fails and this returns an empty string.
        return Regex.Match(Screen, @"提示码: (BriraRio_[a-z0-9]{8})").Groups[1].Value;
    }

    private static void StopP2P()
    {
        Run("tab 2");
        Tap("停止P2P");
        // Waiting for the stopped text keeps the next test from starting while P2P is still
        // shutting down.
        WaitFor("P2P已停止");
    }

    [Fact]
    public void Start_ShowsTheFiveTabsWithHomeFirst()
    {
        // Angle brackets mark the selected tab.
        Assert.Contains("tabs: <1 首页>  2 P2P  3 Link  4 更新  5 设置", FirstScreen);
        Assert.Contains("== 首页 ==", FirstScreen);
    }

    [Fact]
    public void Banner_ShowsTheCloudText_BlankHidesIt_AndATapHidesIt()
    {
        // The alert is hidden first so that no alert page covers the banner.
        TestApi.Put("PanelAlert", Alert("X00000", "", show: false));
        TestApi.Put("cloudalert", "今晚十点维护");
        Assert.Contains("今晚十点维护", ReopenHome());

        // A text of only spaces counts as blank.
        TestApi.Put("cloudalert", "  ");
        Assert.DoesNotContain("今晚十点维护", ReopenHome());

        TestApi.Put("cloudalert", "今晚十点维护");
        ReopenHome();
        // The tap hides the banner on the same screen, without reloading.
        Assert.DoesNotContain("今晚十点维护", Tap("今晚十点维护"));
    }

    [Fact]
    public void CloudAlert_ANewTagOpensOnce_AsAPageInPortrait_AndADrawerInLandscape()
    {
        // Clears the banner so its text cannot satisfy the alert assertions.
        TestApi.Put("cloudalert", "");
        TestApi.Put("PanelAlert", Alert("B00001", "竖屏公告"));
        Assert.Contains("== 重要云公告 ==", ReopenHome());
        Assert.Contains("竖屏公告", Screen);
        // Opening the alert stores its tag; the same tag later gives only the bell, as the next
        // steps check.
        Assert.Equal("B00001", Preferences.Get("PanelAlertID", ""));
        Assert.Contains("(bell)", Run("back"));

        Assert.Contains("== 首页 ==", ReopenHome());
        Assert.Contains("(bell)", Screen);

        // Landscape until the finally block rotates back, so a failing assert still leaves
        // portrait for the other tests.
        Run("rotate");
        try
        {
            TestApi.Put("PanelAlert", Alert("B00002", "横屏公告"));
            ReopenHome();
            Assert.Contains("== 首页 ==", Screen);
            // In landscape the alert opens as a drawer over 首页, headed with its tag, rather than
            // as a pushed page.
            Assert.Contains("重要云公告 | TagID: B00002", Screen);
            Assert.Contains("(back)", Screen);
            Assert.Contains("(refresh)", Screen);
            Assert.DoesNotContain("横屏公告", Run("back"));
            Tap("(bell)");
            Assert.DoesNotContain("横屏公告", Tap("(back)"));
        }
        finally
        {
            Run("rotate");
        }

        TestApi.Put("PanelAlert", Alert("B00003", "x", show: false));
        Assert.DoesNotContain("(bell)", ReopenHome());
        // A five-character TagID, unlike the six-character ones above, also leaves no bell even
        // with Show true.
        TestApi.Put("PanelAlert", Alert("B0003", "x"));
        Assert.DoesNotContain("(bell)", ReopenHome());
    }

    [Fact]
    public async Task AlertPage_RefreshesTheText_AndSaysWhenTheServerIsDown()
    {
        TestApi.Put("PanelAlert", Alert("D00001", "旧公告", show: false));
        ReopenHome();
        // Marking D00001 as already seen means the shown alert opens no page, only the bell.
        Preferences.Set("PanelAlertID", "D00001");
        TestApi.Put("PanelAlert", Alert("D00001", "旧公告"));
        ReopenHome();
        Assert.Contains("旧公告", Tap("(bell)"));

        TestApi.Put("PanelAlert", Alert("D00001", "新公告"));
        Assert.Contains("新公告", Tap("(refresh)"));

        // The refresh must fail inside WhileStoppedAsync, and the page shows the network error
        // text instead of the old text.
        await TestApi.WhileStoppedAsync(() =>
        {
            Assert.Contains("公告获取失败，请检查网络连接后重试。", Tap("(refresh)"));
            return Task.CompletedTask;
        });
        Assert.Contains("== 首页 ==", Run("back"));
    }

    [Fact]
    public void HomeCards_AndTheLinkButton_SwitchTabs()
    {
        // Hides the alert so that no page covers the home cards.
        TestApi.Put("PanelAlert", Alert("X00000", "", show: false));
        ReopenHome();
        Assert.Contains("<2 P2P>", Tap("P2P模式"));
        Run("tab 1");
        Assert.Contains("<4 更新>", Tap("更新 · 检查并下载最新版本"));
        Run("tab 1");
        Assert.Contains("<5 设置>", Tap("设置 · 应用设置和主题切换"));
        Run("tab 3");
        Assert.Contains("<2 P2P>", Tap("前往 P2P 模式"));
    }

    [Fact]
    public async Task Host_OpensARoomNamedByItsCode()
    {
        var code = HostRoom();

        // The node name is the room code, and hosting puts the code on the clipboard.
        Assert.Contains("房主模式已启动", WaitFor("P2P已连接成功!"));
        Assert.Contains("节点名称: " + code, Screen);
        Assert.Contains(code, await Clipboard.Default.GetTextAsync());
        using var http = new HttpClient();
        // Asks the server directly: the new room lists the host under the nickname 房主.
        Assert.Contains("\"nickname\":\"房主\"", await http.GetStringAsync($"{TestApi.Base}/rooms/{code}/players"));
        StopP2P();
    }

    [Fact]
    public async Task Stop_ClosesTheRoomAndTheService()
    {
        var code = HostRoom();
        StopP2P();

        Assert.Contains("服务已停止", Screen);
        Assert.Contains("玩家管理房间已关闭", Screen);
        Assert.Equal("0", P2P.Role);
        using var http = new HttpClient();
        // Once the room is closed, the players endpoint answers with success false.
        Assert.Contains("\"success\":false", await http.GetStringAsync($"{TestApi.Base}/rooms/{code}/players"));
    }

    [Fact]
    public async Task Copy_PutsTheCodeThenTheLogOnTheClipboard()
    {
        var code = HostRoom();

        Tap("复制提示码");
        Assert.Equal(code, await Clipboard.Default.GetTextAsync());
        Tap("复制日志");
        // Copying the log replaces the code on the clipboard.
        Assert.Contains("您的提示码为 " + code, await Clipboard.Default.GetTextAsync());
        StopP2P();
    }

    [Fact]
    public async Task Join_ChecksItsInput_CancelsWithoutANickname_AndForwardsThePort()
    {
        // Another client hosts the room, and a listener on port 0 (the OS picks a free port)
        // echoes bytes back, playing the game server the join forwards to.
        var host = new PlayerListService();
        Assert.True(await host.CreateRoomAsync("BriraRio_join0001"));
        var target = new TcpListener(IPAddress.Loopback, 0);
        target.Start();
        _ = Task.Run(async () =>
        {
            using var peer = await target.AcceptTcpClientAsync();
            await peer.GetStream().CopyToAsync(peer.GetStream());
        });
        var targetPort = ((IPEndPoint)target.LocalEndpoint).Port.ToString();

        Run("tab 2");
        // The checks run in order: blank code (one space counts as blank), then blank port, then a
        // port outside 1-65535.
        Type("例如: 25565", "");
        Type("请输入房主提供的提示码", " ");
        Assert.Contains("错误：请输入提示码", Tap("加入联机房间"));
        Type("请输入房主提供的提示码", "BriraRio_join0001");
        Assert.Contains("错误：请输入目标端口", Tap("加入联机房间"));
        Type("例如: 25565", "70000");
        Assert.Contains("错误：端口不合法 [1-65535]", Tap("加入联机房间"));
        // No failed check starts P2P.
        Assert.Equal("0", P2P.Role);

        Type("例如: 25565", targetPort);
        Assert.Contains("请输入您的昵称", Tap("加入联机房间"));
        // An empty reply to the nickname prompt cancels, and P2P then stops.
        Assert.Contains("已取消加入房间（未输入昵称）", Run(""));
        Assert.Contains("服务已停止", WaitFor("P2P已停止"));

        Tap("加入联机房间");
        Run("Steve");
        // The join address gives the local port that forwards to targetPort.
        var localPort = Regex.Match(WaitFor("已加入玩家管理房间"), @"加入地址: 127\.0\.0\.1:(\d+)").Groups[1].Value;
        WaitFor("端口转发已启用");
        Assert.Contains("Steve", (await host.GetPlayersAsync()).Select(p => p.Nickname));
        using (var client = new TcpClient())
        {
            await client.ConnectAsync(IPAddress.Loopback, int.Parse(localPort));
            await client.GetStream().WriteAsync("ping"u8.ToArray());
            var echo = new byte[4];
            // The echo must return within 10 s, which proves the forward reaches the target.
            await client.GetStream().ReadExactlyAsync(echo).AsTask().WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal("ping"u8.ToArray(), echo);
        }

        StopP2P();
        // Stopping P2P takes the guest out of the room.
        Assert.DoesNotContain("Steve", (await host.GetPlayersAsync()).Select(p => p.Nickname));
        await host.CloseRoomAsync();
        target.Stop();
    }

    [Fact]
    public async Task RoomManager_ListsTheHostFirstThenByJoinTime_AndRefreshesItself()
    {
        var code = HostRoom();
        var alex = new PlayerListService();
        Assert.True(await alex.JoinRoomAsync(code, "Alex", 1001));
        Tap("房间管理");
        // The count includes the host: the host and Alex make 2.
        Assert.Contains("2人在线", WaitFor("Alex"));

        var bea = new PlayerListService();
        Assert.True(await bea.JoinRoomAsync(code, "Bea", 1002));
        // The open list picks up Bea without a tap on refresh.
        Assert.Contains("3人在线", WaitFor("Bea"));
        Tap("(refresh)");
        var lines = Screen.Split('\n').Select(line => line.Trim()).ToList();
        var order = new[] { "房主", "Alex", "Bea" }.Select(name => lines.IndexOf(name)).ToList();
        // IndexOf gives -1 for a missing name, which fails the check; the host must also come
        // after the header lines.
        Assert.True(order[0] > 0 && order[0] < order[1] && order[1] < order[2], Screen);

        await alex.LeaveRoomAsync();
        await bea.LeaveRoomAsync();
        Tap("(back)");
        StopP2P();
    }

    [Fact]
    public async Task RoomManager_WithoutAPlayerListRoom_SaysNoPlayers()
    {
        await TestApi.WhileStoppedAsync(() =>
        {
            Run("tab 2");
            Tap("开启联机房间");
            // Room creation fails, but hosting goes on; the manager then shows no players and does
            // not count the host.
            WaitFor("玩家管理房间创建失败，但不影响联机功能");
            Assert.Contains("暂无其他玩家", Tap("房间管理"));
            Assert.Contains("0人在线", Screen);
            Tap("(back)");
            return Task.CompletedTask;
        });
        StopP2P();
    }

    [Fact]
    public async Task Kick_TheHostConfirms_AndThePlayerLeavesTheList()
    {
        var code = HostRoom();
        var kim = new PlayerListService();
        var kicked = new TaskCompletionSource<string>();
        kim.Kicked += (_, reason) => kicked.TrySetResult(reason);
        Assert.True(await kim.JoinRoomAsync(code, "Kim", 1003));
        Tap("房间管理");
        WaitFor("Kim");

        Assert.Contains("确定要踢出玩家 \"Kim\" 吗？", Tap("踢出"));
        // "1" confirms the kick; Kim leaves the list and only the host remains.
        Assert.DoesNotContain("Kim", Run("1"));
        Assert.Contains("1人在线", Screen);
        // The kicked client receives the reason 房主踢出 through its Kicked event.
        Assert.Equal("房主踢出", await kicked.Task.WaitAsync(TimeSpan.FromSeconds(15)));
        Tap("(back)");
        StopP2P();
    }

    [Fact]
    public async Task Kicked_TheGuestIsToldWhy_AndGoesIdle()
    {
        var host = new PlayerListService();
        Assert.True(await host.CreateRoomAsync("BriraRio_kick0001"));
        Run("tab 2");
        Type("请输入房主提供的提示码", "BriraRio_kick0001");
        Type("例如: 25565", "25565");
        Tap("加入联机房间");
        Run("Guest");
        WaitFor("已加入玩家管理房间");

        var guest = (await host.GetPlayersAsync()).Single(p => p.Nickname == "Guest");
        // The host kicks the app's guest; the app shows the reason, and answering "1" leaves P2P
        // stopped and idle.
        Assert.True(await host.KickPlayerAsync(guest.Id, "房主踢出"));
        WaitFor("您已被踢出房间: 房主踢出");
        Run("1");
        Assert.Contains("未启动", Screen);
        Assert.Contains("P2P已停止", Screen);
        Assert.Equal("0", P2P.Role);
        Assert.False(P2P.IsRunning);
        await host.CloseRoomAsync();
    }

    /// <summary>
    /// Writes update.zip with one stored entry of random bytes, so the download size follows
    /// randomBytes: 24 &lt;&lt; 20 is 25,165,824 bytes.
    /// </summary>
    private static void PutUpdate(int randomBytes, string name)
    {
        var zipPath = Path.Combine(TestApi.Www, "update.zip");
        File.Delete(zipPath);
        using var zip = ZipFile.Open(zipPath, ZipArchiveMode.Create);
        using var entry = zip.CreateEntry(name, CompressionLevel.NoCompression).Open();
        var bytes = new byte[randomBytes];
        Random.Shared.NextBytes(bytes);
        entry.Write(bytes);
    }

    [Fact]
    public void Update_DownloadsTheApkAndOpensIt_FailsWithoutOne_AndCancels()
    {
        PutUpdate(1000, "release/BriraRio.apk");
        Run("tab 4");
        Assert.Contains("当前版本 0.0.7Pre01_Android", Screen);
        Tap("下载更新");
        Assert.Contains("进度条: 100%", WaitFor("下载完成"));
        // Takes the APK path from the screen to check the file on disk.
        var apk = Regex.Match(Screen, @"\S+BriraRio\.apk").Value;
        Assert.True(File.Exists(apk), Screen);
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // Console.Out is swapped to capture the launcher's "[device] open:" line and restored even
        // if the tap throws.
        try { Tap("安装"); } finally { Console.SetOut(console); }
        Assert.Contains("[device] open: " + apk, output.ToString());

        PutUpdate(1000, "readme.txt");
        Tap("下载更新");
        // A zip without an APK fails and offers no install button.
        Assert.DoesNotContain("] 安装", WaitFor("下载失败: 解压后未找到APK文件"));

        // About 20 s at the stand-in's speed: the screen settles mid-download.
        PutUpdate(24 << 20, "big.apk");
        Tap("下载更新");
        // Cancel is tapped while the large download is still running.
        Assert.Contains("下载已取消", Tap("取消"));
    }

    [Fact]
    public void Settings_AsksForTheBatteryExemption_AndClearingTheCacheShowsTheAlertAgain()
    {
        TestApi.Put("PanelAlert", Alert("S00001", "设置公告"));
        ReopenHome();
        // S00001 is now stored as seen, so 首页 would not open it again by itself.
        Run("back");

        Run("tab 5");
        Assert.Contains("版本 0.0.7Pre01_Android", Screen);
        Assert.Contains("[1] 前往设置  [2] 取消", Tap("申请"));
        // "1" picks 前往设置; the next "1" dismisses the instructions, and coming back to the tab
        // shows the disabled state.
        Assert.Contains("请在系统设置中找到本应用", Run("1"));
        Run("1");
        Run("tab 1");
        Assert.Contains("已禁用 (disabled)", Run("tab 5"));

        Assert.Contains("确定要删除所有已保存的设置配置吗？", Tap("清除"));
        // Clearing removes the stored alert tag, so S00001 opens again on 首页, and back closes it.
        Assert.Contains("缓存已清除", Run("1"));
        Run("1");
        Assert.Contains("设置公告", Run("tab 1"));
        Run("back");
    }
}
