/*
 * Builds the page's UI and, when the room manager click handler fires, pushes a new
 * RoomManagerPage onto the navigation stack.
 */
using BriraRio.ViewModels;

namespace BriraRio;

public partial class P2PPage : ContentPage
{
    public P2PPage()
    {
        InitializeComponent();
    }

    private async void OnRoomManagerClicked(object? sender, EventArgs e)
    {
        // Each click creates a fresh RoomManagerPage instance.
        await Navigation.PushAsync(new RoomManagerPage());
    }
}
