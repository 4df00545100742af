/*
 * Window that stores its ranking data component, then runs base initialization.
 */
using UnityEngine;

public class FengYunBangRankingWindow : UIWindow
{
    public FengYunBangRankingWindowData windowData;

    public override void Init(Window data)
    {
        this.windowData = (FengYunBangRankingWindowData)data; 
        base.Init();
    }
}
