/*
 * Window wrapper that keeps the passed Window data as FuBenTaoLunWindowData, then runs base
 * initialisation.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using UnityEngine;


public class FuBenTaoLunWindow : UIWindow
{
    public  FuBenTaoLunWindowData windowData;

    public FuBenTaoLunWindow()
    { }

    public override void Init(Window data)
    {
        this.windowData = (FuBenTaoLunWindowData)data;
        base.Init();
    }
}
