using UnityEngine;

/// <summary>
/// Widgets of the team window: the member slots and the row templates.
/// </summary>
public class TeamWindowData : Window
{
    public GameObject[] teamMemberArr;
    public GameObject mobanWanJia;
    public GameObject mobanNearTeam;
    public GameObject mobanNearPlayer;
    public GameObject mobanOnLineFriend;
    public GameObject mobanLooKOther;
}
