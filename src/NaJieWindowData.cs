/*
 * Only stores the ring window's widget references as public fields; it has no methods, so the
 * window code that reads it decides how each one is used.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the ring window: the lottery and its rewards, the timed rewards, the achievements and the ring and role models.
/// </summary>
public class NaJieWindowData : Window
{
    public GameObject achievementListPanel;
    public GameObject achievementScrollBarObj;
    public GameObject chongDouQiBtnObj;
    public GameObject chongDouQiObj;
    public GameObject countDownAreaObj;
    public GameObject countDownRewardDialogObj;
    public GameObject countTimeGetAwardObj;
    public GameObject douQiEffParObj;
    /// <summary>
    /// fourStars and rewardList are lists whose length comes from what is assigned to them, not
    /// from this class.
    /// </summary>
    public List<GameObject> fourStars;
    public GameObject getStarBtn;
    public GameObject lotteryBtnObj;
    public GameObject lotteryObj;
    public GameObject lotteryTemplateObj;
    /// <summary>
    /// maskSpt, remainLotteryNum and timeRewardProgressObj are typed as their widget components;
    /// the other single fields are GameObjects.
    /// </summary>
    public UISprite maskSpt;
    public GameObject model3dObj;
    public GameObject moveTargetObj;
    public GameObject naJieRoleModeParentObj;
    public GameObject najie3dObj;
    public GameObject refreshEffParObj;
    public UILabel remainLotteryNum;
    public List<GameObject> rewardList;
    public GameObject rewardSmallEffect;
    public GameObject scrollBarParentObj;
    public GameObject showAwardBigEffParObj;
    public GameObject templateObj;
    public GameObject timeRewardBtnObj;
    public GameObject timeRewardListParentObj;
    public UITable timeRewardProgressObj;
    public GameObject winningObj;
    public GameObject yindaoBupple;
}
