using UnityEngine;

/// <summary>
/// One record of the lucky wheel log: the event's quality star, who turned the wheel, the
/// monsters it brought and the event.
/// </summary>
public class TipsInfo : MonoBehaviour
{
    public UISprite eventSprite;
    public UILabel turnActorName;
    public UILabel monsterName;
    public UILabel eventName;
    public UITable eventtable;
}
