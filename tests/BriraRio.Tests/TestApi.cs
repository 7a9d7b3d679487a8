using System.Runtime.CompilerServices;
using Microsoft.AspNetCore.Builder;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriraRio.Tests;

/// <summary>
/// The API stand-in, run in-process on a free loopback port before any app class reads
/// BRIRARIO_API_BASE, then the app on the device stand-in; the www and device folders are fresh
/// temporary folders.
/// </summary>
public static class TestApi
{
    public static readonly string Www = Directory.CreateTempSubdirectory("brirario-www").FullName;
    public static string Base { get; private set; } = "http://127.0.0.1:0";
    private static WebApplication? _app;

    [ModuleInitializer]
    internal static void Start()
    {
        Environment.SetEnvironmentVariable("BRIRARIO_DEVICE_DIR", Directory.CreateTempSubdirectory("brirario-device").FullName);
        _app = BriraRio.ApiServer.ApiServer.Create(Base, Www);
        _app.StartAsync().GetAwaiter().GetResult();
        Base = _app.Urls.First();
        Environment.SetEnvironmentVariable("BRIRARIO_API_BASE", Base);
        TestPhone.Boot();
    }

    /// <summary>Runs the action with the server down, then starts it again on the same port.</summary>
    public static async Task WhileStoppedAsync(Func<Task> action)
    {
        await _app!.StopAsync();
        try
        {
            await action();
        }
        finally
        {
            _app = BriraRio.ApiServer.ApiServer.Create(Base, Www);
            await _app.StartAsync();
        }
    }

    public static void Put(string name, string content) => File.WriteAllText(Path.Combine(Www, name), content);
}
