using BriraRio.Services;
using Microsoft.Maui.ApplicationModel;

namespace BriraRio;

/// <summary>
/// 更新页面：下载更新包、显示进度，下载完成后安装 APK
/// </summary>
public partial class UpdatePage : ContentPage
{
    private static readonly string UpdateUrl = $"{AnnouncementService.ApiBase}/update.zip";

    private readonly UpdateService _updateService;

    public UpdatePage()
    {
        InitializeComponent();
        _updateService = UpdateService.Instance;

        VersionLabel.Text = $"当前版本 {MainPage.Version}";

        // UpdateService raises its events on the download's thread, so each one is marshalled
        // to the main thread before it touches the page.
        _updateService.StatusChanged += (s, status) => MainThread.BeginInvokeOnMainThread(() => StatusLabel.Text = status);
        _updateService.ProgressChanged += (s, progress) => MainThread.BeginInvokeOnMainThread(() => DownloadProgressBar.Progress = progress);
        _updateService.UpdateCompleted += (s, success) => MainThread.BeginInvokeOnMainThread(() => OnUpdateCompleted(success));
    }

    private async void OnDownloadClicked(object? sender, EventArgs e)
    {
        _updateService.Cleanup();
        ApkPathLabel.IsVisible = false;
        InstallButton.IsVisible = false;
        CancelButton.IsVisible = true;
        await _updateService.StartUpdateAsync(UpdateUrl);
    }

    private void OnCancelClicked(object? sender, EventArgs e)
    {
        _updateService.CancelUpdate();
    }

    /// <summary>
    /// On failure the status stays as UpdateService set it.
    /// </summary>
    private void OnUpdateCompleted(bool success)
    {
        CancelButton.IsVisible = false;
        if (success)
        {
            ApkPathLabel.Text = _updateService.DownloadedApkPath;
            ApkPathLabel.IsVisible = true;
            InstallButton.IsVisible = true;
        }
    }

    private async void OnInstallClicked(object? sender, EventArgs e)
    {
        var apkPath = _updateService.DownloadedApkPath;
        if (!string.IsNullOrEmpty(apkPath))
        {
            // 在 Android 上交给系统的安装程序
            await Launcher.OpenAsync(new OpenFileRequest("安装更新", new ReadOnlyFile(apkPath)));
        }
    }
}
