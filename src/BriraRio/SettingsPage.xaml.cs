/*
 * Runs the settings screen, which switches the app between dark and light themes, checks and
 * requests Android's battery-optimization exemption, shows the version and wipes stored
 * preferences. The battery button's label and enabled state are set by one helper, which is called
 * on construction, on every appearance and after the exemption check, so the button follows the
 * current system state.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace BriraRio;

/// <summary>
/// 设置页面
/// </summary>
public partial class SettingsPage : ContentPage
{
    public SettingsPage()
    {
        InitializeComponent();

        // The switch starts from the theme the system requests, not from any theme the user has
        // already chosen.
        DarkModeSwitch.IsToggled = Microsoft.Maui.Controls.Application.Current?.RequestedTheme == AppTheme.Dark;

        UpdateBatteryOptimizationButton();

        VersionLabel.Text = $"版本 {MainPage.Version}";
    }

    private void OnDarkModeToggled(object sender, ToggledEventArgs e)
    {
        if (Microsoft.Maui.Controls.Application.Current != null)
        {
            // Only Dark or Light is set, so once toggled the app stops following the system theme
            // until restarted.
            Microsoft.Maui.Controls.Application.Current.UserAppTheme = e.Value ? AppTheme.Dark : AppTheme.Light;
        }
    }

    private async void OnBatteryOptimizationClicked(object? sender, EventArgs e)
    {
        try
        {
            var context = global::Android.App.Application.Context;
            // The cast is nullable because the service lookup can return null, which is handled
            // just below.
            var powerManager = (global::Android.OS.PowerManager?)context.GetSystemService(global::Android.Content.Context.PowerService);
            if (powerManager == null)
            {
                await DisplayAlert("错误", "无法获取电源管理服务", "确定");
                return;
            }

            if (powerManager.IsIgnoringBatteryOptimizations(context.PackageName!))
            {
                await DisplayAlert("提示", "电池优化已禁用，应用可以在后台正常运行", "确定");
                // Refreshes the button, since the exemption may have been granted after it was
                // last drawn.
                UpdateBatteryOptimizationButton();
                return;
            }
            else
            {
                var goToSettings = await DisplayAlert("申请电池优化豁免",
                    "禁用电池优化可以让P2P联机服务在后台持续运行，不会被系统自动关闭。\n\n是否前往系统设置申请？",
                    "前往设置", "取消");

                if (goToSettings)
                {
                    var intent = new global::Android.Content.Intent(global::Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations);
                    intent.SetData(global::Android.Net.Uri.Parse("package:" + context.PackageName));
                    // NewTask is needed because the activity is started from the application
                    // context rather than from an activity.
                    intent.AddFlags(global::Android.Content.ActivityFlags.NewTask);
                    context.StartActivity(intent);

                    // The button is not refreshed here; OnAppearing updates it when the user comes
                    // back from system settings.
                    await DisplayAlert("提示", "请在系统设置中找到本应用，选择\"不允许\"电池优化。", "确定");
                }
            }
        }
        catch (Exception ex)
        {
            await DisplayAlert("错误", $"申请电池优化失败: {ex.Message}", "确定");
        }
    }

    /// <summary>
    /// Exempt means a disabled button dimmed to 0.6 opacity; otherwise it is enabled at full
    /// opacity. On an exception the button keeps whatever state it had.
    /// </summary>
    private void UpdateBatteryOptimizationButton()
    {
        try
        {
            var context = global::Android.App.Application.Context;
            var powerManager = (global::Android.OS.PowerManager?)context.GetSystemService(global::Android.Content.Context.PowerService);
            if (powerManager != null && powerManager.IsIgnoringBatteryOptimizations(context.PackageName!))
            {
                BatteryOptimizationButton.Text = "已禁用";
                BatteryOptimizationButton.IsEnabled = false;
                BatteryOptimizationButton.Opacity = 0.6;
            }
            else
            {
                BatteryOptimizationButton.Text = "申请";
                BatteryOptimizationButton.IsEnabled = true;
                BatteryOptimizationButton.Opacity = 1.0;
            }
        }
        catch { }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        UpdateBatteryOptimizationButton();
    }

    private async void OnClearCacheClicked(object? sender, EventArgs e)
    {
        var confirm = await DisplayAlert("清除缓存", 
            "确定要删除所有已保存的设置配置吗？\n\n这将清除：\n- 云公告已读记录\n- 其他应用设置", 
            "确定清除", "取消");

        if (confirm)
        {
            try
            {
                // This removes every key in the default preferences store, not only the listed
                // items, and does not reset the theme now in use.
                Microsoft.Maui.Storage.Preferences.Clear();
                await DisplayAlert("完成", "缓存已清除", "确定");
            }
            catch (Exception ex)
            {
                await DisplayAlert("错误", $"清除缓存失败: {ex.Message}", "确定");
            }
        }
    }
}
