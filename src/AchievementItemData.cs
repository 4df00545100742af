using UnityEngine;

/// <summary>
/// A row of the ring's achievement list and where its go button leads: by map transfer, by
/// walking to a map position or by opening a panel (AchievementGoTagType).
/// </summary>
public class AchievementItemData : MonoBehaviour
{
    public UISprite backgroundSpt;
    public UILabel targetLbl;
    public UILabel desLbl;
    public UILabel awardLbl;
    public UILabel startCountLbl;       //活跃度
    public GameObject finishTipSpr;     //已完成

    public string cacheAchievementName;
    public int cacheNavType;            //0不前往 1地图传送 2自动寻路 3打开面板
    public int cacheMapId;
    public int cacheNavPosX;
    public int cacheNavPosY;
    public int cachePanelId;            //AchievementGoTagType
}
