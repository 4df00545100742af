/*
 * Shows a text window for the user agreement, the update message or an activity update string, and
 * records whether agreement has been given. InitLoadText picks a file by id, LoadText reads it
 * asynchronously, and OnLoadTextOver splits it into pages and opens the window. Once the asset
 * loads, the view is built once, the screen is locked and the text rendered. If a loading window
 * is open, this window hides until that one closes. Close releases the view.
 */
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Game;

public class UserAgreementManager : BaseUIWindowManager
{
    public string userAgreementPath = ConstantConfig.DOWNLOAD_XML_PATH + "UserAgreement.txt";
    public string broadcastMsgPath = ConstantConfig.DOWNLOAD_XML_PATH + "UpdataMessage.txt";
    /// <summary>
    /// Pages produced by splitting the loaded text on '$'.
    /// </summary>
    public List<string> text = new List<string>();
    public string actUpdates = string.Empty;
    public int currPageOnShow = 0;
    public bool firstShow = true;
    public bool alreadyShown = false;
    /// <summary>
    /// 1 means agreement, 2 means update message, 3 means activity updates (set by ShowActUpdates).
    /// </summary>
    public int currTextId = 1;
    public bool updatedRes = false;
    
    /// <summary>
    /// Only checks that the key exists; its stored value is ignored.
    /// </summary>
    public bool HasAgree()
    {
        if (PlayerPrefs.HasKey("HasAgree"))
        {
            return true;
        }
        return false; 
    }

    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }

    public UserAgreementWindow window;
    public UserAgreementWindowData data;

    /// <summary>
    /// Lazy singleton held in a UIManager field; VInit runs once on creation.
    /// </summary>
    public static UserAgreementManager GetInst()
    {
        if (UIManager.userAgreementManager == null)
        {
            UIManager.userAgreementManager =  new UserAgreementManager();
            UIManager.userAgreementManager.VInit();
        }
        return UIManager.userAgreementManager;
    }

    public override void VInit()
    {
        base.VInit();
        
        strWindowName = "UI/YonghuxieyiWindow";

        CanShowFullScreen = true;

        LoadDiKuangWindow = false;
        nUIdepth = 110;
        WindowType = UIWindowType.USER_AGREEMENT;
    }
    
    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (m_aObj != null)
        {
            data = UIObject.AddAndCreateConnection<UserAgreementWindowData>(m_aObj);
            tm = data;

            if (window == null)
            {
                window = new UserAgreementWindow();
                window.Init(data);

                AddWindowToList(window);
            }

			LockSceneWindowManager.GetInstance().OpenLockScreen(1);

            ShowTextOnScreen();

            // The handler re-shows this window when the loading window closes, then sets
            // CloseLoadingWindow to null, which also drops any other handlers attached to it.
            if (LoadingWindowManager.GetInst().IsOpen)
            {
                GetInst().ShowAndHide(false);
                LoadingWindowManager.GetInst().CloseLoadingWindow += () =>
                {
                    GetInst().ShowAndHide(true);
                    LoadingWindowManager.GetInst().CloseLoadingWindow = null;
                };
            }
        }
        OnOpenCallBack();
    }

    /// <summary>
    /// currTextId is updated even for ids other than 1 and 2, which then load nothing.
    /// </summary>
    public void InitLoadText(int textId)
    {
        currTextId = textId;
        
        string path;
        
        if (textId == 1)
        {
            path = userAgreementPath;
        }
        else if (textId == 2)
        {
            path = broadcastMsgPath;
        }
        else
        {
            return;
        }
                
        LoadText(path);
    }

    /// <summary>
    /// 显示活动更新
    /// </summary>
    public void ShowActUpdates()
    {
        // Nothing happens when there is no update text; otherwise the window opens in mode 3 and
        // firstShow is cleared.
        if (string.IsNullOrEmpty(actUpdates))
        {
            return;
        }

        currTextId = 3;
        Open();

        firstShow = false;
    }

    private void LoadText(string txtPath)
    {
        alreadyShown = true;
        ResourceLoad.GetIns().LoadTable(txtPath, OnLoadTextOver);
    }

    void OnLoadTextOver(string txt, object paramers)
    { 
        if(string.IsNullOrEmpty(txt))
        {
            return;
        }

        // "a$b$c" becomes three pages; empty or null text returns early without opening the
        // window.
        text = new List<string>(txt.Split('$'));

        Open();
    }

    private void ShowTextOnScreen()
    {
        window.ShowTxtOnScreen();
    }

    public override void Close()
    {
        // Base close runs first, then the view is removed from the list and cleaned; a later open
        // builds a new view because window is null again.
        base.Close();
        RemoveWindowFromList(window);
        if (window != null)
        {
            window.Clean();
            window = null;
        }        
        data = null;
    }
}
