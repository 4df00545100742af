/*
 * Thin window view that casts its Init data to YunBiaoWindowData, copies its hideChildren setting
 * and marks the window as first opened, passing opening, closing and listener setup straight to
 * UIWindow.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;

public class YunBiaoWindow : UIWindow
{
    private YunBiaoWindowData yunBiaoWindowData;

    public override void Init(Window data)
    {
        yunBiaoWindowData = (YunBiaoWindowData)data;
        hideChildren = yunBiaoWindowData.hideChildren;
        firstOpen = true;
        base.Init();
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);
    }

    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
    }

    public override void Close(bool byuser)
    {
        base.Close(byuser);
    }
}
