/*
 * Redeem-code panel: the manager passes its CdkWindowData through SetData, which wires the close
 * and confirm buttons. Confirm sends the entered code through CdkWindowManager, whose isOpenTime
 * flag works as a cooldown, so a second try before it clears only shows a warning.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

public class CdkWindow : UIWindow
{
    private CdkWindowData data;

    public override void Init(Window dat)
    {
        base.Init();
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);
    }

    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
    }
    public override void VInit()
    {
    }
    public void SetData(CdkWindowData Tdata)
    {
        data = Tdata;
        // Assignment replaces any earlier handler, so calling SetData again does not stack clicks.
        UIEventListener.Get(data.closeButton).onClick = OnClose;
        UIEventListener.Get(data.okButton).onClick = OnGetReward;
    }

    private void OnClose(GameObject go)
    {
        CdkWindowManager.GetInst().Close();
    }

    private void OnGetReward(GameObject go)
    {
        string value = data.cdkText.value;
        if (string.IsNullOrEmpty(value))
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("无效的兑换码"), false, false);
        }
        else if (!CdkWindowManager.GetInst().isOpenTime)
        {
            CdkWindowManager.GetInst().SendGet(value);
            CdkWindowManager.GetInst().isOpenTime = true;
            
        }
        else if(CdkWindowManager.GetInst().isOpenTime)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("操作频繁"), false, false);
        }
    }

    
}
