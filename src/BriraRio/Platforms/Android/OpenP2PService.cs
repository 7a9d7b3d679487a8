/*
 * Hosts a peer-to-peer link inside an Android foreground service by driving the Openp2p core on a
 * background thread and reporting progress as events. OnCreate makes a main-looper handler and
 * shows the foreground notification. OnBind stores the intent extras and schedules the start 500
 * ms later on that handler. The worker then writes config.json, builds a host or join command
 * line, sets OPENP2P_NODE in the C environment, calls RunAsModule, RunCmd and Connect(30000), and
 * finally polls Connect(1000) until _running clears. OpenP2PServiceConnection takes the
 * LocalBinder, subscribes to the events and forwards them to P2PServiceAndroid. OnDestroy stops
 * the loop and waits up to 5 seconds for the worker.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace BriraRio.Platforms.Android
{
    /// <summary>
    /// Registers the class as a service of the dataSync foreground type, which is the type the
    /// StartForeground call in StartForegroundService runs under.
    /// </summary>
    [Service(ForegroundServiceType = global::Android.Content.PM.ForegroundService.TypeDataSync)]
    public class OpenP2PService : global::Android.App.Service
    {
        private const string LOG_TAG = "OpenP2PService";
        
        /// <summary>
        /// Every run uses this token. It is written into config.json's Token field without quotes,
        /// appended to both command lines and passed to RunAsModule. The token intent extra only
        /// feeds the node name.
        /// </summary>
        private const string TokenNormal = "YOUR_OPENP2P_TOKEN";
        
        /// <summary>
        /// Created once in the constructor and returned by every OnBind call, so all bound clients
        /// reach this same instance.
        /// </summary>
        private IBinder _binder;
        /// <summary>
        /// Holds the value of the token extra from OnBind, or null when the extra or the intent is
        /// absent. It only decides the node name in RunP2PCore.
        /// </summary>
        private string _token;
        private string _peerNode;
        /// <summary>
        /// Local listening port for join mode, kept as the raw extra string. It is inserted
        /// unchecked into -srcport and into the -appname suffix.
        /// </summary>
        private string _localPort;
        private string _targetPort;
        /// <summary>
        /// Any value other than "2", including null, selects host mode. "2" also falls back to host
        /// mode when _peerNode is empty.
        /// </summary>
        private string _role; // "1" = host, "2" = join

        /// <summary>
        /// Set only by RunAsModule on the worker thread and cleared by StopP2P. While it is
        /// non-null, StartOpenP2POnMainThread refuses to start again and the keepalive loop keeps
        /// running.
        /// </summary>
        private Openp2p.P2PNetwork _network;
        
        // 使用主线程处理消息
        private global::Android.OS.Handler _mainHandler;
        /// <summary>
        /// Kept so that StopP2P can join the worker. It is replaced on each start and set to null
        /// after the join.
        /// </summary>
        private Thread? _p2pWorkerThread;

        /// <summary>
        /// Writes into the process's C environment, where native code calling getenv sees it.
        /// Passing overwrite = 1 replaces an existing value. Per POSIX it returns 0 on success and
        /// -1 on failure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "setenv", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern int setenv(string name, string value, int overwrite);

        /// <summary>
        /// Returns a pointer into the C environment, or a null pointer when the name is unset. That
        /// is why callers test for IntPtr.Zero before calling PtrToStringAnsi.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "getenv", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern IntPtr getenv(string name);

        /// <summary>
        /// Binder used within the same process. OpenP2PServiceConnection casts the IBinder it
        /// receives to this type to reach the service object directly.
        /// </summary>
        public class LocalBinder : global::Android.OS.Binder
        {
            public OpenP2PService Service { get; }
            public LocalBinder(OpenP2PService service)
            {
                Service = service;
            }
        }

        public OpenP2PService()
        {
            _binder = new LocalBinder(this);
        }

        /// <summary>
        /// The handler has to exist before OnBind runs, because OnBind schedules the P2P start on
        /// it. If the handler were null, the delayed start would never be queued.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            Log.Info(LOG_TAG, "Service created");
            
            // 创建主线程 Handler
            _mainHandler = new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper);
            
            StartForegroundService();
        }

        /// <summary>
        /// Does not start P2P; only binding does. Sticky asks the system to recreate the service
        /// after it is killed, in which case the restart delivers a null intent.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, global::Android.App.StartCommandFlags flags, int startId)
        {
            Log.Info(LOG_TAG, $"OnStartCommand - startId = {startId}");
            return StartCommandResult.Sticky;
        }

        /// <summary>
        /// The system usually calls OnBind once per distinct intent, so later bindings with the
        /// same intent reuse the binder without re-reading these extras. Every extra becomes null
        /// when the intent is null.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            Log.Info(LOG_TAG, "OnBind called");
            _token = intent?.GetStringExtra("token");
            _peerNode = intent?.GetStringExtra("peernode");
            _localPort = intent?.GetStringExtra("localport");
            _targetPort = intent?.GetStringExtra("targetport");
            _role = intent?.GetStringExtra("role");
            
            // 延迟启动 P2P
            _mainHandler?.PostDelayed(() => {
                Log.Info(LOG_TAG, "Starting P2P from main thread handler");
                StartOpenP2POnMainThread();
            }, 500); // 延迟 500ms
            
            // The binder is returned at once, while the P2P start waits 500 ms on the main looper.
            return _binder;
        }

        public override bool OnUnbind(Intent intent)
        {
            Log.Info(LOG_TAG, "OnUnbind called");
            // Returns the base result, which is false, so the system does not call OnRebind for
            // later bindings.
            return base.OnUnbind(intent);
        }

        public override void OnDestroy()
        {
            // _running is cleared before StopP2P so the keepalive loop sees it on its next pass.
            // StopP2P clears it again for callers that reach it another way.
            base.OnDestroy();
            Log.Info(LOG_TAG, "Service destroyed");
            _running = false;
            StopP2P();
        }

        /// <summary>
        /// Starts true and is only ever cleared. The keepalive loop is its only reader.
        /// </summary>
        private bool _running = true;

        // 在主线程启动 OpenP2P
        private void StartOpenP2POnMainThread()
        {
            // _network is non-null only from a successful RunAsModule until StopP2P clears it.
            if (_network != null)
            {
                Log.Info(LOG_TAG, "P2P already running");
                return;
            }

            // 创建后台工作线程执行 P2P 核心逻辑
            _p2pWorkerThread = new Thread(() =>
            {
                // RunP2PCore catches most errors itself. This catch handles anything that escapes
                // and posts OnP2PError to the main looper.
                try
                {
                    RunP2PCore();
                }
                catch (Exception ex)
                {
                    Log.Error(LOG_TAG, "StartOpenP2P error: " + ex.Message);
                    Log.Error(LOG_TAG, "Stack trace: " + ex.StackTrace);
                    _mainHandler?.Post(() => {
                        OnP2PError?.Invoke(this, "启动P2P失败: " + ex.Message);
                    });
                }
            })
            {
                // A background thread does not keep the process alive on its own when the
                // foreground threads end.
                IsBackground = true,
                Name = "OpenP2PWorker"
            };
            
            _p2pWorkerThread.Start();
        }

        // P2P 核心逻辑 - 在后台线程运行
        private void RunP2PCore()
        {
            // The steps run in a fixed order: write the config, set the environment, then
            // RunAsModule, then RunCmd, then Connect. The early log events are raised directly on
            // this worker thread, while later ones are posted to the main looper.
            Log.Info(LOG_TAG, "=== RunP2PCore START ===");
            Log.Info(LOG_TAG, $"Thread ID: {Java.Lang.Thread.CurrentThread().Id}");
            Log.Info(LOG_TAG, $"IsMainThread: {(global::Android.OS.Looper.MyLooper() == global::Android.OS.Looper.MainLooper)}");

            try
            {
                // 1. Prepare config
                // 使用应用的外部或内部文件目录
                var dataDir = GetExternalFilesDir(null)?.AbsolutePath ?? FilesDir?.AbsolutePath ?? "/data/data/com.gartelin.brirario/files";
                
                // The token is fixed here and never taken from the intent.
                string token = TokenNormal; 
                
                // 动态生成短节点名（格式：BriraRio_ + 8位随机）
                string nodeName;
                // A token extra of 8 or more characters becomes the node name as is. For example,
                // "abcd1234" gives node "abcd1234". A null token, or one of up to 7 characters,
                // gets a random name instead.
                if (!string.IsNullOrEmpty(_token) && _token.Length >= 8)
                {
                    nodeName = _token;
                }
                else
                {
                    // A new time-seeded Random is created for each run.
                    var random = new Random();
                    const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
                    // The name uses 8 characters drawn from 36 letters and digits, giving names
                    // such as "BriraRio_k3x9q0ab" (19 characters).
                    var rand = new string(Enumerable.Repeat(chars, 8)
                        .Select(s => s[random.Next(s.Length)]).ToArray());
                    nodeName = $"BriraRio_{rand}";
                }
                
                Log.Info(LOG_TAG, "Base directory: " + dataDir);
                // Only a mask is logged in place of the token value.
                Log.Info(LOG_TAG, "Using hardcoded Token: ***");
                Log.Info(LOG_TAG, "Node Name: " + nodeName);
                Log.Info(LOG_TAG, "PeerNode: " + _peerNode);
                Log.Info(LOG_TAG, "LocalPort: " + _localPort);
                Log.Info(LOG_TAG, "TargetPort: " + _targetPort);
                Log.Info(LOG_TAG, "Role: " + _role);

                // 创建 config.json 文件（核心模块需要）
                try
                {
                    var configPath = Path.Combine(dataDir, "config.json");
                    // Both files are removed before writing, so no node name or token from an
                    // earlier run is left behind.
                    var oldConfigPath = Path.Combine(dataDir, "config.json0");
                    
                    // 删除旧的配置文件
                    if (File.Exists(configPath))
                    {
                        File.Delete(configPath);
                        Log.Info(LOG_TAG, "Deleted old config.json");
                    }
                    if (File.Exists(oldConfigPath))
                    {
                        File.Delete(oldConfigPath);
                        Log.Info(LOG_TAG, "Deleted old config.json0");
                    }
                    
                    // Doubled braces produce literal braces in the interpolated string. Node
                    // "BriraRio_k3x9q0ab" yields the line "Node": "BriraRio_k3x9q0ab", while the
                    // token is inserted as a bare value.
                    var configContent = $"{{\n  \"network\": {{\n    \"Node\": \"{nodeName}\",\n    \"Token\": {token},\n    \"ServerHost\": \"api.openp2p.cn\",\n    \"ServerPort\": 27183,\n    \"ShareBandwidth\": 10\n  }},\n  \"apps\": []\n}}";
                    File.WriteAllText(configPath, configContent);
                    Log.Info(LOG_TAG, "Created config.json with node: " + nodeName);
                    OnP2PLog?.Invoke(this, "[调试] 已创建 config.json: " + nodeName);
                }
                catch (Exception ex)
                {
                    // A failed write is only logged. Startup still goes on to set the environment
                    // and call RunAsModule.
                    Log.Error(LOG_TAG, "Failed to create config.json: " + ex.Message);
                    OnP2PLog?.Invoke(this, "[调试] 创建 config.json 失败: " + ex.Message);
                }

                OnP2PLog?.Invoke(this, "正在启动P2P核心...");
                OnP2PLog?.Invoke(this, "节点名称: " + nodeName);
                OnP2PLog?.Invoke(this, "基础目录: " + dataDir);

                // 2. 构建命令行参数
                string args = "";
                if (_role == "2" && !string.IsNullOrEmpty(_peerNode)) // Join mode
                {
                    // 加入模式：需要先加入 P2P 网络，然后设置端口转发
                    // -node: 本机节点名称
                    // -peernode: 目标主机节点名称
                    // -dstip: 目标地址
                    // -dstport: 目标端口
                    // -srcport: 本地监听端口
                    args = $"-node {nodeName} -peernode {_peerNode} -dstip 127.0.0.1 -dstport {_targetPort} -srcport {_localPort} -appname Minecraft{_localPort} -token {token}";
                    // Replace masks every occurrence of the token in the logged command.
                    Log.Info(LOG_TAG, "Join mode command: " + args.Replace(token, "***"));
                    OnP2PLog?.Invoke(this, "加入模式参数: " + _peerNode + " -> 127.0.0.1:" + _targetPort);
                    OnP2PLog?.Invoke(this, "本地监听端口: " + _localPort);
                }
                else // Host mode
                {
                    // 主机模式：创建 P2P 网络等待连接
                    args = "-node " + nodeName + " -token " + token;
                    // Host mode passes only the node name and the token.
                    Log.Info(LOG_TAG, "Host mode command: " + args.Replace(token, "***"));
                    OnP2PLog?.Invoke(this, "房主模式启动");
                }

                // 3. 设置 OPENP2P_NODE 环境变量
                Log.Info(LOG_TAG, "=== ENV DEBUG START ===");
                OnP2PLog?.Invoke(this, "[调试] === ENV DEBUG START ===");
                
                // This read only supplies the log. It has no effect on which branch runs below.
                var beforeSet = getenv("OPENP2P_NODE");
                var beforeStr = beforeSet != IntPtr.Zero ? System.Runtime.InteropServices.Marshal.PtrToStringAnsi(beforeSet) : "(null)";
                Log.Info(LOG_TAG, "OPENP2P_NODE before setenv: " + beforeStr);
                OnP2PLog?.Invoke(this, "[调试] 设置前环境变量: " + beforeStr);
                
                // 使用 libc setenv 而不是 .NET 的 Environment.SetEnvironmentVariable
                // 因为 Go 代码使用的是 C 的 getenv()，而不是 .NET 环境变量系统
                try
                {
                    int setenvResult = setenv("OPENP2P_NODE", nodeName, 1);
                    Log.Info(LOG_TAG, $"setenv() returned: {setenvResult}");
                    OnP2PLog?.Invoke(this, $"[调试] setenv() 返回值: {setenvResult}");
                    
                    var afterSet = getenv("OPENP2P_NODE");
                    var afterStr = afterSet != IntPtr.Zero ? System.Runtime.InteropServices.Marshal.PtrToStringAnsi(afterSet) : "(null)";
                    Log.Info(LOG_TAG, "OPENP2P_NODE after setenv: " + afterStr);
                    OnP2PLog?.Invoke(this, "[调试] 设置后环境变量: " + afterStr);
                    
                    // Success needs both a zero return and a read-back that equals nodeName.
                    // Either condition failing triggers the .NET fallback.
                    if (setenvResult == 0 && afterStr == nodeName)
                    {
                        Log.Info(LOG_TAG, "✓ Set OPENP2P_NODE via libc setenv SUCCESS: " + nodeName);
                        OnP2PLog?.Invoke(this, "[调试] ✓ setenv 成功: " + nodeName);
                    }
                    else
                    {
                        Log.Warn(LOG_TAG, $"✗ libc setenv FAILED. result={setenvResult}, expected={nodeName}, actual={afterStr}");
                        OnP2PLog?.Invoke(this, $"[调试] ✗ setenv 失败! result={setenvResult}, 期望={nodeName}, 实际={afterStr}");
                        
                        // Fallback to .NET environment
                        global::System.Environment.SetEnvironmentVariable("OPENP2P_NODE", nodeName);
                        // The fallback sets only the .NET environment variable. The final getenv
                        // check below shows whether native code can see the value.
                        Log.Info(LOG_TAG, "Fallback to .NET SetEnvironmentVariable: " + nodeName);
                        OnP2PLog?.Invoke(this, "[调试] 使用 .NET 回退设置: " + nodeName);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(LOG_TAG, "setenv exception: " + ex.Message);
                    Log.Error(LOG_TAG, "Exception type: " + ex.GetType().Name);
                    OnP2PLog?.Invoke(this, "[调试] setenv 异常: " + ex.Message);
                    // Fallback
                    System.Environment.SetEnvironmentVariable("OPENP2P_NODE", nodeName);
                }
                
                // 再次检查环境变量
                var finalCheck = getenv("OPENP2P_NODE");
                // These read-backs only log the value. The call proceeds whatever they show.
                var finalStr = finalCheck != IntPtr.Zero ? System.Runtime.InteropServices.Marshal.PtrToStringAnsi(finalCheck) : "(null)";
                Log.Info(LOG_TAG, "OPENP2P_NODE final value: " + finalStr);
                OnP2PLog?.Invoke(this, "[调试] 最终环境变量值: " + finalStr);
                
                Log.Info(LOG_TAG, "=== ENV DEBUG END ===");
                OnP2PLog?.Invoke(this, "[调试] === ENV DEBUG END ===");
                
                // 再次确认环境变量
                var before = getenv("OPENP2P_NODE");
                var beforeNode = before != IntPtr.Zero ? System.Runtime.InteropServices.Marshal.PtrToStringAnsi(before) : "(null)";
                Log.Info(LOG_TAG, "[PRE-CALL] OPENP2P_NODE before RunAsModule: " + beforeNode);
                OnP2PLog?.Invoke(this, "[调试] RunAsModule前环境变量: " + beforeNode);
                
                Log.Info(LOG_TAG, "Calling Openp2p.Openp2p.RunAsModule...");
                Log.Info(LOG_TAG, "RunAsModule params: baseDir=" + dataDir + ", token=***");
                OnP2PLog?.Invoke(this, "[调试] 调用 RunAsModule...");
                
                try
                {
                    // The result becomes _network. The Java.Lang.Exception clause must come before
                    // the System.Exception clause, because the Java type derives from it and C#
                    // rejects a general catch ahead of a specific one. The errors in both clauses
                    // are raised directly on this thread.
                    _network = Openp2p.Openp2p.RunAsModule(dataDir, token, 0, 1);
                    Log.Info(LOG_TAG, $"RunAsModule returned: {_network != null}");
                }
                catch (Java.Lang.Exception jex)
                {
                    Log.Error(LOG_TAG, "Java Exception in RunAsModule: " + jex.Message);
                    Log.Error(LOG_TAG, "Java Exception Type: " + jex.GetType().Name);
                    Log.Error(LOG_TAG, "Java Stack trace: " + jex.StackTrace);
                    OnP2PError?.Invoke(this, "RunAsModule Java异常: " + jex.Message);
                    return;
                }
                catch (Exception ex)
                {
                    Log.Error(LOG_TAG, "Exception in RunAsModule: " + ex.Message);
                    Log.Error(LOG_TAG, "Exception Type: " + ex.GetType().Name);
                    Log.Error(LOG_TAG, "Stack trace: " + ex.StackTrace);
                    OnP2PError?.Invoke(this, "RunAsModule异常: " + ex.Message);
                    return;
                }
                
                // 再次检查环境变量
                var after = getenv("OPENP2P_NODE");
                // Shows whether RunAsModule changed the variable. It is for logging only.
                var afterNode = after != IntPtr.Zero ? System.Runtime.InteropServices.Marshal.PtrToStringAnsi(after) : "(null)";
                Log.Info(LOG_TAG, "[POST-CALL] OPENP2P_NODE after RunAsModule: " + afterNode);
                OnP2PLog?.Invoke(this, "[调试] RunAsModule后环境变量: " + afterNode);
                
                OnP2PLog?.Invoke(this, $"RunAsModule返回: {_network != null}");

                // A null result ends the worker without attempting RunCmd or Connect.
                if (_network == null)
                {
                    Log.Error(LOG_TAG, "Failed to create P2P network - RunAsModule returned null");
                    OnP2PError?.Invoke(this, "无法创建P2P网络 - RunAsModule返回null");
                    return;
                }

                // 执行命令行配置
                if (!string.IsNullOrEmpty(args))
                {
                    Log.Info(LOG_TAG, "Executing RunCmd: " + args.Replace(token, "***"));
                    _mainHandler?.Post(() => {
                        OnP2PLog?.Invoke(this, "正在配置P2P参数...");
                    });

                    try
                    {
                        // Runs only after RunAsModule has produced a network. A failure here ends
                        // the worker before Connect.
                        Openp2p.Openp2p.RunCmd(args);
                        Log.Info(LOG_TAG, "RunCmd completed");
                    }
                    catch (Exception ex)
                    {
                        Log.Error(LOG_TAG, "RunCmd error: " + ex.Message);
                        _mainHandler?.Post(() => {
                            OnP2PError?.Invoke(this, "RunCmd错误: " + ex.Message);
                        });
                        return;
                    }
                }

                // 4. 连接 P2P 网络
                Log.Info(LOG_TAG, "Calling Connect(30000)...");
                _mainHandler?.Post(() => {
                    OnP2PLog?.Invoke(this, "正在连接P2P网络...");
                });

                bool connected = false;
                try
                {
                    // If _network has already been cleared by StopP2P, the null-conditional call
                    // and the ?? fallback turn that into "not connected" instead of throwing.
                    connected = _network?.Connect(30000) ?? false;
                }
                catch (Exception ex)
                {
                    Log.Error(LOG_TAG, "Connect error: " + ex.Message);
                    _mainHandler?.Post(() => {
                        OnP2PError?.Invoke(this, "连接错误: " + ex.Message);
                    });
                    return;
                }

                Log.Info(LOG_TAG, $"Connect(30000) result: {connected}");

                // A false result ends the worker after posting an error. No keepalive loop starts.
                if (!connected)
                {
                    Log.Error(LOG_TAG, "Failed to connect to P2P network");
                    _mainHandler?.Post(() => {
                        OnP2PError?.Invoke(this, "无法连接到P2P网络");
                    });
                    return;
                }

                Log.Info(LOG_TAG, "P2P connected successfully!");
                _mainHandler?.Post(() => {
                    OnP2PLog?.Invoke(this, "P2P已连接成功!");
                    // The forwarding message applies only to join mode with a local port.
                    if (_role == "2" && !string.IsNullOrEmpty(_localPort))
                    {
                        OnP2PLog?.Invoke(this, $"端口转发已启用: 127.0.0.1:{_localPort} -> {_peerNode}:{_targetPort}");
                    }
                    OnP2PConnected?.Invoke(this, EventArgs.Empty);
                });

                // 保持连接循环
                StartKeepAliveLoopInWorkerThread();

                // The keepalive loop blocks this thread, so this line is logged only after the
                // loop exits.
                Log.Info(LOG_TAG, "=== RunP2PCore END (success) ===");
            }
            catch (Java.Lang.Exception ex)
            {
                Log.Error(LOG_TAG, "Java Exception: " + ex.Message);
                Log.Error(LOG_TAG, "Java Exception Type: " + ex.GetType().Name);
                Log.Error(LOG_TAG, "Java Stack trace: " + ex.StackTrace);
                _mainHandler?.Post(() => {
                    OnP2PError?.Invoke(this, "P2P Java异常: " + ex.Message);
                });
            }
            catch (Exception ex)
            {
                Log.Error(LOG_TAG, "System Exception: " + ex.Message);
                Log.Error(LOG_TAG, "System Exception Type: " + ex.GetType().Name);
                Log.Error(LOG_TAG, "Stack trace: " + ex.StackTrace);
                // The inner exception is logged only when one exists.
                if (ex.InnerException != null)
                {
                    Log.Error(LOG_TAG, "Inner Exception: " + ex.InnerException.Message);
                    Log.Error(LOG_TAG, "Inner Exception Type: " + ex.InnerException.GetType().Name);
                }
                _mainHandler?.Post(() => {
                    OnP2PError?.Invoke(this, "P2P核心错误: " + ex.Message);
                });
            }

            // Reached after the success path or either outer catch. The early returns inside the
            // try skip it.
            Log.Info(LOG_TAG, "=== RunP2PCore END ===");
        }

        // 后台线程保持连接
        private void StartKeepAliveLoopInWorkerThread()
        {
            // Counts passes so that every tenth one is logged, for example passes 10, 20 and 30.
            // Each pass waits on Connect(1000) and then sleeps 1000 ms.
            int loopCount = 0;
            // The loop stops when _running is cleared by OnDestroy or StopP2P, when Connect
            // returns false, or when Connect throws. Both failures post an error to subscribers.
            while (_running && _network != null)
            {
                loopCount++;
                if (loopCount % 10 == 0) // 每10秒打印一次日志
                {
                    Log.Info(LOG_TAG, $"P2P keepalive loop #{loopCount}");
                }

                try
                {
                    // Connect serves as the liveness check on each pass. A false result ends the
                    // loop.
                    if (!_network.Connect(1000))
                    {
                        Log.Error(LOG_TAG, "P2P connection lost");
                        _mainHandler?.Post(() => {
                            OnP2PError?.Invoke(this, "P2P连接已断开");
                        });
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(LOG_TAG, "P2P keepalive error: " + ex.Message);
                    _mainHandler?.Post(() => {
                        OnP2PError?.Invoke(this, "连接错误: " + ex.Message);
                    });
                    break;
                }

                // Because of this sleep, a cleared _running is noticed only after the current
                // Connect call and sleep finish.
                Thread.Sleep(1000);
            }

            Log.Info(LOG_TAG, "P2P keepalive loop ended");
        }

        /// <summary>
        /// Called from OnDestroy on the main thread, so the join below can block it for up to 5
        /// seconds. The flag is cleared first so that the worker can leave its loop during that
        /// wait.
        /// </summary>
        private void StopP2P()
        {
            try
            {
                Log.Info(LOG_TAG, "StopP2P called");
                _running = false;
                
                OnP2PLog?.Invoke(this, "正在停止P2P...");

                // 等待工作线程结束
                if (_p2pWorkerThread != null && _p2pWorkerThread.IsAlive)
                {
                    Log.Info(LOG_TAG, "Waiting for P2P worker thread to stop...");
                    // Waits at most 5000 ms. If the worker is still alive after that, it is left
                    // running and its reference dropped.
                    _p2pWorkerThread.Join(5000);
                    if (_p2pWorkerThread.IsAlive)
                    {
                        Log.Info(LOG_TAG, "Worker thread still alive after join");
                    }
                    _p2pWorkerThread = null;
                }
                
                // A null token removes every pending callback and message. That includes the
                // delayed start queued by OnBind and any queued event posts.
                _mainHandler?.RemoveCallbacksAndMessages(null);
                // Clearing _network also ends a keepalive loop that is still running, on its next
                // check, and lets StartOpenP2POnMainThread start again.
                _network = null;
                Log.Info(LOG_TAG, "P2P stopped successfully");
                
                OnP2PLog?.Invoke(this, "P2P已停止");
            }
            catch (Exception ex)
            {
                Log.Error(LOG_TAG, "StopP2P error: " + ex.Message);
            }
        }

        /// <summary>
        /// Called from OnCreate. Errors are only logged, so the service continues without
        /// foreground status.
        /// </summary>
        private void StartForegroundService()
        {
            try
            {
                string channelId = "openp2p_service_channel";
                string channelName = "OpenP2P Service";

                // Notification channels, and the builder that takes a channel id, exist from API 26
                // (O). Before that, the builder takes the context alone.
                if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.O)
                {
                    // Low importance shows the notification without sound.
                    var channel = new NotificationChannel(channelId, channelName, NotificationImportance.Low);
                    var notificationManager = (NotificationManager)GetSystemService(NotificationService);
                    notificationManager?.CreateNotificationChannel(channel);
                }

                var notification = (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.O
                        ? new Notification.Builder(this, channelId)
                        : new Notification.Builder(this))
                    .SetContentTitle("OpenP2P 服务")
                    .SetContentText("P2P联机服务正在运行")
                    .SetSmallIcon(global::Android.Resource.Drawable.IcDialogInfo)
                    .Build();

                // Android requires a non-zero notification id for StartForeground, hence 1.
                StartForeground(1, notification);
                Log.Info(LOG_TAG, "Foreground service started");
            }
            catch (Exception ex)
            {
                Log.Error(LOG_TAG, "StartForegroundService error: " + ex.Message);
            }
        }

        // 事件转发
        public event EventHandler<string> OnP2PLog;
        /// <summary>
        /// Raised both directly on the worker thread and through posts to the main looper, so
        /// subscribers can run on either thread.
        /// </summary>
        public event EventHandler<string> OnP2PError;
        public event EventHandler OnP2PConnected;
        public event EventHandler<string> OnP2PStatusChanged;
    }

    /// <summary>
    /// Bridges a binding to P2PServiceAndroid. It attaches to the service's events on connect and
    /// detaches from them on disconnect.
    /// </summary>
    public class OpenP2PServiceConnection : Java.Lang.Object, IServiceConnection
    {
        private const string LOG_TAG = "OpenP2PServiceConnection";
        private readonly P2PServiceAndroid _p2pService;

        /// <summary>
        /// Null before the first connection, after a disconnect, and whenever the binder was not a
        /// LocalBinder.
        /// </summary>
        public OpenP2PService Service { get; private set; }

        public OpenP2PServiceConnection(P2PServiceAndroid p2pService)
        {
            _p2pService = p2pService;
        }

        /// <summary>
        /// If the binder is not a LocalBinder, nothing is subscribed and P2PServiceAndroid is never
        /// told of the connection.
        /// </summary>
        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            try
            {
                Log.Info(LOG_TAG, "Service connected");
                var binder = service as OpenP2PService.LocalBinder;
                
                if (binder != null)
                {
                    Service = binder.Service;
                    Service.OnP2PLog += OnP2PLogHandler;
                    Service.OnP2PError += OnP2PErrorHandler;
                    Service.OnP2PConnected += OnP2PConnectedHandler;
                    // Called only after the three handlers are attached, so P2PServiceAndroid sees
                    // events from then on.
                    _p2pService.OnServiceConnected();
                    Log.Info(LOG_TAG, "Service connected successfully");
                }
                else
                {
                    Log.Error(LOG_TAG, "Service binder is not LocalBinder");
                }
            }
            catch (Exception ex)
            {
                Log.Error(LOG_TAG, "OnServiceConnected error: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on whichever thread raised the event, either the worker or the main thread.
        /// </summary>
        private void OnP2PLogHandler(object s, string msg)
        {
            Log.Info(LOG_TAG, "P2P Log: " + msg);
            _p2pService.TriggerLogMessage(msg);
        }

        private void OnP2PErrorHandler(object s, string err)
        {
            Log.Error(LOG_TAG, "P2P Error: " + err);
            _p2pService.TriggerErrorOccurred(err);
        }

        private void OnP2PConnectedHandler(object s, EventArgs e)
        {
            Log.Info(LOG_TAG, "P2P Connected event");
            _p2pService.TriggerCoreStarted();
        }

        /// <summary>
        /// Android calls this when the hosting process is lost, not on a normal unbind. The
        /// handlers are detached before Service is cleared so that the old instance no longer
        /// forwards events.
        /// </summary>
        public void OnServiceDisconnected(ComponentName name)
        {
            try
            {
                Log.Info(LOG_TAG, "Service disconnected");
                if (Service != null)
                {
                    Service.OnP2PLog -= OnP2PLogHandler;
                    Service.OnP2PError -= OnP2PErrorHandler;
                    Service.OnP2PConnected -= OnP2PConnectedHandler;
                }
                Service = null;
                _p2pService.OnServiceDisconnected();
            }
            catch (Exception ex)
            {
                Log.Error(LOG_TAG, "OnServiceDisconnected error: " + ex.Message);
            }
        }
    }
}
