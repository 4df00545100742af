/*
 * Drives the reward hub panel. Init binds the data, hides every pack icon, wires the entry clicks
 * and sets each entry's red dot or star from the matching reward manager. A rotating glow on the
 * vault runs as a Tick callback held in JiangLiEffRotate; setCountDownTime may re-register it and
 * Clean removes it. The manager's per-second countdown feeds setCountDownTime, and most entry
 * clicks close this panel before opening their target.
 */
using UnityEngine;
using System;
using ZLib;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;


class JiangLiWindow : UIWindow
{
    public JiangLiWindowData jiangLiData;
    /// <summary>
    /// Holds the rotation callback registered with Tick so that Clean and setCountDownTime can
    /// remove it.
    /// </summary>
    private Action JiangLiEffRotate;
    /// <summary>
    /// Accumulated Euler angles for the vault glow; z grows by 15 on each call.
    /// </summary>
    private Vector3 JiangLiEffTemp;


    public override void Init(Window data)
    {
        jiangLiData = (JiangLiWindowData)data;
        base.Init();
        initData();
    }

    private void initData()
    {
        // All five pack icons start hidden and are shown together by the callback scheduled in
        // SetSevenDayData.
        jiangLiData.OnlinePack.packIcon.SetActive(false);
        jiangLiData.SevenDayPack.packIcon.SetActive(false);
        jiangLiData.thirtyDayPack.packIcon.SetActive(false);
        jiangLiData.LevelPack.packIcon.SetActive(false);
        jiangLiData.exchangePack.packIcon.SetActive(false);
        UIEventListener.Get(jiangLiData.vaultObj).onClick = vaultObjonClick;
        UIEventListener.Get(jiangLiData.OnlinePack.selfObjs).onClick = onLinePackageOnClick;
        UIEventListener.Get(jiangLiData.thirtyDayPack.selfObjs).onClick = thirtyDayOnClick;
        UIEventListener.Get(jiangLiData.SevenDayPack.selfObjs).onClick = SenenDayOnClick;
        UIEventListener.Get(jiangLiData.LevelPack.selfObjs).onClick = LevelPackageOnClick;
        UIEventListener.Get(jiangLiData.exchangePack.selfObjs).onClick = openCDKPanel;
        // The vault and yapinObj both just close the panel.
        UIEventListener.Get(jiangLiData.yapinObj).onClick = vaultObjonClick;
        SetVaultData();
        // Seeds the countdown label from the manager's current coolingTime; later values arrive
        // from the manager's countdown.
        setCountDownTime(JiangLiWindowManager.GetInstance().coolingTime);
        setThirtyDaysData();
        SetLevelAwardData();
        SetSevenDayData();

    }

    private void showGuide()
    {
        // The online-gift guide step is shown only when the guide window is open and the current
        // task id equals 9904.
        if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 9904)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.ONLING_GIFT__OPEN_ONLING_GIFT_PANEL, jiangLiData.OnlinePack.selfObjs, null, null, true, 0);
        }
    }
    private void SetSevenDayData()
    {
        if (SevenDayPackageManager.GetInstance().surplusTime > 0)
        {
            EngineExpand.GetChildByName(jiangLiData.packageObjs[2], "提示红点", true).SetActive(true);
        }
        else
        {
            EngineExpand.GetChildByName(jiangLiData.packageObjs[2], "提示红点", true).SetActive(false);
        }
        // When the seven-day entry is not meant to show, it is deactivated, and the table
        // reposition below drops it from the layout.
        if (!SevenDayPackageManager.GetInstance().ShowInJiangLiWindow)
        {
            jiangLiData.SevenDayPack.selfObjs.SetActive(false);
        }
        jiangLiData.huiZongTable.Reposition();

        // Handed to Tick below. When it runs, it re-shows the five icons and then starts the
        // guide; it returns early if no data is bound.
        Action call = () =>
        {
            if (jiangLiData == null)
            {
                return;
            }
            jiangLiData.OnlinePack.packIcon.SetActive(true);
            jiangLiData.SevenDayPack.packIcon.SetActive(true);
            jiangLiData.thirtyDayPack.packIcon.SetActive(true);
            jiangLiData.LevelPack.packIcon.SetActive(true);
            jiangLiData.exchangePack.packIcon.SetActive(true);
            showGuide();
        };

        Tick.AddCallback(call, 0.02f, 1u);

        
    
    }

    private void SetLevelAwardData()
    {
        if (LevelAwardWindowManager.GetInst().levelAwardData.canAcceptAward)
        {
            EngineExpand.GetChildByName(jiangLiData.packageObjs[3], "提示红点", true).SetActive(true);
        }
        else
        {
            EngineExpand.GetChildByName(jiangLiData.packageObjs[3], "提示红点", true).SetActive(false);
        }
    }

    private void SetVaultData()
    {
        // RewardPackageNum is recomputed from four managers on each read; zero or less hides the
        // star and the glow.
        if (JiangLiWindowManager.GetInstance().RewardPackageNum <= 0)
        {
            jiangLiData.tipStar.SetActive(false);
            jiangLiData.vaultObjEff.SetActive(false);
        }
        else
        {
            jiangLiData.tipStar.SetActive(true);
            jiangLiData.vaultObjEff.SetActive(true);
            JiangLiEffTemp = Vector3.zero;
            JiangLiEffRotate = RotateEff;
            // Registers RotateEff with Tick so the glow keeps turning until Clean removes it.
            Tick.AddCallback(JiangLiEffRotate, 0.02f);
        }
    }


    private void RotateEff()
    {
        if (jiangLiData == null)
        {
            return;
        }
        // Each call adds 15 degrees around z, e.g. after four calls the glow sits at 60 degrees.
        JiangLiEffTemp += new Vector3(0, 0, 15);
        jiangLiData.vaultObjEff.transform.localRotation = Quaternion.Euler(JiangLiEffTemp);
    }

    private void setThirtyDaysData()
    {
        // The thirty-day star shows while isSignReward is false.
        if (!ThirtyDaysWindowManager.GetInstance().isSignReward)
        {
            jiangLiData.thirtyDayPack.tipStar.SetActive(true);
        }
        else
        {
            jiangLiData.thirtyDayPack.tipStar.SetActive(false);
        }
    }

    private void thirtyDayOnClick(GameObject go)
    {
        // Closes this panel before opening the thirty-day one; LevelPackageOnClick and
        // SenenDayOnClick follow the same order.
        JiangLiWindowManager.GetInstance().Close();
        ThirtyDaysWindowManager.GetInstance().Open();
    }

    public void setCountDownTime(int seconds)
    {
        // Negative input is clamped, e.g. -5 is shown as 0 seconds.
        if (seconds <= 0)
        {
            seconds = 0;
        }
        jiangLiData.countDownTime.text = string.Format("{0}", TTools.GetHMS(seconds));

        // At zero with the online reward claimable, the label is hidden and the glow and stars are
        // shown.
        if (seconds <= 0 && JiangLiWindowManager.GetInstance().canAcceptOnlineReward)
        {
            jiangLiData.vaultObjEff.SetActive(true);
            jiangLiData.tipStar.SetActive(true);
            if (JiangLiEffRotate == null)
            {
                JiangLiEffRotate = RotateEff;
            }
            // Removing before adding keeps repeated calls at zero from stacking registrations of
            // the same callback.
            Tick.RemoveCallback(JiangLiEffRotate);
            Tick.AddCallback(JiangLiEffRotate, 0.02f);
            jiangLiData.countDownTime.alpha = 0;//设置文字消失
            jiangLiData.OnlinePack.tipStar.SetActive(true);
        }
        else
        {
            jiangLiData.countDownTime.alpha = 1;//设置文字显示
            jiangLiData.OnlinePack.tipStar.SetActive(false);
            // Zero with nothing claimable also hides the label, overriding the alpha set just
            // above.
            if (seconds <= 0 && !JiangLiWindowManager.GetInstance().canAcceptOnlineReward)
            {
                jiangLiData.countDownTime.alpha = 0;
            }
        }
    }

    private void delayShowEff(object obj, ref bool cancelCallBack)
    {
        TDelayInvok.Instance.CancelInvoke("delayShowEff");
    }

    private void onLinePackageOnClick(GameObject go)
    {
        // Only a claimable online reward sends the package request and opens the items window,
        // whose callback shows the whole onLineRewardList. Otherwise a not-yet message is shown.
        if (JiangLiWindowManager.GetInstance().canAcceptOnlineReward)
        {
            JiangLiWindowManager.GetInstance().searchPackage(0);
            // The items window shows the online gift; its OK takes it (searchPackage(1)).
            ShowGetItemsWindowManager.GetInst().sourceWindow = ShowGetItemsWindowManager.SourceWindow.JiangLiWindow;
            ShowGetItemsWindowManager.GetInst().Open((object p) =>
            {
                ShowGetItemsWindowManager.OnShowItems(JiangLiWindowManager.GetInstance().onLineRewardList, JiangLiWindowManager.GetInstance().onLineRewardList.Count, string.Empty, string.Empty);
            }, null);
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("未到领取时间"));
        }
    }

    private void vaultObjonClick(GameObject go)
    {
        // Closing here also stops the glow, because the manager's Close calls Clean.
        JiangLiWindowManager.GetInstance().Close();      
    }

    private void openCDKPanel(GameObject go)
    {
        CdkWindowManager.GetInst().Open();
    }

    private void LevelPackageOnClick(GameObject go)
    {
        JiangLiWindowManager.GetInstance().Close();
        LevelAwardWindowManager.GetInst().Open();
    }
    private void SenenDayOnClick(GameObject go)
    {
        JiangLiWindowManager.GetInstance().Close();
       
        SevenDayPackageManager.GetInstance().OpenSevenDay();
    }

    public override void Clean()
    {
        Tick.RemoveCallback(JiangLiEffRotate);
    }
}
