/*
 * Declares the contract for a P2P service. It has properties for running state, role, node and
 * token, host and join start calls plus stop, option setters, and events for logs, progress,
 * TsmGenerated, core start and stop, status, errors and NAT type. CoreMode lists None, P2P and
 * Link.
 */
namespace BriraRio.Services
{
    public enum CoreMode
    {
        None = 0,
        P2P = 1,
        Link = 2
    }

    public interface IP2PService : IDisposable
    {
        bool IsRunning { get; }
        string Role { get; }
        string CurrentNode { get; }
        string CurrentToken { get; }
        
        Task<bool> StartHostAsync(string tsm);
        Task<bool> StartJoinAsync(string roomCode, string targetPort, string localPort);
        Task<bool> StopAsync();
        Task SendCommandAsync(string command);
        
        void SetToken(string token);
        void SetProtocol(bool useTcp);
        void SetDataSaving(bool enabled);
        void SetShareBandwidth(int bandwidth);
        
        event EventHandler<string> LogMessage;
        event EventHandler<double> ProgressChanged;
        event EventHandler<string> TsmGenerated;
        event EventHandler CoreStarted;
        event EventHandler CoreStopped;
        event EventHandler<string> StatusChanged;
        event EventHandler<string> ErrorOccurred;
        event EventHandler<string> NatTypeDetected;
    }
}
