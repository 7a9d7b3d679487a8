/*
 * Checks three small library pieces: the converter that maps a badge state to a colour, the order
 * of events from the static P2PStateService across SetRunning calls, and the Openp2p binding
 * records with their reference counter. P2PStateService is static and shared, so the test
 * unsubscribes its handlers in finally and ends with CurrentMode at None.
 */
using BriraRio.Converters;
using BriraRio.Services;

namespace BriraRio.Tests;

public class LibraryTests
{
    /// <summary>
    /// The last row passes a string instead of a BadgeState, and the converter is expected to give
    /// it the same grey as Default.
    /// </summary>
    [Theory]
    [InlineData(BadgeState.Default, "#9E9E9E")]
    [InlineData(BadgeState.Success, "#4CAF50")]
    [InlineData(BadgeState.Warn, "#FF9800")]
    [InlineData(BadgeState.Error, "#F44336")]
    [InlineData(BadgeState.Processing, "#2196F3")]
    [InlineData("not a state", "#9E9E9E")]
    public void BadgeColour_FollowsTheState(object value, string colour)
    {
        var converted = new BadgeStateToColorConverter().Convert(value, typeof(Color), null!, null!);
        Assert.Equal(Color.FromArgb(colour), converted);
    }

    [Fact]
    public void P2PState_SetsModeBeforeRunning_ForcesNoneOnStop_AndRaisesOnlyOnChange()
    {
        var seen = new List<string>();
        // The state handler reads CurrentMode while StateChanged is being raised, which shows the
        // mode is already set before that event fires.
        EventHandler<bool> onState = (_, running) => seen.Add($"state {running} mode {P2PStateService.CurrentMode}");
        EventHandler<CoreMode> onMode = (_, mode) => seen.Add($"mode {mode}");
        P2PStateService.StateChanged += onState;
        P2PStateService.ModeChanged += onMode;
        try
        {
            P2PStateService.SetRunning(true, CoreMode.Link);
            // The second identical call is expected to raise nothing, so it adds no entry to the
            // list.
            P2PStateService.SetRunning(true, CoreMode.Link);
            // The stop passes P2P, yet the expected entry is "mode None", so the mode is forced to
            // None whenever running is false.
            P2PStateService.SetRunning(false, CoreMode.P2P);
        }
        finally
        {
            P2PStateService.StateChanged -= onState;
            P2PStateService.ModeChanged -= onMode;
        }
        Assert.Equal(new[] { "mode Link", "state True mode Link", "mode None", "state False mode None" }, seen);
        Assert.Equal(CoreMode.None, P2PStateService.CurrentMode);
    }

    [Fact]
    public void BindingRecord_ReadsBackWhatWasSet_AndZeroOrNullWhenNeverSet()
    {
        var app = new Openp2p.AppInfo { AppName = "Minecraft25565", DstPort = 25565 };
        var net = new Openp2p.NetInfo { Latitude = 31.5 };

        Assert.Equal("Minecraft25565", app.AppName);
        Assert.Equal(25565, app.DstPort);
        Assert.Equal(31.5, net.Latitude);
        // Members that were never set read as their defaults: null for the node, 0 for the port.
        Assert.Null(app.PeerNode);
        Assert.Equal(0, app.SrcPort);
        // IncRefnum returns the new count, starting from zero on a fresh record: 0 becomes 1, then
        // 1 becomes 2.
        Assert.Equal(1, app.IncRefnum());
        Assert.Equal(2, app.IncRefnum());
    }
}
