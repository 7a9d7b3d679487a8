// Stand-in for the phone: it boots the app as MAUI's Android layer does, draws the shown page as
// text and delivers touches, the back key and rotation. Everything shown comes from the app's own
// pages and view model.
using System.Reflection;
using System.Text;
using Android.OS;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;

namespace BriraRio.Device;

public sealed class Phone
{
    public const string Help = "commands: tap N, type N text, tab N, back, rotate, show, quit";

    // Icon font glyphs that stand alone on a touchable, by their Material name.
    private static readonly Dictionary<string, string> Icons = new()
    {
        ["\uE7F4"] = "(bell)", ["\uE5C4"] = "(back)", ["\uE5D5"] = "(refresh)",
    };

    private readonly UiThread _ui;
    private readonly DeviceDisplayInfo _display = new();
    private readonly List<(string Text, Func<string, bool> Answer)> _dialogs = new();
    private readonly List<BindableObject> _touchables = new();
    private Window _window = null!;
    private Page? _shown;
    private volatile bool _inCommand;

    private Phone(UiThread ui) { _ui = ui; }

    /// <summary>The page on the screen.</summary>
    public Page? ShownPage => _shown;

    /// <summary>Boots the app on the main looper, as the Android platform does, and shows its first page.</summary>
    public static Phone Boot()
    {
        var root = Path.GetDirectoryName(Android.App.Application.Context.FilesDir.AbsolutePath)!;
        var ui = new UiThread();
        var phone = new Phone(ui);
        DispatcherProvider.SetCurrent(ui);
        SetEssential(typeof(MainThread), "SetCustomImplementation", (Func<bool>)(() => !ui.IsDispatchRequired), (Action<Action>)(a => ui.Dispatch(a)));
        SetEssential(typeof(Preferences), "SetDefault", new DevicePreferences(Path.Combine(root, "preferences.json")));
        SetEssential(typeof(Clipboard), "SetDefault", new DeviceClipboard());
        SetEssential(typeof(FileSystem), "SetCurrent", new DeviceFileSystem(root));
        SetEssential(typeof(DeviceDisplay), "SetCurrent", phone._display);
        SetEssential(typeof(Launcher), "SetDefault", new DeviceLauncher());
        ui.Run(() =>
        {
            SynchronizationContext.SetSynchronizationContext(ui);
            var mauiApp = MauiProgram.CreateMauiApp();
            var context = new MauiContext(phone.Services(mauiApp.Services));
            var app = mauiApp.Services.GetRequiredService<IApplication>();
            phone._window = (Window)app.CreateWindow(new ActivationState(context));
            phone._window.Handler = new PlainHandler(context);
            phone._window.Page!.Handler = new PlainHandler(context);
            return true;
        });
        phone.Settle();
        return phone;
    }

    private static void SetEssential(Type type, string setter, params object[] implementation)
        => type.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, implementation);

    /// <summary>The app's services, and the dialogs that MAUI asks the platform for.</summary>
    private IServiceProvider Services(IServiceProvider app)
    {
        var services = new ServiceCollection();
        services.AddSingleton<Microsoft.Maui.Animations.IAnimationManager>(new Microsoft.Maui.Animations.AnimationManager(new UiTicker(_ui)));
        services.AddKeyedSingleton<Func<Page, AlertArguments, Task<bool>>>("Microsoft.Maui.Controls.DisplayAlert", (_, _) =>
            (_, alert) => Ask(alert.Cancel == null || alert.Accept == null
                ? $"{alert.Title}\n{alert.Message}\n[1] {alert.Accept ?? alert.Cancel}"
                : $"{alert.Title}\n{alert.Message}\n[1] {alert.Accept}  [2] {alert.Cancel}",
                answer => alert.Accept != null && answer == "1"));
        services.AddKeyedSingleton<Func<Page, PromptArguments, Task<string?>>>("Microsoft.Maui.Controls.DisplayPrompt", (_, _) =>
            (_, prompt) => Ask($"{prompt.Title}\n{prompt.Message}\n(type the text for {prompt.Accept}; an empty line is {prompt.Cancel})",
                answer => answer.Length == 0 ? null : answer));
        services.AddKeyedSingleton<Func<Page, ActionSheetArguments, Task<string?>>>("Microsoft.Maui.Controls.DisplayActionSheet", (_, _) =>
            (_, sheet) =>
            {
                var choices = sheet.Buttons.Prepend(sheet.Destruction).Append(sheet.Cancel).Where(b => b != null).ToList();
                return Ask($"{sheet.Title}\n" + string.Join("  ", choices.Select((c, i) => $"[{i + 1}] {c}")),
                    answer => int.TryParse(answer, out var i) && i >= 1 && i <= choices.Count ? choices[i - 1] : sheet.Cancel);
            });
        return new FallbackProvider(services.BuildServiceProvider(), app);
    }

    private Task<T> Ask<T>(string text, Func<string, T> answer)
    {
        var result = new TaskCompletionSource<T>();
        lock (_dialogs)
            _dialogs.Add((text, line => result.TrySetResult(answer(line))));
        // One that pops up between commands is printed at once; during a command the screen shows it.
        if (!_inCommand)
            Console.WriteLine(Dialog(text));
        return result.Task;
    }

    /// <summary>Runs one command line and returns the screen after the UI has settled.</summary>
    public string Run(string line)
    {
        _inCommand = true;
        try
        {
            return Command(line.Trim());
        }
        finally
        {
            _inCommand = false;
        }
    }

    private static string Dialog(string text) => $"-- dialog --\n{text}\n(the next line answers it)";

    private string Command(string line)
    {
        (string Text, Func<string, bool> Answer)? dialog = null;
        lock (_dialogs)
        {
            if (_dialogs.Count > 0)
            {
                dialog = _dialogs[0];
                _dialogs.RemoveAt(0);
            }
        }
        if (dialog != null)
        {
            _ui.Run(() => dialog.Value.Answer(line));
            return Show();
        }

        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        var n = words.Length > 1 && int.TryParse(words[1], out var number) ? number : 0;
        var done = (words.FirstOrDefault(), n) switch
        {
            ("tap", > 0) when n <= _touchables.Count => _ui.Run(() => Tap(_touchables[n - 1])),
            ("type", > 0) when n <= _touchables.Count && _touchables[n - 1] is Entry entry
                => _ui.Run(() => { entry.Text = words.Length > 2 ? words[2] : ""; return true; }),
            ("tab", > 0) => _ui.Run(() => SelectTab(n - 1)),
            ("back", _) => _ui.Run(() => _window.Page!.SendBackButtonPressed() || true),
            ("rotate", _) => _ui.Run(() => { _display.Rotate(); return true; }),
            ("show", _) => true,
            _ => false,
        };
        return done ? Show() : Help;
    }

    private static bool Tap(BindableObject target)
    {
        if (target is Button button)
        {
            ((IButtonController)button).SendClicked();
            return true;
        }
        if (target is Switch { IsEnabled: true } toggle)
            toggle.IsToggled = !toggle.IsToggled;
        if (target is not View view || view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is not { } tap)
            return true;
        var send = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!;
        send.Invoke(tap, send.GetParameters().Select(p => p.ParameterType.IsInstanceOfType(view) ? view : null).ToArray());
        return true;
    }

    private bool SelectTab(int index)
    {
        var shell = (Shell)_window.Page!;
        var tabs = shell.CurrentItem.Items;
        if (index >= tabs.Count)
            return false;
        shell.CurrentItem.CurrentItem = tabs[index];
        return true;
    }

    /// <summary>
    /// Waits (3 s at most) until the UI thread has been idle a while with no web request open, giving
    /// a newly shown page its handler and appearing.
    /// </summary>
    private void Settle()
    {
        var deadline = Environment.TickCount64 + 3_000;
        while (Environment.TickCount64 < deadline)
        {
            Thread.Sleep(50);
            if (!_ui.IsIdleFor(400))
                continue;
            if (!_ui.Run(ShowCurrentPage))
                break;
        }
    }

    /// <summary>True when the shown page changed.</summary>
    private bool ShowCurrentPage()
    {
        var shell = (Shell)_window.Page!;
        ((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
        var page = shell.CurrentPage;
        if (page == _shown)
            return false;
        _shown?.SendDisappearing();
        page.Handler ??= new PlainHandler(_window.Handler!.MauiContext!);
        _shown = page;
        page.SendAppearing();
        return true;
    }

    /// <summary>The tab bar, the page's title and its visible elements; touchables are numbered.</summary>
    private string Show()
    {
        Settle();
        return _ui.Run(() =>
        {
            var shell = (Shell)_window.Page!;
            var screen = new StringBuilder();
            screen.AppendLine("tabs: " + string.Join("  ", shell.CurrentItem.Items.Select((t, i) =>
                t == shell.CurrentItem.CurrentItem ? $"<{i + 1} {t.Title}>" : $"{i + 1} {t.Title}")));
            screen.AppendLine($"== {_shown?.Title} ==");
            _touchables.Clear();
            var content = new StringBuilder();
            if (_shown is ContentPage page)
                Draw(page.Content, content);
            foreach (var line in content.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries))
                screen.AppendLine("  " + line);
            lock (_dialogs)
                foreach (var dialog in _dialogs.Take(1))
                    screen.AppendLine(Dialog(dialog.Text));
            return screen.ToString();
        });
    }

    private void Draw(Element? element, StringBuilder screen)
    {
        if (element == null || element is VisualElement { IsVisible: false })
            return;
        switch (element)
        {
            case Label label:
                if (!string.IsNullOrEmpty(label.Text) && label.FontFamily != "MaterialIcons")
                    foreach (var text in label.Text.Split('\n', StringSplitOptions.RemoveEmptyEntries))
                        screen.AppendLine(text.TrimEnd('\r'));
                return;
            case Button button:
                screen.AppendLine($"[{Number(button)}] {button.Text}{(button.IsEnabled ? "" : " (disabled)")}");
                return;
            case Entry entry:
                screen.AppendLine($"[{Number(entry)}] 输入: \"{entry.Text}\" ({entry.Placeholder})");
                return;
            case ProgressBar progress:
                screen.AppendLine($"进度条: {progress.Progress * 100:0}%");
                return;
            case Switch toggle:
                screen.AppendLine($"[{Number(toggle)}] 开关: {(toggle.IsToggled ? "on" : "off")}{(toggle.IsEnabled ? "" : " (disabled)")}");
                return;
            case CollectionView list:
                foreach (var item in list.ItemsSource ?? Array.Empty<object>())
                {
                    var row = (View)list.ItemTemplate.CreateContent();
                    row.BindingContext = item;
                    Draw(row, screen);
                }
                return;
            case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                var inner = new StringBuilder();
                var number = Number(view);
                foreach (var child in ((IVisualTreeElement)view).GetVisualChildren().OfType<Element>())
                    Draw(child, inner);
                var lines = inner.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd('\r')).ToList();
                var texts = lines.Where(l => !l.StartsWith('[')).ToList();
                if (texts.Count == 0)
                    texts.AddRange(Glyphs(view));
                screen.AppendLine($"[{number}] {string.Join(" · ", texts)}");
                foreach (var nested in lines.Where(l => l.StartsWith('[')))
                    screen.AppendLine("  " + nested);
                return;
        }
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            Draw(child, screen);
    }

    private static IEnumerable<string> Glyphs(Element element)
        => ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>()
            .SelectMany(child => child is Label { Text: { } text } && Icons.TryGetValue(text, out var name) ? new[] { name } : Glyphs(child));

    private int Number(BindableObject touchable)
    {
        _touchables.Add(touchable);
        return _touchables.Count;
    }

    /// <summary>The dialog services first, then the app's own.</summary>
    private sealed class FallbackProvider(ServiceProvider own, IServiceProvider app) : IServiceProvider, IKeyedServiceProvider
    {
        public object? GetService(Type serviceType) => own.GetService(serviceType) ?? app.GetService(serviceType);

        public object? GetKeyedService(Type serviceType, object? serviceKey)
            => own.GetKeyedService(serviceType, serviceKey) ?? (app as IKeyedServiceProvider)?.GetKeyedService(serviceType, serviceKey);

        public object GetRequiredKeyedService(Type serviceType, object? serviceKey)
            => GetKeyedService(serviceType, serviceKey) ?? throw new InvalidOperationException($"No service {serviceType} {serviceKey}");
    }
}
