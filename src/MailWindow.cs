using UnityEngine;
/// <summary>
/// Minimal mail window. Every override only forwards to the base class.
/// </summary>
public class MailWindow : UIWindow
{
    private MailWindowData windowData;

    public MailWindow() { }

    public override void Init(Window data)
    {
        // hideChildren and firstOpen are assigned before base.Init. Keep that order if the base
        // reads them during Init.
        windowData = (MailWindowData)data;
        hideChildren = windowData.hideChildren;
        firstOpen = true;
        base.Init();
    }

    //打开窗口
    public override void Open(bool byuser)
    {
        base.Open(byuser);
    }

    /// <summary> 刷新 </summary>
    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
    }

    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
    }

    //关闭界面
    public override void Close(bool byuser)
    {
        base.Close(byuser);
    }
}
