/*
 * Content page whose click handler moves the app's Shell to the P2P route, and does nothing when
 * no Shell exists.
 */
using System;
using Microsoft.Maui.Controls;

namespace BriraRio;

public partial class LinkPage : ContentPage
{
    public LinkPage()
    {
        InitializeComponent();
    }
    
    private async void OnGoToP2PButtonClicked(object sender, EventArgs e)
    {
        // 导航到P2P页面
        if (Shell.Current != null)
        {
            // The leading double slash makes this an absolute Shell route.
            await Shell.Current.GoToAsync("//P2P");
        }
    }
}
