using UnityEngine;

/// <summary>
/// Widgets of a team member slot (and of the player template) of the team window; the team
/// manager connects it to each slot before the window reads them.
/// </summary>
public class TeamMember : MonoBehaviour
{
}
