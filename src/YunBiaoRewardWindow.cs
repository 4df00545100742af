/*
 * Defines a window that keeps its YunBiaoRewardWindowData and copies hideChildren from it before
 * the base initialisation; its open, close and listener overrides only call the base versions.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

public class YunBiaoRewardWindow : UIWindow
{

    YunBiaoRewardWindowData yunBiaoRewardWindowData;

    public YunBiaoRewardWindow()
		: base()
	{ 

    }

    public override void Init(Window data)
	{
        yunBiaoRewardWindowData = (YunBiaoRewardWindowData)data;

        hideChildren = yunBiaoRewardWindowData.hideChildren;
		this.firstOpen = true;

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
