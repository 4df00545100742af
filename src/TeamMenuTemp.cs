using UnityEngine;

/// <summary>
/// Widgets of the team window's menu for another player (look at, chat, kick and the like).
/// </summary>
public class TeamMenuTemp : MonoBehaviour
{
}
