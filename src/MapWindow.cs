using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;

/// <summary>
/// The big map window. MapWindowManager draws the map through windowData; the window itself
/// handles the return-to-town button, which uses a return scroll from the backpack.
/// </summary>
public class MapWindow : UIWindow
{
    public MapWindowData windowData;

    public override void Init(Window data)
    {
        windowData = (MapWindowData)data;
        base.Init();
    }

    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        UIEventListener.Get(windowData.returnTownBtn).onClick = OnClickReturnTownBtn;
        UIEventListener.Get(windowData.closeBtnObj).onClick = OnClickCloseBtn;
        UIEventListener.Get(windowData.worldMapBtn).onClick = OnClickWorldMapBtn;
    }

    /// <summary>
    /// Uses the first return scroll in the backpack and closes the map; without one a message
    /// says so.
    /// </summary>
    /// <summary>
    /// Loads the picture of the current map with its points.
    /// </summary>
    public override void Open(bool byuser)
    {
        base.Open(byuser);
        MapWindowManager.GetInstance().InitMapPoint(false);
    }

    /// <summary>
    /// The hero's mark follows the hero.
    /// </summary>
    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        MapWindowManager.GetInstance().RefreshMyHeroPositionInSlgMap();
    }

    public void OnClickReturnTownBtn(GameObject go)
    {
        List<ItemInfo> scrolls = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemType(ItemType.HUICHENG_ROULEAU);
        if (scrolls == null || scrolls.Count == 0)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("没有回城卷轴"), false, false);
            return;
        }
        BackPackManager.GetInstance().SendUseItemServer(scrolls[0].ItemPos);
        MapWindowManager.GetInstance().Close();
    }

    private void OnClickCloseBtn(GameObject go)
    {
        MapWindowManager.GetInstance().Close();
    }

    /// <summary>
    /// The world map; its back button opens this window again.
    /// </summary>
    private void OnClickWorldMapBtn(GameObject go)
    {
        MapWindowManager.GetInstance().Close();
        WorldMapWindowManager.GetInstance().Open();
    }

    public override void Clean()
    {
        base.Clean();
        windowData = null;
    }
}
