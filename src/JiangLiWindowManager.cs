/*
 * Manages the reward hub panel and the online-gift state behind it. Callers fill onLineRewardList
 * through ClearRewardInfo and AddRewardInfo and start the countdown with setCoolingTime. A
 * repeating invoke then decrements coolingTime, marks the reward claimable at zero and, once the
 * panel is loaded, pushes the value to JiangLiWindow. RewardPackageNum counts claimable packages
 * across four managers, and searchPackage sends the package request.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using System.Collections.Generic;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;
using ZLib;

public class JiangLiWindowManager : BaseUIWindowManager
{
    /**在线礼包*/
    public List<ShowItemsInfo> onLineRewardList;

    /**是否能领取在线奖励*/
    public bool canAcceptOnlineReward;

    /**在线奖励冷却时间*/
    public short coolingTime;

    /// <summary>
    /// 可领取奖励数量
    /// </summary>
    private int rewardPackageNum;

    public int RewardPackageNum
    {
        // Recomputed on every read, adding one point each for a claimable online reward, an
        // unsigned thirty-day reward (only when the player's YiHuoFuse is not 1), a claimable
        // level award, and seven-day time left. For example, online claimable plus a level award
        // gives 2.
        get
        {
            rewardPackageNum = 0;
            if (canAcceptOnlineReward)
            {
                rewardPackageNum += 1;
            }
            if (!ThirtyDaysWindowManager.GetInstance().isSignReward && ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.Data != null && ActorsManager.Instance.SelfPawn.Data.YiHuoFuse != 1)
            {
                rewardPackageNum += 1;
            }
            if (LevelAwardWindowManager.GetInst().levelAwardData.canAcceptAward)
            {
                rewardPackageNum += 1;
            }
            if (SevenDayPackageManager.GetInstance().surplusTime > 0)
            {
                rewardPackageNum += 1;
            }

            return rewardPackageNum;
        }
        // The assigned value is ignored. Any assignment, such as RewardPackageNum += 1, only makes
        // the main window refresh its reward count.
        set
        {
            MainWindowManager.GetInstance().showRewardNum();
        }
    }



    private JiangLiWindow jiangLiWindow;
    private JiangLiWindowData data;

    /// <summary>
    /// 礼包界面主面板是否显示
    /// </summary>
    private bool isShowInWindow;

    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static JiangLiWindowManager GetInstance()
    {
        if (UIManager.jiangLiWindow == null)
        {
            UIManager.jiangLiWindow = new JiangLiWindowManager();
            UIManager.jiangLiWindow.VInit();
        }
        return UIManager.jiangLiWindow;
    }

    public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter,info);
        DiKuangWindowManager.GetInstance().OnClickClose(true, null);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public override void VInit()
    {
        base.VInit();
        this.FullScreen = true;	
        strWindowName = "UI/JianglihuizongWindow";
        nUIdepth = 30;
        WindowType = UIWindowType.JIANG_LI;

       
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            JiangLiWindowData windowData = UIObject.AddAndCreateConnection<JiangLiWindowData>(m_aObj);
            // A repeated load reuses the existing window instead of building another.
            if (jiangLiWindow == null)
            {
                jiangLiWindow = new JiangLiWindow();
                jiangLiWindow.Init(windowData);
                this.AddWindowToList(jiangLiWindow);
            }
        }

        OnOpenCallBack();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>

    public override void Close()
    {
        // Unregisters, closes, then cleans so the glow callback stops. Afterwards the lock-scene
        // window is closed and the joystick re-enabled.
        this.RemoveWindowFromList(jiangLiWindow);
        base.Close();

        if (jiangLiWindow != null)
        {
            jiangLiWindow.Clean();
            jiangLiWindow = null;
        }

        data = null;

        LockSceneWindowManager.GetInstance().Close();

        MainWindowManager.GetInstance().JoystickActive = true;
    }

    /// <summary>
    /// 添加奖励Info
    /// </summary>
    /// <param name="info"></param>
    public void AddRewardInfo(ShowItemsInfo info)
    {
        // onLineRewardList stays null until ClearRewardInfo runs, so that must be called first or
        // Add throws NullReferenceException.
        this.onLineRewardList.Add(info);
    }

    /// <summary>
    /// 清空当前Info
    /// </summary>
    public void ClearRewardInfo()
    {
        if (this.onLineRewardList == null)
        {
            this.onLineRewardList = new List<ShowItemsInfo>();
        }
        this.onLineRewardList.Clear();
    }

    /// <summary>
    /// 获取礼包包数据
    /// </summary>
    /// <param name="packageType">包类型</param>
    /// <param name="typeOrlevel">是类型或等级</param>
    public void searchPackage(byte packageType, byte typeOrlevel = 0, int everyDayLevel = 0, int nobleGift = 0)
    {
        // The message is command 66002, the package type byte, then one extra field by type: the
        // typeOrlevel byte for 2 or 3, the everyDayLevel int for 6, or the nobleGift int for 7.
        // Other types, e.g. searchPackage(0) for the online gift, send just the first two values.
        RequestCommand request = new RequestCommand();
        request.add(66002);
        request.add(packageType);
        if (packageType == 3 || packageType == 2)
        {
            request.add(typeOrlevel);
        }
        else if (packageType == 6)
        {
            request.add(everyDayLevel);
        }
        else if (packageType == 7)
        {
            request.add(nobleGift);
        }
        this.Net.VSendMessage(request);
    }

    /// <summary>
    /// 设置领取时间
    /// </summary>
    /// <param name="time"></param>
    public void setCoolingTime(short time)
    {
        // Zero or negative stops any running countdown and clears coolingTime without touching
        // canAcceptOnlineReward.
        if (time <= 0)
        {
            TDelayInvok.Instance.CancelInvoke("OnLineCountDown");
            coolingTime = 0;
            return;
        }
        // Cancelling first leaves a single OnLineCountDown invoke running when the time is reset.
        TDelayInvok.Instance.CancelInvoke("OnLineCountDown");

        coolingTime = time;
        TDelayInvok.Instance.InvokeRepeating("OnLineCountDown", new DelayInfo.CallBack(OnLineCounDown), 0f, 1f);
    }


    void OnLineCounDown(object obj, ref bool cancelCallBack)
    {
        // Runs on the repeating invoke. For example, setCoolingTime(3) reaches 0 on the third
        // call, which stops the invoke, marks the reward claimable and refreshes the main window
        // count.
        coolingTime--;
        if (coolingTime <= 0)
        {
            TDelayInvok.Instance.CancelInvoke("OnLineCountDown");
            canAcceptOnlineReward = true;
            RewardPackageNum += 1;
        }
        // The window is only updated once its prefab has loaded; otherwise the value is just kept
        // for the next Init.
        if (LoadOver)
        {
            jiangLiWindow.setCountDownTime(coolingTime);
        }
    }

    public bool IsShowInWindow
    {
        get
        {
            return isShowInWindow;
        }
        set
        {
            // Setting the flag also pushes it to the main window's hub icon.
            isShowInWindow = value;
            MainWindowManager.GetInstance().ShowJiangLiIcon(this.isShowInWindow);
        }
    }


}
