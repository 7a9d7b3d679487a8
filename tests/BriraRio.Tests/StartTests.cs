using Microsoft.Maui.Dispatching;

namespace BriraRio.Tests;

public class StartTests
{
    [Fact]
    public void CreateMauiApp_BuildsTheAppWhoseWindowHoldsTheFiveTabs()
    {
        var mauiApp = MauiProgram.CreateMauiApp();
        var app = (App)mauiApp.Services.GetService(typeof(IApplication))!;
        var window = (Window)((IApplication)app).CreateWindow(null);
        var shell = Assert.IsType<AppShell>(window.Page);
        Assert.Equal(new[] { "首页", "P2P", "Link", "更新", "设置" }, shell.Items[0].Items.Select(t => t.Title));
    }
}
