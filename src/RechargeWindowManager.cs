using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The top-up window: first top-up, daily top-up, the debark and growth funds and the noble
/// gifts. Claims go through JiangLiWindowManager.searchPackage. powner is the attack power shown
/// with the noble model.
/// </summary>
public class RechargeWindowManager : BaseUIWindowManager
{
    private static RechargeWindowManager instance;
    private RechargeWindow window;
    private RechargeWindowData data;

    public int powner;

    public static RechargeWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new RechargeWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/ChongzhiWindow";
        FullScreen = true;
        LoadDiKuangWindow = true;
    }

    /// <summary>
    /// Claims a fund row: id is the row plus 100 for the growth fund or 200 for the debark fund.
    /// </summary>
    public void SendGetFun(int id)
    {
        JiangLiWindowManager.GetInstance().searchPackage(3, (byte)id, 0, 0);
    }

    /// <summary>
    /// Claims the noble gift of a rank (3, 5 or 10).
    /// </summary>
    public void SendGetNoble(int rank)
    {
        JiangLiWindowManager.GetInstance().searchPackage(7, 0, 0, rank);
    }

    /// <summary>
    /// The noble rank changed: the noble panel shows it.
    /// </summary>
    public void RefreshNobleWindow()
    {
        if (window != null)
        {
            window.RefreshNoblePanle();
            window.RefreshNobleRed();
        }
    }

    /// <summary>
    /// Shows the window again after the VIP window, opened from it, closed.
    /// </summary>
    public void RefreshWindowShow()
    {
        if (IsOpen && window != null)
        {
            ShowAndHide(true);
            window.RefreshWindow(0);
        }
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            data = UIObject.AddAndCreateConnection<RechargeWindowData>(m_aObj);
            tm = data;
            window = new RechargeWindow();
            window.Init(data);
            window.SetData(data);
            AddWindowToList(window);
        }
        OnOpenCallBack();
    }

    public override void Close()
    {
        RemoveWindowFromList(window);
        base.Close();
        if (window != null)
        {
            window.Close(true);
            window.Clean();
            window = null;
        }
        data = null;
    }
}
