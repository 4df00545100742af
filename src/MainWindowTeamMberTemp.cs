using UnityEngine;

/// <summary>
/// One team member row of the main window: the member's id, level, hit point bar, occupation
/// icon, online and leader marks and the chat bubble.
/// </summary>
public class MainWindowTeamMberTemp : MonoBehaviour
{
    public int id;
    public new UILabel name;
    public UILabel lv;
    public UISprite blood;
    public UISprite onLineOccSprite;
    public GameObject onLine;
    public GameObject teamLeader;
    public GameObject teamChatInfoObj;
}
