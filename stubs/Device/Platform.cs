// Stand-in for the phone: the platform services that MAUI's Android layer gives the app on a
// phone. The UI thread is the Android stand-in's main looper; preferences, the clipboard, folders,
// the display and the launcher get plain implementations here.
using System.Diagnostics;
using System.Text.Json;
using Android.OS;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;

namespace BriraRio.Device;

/// <summary>
/// The UI thread: work posted here runs on the main looper, and is counted until done; so is each
/// web request until its answer is in, as a person waits for a page to load.
/// </summary>
public sealed class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    private readonly Handler _handler = new(Looper.MainLooper);
    private int _pending;
    private long _lastActivity = Environment.TickCount64;

    public UiThread()
    {
        ActivitySource.AddActivityListener(new ActivityListener
        {
            ShouldListenTo = source => source.Name == "System.Net.Http",
            Sample = (ref ActivityCreationOptions<ActivityContext> _) => ActivitySamplingResult.AllData,
            ActivityStarted = _ => Interlocked.Increment(ref _pending),
            ActivityStopped = _ => Done(),
        });
    }

    public bool IsDispatchRequired => Looper.MyLooper() == null;

    public bool IsIdleFor(int millis)
        => Volatile.Read(ref _pending) == 0 && Environment.TickCount64 - Interlocked.Read(ref _lastActivity) >= millis;

    public bool Dispatch(Action action) => DispatchDelayed(TimeSpan.Zero, action);

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Interlocked.Increment(ref _pending);
        return _handler.PostDelayed(() =>
        {
            try
            {
                action();
            }
            finally
            {
                Done();
            }
        }, (long)delay.TotalMilliseconds);
    }

    private void Done()
    {
        Interlocked.Exchange(ref _lastActivity, Environment.TickCount64);
        Interlocked.Decrement(ref _pending);
    }

    /// <summary>Runs the function on the UI thread and waits for its result.</summary>
    public T Run<T>(Func<T> function)
    {
        if (!IsDispatchRequired)
            return function();
        var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Dispatch(() =>
        {
            try { result.SetResult(function()); }
            catch (Exception ex) { result.SetException(ex); }
        });
        return result.Task.GetAwaiter().GetResult();
    }

    public IDispatcherTimer CreateTimer() => throw new NotSupportedException();

    public IDispatcher? GetForCurrentThread() => this;

    public override void Post(SendOrPostCallback d, object? state) => Dispatch(() => d(state));

    public override void Send(SendOrPostCallback d, object? state) => Run(() => { d(state); return true; });

    public override SynchronizationContext CreateCopy() => this;
}

/// <summary>Preferences kept as JSON in the device folder, so they outlast a restart.</summary>
public sealed class DevicePreferences(string file) : IPreferences
{
    private readonly Dictionary<string, JsonElement> _values =
        File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))! : new();

    public bool ContainsKey(string key, string? sharedName = null)
    {
        lock (_values)
            return _values.ContainsKey(key);
    }

    public void Remove(string key, string? sharedName = null) => Change(() => _values.Remove(key));

    public void Clear(string? sharedName = null) => Change(_values.Clear);

    public void Set<T>(string key, T value, string? sharedName = null)
        => Change(() => _values[key] = JsonSerializer.SerializeToElement(value));

    public T Get<T>(string key, T defaultValue, string? sharedName = null)
    {
        lock (_values)
            return _values.TryGetValue(key, out var value) ? value.Deserialize<T>()! : defaultValue;
    }

    private void Change(Action change)
    {
        lock (_values)
        {
            change();
            File.WriteAllText(file, JsonSerializer.Serialize(_values));
        }
    }
}

/// <summary>A clipboard in memory that prints what is copied.</summary>
public sealed class DeviceClipboard : IClipboard
{
    private string? _text;

    public bool HasText => !string.IsNullOrEmpty(_text);

    public event EventHandler<EventArgs>? ClipboardContentChanged;

    public Task SetTextAsync(string? text)
    {
        _text = text;
        Console.WriteLine($"[device] clipboard: {text}");
        ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
        return Task.CompletedTask;
    }

    public Task<string?> GetTextAsync() => Task.FromResult(_text);
}

/// <summary>The cache and app-data folders, in the device folder.</summary>
public sealed class DeviceFileSystem(string root) : IFileSystem
{
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(root, "cache")).FullName;

    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(root, "files")).FullName;

    public Task<Stream> OpenAppPackageFileAsync(string filename) => throw new FileNotFoundException(filename);

    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(false);
}

/// <summary>A phone's screen: portrait until it is rotated.</summary>
public sealed class DeviceDisplayInfo : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }

    public DisplayInfo MainDisplayInfo { get; private set; } =
        new(1080, 2400, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0);

    public event EventHandler<DisplayInfoChangedEventArgs>? MainDisplayInfoChanged;

    public void Rotate()
    {
        var info = MainDisplayInfo;
        MainDisplayInfo = info.Orientation == DisplayOrientation.Portrait
            ? new(info.Height, info.Width, info.Density, DisplayOrientation.Landscape, DisplayRotation.Rotation90)
            : new(info.Height, info.Width, info.Density, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
        MainDisplayInfoChanged?.Invoke(this, new DisplayInfoChangedEventArgs(MainDisplayInfo));
    }
}

/// <summary>A launcher that prints what it opens.</summary>
public sealed class DeviceLauncher : ILauncher
{
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

    public Task<bool> OpenAsync(Uri uri) => Open(uri.ToString());

    public Task<bool> OpenAsync(OpenFileRequest request) => Open(request.File?.FullPath);

    public Task<bool> TryOpenAsync(Uri uri) => Open(uri.ToString());

    private static Task<bool> Open(string? what)
    {
        Console.WriteLine($"[device] open: {what}");
        return Task.FromResult(true);
    }
}

/// <summary>A plain handler: it draws nothing, and its MauiContext answers the app's services.</summary>
public sealed class PlainHandler(IMauiContext context) : IViewHandler
{
    public IMauiContext? MauiContext => context;
    public IElement? VirtualView { get; private set; }
    IView? IViewHandler.VirtualView => VirtualView as IView;
    public object? PlatformView => null;
    public object? ContainerView => null;
    public bool HasContainer { get; set; }

    public void SetMauiContext(IMauiContext mauiContext) { }
    public void SetVirtualView(IElement view) => VirtualView = view;
    public void UpdateValue(string property) { }
    public void Invoke(string command, object? args = null) { }
    public void DisconnectHandler() => VirtualView = null;
    public Size GetDesiredSize(double widthConstraint, double heightConstraint) => Size.Zero;
    public void PlatformArrange(Rect frame) { }
}

/// <summary>Animation frames on the UI thread, as Android's choreographer gives them.</summary>
public sealed class UiTicker(UiThread ui) : Microsoft.Maui.Animations.ITicker
{
    public bool IsRunning { get; private set; }
    public bool SystemEnabled => true;
    public int MaxFps { get; set; } = 60;
    public Action? Fire { get; set; }

    private bool _scheduled;

    public void Start()
    {
        IsRunning = true;
        if (!_scheduled)
            Frame();
    }

    public void Stop() => IsRunning = false;

    private void Frame()
    {
        _scheduled = true;
        ui.DispatchDelayed(TimeSpan.FromMilliseconds(1000.0 / MaxFps), () =>
        {
            _scheduled = false;
            if (!IsRunning)
                return;
            Fire?.Invoke();
            Frame();
        });
    }
}
