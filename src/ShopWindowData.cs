using UnityEngine;

/// <summary>
/// Widgets of the portable shop; currShopOnShow (0 normal, 1 VIP) and refreshTimesLeft are kept
/// by the window.
/// </summary>
public class ShopWindowData : Window
{
    public GameObject normalShop;
    public GameObject vipShop;
    public GameObject goBackBuy;
    public UIPanel shopPanel;
    public UITable itemList;
    public GameObject ShopItemMod;
    public UIScrollBar scrollBar;
    public UITable buyShellSelectUitable;
    public UIToggle lotShellSpr;
    public GameObject shellBtn;
    public GameObject storageBtn;
    public GameObject baiTanBtn;
    public GameObject nonBuy;
    public GameObject refreshBtnObj;
    public UISprite refreshIconSpr;
    public UILabel refreshPriceLbl;
    public UILabel nextRefreshTimeLbl;
    public int currShopOnShow;
    public int refreshTimesLeft;
}
