namespace BriraRio.Services;

/// <summary>
/// Data shape for one player entry in the player list room.
/// </summary>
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
/// Common wrapper for player list API results; Data may be null even when Success is true.
/// </summary>
public class ApiResponse<T>
{
    public bool Success { get; set; }
    public string? Message { get; set; }
    public T? Data { get; set; }
}
