/*
 * Drives the login UI, switching between the account page, server-select page, enter-game page and
 * the page shown by showTencentPage, plus an activation-code panel, by toggling GameObjects.
 * Button handlers store the typed account and ask LoginWindowManager for server lists, statuses or
 * a connection, and the manager feeds results back through updateServerList, updateLateServerList,
 * showSelectServerPage and ShowEnterGamePage. Dictionaries map each spawned row to its item data,
 * so a click can find that server's Hashtable. On a non-default platform most handlers go through
 * PlatformManager's login state and use ConstantConfig player values instead of the typed account.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using UnityEngine;
using ZLib;

public class LoginWindow : UIWindow
{
    public LoginWindowData data;
    public string userAccout = string.Empty;
    public string userPassword = string.Empty;
    private GameObject firstItem;
    /// <summary>
    /// dicGroup maps each group tab row to its data; dicItem and dicLateItem do the same for rows
    /// in the full list and the recent list, and each is cleared whenever its table is rebuilt.
    /// </summary>
    private Dictionary<GameObject, LoginServerGroupItemData> dicGroup;
    private Dictionary<GameObject, LoginServerItemData> dicItem;
    private Dictionary<GameObject, LoginServerItemData> dicLateItem;

    public LoginWindow()
    {
    }

    public override void Init(Window dat)
    {
        base.Init();
        data = (LoginWindowData)dat;
        initListener();
        // Prefills the inputs from the PlayerPrefs keys playerName and passWord, leaving them
        // empty when a key is missing.
        data.nameInput.text = PlayerPrefs.HasKey("playerName") ? PlayerPrefs.GetString("playerName") : string.Empty;
        data.pawInput.text = PlayerPrefs.HasKey("passWord") ? PlayerPrefs.GetString("passWord") : string.Empty;
        dicGroup = new Dictionary<GameObject, LoginServerGroupItemData>();
        dicItem = new Dictionary<GameObject, LoginServerItemData>();
        dicLateItem = new Dictionary<GameObject, LoginServerItemData>();

		// Non-default platforms skip the account page and go straight to the enter-game page with
		// an empty server name.
		if (!PlatformManager.instance.IsDefaultPlatform ())
		{
			this.ShowEnterGamePage(string.Empty);
		}
        // The button effect loads after a two-second delay; Close asks Tick to remove this
        // callback.
        ZLib.Tick.AddDelayCallback(2f, new Action(this.LoadEnterEffect));
    }

    private void LoadEnterEffect()
    {
        ResourceLoad.Load("ArtRes/Effect/Public/Prefab/UI/dengluanniu.prefab", LoadEnterEffectOK);
    }

    private void LoadEnterEffectOK(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        // The window may have closed, or may lack its mount point, by the time the asset arrives;
        // in that case the loaded object is not used.
        if (obj == null || data == null || data.enterEffPos == null)
        {
            return;
        }

        GameObject effObj = UnityEngine.Object.Instantiate(obj) as GameObject;
        effObj.name = "effDouqi";

        effObj.transform.parent = data.enterEffPos.transform;
        effObj.transform.localPosition = Vector3.zero;
        effObj.transform.localScale = Vector3.one * 320; //特效不适配UI随着平台缩放

        effObj.SetActive(true);

        // The same prefab is instanced a second time under loginEffPos with identical placement.
        GameObject effObj2 = UnityEngine.Object.Instantiate(obj) as GameObject;
        effObj2.transform.parent = data.loginEffPos.transform;
        effObj2.transform.localPosition = Vector3.zero;
        effObj2.transform.localScale = Vector3.one * 320; //特效不适配UI随着平台缩放
        effObj2.SetActive(true);
    }

    public override void Close(bool byuser)
    {
        base.Close(byuser);
        removeListener();
        ZLib.Tick.RemoveCallback(new Action(this.LoadEnterEffect));
        ResourceLoad.UnLoadAssetBundle("ArtRes/Effect/Public/Prefab/UI/dengluanniu.prefab", LoadEnterEffectOK, false);
    }

    private void initListener()
    {
        UIEventListener.Get(data.submitBtn).onClick += login;
        UIEventListener.Get(data.EnterGameBtn).onClick +=RealEnter;
        UIEventListener.Get(data.ChangeAccountGo).onClick += ChangeUser;
        UIEventListener.Get(data.ChangeServerGo).onClick += ChangeServer;
        UIEventListener.Get(data.regBtn).onClick += RegHandler;
        UIEventListener.Get(data.jiHuoMaSendBtn).onClick += JiHuoMa;
        UIEventListener.Get(data.jiaHuoMaCloseBtn).onClick += JiHuoMaClose;
        UIEventListener.Get(data.tencentQQ).onClick += OnTencentLoginQQ;
        UIEventListener.Get(data.tencentWX).onClick += OnTencentLoginQQWX;
    }

    /// <summary>
    /// The two third-party buttons differ only in login_Type, "1" or "2". Otherwise they branch
    /// like ChangeServer: a logged-in platform user fetches the list directly, a logged-out one
    /// gets the platform login, and the default platform fetches by the typed account.
    /// </summary>
    private void OnTencentLoginQQ(GameObject go)
    {
        PlatformManager.instance.login_Type = "1";
        if (!PlatformManager.instance.IsDefaultPlatform())
        {
            if (PlatformManager.instance.IslogIn())
            {
                LoginWindowManager.GetInstance().getServerList();
            }
            else
            {
                PlatformManager.instance.ShowPlatformLogin();
            }
        }
        else
        {
            LoginWindowManager.GetInstance().getServerList(userAccout);
        }
    }

    private void OnTencentLoginQQWX(GameObject go)
    {
        PlatformManager.instance.login_Type = "2";
        if (!PlatformManager.instance.IsDefaultPlatform())
        {
            if (PlatformManager.instance.IslogIn())
            {
                LoginWindowManager.GetInstance().getServerList();
            }
            else
            {
                PlatformManager.instance.ShowPlatformLogin();
            }
        }
        else
        {
            LoginWindowManager.GetInstance().getServerList(userAccout);
        }
    }

    private void JiHuoMaClose(GameObject go)
    {
        data.EnterGamePage.SetActive(true);
        data.jiaHuoMaPanel.SetActive(false);
    }

    private void JiHuoMa(GameObject go)
    {
        data.jiHuoMaSendBtn.SetActive(false);
        // The typed code is sent before the label is replaced with a pending message, and the send
        // button stays hidden until re118 shows it again.
        LoginWindowManager.GetInstance().SendJiHuoMa(this.data.jiHuoMaLabel.text);
        data.jiHuoMaLabel.text = StringUtil.GetText("提交中...");
    }

    private void RegHandler (GameObject go)
    {
        SystemMessageManager.GetInst().Msg(StringUtil.GetText("注册功能尚未开放"), false, false);
    }

    private void ChangeServer(GameObject go)
    {
        if (!PlatformManager.instance.IsDefaultPlatform())
        {
            if (PlatformManager.instance.IslogIn())
            {
                LoginWindowManager.GetInstance().getServerList();
            }
            else
            {
                PlatformManager.instance.ShowPlatformLogin();
            }
        }
        else
        {
            LoginWindowManager.GetInstance().getServerList(userAccout);
        }
    }

    private void ChangeUser(GameObject go)
    {
        this.changeToUser();
    }

    public void changeToUser()
    {
        if (!PlatformManager.instance.IsDefaultPlatform())
        {
            PlatformManager.instance.CurrPlatform.SetLogOutState();
        }
        else
        {
            data.LoginPage.SetActive(true);
            data.SelectServerPage.SetActive(false);
            data.EnterGamePage.SetActive(false);
        }
    }

    private void RealEnter(GameObject go)
    {
        // Status 0 is the closed-server case; it calls GetServerWH with the server id and account
        // name instead of connecting.
        if (LoginWindowManager.GetInstance().ServerManager.status == 0)
        {
            //服务器关闭
            string sid = LoginWindowManager.GetInstance().ServerManager.serverid.ToString();
            string zhanghaoming = string.Empty;
            if (!PlatformManager.instance.IsDefaultPlatform())
            {
                zhanghaoming = ConstantConfig.STR_PLAYER_NAME;
            }
            else
            {
                zhanghaoming = userAccout;
            }
            LoginWindowManager.GetInstance().GetServerWH(sid, zhanghaoming);
        }
        else
        {
            if (PlatformManager.instance.IslogIn())
            {
                // RealEnter unsubscribes itself and AddEvent resubscribes it after one second, so
                // repeated taps within that second do not start several connections.
                UIEventListener.Get(data.EnterGameBtn).onClick -= RealEnter;
                ZLib.Tick.AddDelayCallback(1f, new Action(AddEvent));
                LoginHelper.GetInstace().Dadian(16);
                LoginWindowManager.GetInstance().ConnectServer();
                LockSceneWindowManager.GetInstance().ShowLoginWaitLockScene();
            }
            else
            {
                PlatformManager.instance.ShowPlatformLogin();
            }
        }
    }        

    private void AddEvent()
    {
        if (data != null && data.EnterGameBtn != null)
        {
            UIEventListener.Get(data.EnterGameBtn).onClick += RealEnter;
        }        
    }

    private void removeListener()
    {
        UIEventListener.Get(data.submitBtn).onClick = null;
    }

    /// <summary>
    /// Saves the typed account and password on the window; the status request passes "0" as its
    /// server argument.
    /// </summary>
    private void login(GameObject go)
    {
        userAccout = data.nameInput.text;
        userPassword = data.pawInput.text;
        LoginWindowManager.GetInstance().GetServerStatus("0", userAccout);
    }

    /// <summary>
    /// is116 picks the prompt: true asks for a code, false reports a failed activation. In both
    /// cases the enter page hides and the code panel, both of its buttons and its collider are
    /// enabled.
    /// </summary>
    public void re118(bool is116 = false)
    {
        data.EnterGamePage.SetActive(false);
        data.jiaHuoMaPanel.SetActive(true);
        data.jiHuoMaSendBtn.SetActive(true);
        data.jiaHuoMaCloseBtn.SetActive(true);
        data.jiHuoMaLabel.text = is116 ? StringUtil.GetText("请输入激活码") : StringUtil.GetText("激活失败，重新输入");
        data.jiHuoMaCollider.enabled = true;
    }

    public void showSelectServerPage(bool late)
    {
        data.LoginPage.SetActive(false);
        data.SelectServerPage.SetActive(true);
        data.EnterGamePage.SetActive(false);
        data.tencentLoginPage.SetActive(false);
        // When late is false, the selected group name label is cleared; when true, it keeps the
        // name that ChangeServerList set.
        if (!late)
        {
            data.ServerGroupSelectName.text = String.Empty;
        }
    }

    public void updateServerList(ArrayList list)
    {
        dicGroup.Clear();
        data.ServerGroupTab.DestroyChildren(); //先清空内容物
        for (int i = 0; i < list.Count; i++)
        {
           Hashtable hts = (Hashtable)list[i];
           GameObject obj = data.ServerGroupTab.AddItemToTable(i + string.Empty);
           LoginServerGroupItemData item = obj.GetComponent<LoginServerGroupItemData>();
           item.GroupName.text = (string)hts["groupName"];
           item.ItemData = hts;
           UIEventListener.Get(obj).onClick += ChangeServerList;
           dicGroup[obj] = item;
            // Rows are named by index; the first row becomes firstItem, is selected right away
            // through ChangeServerList, and has its highlight faded in over 0.15 s.
            if (i == 0)
            {
                firstItem = obj;
                ChangeServerList(obj);
                TweenAlpha.Begin(item.selectImg.gameObject, 0.15f, 1);
            }
        }
        data.ServerGroupTab.Reposition(); //重新排序标签
    }

    private void ChangeServerList(GameObject go)
    {
        dicItem.Clear();
        data.ServerListTab.DestroyChildren(); //先清空内容物
        // go must be a row registered in dicGroup, or this lookup throws.
        LoginServerGroupItemData item = dicGroup[go];

        // Clicking any group other than the first fades out the first group's highlight once and
        // then forgets firstItem, so the check does not repeat.
        if (firstItem && !firstItem.Equals(go))
        {
            LoginServerGroupItemData firstHide = dicGroup[firstItem];
            TweenAlpha.Begin(firstHide.selectImg.gameObject, 0.15f, 0);
            firstItem = null;
        }

        // Reads the group's entries from its sreverList key; each entry needs name, status, isnew
        // and info, as read here and in GetThisServerStatus.
        ArrayList list = (ArrayList)item.ItemData["sreverList"];
        data.ServerGroupSelectName.text = (string)item.ItemData["groupName"];
        for (int i = 0; i < list.Count; i++)
        {
            Hashtable hts = (Hashtable)list[i];
            GameObject obj = data.ServerListTab.AddItemToTable(i + string.Empty);
            LoginServerItemData tms = obj.GetComponent<LoginServerItemData>();
            string has = getShowStr(hts);
            tms.GroupName.text = "[b0f5ff]" + (string)hts["name"] + has;
            tms.ItemData = hts;
            UIEventListener.Get(obj).onClick += GetThisServerStatus;
            dicItem[obj] = tms;
        }

        UIScrollView scroll = data.ServerListTab.GetComponent<UIScrollView>();
        if (scroll != null)
        {
            // Moves the rebuilt list's scroll bar to value 0.
            scroll.verticalScrollBar.value = 0;
        }
        data.ServerListTab.Reposition();
    }

    /// <summary>
    /// Builds the tag shown after a server name. Status 0 gives the case-0 text; a non-zero status
    /// shows the new-server tag when isnew is 1, otherwise the tag for that status. For example,
    /// status 2 with isnew 0 gives the case-2 text, and status 5 gives an empty string. A status
    /// that fails to parse counts as 0.
    /// </summary>
    private string getShowStr(Hashtable has)
    {
        string retStr = string.Empty;
        int isWh = 0;
        int.TryParse(has["status"].ToString(), out isWh);
        if (isWh != 0)
        {
            int isNew = 0;
            int.TryParse(has["isnew"].ToString(), out isNew);
            if (isNew == 1)
            {
                retStr = StringUtil.GetText("[6cd950][新区]");
            }
            else
            {
                retStr = getServerStatusStr(isWh);
            }
        }
        else
        {
            retStr = getServerStatusStr(isWh);
        }
        return retStr;
    }

    private string getServerStatusStr(int index)
    {
        switch (index)
        {
            case 0:
                return StringUtil.GetText("[维护]");
            case 1:
                return StringUtil.GetText("[7fffb2][顺畅]");
            case 2:
                return StringUtil.GetText("[ffcc33][拥挤]");
            case 3:
                return StringUtil.GetText("[ff4242][繁忙]");
            default:
                return string.Empty;
        }
    }

    private void GetThisServerStatus(GameObject go)
    {
        LoginServerItemData item = null;
        if (dicItem.ContainsKey(go))
        {
            item = dicItem[go];
        }
        if (dicLateItem.ContainsKey(go))
        {
            item = dicLateItem[go];
        }
        if (item == null)
        {
            return;
        }
        // info is split on '|' and its fourth field (index 3) is what goes to GetServerWH or
        // GetServerStatus; fewer than four fields, or a non-numeric status, throws.
        string itemDataStr = item.ItemData["info"].ToString();
        int status = int.Parse(item.ItemData["status"].ToString());
        string[] strAry = itemDataStr.Split('|');
        string txt = strAry[3];
        if (status.Equals(0))
        {
            //服务器关闭
			if (!PlatformManager.instance.IsDefaultPlatform())
			{
				LoginWindowManager.GetInstance().GetServerWH(txt,ConstantConfig.STR_PLAYER_NAME);
			}
			else
			{
				LoginWindowManager.GetInstance().GetServerWH(txt, userAccout);
			}
        }
        else
        {
			if (!PlatformManager.instance.IsDefaultPlatform())
			{
				LoginWindowManager.GetInstance().GetServerStatus(txt,ConstantConfig.STR_PLAYER_NAME);
			}
			else
			{
				LoginWindowManager.GetInstance().GetServerStatus(txt, userAccout);
			}
        }
    }

    public void updateLateServerList(ArrayList list)
    {
        dicLateItem.Clear();
        data.ServerLateTab.DestroyChildren();
        // The table is emptied before the null check, so a null or empty list just clears the
        // recent list.
        if (list == null || list.Count == 0)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            Hashtable hts = (Hashtable)list[i];
            GameObject obj = data.ServerLateTab.AddItemToTable(i + string.Empty);
            LoginServerItemData tms = obj.GetComponent<LoginServerItemData>();
            string has = getShowStr(hts);
            tms.GroupName.text = "[b0f5ff]" + (string)hts["name"] + has;
            tms.ItemData = hts;
            dicLateItem[obj] = tms;
            UIEventListener.Get(obj).onClick += GetThisServerStatus;
        }
        data.ServerLateTab.Reposition();
    }

    public void ShowEnterGamePage(string serverName)
    {
        data.LoginPage.SetActive(false);
        data.SelectServerPage.SetActive(false);
        data.EnterGamePage.SetActive(true);
        data.tencentLoginPage.SetActive(false);
        data.EnterServerName.text = serverName;

		// Non-default platforms show ConstantConfig.STR_PLAYER_ID; the default platform shows the
		// typed account.
		if (!PlatformManager.instance.IsDefaultPlatform())
		{
			data.UserLoginAccount.text = ConstantConfig.STR_PLAYER_ID;
		}
		else
		{
	        data.UserLoginAccount.text = userAccout;
		}
        
    }

    public void showTencentPage()
    {
        data.LoginPage.SetActive(false);
        data.SelectServerPage.SetActive(false);
        data.EnterGamePage.SetActive(false);
        data.tencentLoginPage.SetActive(true);
    }
}
