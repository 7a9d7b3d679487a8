/*
 * Fetches two announcements over HTTP from fixed endpoints under a configurable base address.
 * GetPanelAlertAsync parses a JSON object and returns a PanelAlertData only when it is marked to
 * show and carries a six-character tag. GetBannerTextAsync returns the trimmed response body. Both
 * methods turn network errors, timeouts, bad status codes and malformed JSON into null, so callers
 * only need to test for null.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace BriraRio.Services;

public class AnnouncementService
{
    /// <summary>
    /// Base of every web endpoint of the app (announcements, player list, update file). The
    /// environment variable BRIRARIO_API_BASE points it elsewhere, read once.
    /// </summary>
    public static readonly string ApiBase = Environment.GetEnvironmentVariable("BRIRARIO_API_BASE") ?? "https://api.announcements.example";

    private static readonly string PanelAlertUrl = $"{ApiBase}/PanelAlert";
    private static readonly string BannerUrl = $"{ApiBase}/cloudalert";
    
    private readonly HttpClient _httpClient;

    public AnnouncementService()
    {
        _httpClient = new HttpClient();
        // A request that runs past 10 seconds throws, and the catch blocks below turn that into
        // null.
        _httpClient.Timeout = TimeSpan.FromSeconds(10);
    }

    public async Task<PanelAlertData?> GetPanelAlertAsync()
    {
        try
        {
            var response = await _httpClient.GetStringAsync(PanelAlertUrl);
            var json = JsonNode.Parse(response);

            if (json == null) return null;

            // A missing Show field counts as false. A Show value that is not a JSON boolean makes
            // GetValue throw, which also ends in null.
            var show = json["Show"]?.GetValue<bool>() ?? false;
            if (!show) return null;

            var tagId = json["TagID"]?.ToString() ?? "";
            var text = json["Text"]?.ToString() ?? "";

            // A missing TagID becomes the empty string and is rejected as well. For example "AB12"
            // (four characters) returns null, while "AB12CD" passes.
            if (string.IsNullOrEmpty(tagId) || tagId.Length != 6)
            {
                return null;
            }

            // Escaped "\n" sequences and real newlines both become the platform newline. Real
            // newlines are replaced first, so the inserted ones are not expanded again.
            text = text.Replace("\n", Environment.NewLine).Replace("\\n", Environment.NewLine);

            return new PanelAlertData
            {
                TagId = tagId,
                Text = text,
                Show = true
            };
        }
        catch
        {
            return null;
        }
    }

    public async Task<string?> GetBannerTextAsync()
    {
        try
        {
            var response = await _httpClient.GetAsync(BannerUrl);
            // A non-success status code throws here and ends in null, so an error page is never
            // returned as banner text.
            response.EnsureSuccessStatusCode();
            
            var content = await response.Content.ReadAsStringAsync();
            
            // A body that is empty or only whitespace means there is no banner.
            if (!string.IsNullOrWhiteSpace(content))
            {
                return content.Trim();
            }
            
            return null;
        }
        catch
        {
            return null;
        }
    }
}

/// <summary>
/// Show is always true on objects built by GetPanelAlertAsync, because a hidden alert returns null
/// instead.
/// </summary>
public class PanelAlertData
{
    public bool Show { get; set; }
    public string TagId { get; set; } = "";
    public string Text { get; set; } = "";
}

public class BannerData
{
    public bool Show { get; set; }
    public string Text { get; set; } = "";
    public string Type { get; set; } = "info";
}
