// Stand-in for Android: the application context, intents, bound services, activities and the
// foreground notification. What a person would see on the phone is printed as "[device] …" lines.
using Android.App;
using Android.OS;

namespace Android.Content
{
    public enum Bind
    {
        AutoCreate = 1,
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string packageName, string className)
        {
            PackageName = packageName;
            ClassName = className;
        }

        public string PackageName { get; }
        public string ClassName { get; }
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class Intent : Java.Lang.Object
    {
        private readonly Dictionary<string, string?> _extras = new();

        public Intent(string action) { Action = action; }

        public Intent(Context packageContext, Type type) { Component = type; }

        public string? Action { get; }
        public Android.Net.Uri? Data { get; private set; }
        internal Type? Component { get; }

        public Intent PutExtra(string name, string? value)
        {
            _extras[name] = value;
            return this;
        }

        public string? GetStringExtra(string name) => _extras.GetValueOrDefault(name);

        public Intent SetData(Android.Net.Uri? data)
        {
            Data = data;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags) => this;
    }

    /// <summary>
    /// The app's one context: package com.gartelin.brirario, its folders under the device folder
    /// (BRIRARIO_DEVICE_DIR, else brirario-device in the temp folder), system services and bound
    /// services. Service callbacks run on the main looper, as on a phone.
    /// </summary>
    public class Context : Java.Lang.Object
    {
        public const string PowerService = "power";
        public const string NotificationService = "notification";

        private static readonly Handler Main = new(Looper.MainLooper);
        private static readonly PowerManager Power = new();
        private static readonly NotificationManager Notifications = new();
        private static readonly Dictionary<Type, Service> Running = new();
        private static readonly Dictionary<IServiceConnection, (Type Type, Intent Intent)> Connections = new();

        public string PackageName => "com.gartelin.brirario";

        public Java.IO.File FilesDir => Folder("files");

        public Java.IO.File? GetExternalFilesDir(string? type) => Folder("external-files");

        private static Java.IO.File Folder(string name)
        {
            var root = Environment.GetEnvironmentVariable("BRIRARIO_DEVICE_DIR")
                       ?? Path.Combine(Path.GetTempPath(), "brirario-device");
            return new Java.IO.File(Directory.CreateDirectory(Path.Combine(root, name)).FullName);
        }

        public Java.Lang.Object? GetSystemService(string name) => name switch
        {
            PowerService => Power,
            NotificationService => Notifications,
            _ => null,
        };

        public bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            var type = service.Component ?? throw new ArgumentException("Service Intent must be explicit");
            lock (Running)
                Connections[conn] = (type, service);
            Main.Post(() =>
            {
                Service? running;
                bool create;
                lock (Running)
                {
                    if (!Connections.ContainsKey(conn))
                        return;
                    create = !Running.TryGetValue(type, out running);
                    if (create)
                        Running[type] = running = (Service)Activator.CreateInstance(type)!;
                }
                if (create)
                    running!.OnCreate();
                var binder = running!.OnBind(service);
                conn.OnServiceConnected(new ComponentName(PackageName, type.FullName!), binder);
            });
            return true;
        }

        public void UnbindService(IServiceConnection conn)
        {
            (Type Type, Intent Intent) bound;
            lock (Running)
            {
                if (!Connections.Remove(conn, out bound))
                    throw new Java.Lang.Exception("Service not registered: " + conn);
            }
            Main.Post(() =>
            {
                Service? running;
                lock (Running)
                {
                    if (!Running.TryGetValue(bound.Type, out running))
                        return;
                }
                running.OnUnbind(bound.Intent);
                lock (Running)
                {
                    if (Connections.Values.Any(c => c.Type == bound.Type))
                        return;
                    Running.Remove(bound.Type);
                }
                running.OnDestroy();
            });
        }

        public void StartActivity(Intent intent)
        {
            Console.WriteLine($"[device] activity: {intent.Action} {intent.Data}");
            if (intent.Action == Android.Provider.Settings.ActionRequestIgnoreBatteryOptimizations
                && intent.Data?.ToString() == "package:" + PackageName)
                Power.Exempt(PackageName);
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ForegroundService
    {
        TypeDataSync = 1,
    }
}

namespace Android.App
{
    public static class Application
    {
        public static Android.Content.Context Context { get; } = new();
    }

    public enum StartCommandResult
    {
        Sticky = 1,
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public Android.Content.PM.ForegroundService ForegroundServiceType { get; set; }
    }

    public abstract class Service : Android.Content.Context
    {
        public virtual void OnCreate() { }

        public virtual StartCommandResult OnStartCommand(Android.Content.Intent intent, StartCommandFlags flags, int startId)
            => StartCommandResult.Sticky;

        public abstract IBinder OnBind(Android.Content.Intent intent);

        public virtual bool OnUnbind(Android.Content.Intent intent) => false;

        public virtual void OnDestroy() { }

        public void StartForeground(int id, Notification notification)
            => Console.WriteLine($"[device] notification: {notification.Title} | {notification.Text}");
    }

    public enum NotificationImportance
    {
        Low = 2,
    }

    public sealed class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { }
    }

    public sealed class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager() { }

        public void CreateNotificationChannel(NotificationChannel channel) { }
    }

    public sealed class Notification : Java.Lang.Object
    {
        internal string? Title { get; private set; }
        internal string? Text { get; private set; }

        public sealed class Builder
        {
            private readonly Notification _notification = new();

            public Builder(Android.Content.Context context, string channelId) { }

            public Builder(Android.Content.Context context) { }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }

            public Builder SetSmallIcon(int icon) => this;

            public Notification Build() => _notification;
        }
    }
}
