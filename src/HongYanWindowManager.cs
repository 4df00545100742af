/*
 * Keeps the state of a full-screen window whose view is built when its resource loads, along with
 * data that outlives the view: server counters, an int-keyed table of HongYanServerInfo and a
 * countdown. LoadResObjOk builds the view and loads a base effect under diZuoEff. Close tears
 * these down, unloads the bundles recorded in effIndex and starts a one-second countdown on
 * hongYanTime. rev69101 stores a server reply and refreshes the view only while the window is
 * open.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using UnityEngine;

public class HongYanWindowManager : BaseUIWindowManager
{
    private static HongYanWindowManager instance;
    /// <summary>
    /// Non-null only from a resource load until Close; HongYanDownTime, rev69101 and
    /// OnLoadDiZuoEffOver treat null here as the window being closed.
    /// </summary>
    private HongYanWindow hongYanWindow;
    private HongYanWindowData data;

    /// <summary>
    /// Maps a model id to the asset bundle file name loaded for this window so Close can unload it;
    /// LoadDiZuoEff uses Add, which throws on a repeated key, so Close must clear the map before
    /// the next load.
    /// </summary>
    public Dictionary<int, string> effIndex = new Dictionary<int, string>(); 

    /// <summary>
    /// Held in seconds: rev69101 divides the server value by 1000 with integer division, so 65500
    /// becomes 65.
    /// </summary>
    public int hongYanTime=0;
    /// <summary>
    /// Set only by rev69101, where num goes here, max goes to hongYanMoneyNum and dayMax goes to
    /// hongYanMoneyMax.
    /// </summary>
    public int hongYanFreeNum=0;
    public int hongYanMoneyNum=0;
    public int hongYanMoneyMax=0;
    public Dictionary<int, HongYanServerInfo> infoData = new Dictionary<int, HongYanServerInfo>(); 

    #region 工具
    public static HongYanWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new HongYanWindowManager();
            instance.VInit();
        }
        return instance;
    }
    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/N_HongyanWindow";
        FullScreen = true;
        LoadDiKuangWindow = true;
        nUIdepth = 3;
        WindowType = UIWindowType.HONG_YAN;
    }
    /// <summary>
    /// base.LoadResObjOk runs first because it sets m_aObj; OnOpenCallBack and the back-button
    /// hookup still run when m_aObj is null.
    /// </summary>
    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            data = UIObject.AddAndCreateConnection<HongYanWindowData>(m_aObj, null);
            tm = data;
            UIObject.AddAndCreateConnection<HongYanShuXingMod>(data.hongYanShuXingMod);
            UIObject.AddAndCreateConnection<HongYanShuXingMod>(data.hongYanShuXingMod1);
            // Close resets hongYanWindow to null, so each load after a close builds a new view,
            // loads the effect and shows the shortcut arrow once.
            if (hongYanWindow == null)
            {
                hongYanWindow = new HongYanWindow();
                AddWindowToList(hongYanWindow);
                hongYanWindow.winData = data;
                TTools.SetLayer(m_aObj.transform, 19);
                hongYanWindow.Init();
                LoadDiZuoEff();
                ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.HongYan);
            }
        }
        OnOpenCallBack();
        DiKuangWindowManager.GetInstance().ChangeBtn(true,Back);
    }

    public bool IsModuleOpened
    {
        get { return _isModuleOpened; }
        set { _isModuleOpened = value; }
    }

    private void OnLoadDiZuoEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        // Ignores the load result when it is empty or the window closed before it arrived; the
        // copy is parented to diZuoEff at local origin with scale 320 on each axis.
        if (obj == null||hongYanWindow==null||hongYanWindow.winData==null) return;
        GameObject go = (UnityEngine.GameObject)GameObject.Instantiate(obj);
        EngineExpand.SetParent(go, hongYanWindow.winData.diZuoEff);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale =new  Vector3(320,320,320);
    }

    private void LoadDiZuoEff()
    {
        // Loads only while diZuoEff has no child, so an effect already attached there is not added
        // twice.
        if (hongYanWindow.winData.diZuoEff.transform.childCount <= 0)
        {
            hongYanWindow.winData.diZuoEff.SetActive(true);
            Table_ModelInfo info = TableManager.GetModelInfo(23518);
            effIndex.Add(23518,info.strFileName);
            ResourceLoad.Load(info.strFileName, OnLoadDiZuoEffOver, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false);
        }
    }
    private bool _isModuleOpened = false;

    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }
    public void Back()
    {
        // The back-button handler is cleared before closing, and then the role info window opens
        // in place of this one.
        DiKuangWindowManager.GetInstance().ChangeBtn(true,null);
        Close();
        RoleInfoWindowManager.GetInst().Open();
    }

    /// <summary>
    /// Tears down in this order: view close, effect bundle and window sound unload, base close,
    /// then removal from the window list and cleanup; data is dropped so the next load creates it
    /// again.
    /// </summary>
    public override void Close()
    {
        if (hongYanWindow != null)
            hongYanWindow.Close();

        UnLoadLeftResources();
        SoundManager.UnLoadSoundRes(WindowSoundSource.HongYan);
        base.Close();
        RemoveWindowFromList(hongYanWindow);
        if (hongYanWindow != null)
        {
            hongYanWindow.Clean();
            hongYanWindow = null;
        }
        data = null;
        // Starts with no delay and repeats every second; the key matches the one HongYanDownTime
        // passes to CancelInvoke.
        TDelayInvok.Instance.InvokeRepeating("HongYanDownTime",HongYanDownTime,0.0f,1.0f);
    }

    private void UnLoadLeftResources()
    {
        if (GetInstance().effIndex.Count >= 0)
        {
            // Unloads from a copied list of the values, then clears the map so LoadDiZuoEff can
            // Add again.
            int num = GetInstance().effIndex.Count;
            List<string> strList = new List<string>(GetInstance().effIndex.Values);
            for (int i = 0; i < num; i++)
            {
                ResourceLoad.UnLoadAssetBundle(strList[i]);
            }
            GetInstance().effIndex.Clear();
        }
    }

    /// <summary>
    /// 检测是否领取过美女
    /// </summary>
    /// <returns></returns>
    public bool CheckHaveGril()
    {
        // An empty table gives false; otherwise the result is true as soon as one entry has starLv
        // above zero, so {0, 2} gives true and {0, 0} gives false.
        if (infoData.Count == 0)
        {
            return false;
        }
        else
        {
            List<HongYanServerInfo> infos = new List<HongYanServerInfo>(infoData.Values);
            for (int i = 0; i < infos.Count; i++)
            {
                if (infos[i].starLv>0)
                    return true;
            }
            return false;
        }
    }
    public  void send69100(int id)
    {
        RequestCommand command = new RequestCommand();
        command.add(69100);
        command.add(id);
        Net.VSendMessage(command);
    }
    public void send69102(int id)
    {
        RequestCommand command = new RequestCommand();
        command.add(69102);
        command.add(id);
        Net.VSendMessage(command);
        SoundManager.Play(1534,WindowSoundSource.HongYan, true);
    }
    public void send69201(short pos,int num,int id)
    {
        RequestCommand command = new RequestCommand();
        command.add(69201);
        command.add(pos);
        command.add(num);
        command.add(id);
        Net.VSendMessage(command);
        SoundManager.Play(1534,WindowSoundSource.HongYan, true);
    }

    public void HongYanDownTime(object obj,ref bool cancelCallBack)
    {
        // Counts down only while the window is closed, and cancels itself once the time reaches
        // zero or the window has been reopened. Starting at 3, three ticks take it to 2, 1 and 0,
        // and the fourth tick cancels.
        if (hongYanTime > 0 && hongYanWindow==null)
        {
            hongYanTime--;
        }
        else
        {
            TDelayInvok.Instance.CancelInvoke("HongYanDownTime");
        }
    }
    public void rev69101(int dayMax,int num,int max,int time,int upDataID,int isSound)
    {
    
        hongYanMoneyMax = dayMax;
        hongYanMoneyNum = max;
        hongYanFreeNum = num;
        hongYanTime = time/1000;
        // The values are stored even while the window is closed; the view refresh and sound 218
        // happen only when the view exists and the window is open.
        if (hongYanWindow != null&&IsOpen)
        {
            hongYanWindow.SetData(true,upDataID,isSound);
            SoundManager.Play(218,WindowSoundSource.HongYan, true);
        }
    }

    #endregion

}

public class HongYanServerInfo
{
    public int id;
    public int starLv;
    public int lv;
    public int exp;
}
