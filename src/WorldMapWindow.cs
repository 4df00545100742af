/*
 * View wrapper for the world map: Init casts its data to WorldMapWindowData, copies hideChildren,
 * marks first open, then runs base Init; the other overrides only delegate.
 */
using UnityEngine;

public class WorldMapWindow : UIWindow
{
    private WorldMapWindowData worldMapWindowData;
    public override void Init(Window data)
    {
        worldMapWindowData = (WorldMapWindowData)data;
        hideChildren = worldMapWindowData.hideChildren;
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
