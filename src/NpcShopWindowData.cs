using UnityEngine;

/// <summary>
/// Widgets of the NPC shop.
/// </summary>
public class NpcShopWindowData : Window
{
    public UITable itemList;
    public UITable buyShellSelectUitable;
    public GameObject ShopItemMod;
    public GameObject shellBtn;
    public UIToggle lotShellSpr;
    public UIScrollBar scrollBar;
}
