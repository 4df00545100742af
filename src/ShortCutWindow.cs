/*
 * Drives the shortcut-switch panel: a grid of entries, each with lock and unlock objects, that
 * lead to other game windows. Init caches the data, attaches click handlers, dims the backdrop
 * sprite and then sets each entry's locked look from its module's open check. Most handlers follow
 * one pattern: if the module is available and its window is closed, CloseNormalWindow closes this
 * panel and other windows before the target opens; if the window is already open, only the arrow
 * manager's CloseShortCutWindow runs; if the module is unavailable, a system message appears.
 * Tapping the yaPing backdrop dismisses the panel.
 */
using UnityEngine;
using System.Collections.Generic;


using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;



public class ShortCutWindow : UIWindow
{
    private ShortCutWindowData windowData;

    public ShortCutWindow()
        : base()
    {
        
    }

    public override void Init(Window data)
    {
        base.Init();
        // Set before the listeners are attached, because every handler and SetSystemState read it.
        this.windowData = (ShortCutWindowData)data;
        // Listeners are attached to locked entries too; each handler repeats its own availability
        // check, so a locked entry still answers a tap.
        this.InitListen();
        windowData.yaPing.GetComponent<UISprite>().alpha = 0.9f;

        SetSystemState();
    }

    /// <summary>
    /// Runs only from Init, so the locked look reflects module state when the panel was built; a
    /// module that opens while the panel is shown is not updated.
    /// </summary>
    private void SetSystemState()
    {
        if (HongYanWindowManager.GetInstance().IsModuleOpened == true)
        {
            SetSingleOneSys(windowData.hongya, 1);
        }
        else
        {
            SetSingleOneSys(windowData.hongya, 0);
        }
        if (MountWindowManager.GetInstance().IsOpenZuoqi == true)
        {
            SetSingleOneSys(windowData.zuoqi, 1);
        }
        else
        {
            SetSingleOneSys(windowData.zuoqi, 0);
        }
        // jiehun is always shown locked, which matches its handler, since that handler always
        // shows the unavailable message.
        SetSingleOneSys(windowData.jiehun, 0);
        if (DouHunWindowManager.GetInst().IsModuleOpened == true)
        {
            SetSingleOneSys(windowData.douhun, 1);
        }
        else
        {
            SetSingleOneSys(windowData.douhun, 0);
        }
        if (DouYiWindowManager.GetInstance().IsOpened() == true)
        {
            SetSingleOneSys(windowData.douyi, 1);
        }
        else
        {
            SetSingleOneSys(windowData.douyi, 0);
        }
        // jineng, jiazu, renwu, haoyou, chenghao and beibao are always unlocked, and their
        // handlers have no availability check.
        SetSingleOneSys(windowData.jineng, 1);
        // Equipment counts as open only if the status list is non-empty and its first entry is
        // true; the Count test runs first, so index 0 is never read from an empty list.
        if (EquipWindowManager.GetInstance().equipOpenPartStatus.Count == 0 || EquipWindowManager.GetInstance().equipOpenPartStatus[0] == false)
        {
            SetSingleOneSys(windowData.zhuanbei, 0);
        }
        else
        {
            SetSingleOneSys(windowData.zhuanbei, 1);
        }
        SetSingleOneSys(windowData.jiazu, 1);
        SetSingleOneSys(windowData.renwu, 1);
        if (PlayerGameInfo.GetInst().NajieIsOpen == true)
        {
            SetSingleOneSys(windowData.najie, 1);
        }
        else
        {
            SetSingleOneSys(windowData.najie, 0);
        }
        if (AnOtherFireManager.GetInstance().IsOpenFire == true)
        {
            SetSingleOneSys(windowData.yihuo, 1);
        }
        else
        {
            SetSingleOneSys(windowData.yihuo, 0);
        }
        SetSingleOneSys(windowData.haoyou, 1);
        SetSingleOneSys(windowData.chenghao, 1);
        SetSingleOneSys(windowData.beibao, 1);
    }

    /// <summary>
    /// 设置单个功能开启关闭
    /// </summary>
    /// <param name="shortCutTemp"></param>
    /// <param name="p"></param>
    private void SetSingleOneSys(ShortCutWindowData.ShortCutTemp shortCutTemp, int p)
    {
        // p works as a flag: 0 locks and any other value unlocks. Only the lock branch sets the
        // sprite alpha (0.5); the unlock branch leaves alpha as it is.
        if (p == 0)
        {
            shortCutTemp.selfObj.GetComponent<UISprite>().alpha = 0.5f;
            shortCutTemp.lockObj.SetActive(true);
            shortCutTemp.UnLockObj.SetActive(false);
        }
        else
        {
            shortCutTemp.lockObj.SetActive(false);
            shortCutTemp.UnLockObj.SetActive(true);
        }
    }

    private void InitListen()
    {
        UIEventListener.Get(windowData.beibao.selfObj).onClick = OnClikSysBtnBeiBao;
        UIEventListener.Get(windowData.chenghao.selfObj).onClick = OnClikSysBtnChenghao;
        UIEventListener.Get(windowData.haoyou.selfObj).onClick = OnClikSysBtnHaoyou;
        UIEventListener.Get(windowData.yihuo.selfObj).onClick = OnClikSysBtnyihuo;
        UIEventListener.Get(windowData.najie.selfObj).onClick = OnClikSysBtnNajie;
        UIEventListener.Get(windowData.renwu.selfObj).onClick = OnClikSysBtnRenwu;
        UIEventListener.Get(windowData.jiazu.selfObj).onClick = OnClikSysBtnJiazu;
        UIEventListener.Get(windowData.zhuanbei.selfObj).onClick = OnClikSysBtnZhuanbei;
        UIEventListener.Get(windowData.jineng.selfObj).onClick = OnClikSysBtnJineng;
        UIEventListener.Get(windowData.douyi.selfObj).onClick = OnClikSysBtnDouyi;
        UIEventListener.Get(windowData.douhun.selfObj).onClick = OnClikSysBtnDouhun;
        UIEventListener.Get(windowData.jiehun.selfObj).onClick = OnClikSysBtJiehun;
        UIEventListener.Get(windowData.zuoqi.selfObj).onClick = OnClikSysBtnZuoqi;
        UIEventListener.Get(windowData.hongya.selfObj).onClick = OnClickSysBtnHongYan;
        UIEventListener.Get(windowData.yaPing.gameObject).onClick = OnClickYaPing;
    }

    /// <summary>
    /// Tapping the backdrop closes the panel through the arrow manager, which also shows the arrow
    /// button and camera again.
    /// </summary>
    private void OnClickYaPing(GameObject go)
    {
        ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
    }

    /// <summary>
    /// When the module is not open, this tap does nothing; unlike the other gated entries, no
    /// message is shown.
    /// </summary>
    private void OnClickSysBtnHongYan(GameObject go)
    {
        if (HongYanWindowManager.GetInstance().IsModuleOpened == true)
        {
            if (HongYanWindowManager.GetInstance().IsOpen == false)
            {
                // CloseNormalWindow runs before Open, so its sweep of open windows finishes before
                // the target window exists.
                CloseNormalWindow();
                HongYanWindowManager.GetInstance().Open();
            }
            else
            {
                // Tapping the entry for a window that is already open only dismisses the panel.
                ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
            }
        }
    }
    private void OnClikSysBtnZuoqi(GameObject go)
    {
        if (MountWindowManager.GetInstance().IsOpenZuoqi == true)
        {
            if (MountWindowManager.GetInstance().IsOpen == false)
            {
                CloseNormalWindow();
                MountWindowManager.GetInstance().Open();
            }
            else
            {
                ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
            }
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("功能暂未开启"), false, false);
        }
    }
    private void OnClikSysBtJiehun(GameObject go)
    {
        SystemMessageManager.GetInst().Msg(StringUtil.GetText("功能暂未开启"), false, false);
    }
    private void OnClikSysBtnDouhun(GameObject go)
    {
        if (DouHunWindowManager.GetInst().IsModuleOpened == true)
        {
            if (DouHunWindowManager.GetInst().IsOpen == false)
            {
                CloseNormalWindow();
                DouHunWindowManager.GetInst().Open();
            }
            else
            {
                ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
            }
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("功能暂未开启"), false, false);
        }
    }
    private void OnClikSysBtnDouyi(GameObject go)
    {
        if (DouYiWindowManager.GetInstance().IsOpened() == true)
        {
            if (DouYiWindowManager.GetInstance().IsOpen == false)
            {
                CloseNormalWindow();
                DouYiWindowManager.GetInstance().Open();
            }
            else
            {
                ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
            }
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("功能暂未开启"), false, false);
        }
    }
    private void OnClikSysBtnJineng(GameObject go)
    {
        if (SkillWindowManager.GetInstance().IsOpen == false)
        {
            CloseNormalWindow();
            SkillWindowManager.GetInstance().Open();
        }
        else
        {
            ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
        }
    }
    private void OnClikSysBtnZhuanbei(GameObject go)
    {
        // Same test as in SetSystemState, so the lock icon and this handler always agree.
        if (EquipWindowManager.GetInstance().equipOpenPartStatus.Count == 0 || EquipWindowManager.GetInstance().equipOpenPartStatus[0] == false)
        {

            SystemMessageManager.GetInst().Msg(StringUtil.GetText("功能暂未开启"), false, false);
        }
        else
        {
            if (EquipWindowManager.GetInstance().IsOpen == false)
            {
                CloseNormalWindow();
                EquipWindowManager.GetInstance().Open();
            }
            else
            {
                ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
            }
        }
    }
    private void OnClikSysBtnJiazu(GameObject go)
    {
        if (JiaZuWindowManager.GetInstance().IsOpen == false)
        {
            CloseNormalWindow();
            JiaZuWindowManager.GetInstance().Open();
        }
        else
        {
            ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
        }
    }
    private void OnClikSysBtnRenwu(GameObject go)
    {
        if (TaskWindowManager.GetInstance().IsOpen == false)
        {
            CloseNormalWindow();
            TaskWindowManager.GetInstance().Open();
        }
        else
        {
            ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
        }
    }
    private void OnClikSysBtnNajie(GameObject go)
    {
        // Same gate as the other entries, written as an early return.
        if (PlayerGameInfo.GetInst().NajieIsOpen == false)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("功能暂未开启"), false, false);
            return;
        }

        if (NaJieWindowManager.GetInstance().IsOpen == false)
        {
            CloseNormalWindow();
            // The only target in this panel that is opened with an argument.
            NaJieWindowManager.GetInstance().Open(FromWindow.ROLE_WINDOW);
        }
        else
        {
            ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
        }
    }
    private void OnClikSysBtnyihuo(GameObject go)
    {
        if (AnOtherFireManager.GetInstance().IsOpenFire == true)
        {
            if (AnOtherFireManager.GetInstance().IsOpen == false)
            {
                CloseNormalWindow();
                AnOtherFireManager.GetInstance().Open();
            }
            else
            {
                ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
            }
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("功能暂未开启"), false, false);
        }
    }
    private void OnClikSysBtnHaoyou(GameObject go)
    {
        if (GoodfreindWindowManager.GetInst().IsOpen == false)
        {
            CloseNormalWindow();
            GoodfreindWindowManager.GetInst().Open();
        }
        else
        {
            ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
        }
    }
    private void OnClikSysBtnChenghao(GameObject go)
    {
        if (ChengHaoWindowManager.GetInstance().IsOpen == false)
        {
            CloseNormalWindow();
            ChengHaoWindowManager.GetInstance().Open();
        }
        else
        {
            ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
        }
    }
    private void OnClikSysBtnBeiBao(GameObject go)
    {
        if (BackPackManager.GetInstance().IsOpen == false)
        {
            CloseNormalWindow();
            BackPackManager.GetInstance().Open();
        }
        else
        {
            ShortCutArrowWindowManager.GetInstance().CloseShortCutWindow();
        }
    }
    /// <summary>
    /// Closes this panel first, then every window not in the special list. The arrow manager is
    /// added to the exemptions so the arrow stays, and BackPackManager is removed so it closes with
    /// the rest; List.Remove leaves the list unchanged if BackPackManager was not in it.
    /// </summary>
    public void CloseNormalWindow()
    {
        ShortCutWindowManager.GetInstance().Close();
        List<BaseUIWindowManager> tempSpecialList = UIWindowContorl.GetInstance().GetSpecialWindowList();
        tempSpecialList.Add(ShortCutArrowWindowManager.GetInstance());
        tempSpecialList.Remove(BackPackManager.GetInstance());
        UIWindowContorl.GetInstance().CloseAllWindow(tempSpecialList);
    }
}
