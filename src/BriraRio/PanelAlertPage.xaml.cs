/*
 * Loads a panel alert from AnnouncementService when the page is built and on refresh, showing its
 * tag ID and text, or failure text when null comes back.
 */
using Microsoft.Maui.Controls;
using BriraRio.Services;

namespace BriraRio;

public partial class PanelAlertPage : ContentPage
{
    private readonly AnnouncementService _announcementService;

    public PanelAlertPage()
    {
        InitializeComponent();
        _announcementService = new AnnouncementService();
        // Not awaited, so the constructor returns before the fetch finishes and the labels fill in
        // later.
        LoadAnnouncement();
    }

    private async void LoadAnnouncement()
    {
        var alert = await _announcementService.GetPanelAlertAsync();

        if (alert != null)
        {
            TitleLabel.Text = $"重要云公告 | TagID: {alert.TagId}";
            AlertContentLabel.Text = alert.Text;
        }
        else
        {
            TitleLabel.Text = "重要云公告 | TagID: 获取失败";
            AlertContentLabel.Text = "公告获取失败，请检查网络连接后重试。";
        }
    }

    private void OnBackButtonClicked(object? sender, EventArgs e)
    {
        Navigation.PopAsync();
    }

    private void OnRefreshClicked(object? sender, EventArgs e)
    {
        // This placeholder stays until LoadAnnouncement's await resumes and overwrites it.
        AlertContentLabel.Text = "正在刷新公告...";
        LoadAnnouncement();
    }
}
