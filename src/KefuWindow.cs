/*
 * Customer-feedback panel view. The manager calls Init to bind data and then VInit, which wires
 * the open, close and send buttons, so VInit needs data to be set first.
 */
using MelroLix.ARpg.Game;
using UnityEngine;

public class KefuWindow : UIWindow
{
    public KefuWindowData data = null;
    public override void Init(Window dat)
    {
        
        data = ((KefuWindowData)dat);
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
        
        base.VInit();
        UIEventListener.Get(data.kefu_btn.kefu_btn_main).onClick = OnClickKeFuBtn;
        UIEventListener.Get(data.kefu_show_detail.close_btn).onClick = OnClickExitBtn;
        UIEventListener.Get(data.kefu_show_detail.send_btn).onClick = OnClickSengBtn;
    }

    private void OnClickKeFuBtn(GameObject go)
    {
        data.kefu_btn.kefu_panel.SetActive(true);
    }

    public void OnClickExitBtn(GameObject go)
    {
        data.kefu_btn.kefu_panel.SetActive(false);
        KefuWindowManager.GetInstance().Close();
    }

    private void OnClickSengBtn(GameObject go)
    {  

        // Only text that passes GetPlayerInPut goes to the manager, which sends it and closes the
        // panel.
        if (GetPlayerInPut())
        {
            KefuWindowManager.GetInstance().SendPlayersIdea(data.kefu_show_detail.input_by_player.value);
        }

       
    }

    public bool GetPlayerInPut()
    {
        // Under 15 characters shows a message and fails, over 120 fails with no message, and 15 to
        // 120 passes. For example, 14 characters show the message and 121 return false silently.
        if(data.kefu_show_detail.input_by_player.value.Length < 15 || data.kefu_show_detail.input_by_player.value.Length == 0)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("字数不足15，无法发送"));
            return false;
        }
        if(data.kefu_show_detail.input_by_player.value.Length > 120)
        {
            return false;
        }
        return true;
        
    }
}
