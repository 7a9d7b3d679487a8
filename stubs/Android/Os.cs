// Stand-in for Android: the main looper, handlers, binders, the battery manager, logcat and the
// build version.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        O = 26,
        UpsideDownCake = 34,
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
        }
    }

    public interface IBinder { }

    public class Binder : Java.Lang.Object, IBinder { }

    /// <summary>The main thread: one thread that runs posted callbacks in time order.</summary>
    public sealed class Looper
    {
        private readonly SortedSet<(long Due, long Seq, Handler Owner, Action Action)> _queue = new();
        private readonly Thread _thread;
        private long _seq;

        public static Looper MainLooper { get; } = new();

        private Looper()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public static Looper? MyLooper() => Thread.CurrentThread == MainLooper._thread ? MainLooper : null;

        internal void Enqueue(Handler owner, Action action, long delayMillis)
        {
            lock (_queue)
            {
                _queue.Add((Environment.TickCount64 + Math.Max(0, delayMillis), _seq++, owner, action));
                Monitor.Pulse(_queue);
            }
        }

        internal void RemoveAll(Handler owner)
        {
            lock (_queue)
                _queue.RemoveWhere(item => item.Owner == owner);
        }

        private void Loop()
        {
            while (true)
            {
                Action action;
                lock (_queue)
                {
                    while (_queue.Count == 0 || _queue.Min.Due > Environment.TickCount64)
                        Monitor.Wait(_queue, _queue.Count == 0 ? Timeout.Infinite : (int)(_queue.Min.Due - Environment.TickCount64));
                    var first = _queue.Min;
                    _queue.Remove(first);
                    action = first.Action;
                }
                try
                {
                    action();
                }
                catch (System.Exception ex)
                {
                    Console.Error.WriteLine("E/AndroidRuntime: FATAL EXCEPTION: main " + ex);
                }
            }
        }
    }

    public class Handler
    {
        private readonly Looper _looper;

        public Handler(Looper looper) { _looper = looper; }

        public bool Post(Action action)
        {
            _looper.Enqueue(this, action, 0);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            _looper.Enqueue(this, action, delayMillis);
            return true;
        }

        /// <summary>Only null (every pending callback of this handler) is supported.</summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object? token) => _looper.RemoveAll(this);
    }

    public sealed class PowerManager : Java.Lang.Object
    {
        private readonly HashSet<string> _exempt = new();

        internal PowerManager() { }

        public bool IsIgnoringBatteryOptimizations(string packageName)
        {
            lock (_exempt)
                return _exempt.Contains(packageName);
        }

        /// <summary>What the system's prompt does when the person taps Allow.</summary>
        internal void Exempt(string packageName)
        {
            lock (_exempt)
                _exempt.Add(packageName);
        }
    }
}

namespace Android.Util
{
    /// <summary>Logcat lines on standard error.</summary>
    public static class Log
    {
        public static int Info(string tag, string msg) => Write('I', tag, msg);
        public static int Warn(string tag, string msg) => Write('W', tag, msg);
        public static int Error(string tag, string msg) => Write('E', tag, msg);

        private static int Write(char level, string tag, string msg)
        {
            Console.Error.WriteLine($"{level}/{tag}: {msg}");
            return 0;
        }
    }
}

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text) { _text = text; }

        public static Uri? Parse(string? uriString) => uriString == null ? null : new Uri(uriString);

        public override string ToString() => _text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionRequestIgnoreBatteryOptimizations = "android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS";
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Drawable
        {
            public const int IcDialogInfo = 17301659;
        }
    }
}

namespace _Microsoft.Android.Resource.Designer
{
    public abstract class ResourceConstant { }
}

namespace Java.IO
{
    public sealed class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }

        public string AbsolutePath { get; }
    }
}
