using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the lamp page of the adventure window: the lamp, its rolling copper count, the ten-times results and the effect anchors.
/// </summary>
public class QiYuWindowData : Window
{
    /// <summary>
    /// The pages: 0 lamp, 1 treasure hunt, 2 tarot, 3 book.
    /// </summary>
    public List<GameObject> pages;
    public GameObject tanBao_GiveKeyBtnTip;
    public GameObject tanBao_GiveKeyBackBtnTip;
    public GameObject[] tanBao_BoxRedTips;
    public UIMix DSbjNum;
    public GameObject[] SDCloseSmBtn;
    public GameObject SDSm;
    public GameObject SDSmBtn;
    public UIMix SDaddNum;
    public UILabel SDdayNum;
    public UILabel SDhasJingZuan;
    public GameObject SDplayBtn;
    public UILabel SDtime;
    public GameObject SDts;
    public GameObject explodeEffParObj;
    public GameObject lotteryEffparObj;
    public GameObject moCaEffParObj;
    public List<UILabel> tenResultsNum;
    public GameObject tenTimesBtn;
    public GameObject tenTimesBtnParObj;
    public UILabel tenTimesConsumeLbl;
    public GameObject tenTimesKnownBtn;
    public GameObject tenTimesMovePanel;
}
