/*
 * Implements the P2P service on Android by binding to OpenP2PService with an intent whose extras
 * carry token, peer node, ports and role. A start call records the role and token, then awaits a
 * TaskCompletionSource that other code completes. OnServiceConnected completes it with true and
 * raises the start events. OnServiceDisconnected, TriggerErrorOccurred, a failed BindService or a
 * ten-second timer complete it with false. Each bind replaces that source and first releases any
 * earlier binding, so callbacks only settle the newest start. Stopping unbinds, clears the running
 * flag and role, and raises the stop events.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using BriraRio.Services;
using Java.Lang;
using Openp2p;

namespace BriraRio.Platforms.Android
{
    /// <summary>
    /// Android 平台的 P2P 服务实现
    /// </summary>
    public class P2PServiceAndroid : IP2PService
    {
        private const string LOG_TAG = "P2PServiceAndroid";
        
        private readonly Context _context;
        /// <summary>
        /// Binding held for the latest start, or null when nothing is bound;
        /// ReleaseServiceConnection checks this before unbinding.
        /// </summary>
        private OpenP2PServiceConnection _serviceConnection;
        /// <summary>
        /// Set only by OnServiceConnected and cleared by OnServiceDisconnected and StopAsync.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Pending result of the newest bind. TrySetResult is used everywhere because a connect, an
        /// error, a disconnect and the timeout may race, and only the first result counts.
        /// </summary>
        private TaskCompletionSource<bool> _serviceConnectTcs;
        
        // 事件
        public event EventHandler<string> LogMessage;
        public event EventHandler<double> ProgressChanged;
        public event EventHandler<string> TsmGenerated;
        public event EventHandler CoreStarted;
        public event EventHandler CoreStopped;
        public event EventHandler<string> StatusChanged;
        public event EventHandler<string> ErrorOccurred;
        public event EventHandler<string> NatTypeDetected;
        
        // 状态属性
        public bool IsRunning => _isRunning;
        public string Role => _role;
        public string CurrentNode => _currentNode;
        public string CurrentToken => _currentToken;

        private string _role = "0"; // 0-none, 1-host, 2-join
        private string _currentNode = "";
        private string _currentToken = "";
        
        /// <summary>
        /// Binds and unbinds through the application context, which is the same object for every
        /// start and stop call.
        /// </summary>
        public P2PServiceAndroid()
        {
            _context = global::Android.App.Application.Context;
        }
        
        /// <summary>
        /// Passes the token with an empty peer node, empty ports and role "1". The result is true
        /// only once OnServiceConnected completes the pending task.
        /// </summary>
        public async Task<bool> StartHostAsync(string tsm)
        {
            try
            {
                global::Android.Util.Log.Info(LOG_TAG, "Starting host mode");
                
                // Role and token are set before binding, so OnServiceConnected, which may run
                // during the await, picks the host messages.
                _role = "1";
                _currentToken = tsm;
                
                // 绑定服务
                if (!await BindServiceAsync(tsm, "", "", "", "1"))
                {
                    global::Android.Util.Log.Error(LOG_TAG, "Failed to bind service");
                    // A connect that comes after the failure must not start the service anyway;
                    // a newer start that is pending or connected keeps its binding.
                    if (_serviceConnectTcs.Task is { IsCompleted: true, Result: false })
                        ReleaseServiceConnection();
                    ErrorOccurred?.Invoke(this, "绑定服务失败");
                    return false;
                }
                
                global::Android.Util.Log.Info(LOG_TAG, "Host mode started successfully");
                return true;
            }
            catch (System.Exception ex)
            {
                global::Android.Util.Log.Error(LOG_TAG, "StartHost error: " + ex.Message);
                ErrorOccurred?.Invoke(this, "启动房主模式失败: " + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// The room code goes to the service as the peer node and the token extra is empty. The
        /// parameters arrive as targetPort, localPort, but BindServiceAsync takes them in the order
        /// localPort, targetPort.
        /// </summary>
        public async Task<bool> StartJoinAsync(string roomCode, string targetPort, string localPort)
        {
            try
            {
                global::Android.Util.Log.Info(LOG_TAG, "Starting join mode");
                
                _role = "2";
                // The room code is also kept as CurrentToken. CurrentNode is never assigned in
                // this class and stays empty.
                _currentToken = roomCode;
                
                // 绑定服务
                if (!await BindServiceAsync("", roomCode, localPort, targetPort, "2"))
                {
                    global::Android.Util.Log.Error(LOG_TAG, "Failed to bind service");
                    // A connect that comes after the failure must not start the service anyway;
                    // a newer start that is pending or connected keeps its binding.
                    if (_serviceConnectTcs.Task is { IsCompleted: true, Result: false })
                        ReleaseServiceConnection();
                    ErrorOccurred?.Invoke(this, "绑定服务失败");
                    return false;
                }
                
                global::Android.Util.Log.Info(LOG_TAG, "Join mode started successfully");
                return true;
            }
            catch (System.Exception ex)
            {
                global::Android.Util.Log.Error(LOG_TAG, "StartJoin error: " + ex.Message);
                ErrorOccurred?.Invoke(this, "启动加入模式失败: " + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// Runs synchronously despite the Task signature. False can only come from an exception in
        /// this body, such as one thrown by an event handler, because unbind errors are caught
        /// inside ReleaseServiceConnection.
        /// </summary>
        public Task<bool> StopAsync()
        {
            try
            {
                global::Android.Util.Log.Info(LOG_TAG, "Stopping P2P service");
                
                if (_serviceConnection?.Service != null)
                {
                    global::Android.Util.Log.Info(LOG_TAG, "Stopping OpenP2PService");
                }
                
                // Unbind the service. An unbind failure is logged but does not stop the state
                // reset below, so the role and running flag are still cleared.
                ReleaseServiceConnection();
                
                _isRunning = false;
                // With the role back at "0", a later OnServiceConnected raises no host or join
                // messages.
                _role = "0";
                
                CoreStopped?.Invoke(this, EventArgs.Empty);
                StatusChanged?.Invoke(this, "服务已停止");
                LogMessage?.Invoke(this, "P2P 服务已停止");
                
                return Task.FromResult(true);
            }
            catch (System.Exception ex)
            {
                global::Android.Util.Log.Error(LOG_TAG, "Stop error: " + ex.Message);
                return Task.FromResult(false);
            }
        }
        
        public Task SendCommandAsync(string command)
        {
            // P2P 服务不需要发送命令
            global::Android.Util.Log.Info(LOG_TAG, "Sending command: " + command);
            LogMessage?.Invoke(this, "发送命令: " + command);
            return Task.CompletedTask;
        }
        
        /// <summary>
        /// Affects only the CurrentToken property; each start call overwrites it with its own
        /// argument.
        /// </summary>
        public void SetToken(string token)
        {
            _currentToken = token;
            global::Android.Util.Log.Info(LOG_TAG, "Token set");
        }
        
        public void SetProtocol(bool useTcp)
        {
            global::Android.Util.Log.Info(LOG_TAG, "Protocol set: " + (useTcp ? "TCP" : "UDP"));
        }
        
        public void SetDataSaving(bool enabled)
        {
            global::Android.Util.Log.Info(LOG_TAG, $"Data saving set: {enabled}");
        }
        
        public void SetShareBandwidth(int bandwidth)
        {
            global::Android.Util.Log.Info(LOG_TAG, $"Share bandwidth set: {bandwidth}");
        }
        
        /// <summary>
        /// Marks the service running, raises CoreStarted and a role-specific status, then completes
        /// the pending start with true.
        /// </summary>
        public void OnServiceConnected()
        {
            global::Android.Util.Log.Info(LOG_TAG, "Service connected callback");
            StatusChanged?.Invoke(this, "服务已连接");
            _isRunning = true;
            CoreStarted?.Invoke(this, EventArgs.Empty);
            
            if (_role == "1")
            {
                StatusChanged?.Invoke(this, "房主模式已启动");
                LogMessage?.Invoke(this, "P2P 房主模式启动成功");
            }
            else if (_role == "2")
            {
                StatusChanged?.Invoke(this, "加入模式已启动");
                LogMessage?.Invoke(this, "P2P 加入模式启动成功");
            }
            
            // Done after the events, so a start caller resuming from its await already sees
            // IsRunning as true.
            _serviceConnectTcs?.TrySetResult(true);
        }
        
        /// <summary>
        /// A disconnect before connecting fails the pending start. After a successful start,
        /// TrySetResult has no effect. The binding is kept, so StopAsync is still needed to unbind.
        /// </summary>
        public void OnServiceDisconnected()
        {
            global::Android.Util.Log.Info(LOG_TAG, "Service disconnected callback");
            _isRunning = false;
            StatusChanged?.Invoke(this, "服务已断开");
            _serviceConnectTcs?.TrySetResult(false);
        }
        
        public void TriggerLogMessage(string message)
        {
            LogMessage?.Invoke(this, message);
        }
        
        /// <summary>
        /// Fails the pending start only if that start has not already completed.
        /// </summary>
        public void TriggerErrorOccurred(string error)
        {
            ErrorOccurred?.Invoke(this, error);
            _serviceConnectTcs?.TrySetResult(false);
        }
        
        /// <summary>
        /// Only logs; CoreStarted is raised by OnServiceConnected.
        /// </summary>
        public void TriggerCoreStarted()
        {
            global::Android.Util.Log.Info(LOG_TAG, "Core started event received");
        }
        
        /// <summary>
        /// Returns a task that resolves true on connect. It resolves false on a failed BindService,
        /// an exception, a disconnect, an error callback, or after 10 seconds, whichever comes
        /// first.
        /// </summary>
        private Task<bool> BindServiceAsync(string token, string peerNode, string localPort, string targetPort, string role)
        {
            // The local copy lets the timer below fail this bind's task even after a later bind
            // has replaced the field.
            var tcs = _serviceConnectTcs = new TaskCompletionSource<bool>();
            
            try
            {
                var intent = new Intent(_context, typeof(OpenP2PService));
                intent.PutExtra("token", token);
                intent.PutExtra("peernode", peerNode);
                intent.PutExtra("localport", localPort);
                intent.PutExtra("targetport", targetPort);
                intent.PutExtra("role", role);
                
                // An earlier binding that is still held, e.g. a second start, is released first.
                ReleaseServiceConnection();
                _serviceConnection = new OpenP2PServiceConnection(this);
                
                // AutoCreate starts the service if it is not already running. When BindService
                // returns false the task fails at once, and the failed start unbinds
                // _serviceConnection.
                if (!_context.BindService(intent, _serviceConnection, Bind.AutoCreate))
                {
                    global::Android.Util.Log.Error(LOG_TAG, "BindService returned false");
                    _serviceConnectTcs.TrySetResult(false);
                }
                
                // 设置超时
                Task.Run(async () =>
                {
                    await Task.Delay(10000);
                    // Fails only this bind; a newer bind has its own timer.
                    tcs.TrySetResult(false);
                });
            }
            catch (System.Exception ex)
            {
                global::Android.Util.Log.Error(LOG_TAG, "BindService error: " + ex.Message);
                _serviceConnectTcs.TrySetResult(false);
            }
            
            return _serviceConnectTcs.Task;
        }

        /// <summary>
        /// Unbinds the current connection, if any, without the stop events.
        /// </summary>
        private void ReleaseServiceConnection()
        {
            // Returns at once when nothing is bound, so calling it twice unbinds only once.
            if (_serviceConnection == null)
                return;
            try
            {
                _context.UnbindService(_serviceConnection);
            }
            catch (System.Exception unbindEx)
            {
                global::Android.Util.Log.Error(LOG_TAG, "UnbindService error: " + unbindEx.Message);
            }
            // Cleared even when unbinding threw, so the same connection is not unbound a second
            // time.
            _serviceConnection = null;
        }

        /// <summary>
        /// Blocks on StopAsync, which completes synchronously, so the wait returns as soon as the
        /// stop body finishes.
        /// </summary>
        public void Dispose()
        {
            StopAsync().Wait();
        }
    }
}
