using BriraRio.Services;
using System.Collections.ObjectModel;

namespace BriraRio;

/// <summary>
/// 房间管理页面
/// </summary>
public partial class RoomManagerPage : ContentPage
{
    /// <summary>
    /// The shared service instance; the constructor subscribes to its PlayersChanged and Kicked
    /// events and OnDisappearing unsubscribes them.
    /// </summary>
    private readonly PlayerListService _playerListService;
    /// <summary>
    /// Null whenever no timer is running, because StopRefreshTimer clears it after disposing.
    /// </summary>
    private System.Timers.Timer? _refreshTimer;
    /// <summary>
    /// Bound once as the CollectionView's ItemsSource, then emptied and refilled on every refresh
    /// instead of being replaced.
    /// </summary>
    private readonly ObservableCollection<PlayerViewModel> _players = new();

    public RoomManagerPage()
    {
        InitializeComponent();
        // Subscriptions, the timer and the first load are all set up here, so once OnDisappearing
        // has run they stay off for this page instance.
        _playerListService = PlayerListService.Instance;
        
        // 初始化数据
        PlayersCollectionView.ItemsSource = _players;
        
        // 监听事件
        _playerListService.PlayersChanged += OnPlayersChanged;
        _playerListService.Kicked += OnKicked;
        
        // 初始化界面
        InitializeState();
        
        // 开始定时刷新
        StartRefreshTimer();
        
        // 初始加载
        _ = RefreshPlayersAsync();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        
        // 停止定时刷新
        StopRefreshTimer();
        
        // 取消事件监听
        _playerListService.PlayersChanged -= OnPlayersChanged;
        _playerListService.Kicked -= OnKicked;
    }

    /// <summary>
    /// 初始化状态显示
    /// </summary>
    private void InitializeState()
    {
        // Role and room code are read once, so these labels keep the values from construction
        // time.
        var isHost = _playerListService.IsHost;
        var roomCode = _playerListService.CurrentRoomCode;
        
        TitleLabel.Text = isHost ? "房间管理" : "房间列表";
        RoleLabel.Text = $"身份: {(isHost ? "房主" : "房客")}";
        RoomCodeLabel.Text = string.IsNullOrEmpty(roomCode) ? "房间: -" : $"房间: {roomCode}";
    }

    /// <summary>
    /// 开始定时刷新
    /// </summary>
    private void StartRefreshTimer()
    {
        // Ticks every 3 seconds with AutoReset on, so it repeats until StopRefreshTimer runs.
        _refreshTimer = new System.Timers.Timer(TimeSpan.FromSeconds(3));
        _refreshTimer.Elapsed += OnRefreshTimerElapsed;
        _refreshTimer.AutoReset = true;
        _refreshTimer.Start();
    }

    /// <summary>
    /// 停止定时刷新
    /// </summary>
    private void StopRefreshTimer()
    {
        // The null-conditional calls let this run when no timer exists or it was already stopped.
        _refreshTimer?.Stop();
        _refreshTimer?.Dispose();
        _refreshTimer = null;
    }

    /// <summary>
    /// 定时刷新事件
    /// </summary>
    private async void OnRefreshTimerElapsed(object? sender, System.Timers.ElapsedEventArgs e)
    {
        try
        {
            // Elapsed is raised on a thread-pool thread, so the refresh, which changes the bound
            // collection and labels, is moved to the main thread.
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await RefreshPlayersAsync();
            });
        }
        catch (Exception ex)
        {
            // This is an async void handler, so the exception is caught and logged here rather
            // than escaping.
            System.Diagnostics.Debug.WriteLine($"[RoomManager] 定时刷新失败: {ex.Message}");
        }
    }

    /// <summary>
    /// 玩家列表变化事件
    /// </summary>
    private void OnPlayersChanged(object? sender, EventArgs e)
    {
        // The refresh is moved to the main thread because it updates the bound collection and
        // labels.
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            await RefreshPlayersAsync();
        });
    }

    /// <summary>
    /// 被踢出事件
    /// </summary>
    private void OnKicked(object? sender, string reason)
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            await DisplayAlert("提示", $"您已被踢出房间: {reason}", "确定");
            // The page is popped only after the user dismisses the alert.
            await Navigation.PopAsync();
        });
    }

    /// <summary>
    /// 刷新玩家列表
    /// </summary>
    private async Task RefreshPlayersAsync()
    {
        try
        {
            var players = await _playerListService.GetPlayersAsync();
            
            // The old entries are removed only after the fetch succeeds, so a failed fetch leaves
            // the previous list on screen.
            _players.Clear();
            
            // 按角色排序：房主在前，然后按加入时间
            var sortedPlayers = players
                .OrderByDescending(p => p.Nickname == "房主")
                .ThenBy(p => p.JoinedAt);
            
            var isHost = _playerListService.IsHost;
            
            foreach (var player in sortedPlayers)
            {
                _players.Add(new PlayerViewModel
                {
                    Id = player.Id,
                    Nickname = player.Nickname,
                    Version = player.Version,
                    CanKick = isHost && player.Nickname != "房主" // 房主可以踢除其他玩家
                });
            }
            
            // 更新空状态提示
            var hasPlayers = _players.Count > 0;
            // Exactly one of the empty placeholder and the list is visible.
            EmptyState.IsVisible = !hasPlayers;
            PlayersCollectionView.IsVisible = hasPlayers;
            PlayerCountLabel.Text = $"{_players.Count}人在线";
            
            System.Diagnostics.Debug.WriteLine($"[RoomManager] 刷新玩家列表，共 {_players.Count} 人");
        }
        catch (Exception ex)
        {
            System.Diagnostics.Debug.WriteLine($"[RoomManager] 刷新玩家列表失败: {ex.Message}");
        }
    }

    /// <summary>
    /// 返回按钮点击
    /// </summary>
    private void OnBackButtonClicked(object? sender, EventArgs e)
    {
        _ = Navigation.PopAsync();
    }

    /// <summary>
    /// 刷新按钮点击
    /// </summary>
    private void OnRefreshClicked(object? sender, EventArgs e)
    {
        _ = RefreshPlayersAsync();
    }

    /// <summary>
    /// 踢出玩家按钮点击
    /// </summary>
    private async void OnKickPlayerClicked(object? sender, EventArgs e)
    {
        // The sender is the tapped Border, and the player id comes from the CommandParameter of
        // its first gesture recognizer.
        if (sender is Border border && border.GestureRecognizers.FirstOrDefault() is TapGestureRecognizer tapRecognizer)
        {
            if (tapRecognizer.CommandParameter is not string playerId || string.IsNullOrEmpty(playerId))
                return;
            
            // If a refresh has removed the player since the tap, nothing is done.
            var player = _players.FirstOrDefault(p => p.Id == playerId);
            if (player == null)
                return;
            
            var confirm = await DisplayAlert("确认踢出", $"确定要踢出玩家 \"{player.Nickname}\" 吗？", "确定", "取消");
            if (!confirm)
                return;
            
            try
            {
                // On success the list reloads; when the call returns false or throws, the user
                // sees the same failure alert.
                var success = await _playerListService.KickPlayerAsync(playerId, "房主踢出");
                if (success)
                {
                    await RefreshPlayersAsync();
                }
                else
                {
                    await DisplayAlert("提示", "踢出玩家失败", "确定");
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"[RoomManager] 踢出玩家失败: {ex.Message}");
                await DisplayAlert("提示", "踢出玩家失败", "确定");
            }
        }
    }
}
