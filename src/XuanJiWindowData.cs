using System;
using UnityEngine;

/// <summary>
/// Widgets of the play selection window: the instance cards, the exchange shop and the
/// explanation and VIP panels.
/// </summary>
public class XuanJiWindowData : Window
{
    /// <summary>
    /// One instance card.
    /// </summary>
    [Serializable]
    public class InstShowInXuanJi
    {
        public GameObject selfObj;
        public UISprite bgSprite;
        public GameObject checkSpri;
        public UILabel title;
        public GameObject[] starObjs;
        public UITable instProductTable;
    }

    public GameObject instPanel;
    public InstShowInXuanJi[] instTemplateObjs;
    public GameObject enterInstBtn;
    public UILabel todayTimeNumLabel;
    public GameObject shopPanel;
    public UITable shopTable;
    public UILabel shopMoney;
    public UILabel totalMoney;
    public GameObject exchangeBtn;
    public GameObject updateBtn;
    public UILabel updateTimeLabel;
    public GameObject playDesPanel;
    public GameObject playDesBtn;
    public GameObject playDesCloseBtn;
    public GameObject playDesKnowBtn;
    public GameObject vipLevelUpPanel;
    public UILabel vipLevelUpMsg;
    public UILabel vipAddLabel;
    public GameObject beVipBtn;
    public GameObject beVipClose;
    public GameObject moBanItem;
    public GameObject moBanShopItem;
}
