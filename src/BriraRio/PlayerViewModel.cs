namespace BriraRio;

/// <summary>
/// One row of the room manager's player list.
/// </summary>
public class PlayerViewModel
{
    public string Id { get; set; } = string.Empty;
    public string Nickname { get; set; } = string.Empty;
    public string Version { get; set; } = string.Empty;
    public bool CanKick { get; set; }

    /// <summary>
    /// First character of the nickname, shown in the round avatar.
    /// </summary>
    public string Initial => string.IsNullOrEmpty(Nickname) ? "" : Nickname[..1];
}
