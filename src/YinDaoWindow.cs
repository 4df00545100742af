using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The guide: a screen lock that blocks other taps (for hard guides) and an arrow on the target
/// object. A tap on the target runs the guide's click callback and then its play-over callback.
/// </summary>
public class YinDaoWindow : UIWindow
{
    public YinDaoWindowData winData;
    private GameObject guideTarget;
    private UIEventListener.VoidDelegate onClickTarget;
    private System.Action onPlayOver;

    public override void Init(Window data)
    {
        winData = (YinDaoWindowData)data;
        base.Init();
    }

    public void OpenLockScreen(float alpha)
    {
        winData.lockScreen.gameObject.SetActive(true);
        winData.lockScreen.alpha = alpha;
    }

    public void CloseLockScreen()
    {
        winData.lockScreen.gameObject.SetActive(false);
    }

    /// <summary>
    /// A tap on the lock screen runs the manager's yinDaoLockScreenClick.
    /// </summary>
    public void LockScreenAddEvent()
    {
        UIEventListener.Get(winData.lockScreen.gameObject).onClick = delegate(GameObject go)
        {
            System.Action click = YinDaoWindowManager.GetInstance().yinDaoLockScreenClick;
            if (click != null)
            {
                click();
            }
        };
    }

    public void hideAllGuides()
    {
        winData.guideArrow.SetActive(false);
        CloseLockScreen();
    }

    /// <summary>
    /// Shows or hides the arrow on the guide's target.
    /// </summary>
    public void hideOrShowTempGuideTargetObject(bool isShow)
    {
        winData.guideArrow.SetActive(isShow && guideTarget != null);
    }

    public void OpenYinDao(YinDaoWindowManager.GUIDE_TYPE type, GameObject guideTargetObject, UIEventListener.VoidDelegate callBack, System.Action guidePlayOverCallBack, bool isHartGuide, int targetPanelDepth)
    {
        RemoveTargetEvent();
        guideTarget = guideTargetObject;
        onClickTarget = callBack;
        onPlayOver = guidePlayOverCallBack;
        if (isHartGuide)
        {
            OpenLockScreen(0.01f);
        }
        else
        {
            CloseLockScreen();
        }
        if (guideTarget != null)
        {
            winData.guideArrow.transform.position = guideTarget.transform.position;
            UIEventListener.Get(guideTarget).onClick += OnClickTarget;
        }
        hideOrShowTempGuideTargetObject(true);
    }

    private void OnClickTarget(GameObject go)
    {
        UIEventListener.VoidDelegate click = onClickTarget;
        System.Action playOver = onPlayOver;
        RemoveTargetEvent();
        hideAllGuides();
        if (click != null)
        {
            click(go);
        }
        if (playOver != null)
        {
            playOver();
        }
    }

    private void RemoveTargetEvent()
    {
        if (guideTarget != null)
        {
            UIEventListener.Get(guideTarget).onClick -= OnClickTarget;
        }
        guideTarget = null;
        onClickTarget = null;
        onPlayOver = null;
    }

    public override void Close(bool byuser)
    {
        RemoveTargetEvent();
        base.Close(byuser);
    }

    public override void Clean()
    {
        base.Clean();
        winData = null;
    }
}
