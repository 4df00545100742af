using UnityEngine;

/// <summary>
/// One title of the title list: its name, the background of its quality, the lock icon of a
/// title not got and the new title star.
/// </summary>
public class ChengHaoTemp : MonoBehaviour
{
    public UILabel label;
    public UISprite backGround;
    public GameObject lockIcon;
    public GameObject tipStar;
}
