/*
 * Implements IP2PService without doing any work. Starting as host or joiner only logs a message
 * and reports failure, and stopping reports success. The other members do nothing or return fixed
 * empty values.
 */
namespace BriraRio.Services;

/// <summary>
/// P2P服务存根实现（用于不支持的平台）
/// </summary>
public class P2PServiceStub : IP2PService
{
    public bool IsRunning => false;
    /// <summary>
    /// "0" matches the role value the page view model uses when no room is active.
    /// </summary>
    public string Role => "0";
    public string CurrentNode => "";
    public string CurrentToken => "";

    public event EventHandler<string>? LogMessage;
    public event EventHandler<double>? ProgressChanged;
    public event EventHandler<string>? TsmGenerated;
    public event EventHandler? CoreStarted;
    public event EventHandler? CoreStopped;
    public event EventHandler<string>? StatusChanged;
    public event EventHandler<string>? ErrorOccurred;
    public event EventHandler<string>? NatTypeDetected;

    public Task<bool> StartHostAsync(string tsm)
    {
        LogMessage?.Invoke(this, "P2P服务在当前平台不可用");
        return Task.FromResult(false);
    }

    public Task<bool> StartJoinAsync(string roomCode, string targetPort, string localPort)
    {
        LogMessage?.Invoke(this, "P2P服务在当前平台不可用");
        return Task.FromResult(false);
    }

    /// <summary>
    /// Reports true even though nothing was ever started.
    /// </summary>
    public Task<bool> StopAsync()
    {
        return Task.FromResult(true);
    }

    public Task SendCommandAsync(string command)
    {
        return Task.CompletedTask;
    }

    public void SetToken(string token) { }
    public void SetProtocol(bool useTcp) { }
    public void SetDataSaving(bool enabled) { }
    public void SetShareBandwidth(int bandwidth) { }
    public void Dispose() { }
}
