/*
 * Hooks the two buttons of ShiBaiWindowData. Both send the leave request and close through
 * ShiBaiWindowManager, and the to_bianqiang button also sets is_open_bianqiang first.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

public class ShiBaiWindow : UIWindow
{
    public ShiBaiWindowData data;

    public override void Open( bool byuser )
    {
        base.Open(byuser);
    }

    public override void Init(Window dat)
    {
        // data must be set here because VInit reads data.sb. The manager calls Init before VInit.
        data = (ShiBaiWindowData)dat;
        base.Init();

    }

    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
    }

    public override void VInit()
    {
        base.VInit();
        UIEventListener.Get(data.sb.close_btn).onClick = ClosTheWindow;
        UIEventListener.Get(data.sb.to_bianqiang_btn).onClick = OpenTheBianQiang;
    }

    void OpenTheBianQiang(GameObject go)
    {
                    //这里发送退出风云榜的请求
        ShiBaiWindowManager.GetInstance().SendLeftFengYunBang();
        // Set before Close, which does not reset it.
        ShiBaiWindowManager.GetInstance().is_open_bianqiang = true;
        ShiBaiWindowManager.GetInstance().Close();
    }

    void ClosTheWindow( GameObject go ) 
    {
        ShiBaiWindowManager.GetInstance().SendLeftFengYunBang();


        ShiBaiWindowManager.GetInstance().Close();
    }
 
}
