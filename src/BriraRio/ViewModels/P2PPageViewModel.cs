/*
 * Drives the connection page, turning user commands into calls on the P2P service and the
 * player-list service and exposing the results as bindable properties and a time-stamped log.
 * Hosting generates a room code, copies an invite, starts the core and then registers a room.
 * Joining validates the code and port, starts the core on a random local port, asks for a nickname
 * and then joins the room. Stopping leaves or closes the room before stopping the core. Within
 * this class IsRunning is set only by the core's start and stop events and by a kick, never by
 * return values. Command availability follows it after each RefreshCommands call.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Input;
using System.Linq;
using BriraRio.Services;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;

namespace BriraRio.ViewModels;

public class P2PPageViewModel : INotifyPropertyChanged
{
    private string _joinRoomCode = "";
    private string _joinTargetPort = "";
    private string _generatedRoomCode = "";
    private string _logText = "";
    private string _statusText = "未启动";
    private string _infoText = "";
    private bool _isRunning = false;
    /// <summary>
    /// Role is "0" when idle, "1" after starting to host and "2" after starting to join.
    /// IsRoomManagerVisible tests for the last two.
    /// </summary>
    private string _role = "0";
    private bool _isCustomPortEnabled = false;
    private bool _isMulticastEnabled = true;
    private bool _isDataSavingEnabled = false;
    private bool _isCompatibleModeEnabled = false;

    /// <summary>
    /// Each setter raises PropertyChanged even when the value is unchanged.
    /// </summary>
    public string JoinRoomCode
    {
        get => _joinRoomCode;
        set { _joinRoomCode = value; OnPropertyChanged(nameof(JoinRoomCode)); }
    }

    public string JoinTargetPort
    {
        get => _joinTargetPort;
        set { _joinTargetPort = value; OnPropertyChanged(nameof(JoinTargetPort)); }
    }

    public string GeneratedRoomCode
    {
        get => _generatedRoomCode;
        set 
        { 
            _generatedRoomCode = value; 
            OnPropertyChanged(nameof(GeneratedRoomCode));
            // HasRoomCode is computed from this value, so it is announced here too. InfoText does
            // the same for HasInfo.
            OnPropertyChanged(nameof(HasRoomCode));
        }
    }

    public string LogText
    {
        get => _logText;
        set { _logText = value; OnPropertyChanged(nameof(LogText)); }
    }

    public string StatusText
    {
        get => _statusText;
        set { _statusText = value; OnPropertyChanged(nameof(StatusText)); }
    }

    public string InfoText
    {
        get => _infoText;
        set 
        { 
            _infoText = value; 
            OnPropertyChanged(nameof(InfoText));
            OnPropertyChanged(nameof(HasInfo));
        }
    }

    public bool HasInfo => !string.IsNullOrEmpty(_infoText);
    public bool HasRoomCode => !string.IsNullOrEmpty(GeneratedRoomCode);

    public bool IsRunning
    {
        get => _isRunning;
        set 
        { 
            // HostButtonText and IsRoomManagerVisible both read IsRunning, so their bindings are
            // refreshed here.
            _isRunning = value; 
            OnPropertyChanged(nameof(IsRunning));
            OnPropertyChanged(nameof(HostButtonText));
            OnPropertyChanged(nameof(IsRoomManagerVisible));
        }
    }

    public string HostButtonText => IsRunning ? "房间运行中..." : "开启联机房间";

    public bool IsCustomPortEnabled
    {
        get => _isCustomPortEnabled;
        set { _isCustomPortEnabled = value; OnPropertyChanged(nameof(IsCustomPortEnabled)); }
    }

    public bool IsMulticastEnabled
    {
        get => _isMulticastEnabled;
        set { _isMulticastEnabled = value; OnPropertyChanged(nameof(IsMulticastEnabled)); }
    }

    public bool IsDataSavingEnabled
    {
        get => _isDataSavingEnabled;
        set { _isDataSavingEnabled = value; OnPropertyChanged(nameof(IsDataSavingEnabled)); }
    }

    public bool IsCompatibleModeEnabled
    {
        get => _isCompatibleModeEnabled;
        set { _isCompatibleModeEnabled = value; OnPropertyChanged(nameof(IsCompatibleModeEnabled)); }
    }

    public string Role
    {
        get => _role;
        set { _role = value; OnPropertyChanged(nameof(Role)); OnPropertyChanged(nameof(IsRoomManagerVisible)); }
    }

    /// <summary>
    /// Example: running as joiner (Role "2") shows the manager. Once Role is reset to "0" it is
    /// hidden, whatever IsRunning says.
    /// </summary>
    public bool IsRoomManagerVisible => IsRunning && (Role == "1" || Role == "2");

    public ICommand StartHostCommand { get; }
    public ICommand JoinRoomCommand { get; }
    public ICommand StopP2PCommand { get; }
    public ICommand CopyRoomCodeCommand { get; }
    public ICommand CopyLogCommand { get; }

    private readonly IP2PService _p2pService;
    private readonly PlayerListService _playerListService;

    /// <summary>
    /// Any exception while wiring services and commands is written to the log rather than thrown.
    /// Members after the failing step stay unassigned.
    /// </summary>
    public P2PPageViewModel()
    {
        try
        {
            _p2pService = P2PServiceFactory.GetP2PService();
            _playerListService = PlayerListService.Instance;
            
            // The CanExecute lambdas read IsRunning when queried, so RefreshCommands must run
            // after IsRunning changes for the buttons to update.
            StartHostCommand = new Command(async () => await StartHostAsync(), () => !IsRunning);
            JoinRoomCommand = new Command(async () => await JoinRoomAsync(), () => !IsRunning);
            StopP2PCommand = new Command(async () => await StopP2PAsync(), () => IsRunning);
            CopyRoomCodeCommand = new Command(async () => await CopyRoomCodeAsync());
            CopyLogCommand = new Command(async () => await CopyLogAsync());

            // These handlers keep the page in step with the core. The Kicked subscription reacts
            // to an unsuccessful heartbeat in the player-list service.
            _p2pService.LogMessage += OnLogMessage;
            _p2pService.StatusChanged += OnStatusChanged;
            _p2pService.ErrorOccurred += OnErrorOccurred;
            _p2pService.CoreStarted += OnCoreStarted;
            _p2pService.CoreStopped += OnCoreStopped;
            _playerListService.Kicked += OnPlayerKicked;

            Initialize();
        }
        catch (Exception ex)
        {
            AddLog($"ViewModel初始化错误: {ex.Message}");
            AddLog($"堆栈: {ex.StackTrace}");
        }
    }

    private void Initialize()
    {
        AddLog("感谢您使用Minecraft Connect Tool");
        AddLog("仅供Minecraft联机及其他合法用途拓展使用");
        AddLog("========================================");
        AddLog("温馨提示:如果不点击停止按钮，核心会继续在后台运行~");
        
        LoadConfigStatus();
    }

    /// <summary>
    /// Sets the four option flags to fixed values; nothing is read from storage.
    /// </summary>
    private void LoadConfigStatus()
    {
        IsCustomPortEnabled = false;
        IsMulticastEnabled = true;
        IsDataSavingEnabled = false;
        IsCompatibleModeEnabled = false;
    }

    private async Task StartHostAsync()
    {
        // Guards against a second start even though the command is also disabled while running.
        if (IsRunning)
        {
            AddLog("P2P核心已在运行中");
            return;
        }

        AddLog("=== 开始开启联机房间 ===");
        // Role is set before the core starts. IsRunning stays false until the core raises
        // CoreStarted.
        Role = "1";

        try
        {
            // Eight characters drawn from 36 symbols with a cryptographic RNG, giving 36^8 (about
            // 2.8e12) possible codes, for example "BriraRio_k3x9a0qz".
            var randomStr = new string(Enumerable.Repeat("abcdefghijklmnopqrstuvwxyz0123456789", 8)
                .Select(s => s[RandomNumberGenerator.GetInt32(s.Length)]).ToArray());
            // The same code is the P2P host code and the player-list room code, so a joiner's code
            // reaches both services.
            var tsm = $"BriraRio_{randomStr}";
            
            GeneratedRoomCode = tsm;
            AddLog($"您的提示码为 {tsm}");
            InfoText = $"提示码: {tsm}";
            
            try
            {
                // A clipboard failure is only logged, and hosting continues.
                await Clipboard.SetTextAsync($"邀请你加入我的Minecraft联机房间！\n提示码为 {tsm}");
                AddLog("邀请信息已复制到剪贴板");
            }
            catch (Exception ex)
            {
                AddLog($"复制邀请信息失败: {ex.Message}");
            }
            
            bool success = false;
            try
            {
                // An exception from the core is handled the same way as a false result.
                success = await _p2pService.StartHostAsync(tsm);
            }
            catch (Exception ex)
            {
                AddLog($"启动P2P核心异常: {ex.Message}");
                AddLog($"异常详情: {ex.StackTrace}");
                success = false;
            }
            
            if (success)
            {
                // The player-list room is registered only after the core has started. A
                // registration failure is logged without stopping the core.
                var playerListCreated = await _playerListService.CreateRoomAsync(tsm);
                if (playerListCreated)
                {
                    AddLog("玩家管理房间已创建");
                }
                else
                {
                    AddLog("玩家管理房间创建失败，但不影响联机功能");
                }
            }
            else
            {
                AddLog("开启房间失败");
                // On failure the code, info and role are reset so the page returns to idle.
                GeneratedRoomCode = "";
                InfoText = "";
                Role = "0";
            }
        }
        catch (Exception ex)
        {
            AddLog($"开启房间时发生错误: {ex.Message}");
            AddLog($"错误详情: {ex.StackTrace}");
            GeneratedRoomCode = "";
            InfoText = "";
            Role = "0";
        }
        
        // Runs on every path that reaches the end, including failures.
        RefreshCommands();
    }

    private async Task JoinRoomAsync()
    {
        if (IsRunning)
        {
            AddLog("P2P核心已在运行中");
            return;
        }

        if (string.IsNullOrWhiteSpace(JoinRoomCode))
        {
            AddLog("错误：请输入提示码");
            return;
        }

        if (string.IsNullOrWhiteSpace(JoinTargetPort))
        {
            AddLog("错误：请输入目标端口");
            return;
        }

        // TryParse rejects non-numbers and the range check rejects the rest. For example "abc" and
        // "70000" are refused, while "8080" is accepted.
        if (!int.TryParse(JoinTargetPort, out int port) || port < 1 || port > 65535)
        {
            AddLog("错误：端口不合法 [1-65535]");
            return;
        }

        AddLog("=== 开始加入联机房间 ===");
        AddLog($"提示码: {JoinRoomCode}");
        AddLog($"目标端口: {JoinTargetPort}");
        Role = "2";

        try
        {
            var random = new Random();
            // Random.Next excludes its upper bound, so the local port lies between 10000 and
            // 65534. It is kept as a string for the core and parsed again later.
            var randomPort = random.Next(10000, 65535).ToString();
            
            // The address shown uses the loopback host and the random local port handed to the
            // core.
            var joinAddress = $"127.0.0.1:{randomPort}";
            AddLog($"您的加入地址为 {joinAddress}");
            InfoText = $"加入地址: {joinAddress}";
            
            bool success = false;
            try
            {
                // The target port goes to the core as the text the user typed, already validated
                // above.
                success = await _p2pService.StartJoinAsync(JoinRoomCode, JoinTargetPort, randomPort);
            }
            catch (Exception ex)
            {
                AddLog($"启动P2P核心异常: {ex.Message}");
                AddLog($"异常详情: {ex.StackTrace}");
                success = false;
            }
            
            if (success)
            {
                // The nickname is asked for only after the core has started. A blank or cancelled
                // prompt stops the core and returns the page to idle.
                var nickname = await RequestNicknameAsync();
                if (string.IsNullOrWhiteSpace(nickname))
                {
                    AddLog("已取消加入房间（未输入昵称）");
                    await _p2pService.StopAsync();
                    InfoText = "";
                    Role = "0";
                    RefreshCommands();
                    return;
                }
                
                AddLog($"昵称: {nickname}");
                
                // randomPort came from an int, so this parse cannot fail.
                var localPort = int.Parse(randomPort);
                // A failed player-list join is only logged, and the P2P connection stays up.
                var playerListJoined = await _playerListService.JoinRoomAsync(JoinRoomCode, nickname, localPort);
                if (playerListJoined)
                {
                    AddLog("已加入玩家管理房间");
                }
                else
                {
                    AddLog("加入玩家管理房间失败，但不影响联机功能");
                }
            }
            else
            {
                AddLog("加入房间失败");
                InfoText = "";
                Role = "0";
            }
        }
        catch (Exception ex)
        {
            AddLog($"加入房间时发生错误: {ex.Message}");
            AddLog($"错误详情: {ex.StackTrace}");
            InfoText = "";
            Role = "0";
        }
        
        RefreshCommands();
    }

    private async Task StopP2PAsync()
    {
        AddLog("正在停止P2P核心...");

        // IsHost is also false when no room was entered. LeaveRoomAsync then sends no request,
        // because LeaveAsync checks for a room first.
        if (_playerListService.IsHost)
        {
            // The room is left before the core stops. Leaving does not throw, since its request
            // goes through TrySendAsync.
            await _playerListService.CloseRoomAsync();
            AddLog("玩家管理房间已关闭");
        }
        else
        {
            await _playerListService.LeaveRoomAsync();
            AddLog("已离开玩家管理房间");
        }

        try
        {
            bool success = false;
            try
            {
                success = await _p2pService.StopAsync();
            }
            catch (Exception ex)
            {
                AddLog($"停止P2P核心异常: {ex.Message}");
                success = false;
            }
            
            // The result is only logged here. The page fields are reset when the core raises
            // CoreStopped.
            if (success)
            {
                AddLog("P2P核心已停止");
            }
            else
            {
                AddLog("停止P2P核心失败");
            }
        }
        catch (Exception ex)
        {
            AddLog($"停止P2P时发生错误: {ex.Message}");
            AddLog($"错误详情: {ex.StackTrace}");
        }
        
        RefreshCommands();
    }

    /// <summary>
    /// The prompt is run on the main thread. The result is empty when there is no main page or the
    /// user cancels, and input is capped at 20 characters.
    /// </summary>
    private async Task<string> RequestNicknameAsync()
    {
        string nickname = string.Empty;
        
        await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            var page = Application.Current?.MainPage;
            if (page != null)
            {
                nickname = await page.DisplayPromptAsync("加入房间", "请输入您的昵称：", "确定", "取消", "昵称", maxLength: 20) ?? string.Empty;
            }
        });
        
        return nickname ?? string.Empty;
    }

    /// <summary>
    /// Raised by the player-list heartbeat, which runs on a timer thread, so the core stop, state
    /// reset and alert are marshalled to the main thread. The player-list room state is already
    /// cleared when this runs.
    /// </summary>
    private async void OnPlayerKicked(object? sender, string reason)
    {
        AddLog($"被踢出房间: {reason}");
        AddLog("正在停止P2P核心...");
        
        await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            try
            {
                await _p2pService.StopAsync();
            }
            catch (Exception ex)
            {
                AddLog($"停止P2P核心异常: {ex.Message}");
            }
            
            // Page state is reset here directly instead of waiting for CoreStopped, so the page is
            // idle even if stopping failed.
            IsRunning = false;
            Role = "0";
            GeneratedRoomCode = "";
            InfoText = "";
            StatusText = "未启动";
            RefreshCommands();
            
            var page = Application.Current?.MainPage;
            if (page != null)
            {
                await page.DisplayAlert("提示", $"您已被踢出房间: {reason}", "确定");
            }
        });
    }

    private async Task CopyRoomCodeAsync()
    {
        // Does nothing when no room code has been generated.
        if (!string.IsNullOrEmpty(GeneratedRoomCode))
        {
            try
            {
                await Clipboard.SetTextAsync(GeneratedRoomCode);
                AddLog($"提示码 {GeneratedRoomCode} 已复制到剪贴板");
            }
            catch (Exception ex)
            {
                AddLog($"复制失败: {ex.Message}");
            }
        }
    }

    private async Task CopyLogAsync()
    {
        if (!string.IsNullOrEmpty(LogText))
        {
            try
            {
                await Clipboard.SetTextAsync(LogText);
                AddLog("日志已复制到剪贴板");
            }
            catch (Exception ex)
            {
                AddLog($"复制日志失败: {ex.Message}");
            }
        }
        else
        {
            AddLog("没有日志可复制");
        }
    }

    private void OnLogMessage(object? sender, string message)
    {
        AddLog(message);
    }

    private void OnStatusChanged(object? sender, string status)
    {
        StatusText = status;
    }

    private void OnErrorOccurred(object? sender, string error)
    {
        AddLog($"错误: {error}");
        // Errors replace the status text but leave IsRunning and Role as they are.
        StatusText = "发生错误";
    }

    private void OnCoreStarted(object? sender, EventArgs e)
    {
        // Setting IsRunning here disables the start and join commands and enables stop once
        // RefreshCommands runs.
        IsRunning = true;
        StatusText = "正在处理中...";
        OnPropertyChanged(nameof(IsRoomManagerVisible));
        RefreshCommands();
    }

    private void OnCoreStopped(object? sender, EventArgs e)
    {
        // Clears every room-related field so the page returns to its idle state.
        IsRunning = false;
        Role = "0";
        GeneratedRoomCode = "";
        InfoText = "";
        StatusText = "未启动";
        OnPropertyChanged(nameof(IsRoomManagerVisible));
        RefreshCommands();
    }

    private void AddLog(string message)
    {
        // Example: a message logged at 14:03:07 local time appends "[14:03:07] message" and a
        // newline to LogText.
        var time = DateTime.Now.ToString("HH:mm:ss");
        LogText += $"[{time}] {message}\n";
    }

    /// <summary>
    /// Only the three commands with a CanExecute condition are re-queried; the copy commands are
    /// always enabled.
    /// </summary>
    private void RefreshCommands()
    {
        (StartHostCommand as Command)?.ChangeCanExecute();
        (JoinRoomCommand as Command)?.ChangeCanExecute();
        (StopP2PCommand as Command)?.ChangeCanExecute();
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// CallerMemberName fills in the name when it is omitted, but every call here passes it
    /// explicitly.
    /// </summary>
    protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
