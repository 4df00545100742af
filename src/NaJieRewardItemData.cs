using UnityEngine;

/// <summary>
/// A reward cell of the ring (纳戒) lottery with the item it shows.
/// </summary>
public class NaJieRewardItemData : MonoBehaviour
{
    public UISprite backgroundSpt;
    public UISprite iconSpt;
    public UISprite qualitySpt;
    public UISprite selectedSpt;
    public int itemModeId;
}
