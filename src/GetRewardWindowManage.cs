/*
 * Runs the reward popup's lifecycle. GetInstance lazily creates one shared manager stored on
 * UIManager. LoadResObjOk builds and registers a GetRewardWindow once the prefab arrives, and
 * Close unregisters, cleans and drops it. rewardType is the shared state the window reads when it
 * builds its list.
 */
using System;
using MelroLix.ARpg.Game;
using UnityEngine;

public class GetRewardWindowManage : BaseUIWindowManager
{
    private  GetRewardWindow getRewardWindow;

    private GetRewardWindowData data;

    public int rewardType;

    /// <summary>
    /// 获取单例
    /// </summary>
    /// <returns></returns>
    public static GetRewardWindowManage GetInstance()
    {
        if (UIManager.getRewardWindowManager == null)
        {
            UIManager.getRewardWindowManager = new GetRewardWindowManage();
            UIManager.getRewardWindowManager.VInit();
        }
        return UIManager.getRewardWindowManager;
    }



    /// <summary>
    /// 初始化数据
    /// </summary>
    public override void VInit()
    {
        base.VInit();
    }



    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
           data = m_aObj.GetComponent<GetRewardWindowData>();
            tm = data;
            getRewardWindow = new GetRewardWindow();
            getRewardWindow.Init(data);
            this.AddWindowToList(getRewardWindow);
        }

        // This runs even when loading produced no object, so the opener's callback fires with no
        // window built.
        OnOpenCallBack();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>

    public override void Close()
    {
        // The window leaves the list before base.Close and is then cleaned and released, so a
        // later open builds a fresh one.
        this.RemoveWindowFromList(getRewardWindow);
        base.Close();

        if (getRewardWindow != null)
        {
            getRewardWindow.Clean();
            getRewardWindow = null;
        }

        data = null;
    }
}
