using UnityEngine;

/// <summary>
/// An attachment slot of a mail: the item's icon, quality frame and count.
/// </summary>
public class GoodsInfoData : MonoBehaviour
{
    public UISprite iconSpt;
    public UISprite qualitySpt;
    public UILabel countLbl;
}
