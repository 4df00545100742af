using UnityEngine;

/// <summary>
/// One tier row of the daily recharge page: its button with text, sprite and jingzuan icon, and
/// up to four award items.
/// </summary>
public class EveryDayItem : MonoBehaviour
{
    public GameObject clickButton;
    public UILabel buttonText;
    public UISprite buttonImg;
    public UISprite jingzuanImg;
    public itemSpriteData item1;
    public itemSpriteData item2;
    public itemSpriteData item3;
    public itemSpriteData item4;
}
