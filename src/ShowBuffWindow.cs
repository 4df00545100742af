/*
 * Window class for the buff popup: Init stores the ShowBuffWindowData, copies its hideChildren
 * setting and sets firstOpen before base.Init runs, and the other overrides only call the base.
 */
using UnityEngine;


using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;

public class ShowBuffWindow : UIWindow
{
    private ShowBuffWindowData showBuffWindowData;
	public ShowBuffWindow()
		: base()
	{
		
	}

    public override void Init(Window data)
    {
        showBuffWindowData = (ShowBuffWindowData)data;
        hideChildren = showBuffWindowData.hideChildren;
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
