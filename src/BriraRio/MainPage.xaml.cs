/*
 * Shows a banner and a panel alert fetched through AnnouncementService, and sends card taps to
 * Shell routes. LoadAnnouncements runs from both the constructor and OnAppearing. It fills the
 * banner and decides whether the alert opens by itself, comparing the fetched TagId with the one
 * stored in Preferences under "PanelAlertID". ShowPanelAlert opens a code-built right-side drawer
 * in landscape and pushes PanelAlertPage otherwise. The drawer wraps the page's current Content in
 * a Grid with a dimming overlay, and CloseRightDrawerAsync unwraps it again. _isDrawerOpen and the
 * two stored drawer views are shared with OnBackButtonPressed so the back button closes the drawer
 * first.
 */
using BriraRio.Services;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Storage;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace BriraRio
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Static, so it can be read without a MainPage instance.
        /// </summary>
        public static string Version = "0.0.7Pre01_Android";

        /// <summary>
        /// Created once in the constructor; LoadAnnouncements and the drawer's refresh handler both
        /// use it.
        /// </summary>
        private readonly AnnouncementService _announcementService;
        /// <summary>
        /// Latest alert data. The drawer reads it for its title and text when built, and a
        /// successful refresh replaces it.
        /// </summary>
        private PanelAlertData _panelAlertData;
        /// <summary>
        /// Copy of the TagId last stored in Preferences; it is refreshed from Preferences on each
        /// load before the comparison.
        /// </summary>
        private string _localPanelAlertId = "";
        
        // 右侧抽屉的 Grid 和 Border（用于遮罩）
        private Grid _currentOverlayGrid;
        private Border _currentDrawerBorder;
        /// <summary>
        /// Set true before any drawer animation starts and reset in CloseRightDrawerAsync's finally
        /// block. It blocks a second drawer and tells the back button a drawer is open.
        /// </summary>
        private bool _isDrawerOpen = false;

        public MainPage()
        {
            // Must run before LoadAnnouncements, which writes to the XAML-named elements
            // BannerText, BannerBorder and PanelAlertButton.
            InitializeComponent();
            
            _announcementService = new AnnouncementService();
            // OnAppearing also calls LoadAnnouncements, so the first display of the page starts
            // two fetches.
            LoadAnnouncements();
        }
        
        // 处理返回按钮按下
        protected override bool OnBackButtonPressed()
        {
            // 如果抽屉打开，先关闭抽屉
            if (_isDrawerOpen && _currentOverlayGrid != null && _currentDrawerBorder != null)
            {
                // OnBackButtonPressed must return synchronously, so the close task is discarded
                // and its animation finishes after this method returns.
                _ = CloseRightDrawerAsync(_currentOverlayGrid, _currentDrawerBorder);
                return true; // 拦截返回
            }
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// 每次页面显示时重新拉取公告
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            LoadAnnouncements();
        }

        /// <summary>
        /// 异步加载公告数据
        /// </summary>
        private async void LoadAnnouncements()
        {
            // LoadAnnouncements is async void, so no caller can observe its failures. Any
            // exception from either fetch ends up here and is only logged, leaving the visible
            // state as it was.
            try
            {
                // 加载 Banner 文本
                string bannerText = await _announcementService.GetBannerTextAsync();
                // Whitespace-only or null text counts as no banner and hides it.
                if (!string.IsNullOrWhiteSpace(bannerText))
                {
                    // The banner updates go through the main thread. The alert button updates
                    // below set properties directly.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        BannerText.Text = bannerText;
                        BannerBorder.IsVisible = true;
                    });
                }
                else
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        BannerBorder.IsVisible = false;
                    });
                }

                // 加载右上角公告按钮和弹窗
                _panelAlertData = await _announcementService.GetPanelAlertAsync();
                // Null data or Show == false hides the alert button.
                if (_panelAlertData != null && _panelAlertData.Show)
                {
                    // The default is "", so on first run any non-empty TagId differs. Example:
                    // stored "A" and fetched "B" opens the alert and stores "B"; fetched "A" only
                    // shows the button.
                    _localPanelAlertId = Preferences.Get("PanelAlertID", "");
                    if (_localPanelAlertId != _panelAlertData.TagId)
                    {
                        // 新公告，显示按钮并弹出
                        PanelAlertButton.IsVisible = true;
                        ShowPanelAlert();
                        // ShowPanelAlert is async void and is not awaited, so the id is saved as
                        // soon as the display starts, not when the user closes it.
                        Preferences.Set("PanelAlertID", _panelAlertData.TagId);
                    }
                    else
                    {
                        // 已查看，只显示按钮
                        PanelAlertButton.IsVisible = true;
                    }
                }
                else
                {
                    PanelAlertButton.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the stack trace is dropped.
                System.Diagnostics.Debug.WriteLine($"LoadAnnouncements error: {ex.Message}");
            }
        }

        /// <summary>
        /// 弹出公告抽屉
        /// </summary>
        private async void ShowPanelAlert()
        {
            // Orientation is checked each time the alert is shown, so a rotation between two taps
            // changes which view appears. Any orientation other than Landscape uses the pushed
            // page.
            if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
            {
                await ShowRightDrawerAsync();
            }
            else
            {
                await Navigation.PushAsync(new PanelAlertPage());
            }
        }

        /// <summary>
        /// 从右侧滑出公告抽屉
        /// </summary>
        private async Task ShowRightDrawerAsync()
        {
            // A repeat call while a drawer is shown returns without building a second container.
            if (_isDrawerOpen) return; // 防止重复打开

            // 保存原始内容以便关闭时恢复
            var originalContent = Content;
            
            // 创建抽屉面板（右侧）
            var drawerBorder = new Border
            {
                BackgroundColor = Application.Current?.Resources["Surface"] as Color ?? Colors.White,
                WidthRequest = 350,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Fill,
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle
                {
                    CornerRadius = new CornerRadius(0)
                },
                TranslationX = 350 // 初始在右侧屏幕外
            };

            // 创建遮罩
            var overlayGrid = new Grid
            {
                BackgroundColor = Microsoft.Maui.Graphics.Colors.Black.WithAlpha(0.5f),
                Opacity = 0
            };
            
            // 保存引用
            _currentOverlayGrid = overlayGrid;
            _currentDrawerBorder = drawerBorder;
            // These are set before the first await, so the back button and a second call see the
            // drawer as open while it is still animating in.
            _isDrawerOpen = true;
            
            // 添加点击关闭事件
            var tapGesture = new TapGestureRecognizer();
            // Tapping the dimmed area outside the panel closes the drawer with the same views
            // captured here.
            tapGesture.Tapped += async (s, e) => await CloseRightDrawerAsync(overlayGrid, drawerBorder);
            overlayGrid.GestureRecognizers.Add(tapGesture);

            // 抽屉内容
            var drawerContent = new Grid
            {
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };

            // 头部：关闭按钮 + 标题 + 刷新按钮（Snackbar 风格）
            var header = new Grid
            {
                HeightRequest = 56,
                BackgroundColor = Application.Current?.Resources["Surface"] as Color ?? Colors.White,
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            // 关闭按钮（左侧）- Snackbar 风格
            var closeButton = new Border
            {
                BackgroundColor = Colors.Transparent,
                WidthRequest = 48,
                HeightRequest = 48,
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 24 },
                Margin = new Thickness(4, 0, 0, 0),
                Content = new Label
                {
                    Text = "\uE5C4",
                    FontFamily = "MaterialIcons",
                    FontSize = 24,
                    TextColor = Application.Current?.Resources["OnSurface"] as Color ?? Colors.Black,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                }
            };
            var closeTapGesture = new TapGestureRecognizer();
            // The header's close button uses the same close path as the overlay tap.
            closeTapGesture.Tapped += async (s, e) => await CloseRightDrawerAsync(overlayGrid, drawerBorder);
            closeButton.GestureRecognizers.Add(closeTapGesture);

            // 标题
            var titleLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 8,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(12, 0, 0, 0)
            };
            var bellIcon = new Label
            {
                Text = "\uE7F4",
                FontFamily = "MaterialIcons",
                FontSize = 20,
                TextColor = Application.Current?.Resources["Primary"] as Color ?? Colors.Blue,
                VerticalOptions = LayoutOptions.Center
            };
            // Built with the TagId known at this moment; the refresh handler rewrites it.
            var titleLabel = new Label
            {
                Text = $"重要云公告 | TagID: {_panelAlertData?.TagId ?? "未知"}",
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                TextColor = Application.Current?.Resources["OnSurface"] as Color ?? Colors.Black,
                VerticalOptions = LayoutOptions.Center
            };
            titleLayout.Children.Add(bellIcon);
            titleLayout.Children.Add(titleLabel);
            
            // 刷新按钮（右侧）
            var refreshButton = new Border
            {
                BackgroundColor = Colors.Transparent,
                WidthRequest = 48,
                HeightRequest = 48,
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 24 },
                Margin = new Thickness(0, 0, 4, 0),
                Content = new Label
                {
                    Text = "\uE5D5",
                    FontFamily = "MaterialIcons",
                    FontSize = 20,
                    TextColor = Application.Current?.Resources["Primary"] as Color ?? Colors.Blue,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                }
            };
            
            // 内容区域 - 先创建 contentLabel 以便刷新时更新
            var contentBorder = new Border
            {
                BackgroundColor = Application.Current?.Resources["SurfaceVariant"] as Color ?? Colors.Gray,
                Margin = new Thickness(12),
                Padding = new Thickness(16),
                StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle { CornerRadius = 12 }
            };
            // Created before the refresh handler so the handler's closure can update this label in
            // place.
            var contentLabel = new Label
            {
                Text = _panelAlertData?.Text ?? "暂无公告内容",
                FontSize = 14,
                LineHeight = 1.5,
                TextColor = Application.Current?.Resources["OnSurface"] as Color ?? Colors.Black
            };
            contentBorder.Content = contentLabel;
            
            // 刷新按钮点击事件
            var refreshGesture = new TapGestureRecognizer();
            // The refresh handler shows a placeholder, then fetches again. Any non-null result
            // replaces _panelAlertData, the title and the text, without checking Show and without
            // touching the stored Preferences id.
            refreshGesture.Tapped += async (s, e) =>
            {
                contentLabel.Text = "正在刷新公告...";
                var freshData = await _announcementService.GetPanelAlertAsync();
                if (freshData != null)
                {
                    _panelAlertData = freshData;
                    titleLabel.Text = $"重要云公告 | TagID: {freshData.TagId}";
                    contentLabel.Text = freshData.Text;
                }
                else
                {
                    // A null result leaves _panelAlertData and the title unchanged; only the body
                    // text changes.
                    contentLabel.Text = "公告获取失败，请检查网络连接后重试。";
                }
            };
            refreshButton.GestureRecognizers.Add(refreshGesture);

            // 组装头部
            header.Children.Add(closeButton);
            // Column indexes are attached properties. Setting them after Add still places each
            // child: close on the left, title in the middle, refresh on the right.
            Grid.SetColumn(closeButton, 0);
            header.Children.Add(titleLayout);
            Grid.SetColumn(titleLayout, 1);
            header.Children.Add(refreshButton);
            Grid.SetColumn(refreshButton, 2);
            
            drawerContent.Children.Add(header);
            Grid.SetRow(header, 0);
            
            // The Star row gives the scroll view the height left under the 56-unit header, so long
            // text scrolls while the header stays fixed.
            var scrollView = new ScrollView();
            scrollView.Content = contentBorder;
            
            drawerContent.Children.Add(scrollView);
            Grid.SetRow(scrollView, 1);

            drawerBorder.Content = drawerContent;

            // 创建容器叠加原内容
            var container = new Grid();
            // Children are layered in the order they are added, so the overlay covers the page and
            // the panel sits on top. CloseRightDrawerAsync relies on the original content being at
            // index 0.
            container.Children.Add(originalContent);
            container.Children.Add(overlayGrid);
            container.Children.Add(drawerBorder);

            // 替换页面内容
            Content = container;

            // 延迟执行动画，确保布局已完成
            await Task.Delay(10);

            // 执行滑入动画
            await overlayGrid.FadeTo(1, 200);
            // The panel starts at TranslationX 350, equal to its WidthRequest, so it is fully
            // off-screen. It slides in over 300 ms only after the 200 ms overlay fade completes.
            await drawerBorder.TranslateTo(0, 0, 300, Easing.CubicOut);
        }

        /// <summary>
        /// 关闭右侧抽屉
        /// </summary>
        private async Task CloseRightDrawerAsync(Grid overlayGrid, Border drawerBorder)
        {
            // Closing reverses the opening order: the panel slides out first, then the overlay
            // fades.
            try
            {
                // 执行滑出动画
                await drawerBorder.TranslateTo(350, 0, 300, Easing.CubicIn);
                await overlayGrid.FadeTo(0, 200);

                // 恢复原始内容
                if (Content is Grid container && container.Children.Count > 0)
                {
                    if (container.Children[0] is View originalContent)
                    {
                        // The view is detached from the container before it becomes Content again,
                        // since a view sits in one parent.
                        container.Children.RemoveAt(0);
                        Content = originalContent;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"关闭右侧抽屉失败: {ex.Message}");
            }
            finally
            {
                // Runs even if an animation throws, so a failed close never leaves the back button
                // or ShowRightDrawerAsync stuck on "open".
                _isDrawerOpen = false;
                _currentOverlayGrid = null;
                _currentDrawerBorder = null;
            }
        }

        private void OnPanelAlertTapped(object sender, TappedEventArgs e)
        {
            // Reopens the current alert without changing the stored Preferences id.
            ShowPanelAlert();
        }

        private void OnBannerCloseTapped(object sender, TappedEventArgs e)
        {
            // Hidden only until the next LoadAnnouncements, for example on the next OnAppearing,
            // which shows the banner again if there is text.
            BannerBorder.IsVisible = false;
        }

        private void OnP2PCardTapped(object sender, TappedEventArgs e)
        {
            // Without a Shell nothing happens. The "//" prefix makes the route absolute, and
            // GoToAsync is not awaited, so navigation errors are not observed here.
            if (Shell.Current != null)
            {
                Shell.Current.GoToAsync("//P2P");
            }
        }

        private void OnUpdateCardTapped(object sender, TappedEventArgs e)
        {
            if (Shell.Current != null)
            {
                Shell.Current.GoToAsync("//Update");
            }
        }

        private void OnSettingsCardTapped(object sender, TappedEventArgs e)
        {
            if (Shell.Current != null)
            {
                Shell.Current.GoToAsync("//Settings");
            }
        }
    }
}
