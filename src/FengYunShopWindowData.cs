using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the honour shop.
/// </summary>
public class FengYunShopWindowData : Window
{
    public List<GameObject> toggles;
    public UITable goodsContainer;
    public GameObject itemModel;
    public UILabel honourPoint;
    public UILabel refreshTime;
    public GameObject refreshBtn;
}
