using System.Text.RegularExpressions;
using BriraRio.Device;

namespace BriraRio.Tests;

/// <summary>
/// The app booted once by the device stand-in's start code; tests drive it with the commands a
/// person types and read the screen it prints.
/// </summary>
public static class TestPhone
{
    public static Phone Phone { get; private set; } = null!;

    public static string Screen { get; private set; } = "";

    /// <summary>The screen right after the start.</summary>
    public static string FirstScreen { get; private set; } = "";

    /// <summary>Starts the app once, right after the API stand-in.</summary>
    internal static void Boot()
    {
        Phone = Phone.Boot();
        FirstScreen = Phone.Run("show");
    }

    public static string Run(string command) => Screen = Phone.Run(command);

    /// <summary>Taps the touchable whose line on the screen holds the text.</summary>
    public static string Tap(string text) => Run($"tap {Number(text)}");

    public static string Type(string placeholder, string text) => Run($"type {Number(placeholder)} {text}");

    private static int Number(string text)
    {
        Run("show");
        var match = Regex.Match(Screen, @"\[(\d+)\][^\n]*" + Regex.Escape(text));
        Assert.True(match.Success, $"no touchable '{text}' on\n{Screen}");
        return int.Parse(match.Groups[1].Value);
    }

    /// <summary>Shows the screen until it holds the text (15 s at most).</summary>
    public static string WaitFor(string text)
    {
        var deadline = DateTime.UtcNow.AddSeconds(15);
        while (!Run("show").Contains(text) && DateTime.UtcNow < deadline) { }
        Assert.Contains(text, Screen);
        return Screen;
    }
}
