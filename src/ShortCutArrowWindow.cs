/*
 * The arrow button hides itself, opens the shortcut window and hides the camera of the window
 * recorded as the source. The two public methods take a flag so that passing true reverses these
 * steps.
 */
using MelroLix.ARpg.Game;
using UnityEngine;

public class ShortCutArrowWindow : UIWindow
{

    private ShortCutArrowWindowData windowData;
    public override void Init(Window data)
    {
        base.Init();
        windowData = (ShortCutArrowWindowData)data;

        UIEventListener.Get(windowData.arrowBtn).onClick = OnClickArrowBtn;

    }


    private void OnClickArrowBtn(GameObject go)
    {
        ShowOrHideArrowBtn(false);
        MelroLix.ARpg.Game.ShortCutWindowManager.GetInstance().Open();
        ShowHideCamera(false);

    }

    public void ShowHideCamera(bool flag)
    {
        // Only the ZuoQi and YiHuo sources have a camera to switch. Any other source does nothing.
        switch (ShortCutArrowWindowManager.GetInstance().SourceWindow)
        {
            case ShortCutArrowWindowManager.FromWindow.ZuoQi:
                MountWindowManager.GetInstance().ShowHideCamera(flag);
                break;
            case ShortCutArrowWindowManager.FromWindow.YiHuo:
                AnOtherFireManager.GetInstance().ShowHideCamera(flag);
                break;
            default:
                break;
        }
    }

    public void ShowOrHideArrowBtn(bool flag)
    {
        windowData.arrowBtn.SetActive(flag);
    }


}
