/*
 * Owns the level gift window and the award data that the window reads. CheckCanAcceptLevelAward
 * turns that data into the canAcceptAward flag and refreshes the main window's reward badge.
 * Loading the prefab builds the window, hides the auto-fight and auto-path indicators and opens a
 * lock screen. Close undoes these steps.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;

/// <summary>
/// 等级礼包窗口类
/// </summary>
public class LevelAwardWindowManager : BaseUIWindowManager
{
    private LevelAwardWindow window;
    private LevelAwardWindowData data;
    /// <summary>
    /// Filled elsewhere and kept across open and close, because Close never resets it.
    /// </summary>
    public LevelAwardPackage levelAwardData = new LevelAwardPackage();
    
    public LevelAwardWindowManager()
    {
    }

    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }
    
    public static LevelAwardWindowManager GetInst()
    {
        if (UIManager.levelAwardWindowManager == null)
        {
            UIManager.levelAwardWindowManager = new LevelAwardWindowManager();
            UIManager.levelAwardWindowManager.VInit();
        }
        return UIManager.levelAwardWindowManager;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/DengjilibaoWindow";
        CanShowFullScreen = true;
        LoadDiKuangWindow = false;
        nUIdepth = 7;
        WindowType = UIWindowType.LEVEL_AWARD;
    }

    protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (m_aObj != null)
        {
            data = UIObject.AddAndCreateConnection<LevelAwardWindowData>(m_aObj);
            // The bound data is also stored in the base class field tm.
            tm = data;
        
            // LevelAwardMod is attached to the row template, and SetPanelData reads it from each
            // row with GetComponent.
            UIObject.AddAndCreateConnection<LevelAwardMod>(data.rowContainerTemplate.gameObject);
            if (window == null)
            {
                window = new LevelAwardWindow();
                window.Init(data);
                AddWindowToList(window);
            }

            if (AutoFightManager.Instance.IsAutoFight)
            {
                MainWindowManager.GetInstance().ShowAutoFight(false);
            }
            
            if (ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.isAutoFindCon)
            {
                MainWindowManager.GetInstance().GetWindow().showAutoFindRoad(false);
            }
            
            // Opens a lock screen behind the window and passes this manager's Close to it as one
            // of its callbacks.
            LockSceneWindowManager.GetInstance().OpenLockScreen(0.5f,GetInst().Close,LockSceneWindowManager.GetInstance().LockSceneOpenCallBack,100);

        }

        // OnOpenCallBack runs even when the load produced no object.
        OnOpenCallBack();
    }


    public void CheckCanAcceptLevelAward()
    {
        LevelAwardPackage levelAwards = GetInst().levelAwardData;
        if (levelAwards == null || PlayerGameInfo.GetInst().Data == null )
        {
            return;
        }
        
        // The first unclaimed level the player has reached sets the flag to true and returns.
        // Example: at player level 25, with level 20 claimed and level 30 unclaimed, the flag is
        // false. At level 30 it becomes true.
        for (int i = 0; i < levelAwards.levelCount; i++)
        {
            if (levelAwards.perLevelData[i].accepted == 0 && PlayerGameInfo.GetInst().Data.Level >= levelAwards.perLevelData[i].level)
            {
                GetInst().levelAwardData.canAcceptAward = true;
                MainWindowManager.GetInstance().showRewardNum();
                return;
            }
        }

        GetInst().levelAwardData.canAcceptAward = false;
        MainWindowManager.GetInstance().showRewardNum();
    }

    /// <summary>
    /// The lock screen is closed, giving the joystick back, and the badge refreshed before base.Close.
    /// </summary>
    public override void Close()
    {
        LockSceneWindowManager.GetInstance().CloseLockScreen();
        
        MainWindowManager.GetInstance().showRewardNum();
        
        base.Close();
        // The window is cleaned and nulled, so the next load builds a fresh one.
        if (window != null)
        {
            window.Clean();
            window = null;
        }
        data = null;
        
        // Restores the indicators hidden in LoadResObjOk, if auto-fight or auto-path is still
        // running.
        if (AutoFightManager.Instance.IsAutoFight)
        {
            MainWindowManager.GetInstance().ShowAutoFight(true);
        }
        
        if (ActorsManager.Instance.SelfPawn != null && ActorsManager.Instance.SelfPawn.isAutoFindCon &&
             MainWindowManager.GetInstance().GetWindow() != null)
        {
            MainWindowManager.GetInstance().GetWindow().showAutoFindRoad(true);
        }
    }
}

public class LevelAwardPackage
{
    /// <summary>
    /// Set only by CheckCanAcceptLevelAward and read for the reward badge.
    /// </summary>
    public bool canAcceptAward;
    /// <summary>
    /// The number of entries in perLevelData that the loops use. It is kept separately from the
    /// list's Count.
    /// </summary>
    public int levelCount;
    public List<PerLevelAwardData> perLevelData = new List<PerLevelAwardData>(8);
}

public class PerLevelAwardData
{
    public int level;
    /// <summary>
    /// 0 means unclaimed and 1 means claimed. ResetBtnState sets it to 1 locally.
    /// </summary>
    public byte accepted;
    /// <summary>
    /// The number of used entries in thisLevelAwardData. Icon slots past this count are hidden.
    /// </summary>
    public byte perLevelAwardCount;
    public List<LevelAwardItemData> thisLevelAwardData = new List<LevelAwardItemData>(6);
}

public class LevelAwardItemData
{
    public byte itemType;
    public int itemID;
    public int itemCount;
    public bool isBind;
}
