using System;
using UnityEngine;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

/// <summary>
/// Walks the client through its start-up and login stages and keeps the loading bar and its tip
/// up to date. Each stage is also recorded (Dadian) with the record service.
/// </summary>
public class LoginHelper
{
    private static LoginHelper instance = null;

    private float configP = 0f;
    private float perP = 0f;
    private float sceneP = 0f;
    private int connectServerRes = 0;

    /// <summary>
    /// True until the loading window has been shown once.
    /// </summary>
    public bool LoginGameFirstTime = true;

    public static LoginHelper GetInstace()
    {
        if (instance == null)
        {
            instance = new LoginHelper();
        }
        return instance;
    }

    /// <summary>
    /// Share of the data tables loaded, 0 to 1.
    /// </summary>
    public float ConfigP
    {
        get { return configP; }
        set
        {
            configP = value;
            RefreshProgress();
        }
    }

    /// <summary>
    /// Share of the resources preloaded for the role, 0 to 1.
    /// </summary>
    public float PerP
    {
        get { return perP; }
        set
        {
            perP = value;
            RefreshProgress();
        }
    }

    /// <summary>
    /// Share of the scene loaded, 0 to 1.
    /// </summary>
    public float SceneP
    {
        get { return sceneP; }
        set
        {
            sceneP = value;
            RefreshProgress();
        }
    }

    /// <summary>
    /// State of the update info query: 1 asking, 2 answered, 3 unreachable, 9999 incomplete
    /// answer. A failure is shown on the loading tip.
    /// </summary>
    public int ConnectServer_res
    {
        get { return connectServerRes; }
        set
        {
            connectServerRes = value;
            if (value == 3 || value == 9999)
            {
                updateLoadingTips(StringUtil.GetText("连接服务器失败，请检查网络后重新进入游戏"));
            }
        }
    }

    /// <summary>
    /// The bar: half for the tables, a quarter each for the role resources and the scene.
    /// </summary>
    private void RefreshProgress()
    {
        if (WWWObjectManager.GetInst() != null)
        {
            WWWObjectManager.GetInst().updateLoading(configP * 0.5f + perP * 0.25f + sceneP * 0.25f);
        }
    }

    public void updateLoadingTips(string tips)
    {
        LoadingWindowManager.GetInst().SetText(tips);
    }

    /// <summary>
    /// Start: the packaged resource config is read (and unpacked on a new package), and the
    /// logo is shown; when it goes, the update info is asked for.
    /// </summary>
    public void step1()
    {
        Dadian(1);
        FileUnZipManager.GetIns().CheckResConfig();
        WWWObjectManager www = WWWObjectManager.GetInst();
        www.StartCoroutine(www.showTip(string.Empty));
    }

    /// <summary>
    /// A newer client exists: the tip of the given kind (see WWWObjectManager.updateLoading) is
    /// shown and the update starts after delay seconds.
    /// </summary>
    public void step6_1(int tipType, Action update, int delay)
    {
        Dadian(6);
        WWWObjectManager.GetInst().updateLoading(tipType.ToString(), string.Empty);
        if (update == null)
        {
            return;
        }
        if (delay > 0)
        {
            ZLib.Tick.AddDelayCallback(delay, update);
        }
        else
        {
            update();
        }
    }

    /// <summary>
    /// The login stage has started: the login window opens.
    /// </summary>
    public void step7()
    {
        Dadian(7);
        WWWObjectManager.GetInst().updateLoading("3", string.Empty);
        LoginWindowManager.GetInstance().Open();
    }

    /// <summary>
    /// The role data is in (NPC list loaded, or the role entered): its resources load next.
    /// </summary>
    public void step8()
    {
        Dadian(8);
        WWWObjectManager.GetInst().updateLoading("2", string.Empty);
    }

    /// <summary>
    /// Loads a login stage scene (the role selection "xuanren_N"): its asset is loaded, the
    /// level is entered, and the role window is told once it stands.
    /// </summary>
    public void LoadLevelAdditive(string levelName)
    {
        ResourceLoad.LoadScene(levelName, OnLevelAssetLoaded, null, levelName);
    }

    private void OnLevelAssetLoaded(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        Application.LoadLevel(parameter.ToString());
        // The level stands at the end of this frame.
        ZLib.Tick.AddDelayCallback(0f, CreateAndSelectWindowManager.GetInstance().setSceneLoadState);
    }

    /// <summary>
    /// Records that the player reached a stage (analytics point), with the server he chose.
    /// </summary>
    public void Dadian(int point)
    {
        if (WWWObjectManager.GetInst() != null)
        {
            WWWObjectManager.GetInst().StartSendRecordData(point, ConstantConfig.SERVER_ID);
        }
    }
}
