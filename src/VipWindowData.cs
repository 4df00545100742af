using System;
using UnityEngine;

/// <summary>
/// Widgets of the VIP window: the VIP level page with its plates and gift, the diamond goods page
/// and the VIP experience bar.
/// </summary>
public class VipWindowData : Window
{
    /// <summary>
    /// The VIP level page.
    /// </summary>
    [Serializable]
    public class VipPanel
    {
        public GameObject panelContainer;
        public UITable vipPlatesTable;
        public UICenterOnChild vipPlatesCenter;
        public UITable vipDescriptionTable;
        public UITable vipGiftTable;
        public UILabel isOpenLabel;
        public GameObject purchaseVipGiftPanel;
        public GameObject purchaseVipGiftButton;
        public GameObject purchasedVipGiftButton;
        public UIScrollBar bar;
    }

    /// <summary>
    /// The diamond goods page.
    /// </summary>
    [Serializable]
    public class DiamondGoodsPanel
    {
        public GameObject panelContainer;
        public UITable diamondGoodsTable;
        public UIScrollBar bar;
    }

    /// <summary>
    /// The VIP experience bar.
    /// </summary>
    [Serializable]
    public class VipExpPanel
    {
        public UISlider vipExpBar;
        public UILabel vipExpPercent;
        public UILabel nextVipLevelLabel;
        public UILabel needDiamondsToNextVipLevel;
        public UILabel vipMaxLevelTipsLabel;
    }

    public GameObject closeButton;
    public UIToggle vipToggleButton;
    public UIToggle purchaseDiamondToggleButton;
    public VipPanel vipPanel;
    public DiamondGoodsPanel diamondGoodsPanel;
    public VipExpPanel vipExpPanel;
    public GameObject vipLevelModel;
    public GameObject itemObjectModel;
    public GameObject vipGiftCostObject;
    public UILabel vipGiftCostLabel;
}
