/*
 * Runs the shop window's lifecycle and sends its shop list requests. GetInst creates one instance
 * on first use, stores it on UIManager and runs VInit to set the prefab path and display options.
 * When the prefab loads, LoadResObjOk connects the data components, creates the window if none
 * exists, hooks the back button, then requests the type 1 list. Close tears down the window and
 * clears data, so the next load builds a fresh window.
 */
using MelroLix;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using UnityEngine;

public class FengYunShopWindowManager : BaseUIWindowManager {

    private FengYunShopWindow window;
    private FengYunShopWindowData data;
    public FengYunShopBack shopGoodsList;
    /// <summary>
    /// The window writes this from the latest normal-shop reply, and reads it back for the refresh
    /// confirm prompt.
    /// </summary>
    public int nextRefreshCost;

    public FengYunShopWindow GetWindow()
    {
        if (window == null)
        {
            return null;
        }
        return window;
    }

    public override void Open(CallBackDelegate openCallBack, object parameter ,LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }

    public static FengYunShopWindowManager GetInst()
    {
        if (UIManager.fengYunShopWindowManager == null)
        {
            UIManager.fengYunShopWindowManager = new FengYunShopWindowManager();
            UIManager.fengYunShopWindowManager.VInit();
        }
        return UIManager.fengYunShopWindowManager;
    }

    public override void VInit()
    {
        strWindowName = "UI/FengyunShopWindow";
        FullScreen = true;
        LoadDiKuangWindow = true;
        nUIdepth = 6;
        WindowType = UIWindowType.FENG_YUN_SHOP;
        
        base.VInit();
    }

    protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (m_aObj != null)
        {
            data = UIObject.AddAndCreateConnection<FengYunShopWindowData>(m_aObj);
            tm = data;
            // Adds JiaZuCBGItemData to the item template; initGoodsList reads that component from
            // each cell it adds.
            UIObject.AddAndCreateConnection<JiaZuCBGItemData>(data.itemModel);
            if (window == null)
            {
                window = new FengYunShopWindow();
                window.Init((Window)data);
                DiKuangWindowManager.GetInstance().backOnClick = OnClickBackEvent;
                AddWindowToList(window);
            }
            // Every load requests type 1, which matches the window's default currToggle.
            RequestShopInfo(1);
        }
        OnOpenCallBack();
    }

    /// <summary>
    /// Closes this window, closes the frame window, then opens the FengYunBang window.
    /// </summary>
    void OnClickBackEvent()
    {
        Close();
        DiKuangWindowManager.GetInstance().OnClickClose(true);
        FengYunBangWindowManager.GetInstance().Open();
    }

    public override void Close()
    {
        base.Close();
        RemoveWindowFromList(window);
        if (window != null)
        {
            window.Clean();
            // Clearing window here lets the next load create a new window and register the back
            // handler again.
            window = null;
        }
        data = null;
    }

    /// <summary>
    /// Sends message 100499 with the shop type as a byte. The window's initGoodsList checks the
    /// reply's type against its current toggle.
    /// </summary>
    public void RequestShopInfo(int shopType)
    {
        RequestCommand requestCommand = new RequestCommand();
        requestCommand.add(100499);
        requestCommand.add((byte)shopType);
        Net.VSendMessage(requestCommand);
    }

}
