/*
 * Manages the batch-use window as a lazily created singleton kept on UIManager. It loads the
 * window prefab, builds a BatchUseWindow over it and passes that window a model id and a bag
 * position. ShowBatchUseWindow shows the panel at once if the prefab is already loaded; otherwise
 * it loads first and shows from the open callback. While the window is open, a lock screen covers
 * the scene and is given Close as its callback.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// Purpose: 批量使用界面窗口管理类
/// </summary>
public class BatchUseWindowManager : BaseUIWindowManager
{
    //相关脚本
    private BatchUseWindow _window;//批量使用界面窗口
    private BatchUseWindowData data;

    public BatchUseWindowManager() { }

    /// <summary>
    /// Created and VInit'd once; later calls return the instance stored on UIManager.
    /// </summary>
    public static BatchUseWindowManager GetInstance()
    {
        if (UIManager.batchUseWindowManager == null)
        {
            UIManager.batchUseWindowManager = new BatchUseWindowManager();
            UIManager.batchUseWindowManager.VInit();
        }
        return UIManager.batchUseWindowManager;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/PiliangWindow";
        LoadDiKuangWindow = false;
        nUIdepth = 10;
        CanShowFullScreen = true;
        ShowWaitAnim = true;
        disPoseAllUI = false;
        WindowType = UIWindowType.BATCH_USE;
    }

    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes) 
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            // Attaches the data component to the loaded object, hands it to a new window, and
            // registers that window before the lock screen goes up.
            data = UIObject.AddAndCreateConnection<BatchUseWindowData>(m_aObj);
            tm = data;
            _window = new BatchUseWindow();
            _window.Init(data);
            NGUITools.SetLayer(m_aObj, 19);

            AddWindowToList(_window);
            if (!LockSceneWindowManager.GetInstance().IsOpen)
            {
                LockSceneWindowManager.GetInstance().OpenLockScreen(0.1f,Close,null,100);//防止场景被点击 无法关闭
            }
        }
        // Called even when loading produced no object.
        OnOpenCallBack();
    }

    public override void Close()
    {
        base.Close();
        RemoveWindowFromList(_window);
        if (_window != null)
        {
            _window.Clean();
            _window = null;
        }
        data = null;
        // Dismisses the lock screen only when its flag allows it.
        if(LockSceneWindowManager.GetInstance().beTipsWindowClose)
        {
            LockSceneWindowManager.GetInstance().CloseLockScreen();
        }   
    }

    public  void ShowBatchUseWindow(int modelId, int itemPosition)
    {
        // Packs the arguments as [modelId, itemPosition], and OpenWindow reads them back by index,
        // so the order must match. For example, (1001, 5) becomes [1001, 5].
        List<int> itemInfo=new List<int>();
        itemInfo.Add(modelId);
        itemInfo.Add(itemPosition);

        if(LoadOver)//界面是否已经加载完毕
        {
            OpenWindow(itemInfo);
        }
        else
        {
            Open(OpenWindow, itemInfo);
        }
    }

    //界面已经加载完毕后打开  只做显示和更新数据
    private void OpenWindow(object itemInfo)
    {
        if (_window == null)
        {
            return;
        }

        // This cast must match the List<int> built in ShowBatchUseWindow.
        List<int> info = (List<int>)itemInfo;
        int modelId = info[0];
        int itemPosition = info[1];
        _window.ShowBatchUsePanel(modelId, itemPosition);
    }
}
