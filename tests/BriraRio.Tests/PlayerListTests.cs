/*
 * Tests AnnouncementService and PlayerListService against the in-process API server. Each test
 * sets the server's responses by writing files with TestApi.Put before calling a service. Tests in
 * this assembly run one at a time and each writes the files it reads, so leftover content from
 * another test does not matter. One test takes the server down with WhileStoppedAsync and expects
 * the services to return null or false.
 */
using BriraRio.Services;

namespace BriraRio.Tests;

/// <summary>AnnouncementService and PlayerListService against the API stand-in.</summary>
public class PlayerListTests
{
    [Fact]
    public async Task PanelAlert_NeedsShowAndASixCharacterTag_AndTurnsBothNewlinesIntoLines()
    {
        var service = new AnnouncementService();

        // Inside the raw literal, the first break is an escaped backslash followed by n and the
        // second is a JSON newline. Both are expected to become Environment.NewLine.
        TestApi.Put("PanelAlert", """{"Show":true,"TagID":"A00001","Text":"一\\n二\n三"}""");
        var alert = await service.GetPanelAlertAsync();
        Assert.Equal("A00001", alert!.TagId);
        Assert.Equal($"一{Environment.NewLine}二{Environment.NewLine}三", alert.Text);

        TestApi.Put("PanelAlert", """{"Show":false,"TagID":"A00001","Text":"x"}""");
        Assert.Null(await service.GetPanelAlertAsync());

        // Here TagID has only five characters, so the alert is dropped even though Show is true.
        TestApi.Put("PanelAlert", """{"Show":true,"TagID":"A0001","Text":"x"}""");
        Assert.Null(await service.GetPanelAlertAsync());
    }

    [Fact]
    public async Task Banner_IsTrimmedText_AndBlankIsNone()
    {
        var service = new AnnouncementService();

        // Surrounding spaces and the trailing newline are trimmed; text that is only whitespace,
        // as below, gives null.
        TestApi.Put("cloudalert", "  服务器维护通知  \n");
        Assert.Equal("服务器维护通知", await service.GetBannerTextAsync());

        TestApi.Put("cloudalert", " \n ");
        Assert.Null(await service.GetBannerTextAsync());
    }

    [Fact]
    public async Task ServerDown_AnnouncementsAreNone_AndCreateRoomIsFalse()
    {
        TestApi.Put("PanelAlert", """{"Show":true,"TagID":"A00001","Text":"x"}""");
        TestApi.Put("cloudalert", "x");
        var announcements = new AnnouncementService();
        var host = new PlayerListService();

        await TestApi.WhileStoppedAsync(async () =>
        {
            Assert.Null(await announcements.GetPanelAlertAsync());
            Assert.Null(await announcements.GetBannerTextAsync());
            Assert.False(await host.CreateRoomAsync("BriraRio_down0001"));
        });
        // The failed create is expected to leave no room code, even after the server is running
        // again.
        Assert.Null(host.CurrentRoomCode);
    }

    [Fact]
    public async Task Room_ListsHostAndGuest_OnlyTheHostKicks_AndTheGuestLearnsWhy()
    {
        var host = new PlayerListService();
        var guest = new PlayerListService();
        var kicked = new TaskCompletionSource<string>();
        guest.Kicked += (_, reason) => kicked.TrySetResult(reason);

        Assert.True(await host.CreateRoomAsync("BriraRio_room0001"));
        Assert.True(host.IsHost);
        Assert.True(await guest.JoinRoomAsync("BriraRio_room0001", "Steve", 25565));
        Assert.False(guest.IsHost);

        var players = await host.GetPlayersAsync();
        // The host is listed first under its fixed nickname, then the guest under the name it
        // joined with, so order is checked too.
        Assert.Equal(new[] { "房主", "Steve" }, players.Select(p => p.Nickname));
        var steve = players[1];
        // The guest's entry is expected to carry the app's own MainPage.Version.
        Assert.Equal(MainPage.Version, steve.Version);

        // A guest trying to kick the host is expected to get false; only the room's creator can
        // kick.
        Assert.False(await guest.KickPlayerAsync(players[0].Id, "房主踢出"));
        Assert.True(await host.KickPlayerAsync(steve.Id, "房主踢出"));
        Assert.Equal(new[] { "房主" }, (await host.GetPlayersAsync()).Select(p => p.Nickname));

        // The guest learns of the kick through its Kicked event, which may come later, so the wait
        // allows 15 s. After that, its room code and player list are expected to be cleared.
        Assert.Equal("房主踢出", await kicked.Task.WaitAsync(TimeSpan.FromSeconds(15)));
        Assert.Null(guest.CurrentRoomCode);
        Assert.Empty(await guest.GetPlayersAsync());

        await host.CloseRoomAsync();
        Assert.Null(host.CurrentRoomCode);
    }
}
