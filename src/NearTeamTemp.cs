using UnityEngine;

/// <summary>
/// Widgets of a row of the team window's lists of online friends, nearby teams and nearby
/// players.
/// </summary>
public class NearTeamTemp : MonoBehaviour
{
}
