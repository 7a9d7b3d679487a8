/*
 * Downloads a zip archive from a URL into the app cache, extracts it and finds the first APK
 * inside, reporting progress and status through events. One shared instance comes from Instance,
 * and StartUpdateAsync runs DownloadAndExtractAsync under a fresh cancellation token. Progress
 * goes from 0 to 0.8 while the body streams in, then 0.85 before extracting, 0.9 before the APK
 * search and 1 when DownloadedApkPath is set. The zip is deleted after every attempt, and the
 * extract folder is kept only when an APK was found. After that, Cleanup removes the folder and
 * resets the state.
 */
using System.Net.Http.Headers;
using System.IO;
using System.IO.Compression;

namespace BriraRio.Services;

public class UpdateService
{
    /// <summary>
    /// Created on the first read of Instance and shared by every caller after that.
    /// </summary>
    private static UpdateService? _instance;
    private readonly HttpClient _httpClient;
    private readonly Random _random;
    /// <summary>
    /// Replaced on each StartUpdateAsync, so CancelUpdate affects only the latest run.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;
    /// <summary>
    /// Remembered so that Cleanup can later delete the folder that holds the APK.
    /// </summary>
    private string? _extractDir;

    public static UpdateService Instance => _instance ??= new UpdateService();

    public event EventHandler<double>? ProgressChanged;
    public event EventHandler<string>? StatusChanged;
    public event EventHandler<bool>? UpdateCompleted;

    public bool IsUpdating { get; private set; }
    public double Progress { get; private set; }
    public string StatusMessage { get; private set; }
    public string? DownloadedApkPath { get; private set; }

    private UpdateService()
    {
        _random = new Random();
        _httpClient = new HttpClient
        {
            Timeout = TimeSpan.FromSeconds(30)
        };
        // The User-Agent is chosen once here, so every request from this instance sends the same
        // value.
        SetRandomUserAgent();
    }

    private void SetRandomUserAgent()
    {
        var userAgent = GetRandomUserAgent();
        // Removing the header first leaves exactly one value, and TryAddWithoutValidation takes
        // the string as it is.
        _httpClient.DefaultRequestHeaders.Remove("User-Agent");
        _httpClient.DefaultRequestHeaders.TryAddWithoutValidation("User-Agent", userAgent);
    }

    private string GetRandomUserAgent()
    {
        var browsers = new[] { "Chrome", "Firefox", "Edge", "SamsungBrowser" };
        var browser = browsers[_random.Next(browsers.Length)];
        
        var androidVersions = new[] { "10", "11", "12", "13", "14" };
        var androidVersion = androidVersions[_random.Next(androidVersions.Length)];
        
        // Android 设备型号
        var deviceModels = new[] 
        { 
            "SM-G981B", "SM-S906N", "SM-G998B", "SM-G973F", "SM-N986B", // Samsung Galaxy
            "Pixel 5", "Pixel 6", "Pixel 7", "Pixel 8", "Pixel 8 Pro", // Google Pixel
            "MI 11", "MI 12", "Redmi K40", "Redmi K50", "Redmi Note 12", // Xiaomi
            "OnePlus 9", "OnePlus 10", "OnePlus 11", // OnePlus
            "OPPO Find X5", "vivo X90", // Other
        };
        var deviceModel = deviceModels[_random.Next(deviceModels.Length)];
        
        // Chrome 版本
        var chromeMajor = _random.Next(110, 131);
        var chromeMinor = _random.Next(0, 10);
        var chromeBuild = _random.Next(0, 100);
        
        // Some templates derive other version numbers from the major value; for example, major 120
        // gives 100.0 in the second template and 110 in the Edge template.
        return browser switch
        {
            "Chrome" => $"Mozilla/5.0 (Linux; Android {androidVersion}; {deviceModel}) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/{chromeMajor}.{chromeMinor}.{chromeBuild}.0 Mobile Safari/537.36",
            "Firefox" => $"Mozilla/5.0 (Android {androidVersion}; Mobile; rv:{chromeMajor - 20}.0) Gecko/{chromeMajor - 20}.0 Firefox/{chromeMajor - 20}.0",
            "Edge" => $"Mozilla/5.0 (Linux; Android {androidVersion}; {deviceModel}) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/{chromeMajor}.{chromeMinor}.{chromeBuild}.0 Mobile Safari/537.36 EdgA/{chromeMajor - 10}.{chromeMinor}.{chromeBuild}.0",
            "SamsungBrowser" => $"Mozilla/5.0 (Linux; Android {androidVersion}; {deviceModel}) AppleWebKit/537.36 (KHTML, like Gecko) SamsungBrowser/{_random.Next(20, 25)}.0 Chrome/{chromeMajor}.{chromeMinor}.{chromeBuild}.0 Mobile Safari/537.36",
            _ => $"Mozilla/5.0 (Linux; Android {androidVersion}; {deviceModel}) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/{chromeMajor}.{chromeMinor}.{chromeBuild}.0 Mobile Safari/537.36"
        };
    }

    public async Task StartUpdateAsync(string downloadUrl)
    {
        // A second call during a running update returns at once and raises no events.
        if (IsUpdating)
            return;

        IsUpdating = true;
        Progress = 0;
        DownloadedApkPath = null;
        _cancellationTokenSource = new CancellationTokenSource();

        try
        {
            await DownloadAndExtractAsync(downloadUrl, _cancellationTokenSource.Token);
        }
        catch (OperationCanceledException)
        {
            StatusMessage = "下载已取消";
            StatusChanged?.Invoke(this, StatusMessage);
        }
        catch (Exception ex)
        {
            StatusMessage = $"下载失败: {ex.Message}";
            StatusChanged?.Invoke(this, StatusMessage);
        }
        finally
        {
            IsUpdating = false;
            // Raised after success, cancellation or failure alike; the flag is true only when an
            // APK path was recorded.
            UpdateCompleted?.Invoke(this, !string.IsNullOrEmpty(DownloadedApkPath));
        }
    }

    public void CancelUpdate()
    {
        // Does nothing if no update has been started yet.
        _cancellationTokenSource?.Cancel();
    }

    private async Task DownloadAndExtractAsync(string downloadUrl, CancellationToken cancellationToken)
    {
        var cachePath = Microsoft.Maui.Storage.FileSystem.CacheDirectory;
        // The same five-digit number (10000 to 99999) names both the zip and its extract folder,
        // so the two belong together.
        var randomFolder = _random.Next(10000, 100000).ToString();
        var zipFilePath = Path.Combine(cachePath, $"MCTUpdate_{randomFolder}.zip");
        var extractDir = _extractDir = Path.Combine(cachePath, $"MCTExtract_{randomFolder}");
        
        try
        {
            StatusMessage = "正在下载...";
            StatusChanged?.Invoke(this, StatusMessage);

            // ResponseHeadersRead lets the body stream to disk in chunks instead of being buffered
            // whole; a non-success status throws, and StartUpdateAsync reports the error.
            using (var response = await _httpClient.GetAsync(downloadUrl, HttpCompletionOption.ResponseHeadersRead, cancellationToken))
            {
                response.EnsureSuccessStatusCode();

                // Without a Content-Length header this is 0, and no progress is reported during
                // the download.
                var totalBytes = response.Content.Headers.ContentLength ?? 0;
                var downloadedBytes = 0L;

                using var httpStream = await response.Content.ReadAsStreamAsync(cancellationToken);
                using var fileStream = new FileStream(zipFilePath, FileMode.Create, FileAccess.Write, FileShare.Write, 8192, true);
                
                var buffer = new byte[8192];
                int bytesRead;

                while ((bytesRead = await httpStream.ReadAsync(buffer.AsMemory(0, buffer.Length), cancellationToken)) > 0)
                {
                    await fileStream.WriteAsync(buffer.AsMemory(0, bytesRead), cancellationToken);
                    downloadedBytes += bytesRead;

                    if (totalBytes > 0)
                    {
                        // The download fills the first 80 percent of progress; for example, 5 MB
                        // of 10 MB gives 0.5 × 0.8 = 0.4.
                        Progress = (double)downloadedBytes / totalBytes * 0.8;
                        ProgressChanged?.Invoke(this, Progress);
                    }
                }
            }

            StatusMessage = "正在解压...";
            StatusChanged?.Invoke(this, StatusMessage);
            Progress = 0.85;
            ProgressChanged?.Invoke(this, Progress);

            Directory.CreateDirectory(extractDir);
            
            // Extraction runs off the calling thread; the token can only stop it before it starts,
            // not part-way through.
            await Task.Run(() =>
            {
                ZipFile.ExtractToDirectory(zipFilePath, extractDir);
            }, cancellationToken);

            StatusMessage = "查找安装包...";
            StatusChanged?.Invoke(this, StatusMessage);
            Progress = 0.9;
            ProgressChanged?.Invoke(this, Progress);

            var apkPath = FindApkInDirectory(extractDir);
            
            if (string.IsNullOrEmpty(apkPath))
            {
                // This exception passes through the finally block's cleanup and reaches
                // StartUpdateAsync, which turns it into a failure status.
                throw new Exception("解压后未找到APK文件");
            }

            DownloadedApkPath = apkPath;
            Progress = 1;
            StatusMessage = "下载完成";
            ProgressChanged?.Invoke(this, Progress);
            StatusChanged?.Invoke(this, StatusMessage);
        }
        finally
        {
            try
            {
                // Errors while deleting are swallowed by the empty catch, so cleanup never
                // replaces the original exception.
                if (File.Exists(zipFilePath))
                    File.Delete(zipFilePath);
                // Without an APK nothing in the extract folder is kept.
                if (string.IsNullOrEmpty(DownloadedApkPath) && Directory.Exists(extractDir))
                    Directory.Delete(extractDir, true);
            }
            catch { }
        }
    }

    private string FindApkInDirectory(string directory)
    {
        // The search is recursive; an empty string, not null, means no APK was found.
        var apkFiles = Directory.GetFiles(directory, "*.apk", SearchOption.AllDirectories);
        return apkFiles.FirstOrDefault() ?? string.Empty;
    }

    public void Cleanup()
    {
        // The folder is deleted only when a download succeeded; otherwise DownloadAndExtractAsync
        // has already removed it.
        if (!string.IsNullOrEmpty(DownloadedApkPath))
        {
            try
            {
                // The whole extract folder, also when the APK lay in a subfolder of it.
                var dir = _extractDir;
                if (!string.IsNullOrEmpty(dir) && Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
            catch { }
        }
        
        // Resets the public state but leaves _extractDir and the token source as they are.
        DownloadedApkPath = null;
        Progress = 0;
        IsUpdating = false;
    }
}
