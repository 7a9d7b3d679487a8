/*
 * Keeps at most one room membership at a time. A successful create or join stores the room code,
 * this side's player id and whether it is host, then starts a repeating heartbeat timer. Closing,
 * leaving or an unsuccessful heartbeat clears that state and stops the timer. Every request goes
 * through SendAsync, which expects a JSON envelope with Success, Message and Data. TrySendAsync
 * wraps it and turns exceptions and unsuccessful replies into null. Events can be raised on the
 * heartbeat timer's thread-pool thread rather than the UI thread.
 */
using System.Net.Http.Json;
using System.Text.Json;

namespace BriraRio.Services;

public class PlayerInfo
{
    public string Id { get; set; } = string.Empty;
    public string Nickname { get; set; } = string.Empty;
    public string IpAddress { get; set; } = string.Empty;
    public int Port { get; set; }
    public string Version { get; set; } = string.Empty;
    public DateTime JoinedAt { get; set; }
    public int Status { get; set; }
    public DateTime LastHeartbeat { get; set; }
    public string? ProcessId { get; set; }
}

public class CreateRoomResponse
{
    public string RoomCode { get; set; } = string.Empty;
    public string HostPlayerId { get; set; } = string.Empty;
}

/// <summary>
/// Every endpoint here replies with this envelope. Success decides whether Data is used, and
/// Message carries the reason passed to Kicked.
/// </summary>
public class ApiResponse<T>
{
    public bool Success { get; set; }
    public string? Message { get; set; }
    public T? Data { get; set; }
}

/// <summary>
/// Client of the player-list API ({ApiBase}/rooms): the host's room, the guests in it, kicks, and a
/// heartbeat every 5 seconds that reports list changes and a kick. Create and Join never throw.
/// </summary>
public class PlayerListService
{
    private const string HostNickname = "房主";

    private static PlayerListService? _instance;
    public static PlayerListService Instance => _instance ??= new PlayerListService();

    private readonly HttpClient _httpClient = new() { Timeout = TimeSpan.FromSeconds(10) };
    /// <summary>
    /// Web defaults write camelCase property names and read them case-insensitively, so PlayerInfo
    /// matches a camelCase reply.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);
    private static string RoomsUrl => $"{AnnouncementService.ApiBase}/rooms";

    private System.Threading.Timer? _heartbeatTimer;
    private string? _playerId;
    /// <summary>
    /// Comma-joined player ids from the last heartbeat, used to detect list changes. EnterRoom
    /// resets it.
    /// </summary>
    private string _lastPlayerIds = "";

    public bool IsHost { get; private set; }
    public string? CurrentRoomCode { get; private set; }

    public event EventHandler? PlayersChanged;
    public event EventHandler<string>? Kicked;

    public async Task<bool> CreateRoomAsync(string roomCode)
    {
        // The host registers with port 0 and the fixed nickname. The room code in the body is the
        // one the caller generated.
        var body = new { roomCode, nickname = HostNickname, port = 0, version = MainPage.Version };
        var room = await TrySendAsync<CreateRoomResponse>(HttpMethod.Post, RoomsUrl, body);
        // EnterRoom runs only when the server returned a room. The host's player id comes from
        // HostPlayerId in the reply.
        return room != null && EnterRoom(roomCode, room.HostPlayerId, isHost: true);
    }

    public async Task<bool> JoinRoomAsync(string roomCode, string nickname, int port)
    {
        var body = new { nickname, port, version = MainPage.Version };
        var player = await TrySendAsync<PlayerInfo>(HttpMethod.Post, $"{RoomsUrl}/{roomCode}/players", body);
        return player != null && EnterRoom(roomCode, player.Id, isHost: false);
    }

    public async Task CloseRoomAsync()
    {
        // The URL is built before LeaveAsync runs because ClearRoom resets the room code and
        // player id it uses.
        var url = $"{RoomsUrl}/{CurrentRoomCode}?hostPlayerId={_playerId}";
        await LeaveAsync(url);
    }

    public async Task LeaveRoomAsync()
    {
        var url = $"{RoomsUrl}/{CurrentRoomCode}/players/{_playerId}";
        await LeaveAsync(url);
    }

    /// <summary>Empty while in no room; throws when the server cannot be reached.</summary>
    public async Task<List<PlayerInfo>> GetPlayersAsync()
    {
        if (CurrentRoomCode == null)
            return new List<PlayerInfo>();
        var response = await SendAsync<List<PlayerInfo>>(HttpMethod.Get, $"{RoomsUrl}/{CurrentRoomCode}/players", null);
        return response.Data ?? new List<PlayerInfo>();
    }

    public async Task<bool> KickPlayerAsync(string playerId, string reason)
    {
        var body = new { hostPlayerId = _playerId, playerId, reason };
        // Unlike create and join, this calls SendAsync directly, so a network failure or an empty
        // reply throws to the caller. PlayersChanged fires only on success.
        var response = await SendAsync<object>(HttpMethod.Post, $"{RoomsUrl}/{CurrentRoomCode}/kick", body);
        if (response.Success)
        {
            PlayersChanged?.Invoke(this, EventArgs.Empty);
        }
        return response.Success;
    }

    private bool EnterRoom(string roomCode, string playerId, bool isHost)
    {
        CurrentRoomCode = roomCode;
        IsHost = isHost;
        _playerId = playerId;
        _lastPlayerIds = "";
        _heartbeatTimer?.Dispose();
        // Disposing the previous timer first keeps a single heartbeat running. The first tick
        // comes 5 seconds after entering, and the task it starts is not awaited.
        _heartbeatTimer = new System.Threading.Timer(_ => _ = HeartbeatAsync(), null, TimeSpan.FromSeconds(5), TimeSpan.FromSeconds(5));
        PlayersChanged?.Invoke(this, EventArgs.Empty);
        return true;
    }

    /// <summary>Stops the heartbeat and clears the room state, whatever the server answers.</summary>
    private async Task LeaveAsync(string url)
    {
        // State is cleared before the DELETE is awaited, so the heartbeat stops at once. No
        // request is sent when there was no room.
        var wasInRoom = CurrentRoomCode != null;
        ClearRoom();
        if (wasInRoom)
        {
            await TrySendAsync<object>(HttpMethod.Delete, url, null);
        }
    }

    private void ClearRoom()
    {
        _heartbeatTimer?.Dispose();
        _heartbeatTimer = null;
        CurrentRoomCode = null;
        IsHost = false;
        _playerId = null;
    }

    private async Task HeartbeatAsync()
    {
        // Captured before the await so that a reply for an earlier room can be recognised below.
        var roomCode = CurrentRoomCode;
        ApiResponse<List<PlayerInfo>> response;
        try
        {
            response = await SendAsync<List<PlayerInfo>>(HttpMethod.Post, $"{RoomsUrl}/{roomCode}/players/{_playerId}/heartbeat", null);
        }
        catch
        {
            return; // 连不上服务器时不改变任何状态
        }
        // A heartbeat that was under way while the room was left is ignored.
        if (roomCode == null || roomCode != CurrentRoomCode)
            return;

        // Any unsuccessful reply is treated as removal. The room is cleared before Kicked fires,
        // so handlers already see no room.
        if (!response.Success)
        {
            ClearRoom();
            Kicked?.Invoke(this, response.Message ?? "");
            return;
        }

        // Example: players "a" then "b" give "a,b". A different order or a missing player changes
        // the string and raises PlayersChanged.
        var playerIds = string.Join(",", (response.Data ?? new List<PlayerInfo>()).Select(p => p.Id));
        if (playerIds != _lastPlayerIds)
        {
            _lastPlayerIds = playerIds;
            PlayersChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Returns null for exceptions, for replies with Success false, and for successful replies
    /// without Data.
    /// </summary>
    private async Task<T?> TrySendAsync<T>(HttpMethod method, string url, object? body) where T : class
    {
        try
        {
            var response = await SendAsync<T>(method, url, body);
            return response.Success ? response.Data : null;
        }
        catch
        {
            return null;
        }
    }

    private async Task<ApiResponse<T>> SendAsync<T>(HttpMethod method, string url, object? body)
    {
        using var request = new HttpRequestMessage(method, url);
        if (body != null)
        {
            request.Content = JsonContent.Create(body, options: JsonOptions);
        }
        // The status code is not checked: any reply whose body parses as the envelope is returned,
        // and a body that is not JSON throws.
        using var response = await _httpClient.SendAsync(request);
        return await response.Content.ReadFromJsonAsync<ApiResponse<T>>(JsonOptions)
               ?? throw new HttpRequestException("Empty reply");
    }
}
