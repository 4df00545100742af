/// <summary>
/// Online state of a team member (m_playerStatus).
/// </summary>
public enum EmOfflineState
{
    isOffline = 0,
    isOnline = 1,
}
