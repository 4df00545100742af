/*
 * Shows a bar of system tip icons, a friend-request panel and a backpack-full panel. Each icon
 * panel is named after its list index, and that index is read as a
 * PictureSystemWindowManager.SystemTipEnum value. The manager raises the static OnRefreshViewData
 * event when a tip changes; the handler shows the icon, updates its counter from the manager's
 * lists or the unread mail count, and repositions the table. Clicking an icon hides it and opens
 * the matching feature, often clearing the manager's data for that tip. The friend panel lists
 * pending requests, each row with accept and ignore buttons, plus an accept-all button, and
 * showing the list sets the main window's joystick.
 */
using System;
using System.Collections.Generic;
using ZLib;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;

public class PictureSystemWindow : UIWindow
{
    PictureSystemWindowData data;

    /// <summary>
    /// The cast throws unless the data is a PictureSystemWindowData; hideChildren is copied before
    /// base.Init runs.
    /// </summary>
    public override void Init(Window dat)
    {
        data = (PictureSystemWindowData)dat;

        this.hideChildren = data.hideChildren;

        base.Init();
    }

    public override void Open(bool byuser)
    {
        // InitViewData names each icon panel after its index, which OnClickPageView parses; all
        // tips are then hidden until a refresh shows them again.
        base.Open(byuser);
        InitViewData();
        ActivityFalse();    //默认关闭所有信息提示界面！
    }

    public override void Close(bool byuser)
    {
        base.Close(byuser);
        // Closing the view also closes its manager.
        PictureSystemWindowManager.GetInst().Close();
    }

    public override void Clean()
    {
        base.Clean();
    }

    /// <summary>
    /// Every icon shares OnClickPageView, and all four backpack buttons share BackpackBtnOnClick,
    /// which tells them apart by the clicked object. The refresh handler is attached through the
    /// manager type, so it is a static event.
    /// </summary>
    public override void AddListenerEvent()
    {
        base.AddListenerEvent();

        for (int i = 0; i < data.tipIconList.list.Count; i++)
        {
            UIEventListener.Get(data.tipIconList.list[i].panel).onClick += OnClickPageView;
        }

        UIEventListener.Get(data.friendInfo.allAddBtn).onClick += OnClickFriendAgreeAll;
        UIEventListener.Get(data.friendInfo.closeBtn).onClick += OnClickCloseFriendView;

        UIEventListener.Get(data.backPackFull.closeBtn).onClick += BackpackBtnOnClick;
        UIEventListener.Get(data.backPackFull.duanliBtn).onClick += BackpackBtnOnClick;
        UIEventListener.Get(data.backPackFull.shopBtn).onClick += BackpackBtnOnClick;
        UIEventListener.Get(data.backPackFull.openBackpackBtn).onClick += BackpackBtnOnClick;

        PictureSystemWindowManager.OnRefreshViewData += OnRefreshViewData;
    }

    /// <summary>
    /// 默认关闭所有信息提示
    /// </summary>
    private void ActivityFalse()
    {
        for (int i = 0; i < data.tipIconList.list.Count; i++)
        {
            Activity(data.tipIconList.list[i].panel, false);
        }

        // Hiding the friend panel through Activity also sets the joystick active again.
        Activity(data.friendInfo.panel, false);
    }

    /// <summary>
    /// Replaces the data reference only; listeners and hideChildren stay bound to the data given to
    /// Init.
    /// </summary>
    public void SetData(PictureSystemWindowData data)
    {
        this.data = data;
    }

    /// <summary>
    /// 切换功能查看界面
    /// </summary>
    /// <param name="go"></param>
    private void OnClickPageView(GameObject go)
    {
        if (data == null)
        {
            return;
        }

        // The panel name is the list index set in InitViewData; a name that is not a number makes
        // int.Parse throw.
        int index = int.Parse(go.name);
        // The clicked icon is hidden first; the RedAndBlue case shows it again after opening the
        // confirm dialog, so that tip stays visible.
        Activity(data.tipIconList.list[index].panel, false);

        switch (index)
        {
            case (int)PictureSystemWindowManager.SystemTipEnum.Friend:      //好友邀请界面
                // Activity sets the joystick active, and ShowFriendView then turns it off while
                // the list is shown.
                Activity(data.friendInfo.panel, true);
                ShowFriendView();
                break;

            case (int)PictureSystemWindowManager.SystemTipEnum.Email:       //邮件界面
                MailWindowManager.GetInstance().Open(MAIL.MailList);
                break;

            case (int)PictureSystemWindowManager.SystemTipEnum.PvP:
                break;

            case (int)PictureSystemWindowManager.SystemTipEnum.XuanShangTask:   //悬赏任务点击
                XuanShangWindowManage.GetInstance().OpenToPage(1);
                PictureSystemWindowManager.GetInst().ClearXuanShangData();  //清除悬赏任务完成的数据

                break;
            case (int)PictureSystemWindowManager.SystemTipEnum.QiYuTanBao:      //奇遇跳转
                QiYuWindowManager.GetInstance().OpenToQiYuTanBaoBackItem();
                PictureSystemWindowManager.GetInst().ClearQiYuTanBaoData();

                break;
            case (int)PictureSystemWindowManager.SystemTipEnum.BackPackFull:
                PictureSystemWindowManager.GetInst().ClearBackpackFullData();
                BackPackFunnToPanel();
                break;

            case (int)PictureSystemWindowManager.SystemTipEnum.RedAndBlue:

                String s = StringUtil.GetText("您的补给已不足，是否前往随身商店进行补给?");

                // The confirm result goes to GoToEasyShop, which opens the shop only when the
                // player agrees.
                ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("提示"), s, GoToEasyShop);

                Activity(data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.RedAndBlue].panel, true);


                break;       //随身商店补给红蓝药水

        }


    }


    

    /// <summary>
    /// Confirm callback: state is false when the player declines; below level 20 a message is shown
    /// instead of the shop.
    /// </summary>
    void GoToEasyShop(bool state, object objdata)
    {
 
        if (state)
        {
            if (PlayerGameInfo.GetInst().Data.Level < 20)
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("普通商店20级开启"));
                return;
            }

                     
            SuiShenShopManager.GetInstance().OpenShop();

        }
    }
    private void BackpackBtnOnClick(GameObject go)
    {
        // Compares the clicked object with each of the four buttons in turn. For the forge and
        // shop buttons, a level below 45 or 20 returns before the panel is hidden, so the panel
        // stays open behind the message.
        if (data != null && go != null && PlayerGameInfo.GetInst().Data != null)
        {
            if (go == data.backPackFull.closeBtn)
            {
                Activity(data.backPackFull.panel, false);
            }

            if (go == data.backPackFull.duanliBtn)
            {
                if (PlayerGameInfo.GetInst().Data.Level < 45)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("锻炉功能45级开启！"));
                    return;
                }

                MoHeWindowManager.GetInstance().Open();
                Activity(data.backPackFull.panel, false);
            }
            if (go == data.backPackFull.shopBtn)
            {
                if (PlayerGameInfo.GetInst().Data.Level < 20)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("普通商店20级开启"));
                    return;
                }

                SuiShenShopManager.GetInstance().OpenShop();
                Activity(data.backPackFull.panel, false);
            }
            if (go == data.backPackFull.openBackpackBtn)
            {

                itemSprite item = new itemSprite();

                // Expansion is refused once the opened count has reached the manager's maximum;
                // otherwise OpenBackPack is called with 1 on a new itemSprite.
                if (NBackPackWindowManager.GetInstance().openBackPackCount >= NBackPackWindowManager.GetInstance().BackPackMaxCount)
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("您的背包已经全部扩展完毕，无需进行扩展"));
                    return;
                }
                item.OpenBackPack(1);

                Activity(data.backPackFull.panel, false);

            }
        }
    }

    /// <summary>
    /// Shows the backpack-full panel and closes any open item tips so they do not cover it.
    /// </summary>
    private void BackPackFunnToPanel()
    {
        Activity(data.backPackFull.panel, true);

        ItemTipsWindowManager.GetInstance.CloseAllTips();
    }
    //刷新提示信息
    private void OnRefreshViewData(PictureSystemWindowManager.SystemTipEnum tip)
    {
        // Returns when the icon list or its table is missing, so no refresh runs before the data
        // is ready.
        if (data == null || data.tipIconList == null || data.tipIconList.list == null || data.tipIconList.table == null)
        {
            return;
        }

        switch (tip)
        {
            case PictureSystemWindowManager.SystemTipEnum.Friend:      //好友信息刷新
                RefreshFriendView(tip);
                break;

            case PictureSystemWindowManager.SystemTipEnum.Email:        //邮件信息刷新
                // Each case checks that the list is long enough for the enum index before showing
                // that icon, so a layout with fewer icons skips it.
                if(data.tipIconList.list.Count > (int)PictureSystemWindowManager.SystemTipEnum.Email && data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.Email]!=null)
                {
                    Activity(data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.Email].panel, true);
                }
                ShowCount(tip);
                break;

            case PictureSystemWindowManager.SystemTipEnum.PvP:
                break;

            case PictureSystemWindowManager.SystemTipEnum.XuanShangTask:
                if( data.tipIconList.list.Count>(int)PictureSystemWindowManager.SystemTipEnum.XuanShangTask && data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.XuanShangTask]!=null )
                {
                    Activity(data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.XuanShangTask].panel, true);
                }
                ShowCount(tip);
                break;
            case PictureSystemWindowManager.SystemTipEnum.QiYuTanBao:
                if (data.tipIconList.list.Count > (int)PictureSystemWindowManager.SystemTipEnum.QiYuTanBao && data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.QiYuTanBao] != null)
                {
                    Activity(data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.QiYuTanBao].panel, true);
                }
                ShowCount(tip);
                break;
            // Backpack-full and RedAndBlue only show their icon; their counters are not changed.
            case PictureSystemWindowManager.SystemTipEnum.BackPackFull:
                if (data.tipIconList.list.Count > (int)PictureSystemWindowManager.SystemTipEnum.BackPackFull && data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.BackPackFull]!=null)
                {
                    Activity(data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.BackPackFull].panel, true);
                }
                break;
            case PictureSystemWindowManager.SystemTipEnum.RedAndBlue:
                if (data.tipIconList.list.Count > (int)PictureSystemWindowManager.SystemTipEnum.RedAndBlue && data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.RedAndBlue] != null)
                {
                    Activity(data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.RedAndBlue].panel, true);
                }
                break;

        }
        // Repositions after every refresh so the icons now shown are laid out again; a failure is
        // logged instead of thrown.
        try
        {
            data.tipIconList.table.Reposition();
        }
        catch (Exception)
        {
            Debug.LogError("PictureSystem邮件、好友提示消息排序出现问题。实在不行就重写吧");
        }
        
    }

    /// <summary>
    /// Clears the manager's friend requests along with hiding the panel; the row handlers call this
    /// with null when the last row is handled.
    /// </summary>
    private void OnClickCloseFriendView(GameObject go)
    {
        PictureSystemWindowManager.GetInst().ClearFriendData();
        Activity(data.friendInfo.panel, false);
    }

    //对个别好友进行同意处理
    private void OnClickFriendAgree(GameObject go)
    {
        // Rows are named "row_index" by ShowFriendView, and the button sits two levels below the
        // row, so its grandparent's name holds the index passed to Send_21002. For example, row
        // "2_1057" gives 1057.
        int index = int.Parse(go.transform.parent.parent.name.Split('_')[1]);
        GoodfreindWindowManager.GetInst().Send_21002(OPTION_STATE.OPTION_ACCEPT, index);

        // Removes the row and its entry; when no entries remain, the panel closes.
        data.friendInfo.table.DestroyChild(go.transform.parent.parent.name);

        PictureSystemWindowManager.GetInst().RemoveFromList(PictureSystemWindowManager.GetInst().FriendList, index);

        if (PictureSystemWindowManager.GetInst().FriendList.Count == 0)
        {
            OnClickCloseFriendView(null);
        }
    }

    //拒绝处理
    private void OnClickFriendRefuse(GameObject go)
    {
        // Removes the row and its entry without sending anything, unlike the accept handler.
        int index = int.Parse(go.transform.parent.parent.name.Split('_')[1]);

        data.friendInfo.table.DestroyChild(go.transform.parent.parent.name);

        PictureSystemWindowManager.GetInst().RemoveFromList(PictureSystemWindowManager.GetInst().FriendList, index);

        if (PictureSystemWindowManager.GetInst().FriendList.Count == 0)
        {
            OnClickCloseFriendView(null);
        }
    }

    //所有好友同意处理
    private void OnClickFriendAgreeAll(GameObject go)
    {
        // Sends an accept for every pending entry, then clears them all and hides the panel.
        List<SystemTipMessage> list = PictureSystemWindowManager.GetInst().FriendList;
        for (int i = 0; i < list.Count; i++)
        {
            GoodfreindWindowManager.GetInst().Send_21002(OPTION_STATE.OPTION_ACCEPT, list[i].index);
        }

        PictureSystemWindowManager.GetInst().ClearFriendData();
        Activity(data.friendInfo.panel, false);
    }

    /// <summary>
    /// 打开窗口时，更新部分数据展现
    /// </summary>
    private void InitViewData()
    {
        // Names each icon panel after its index for OnClickPageView and resets each counter to 0.
        for (int i = 0; i < data.tipIconList.list.Count; i++)
        {
            data.tipIconList.list[i].panel.name = i.ToString();
            data.tipIconList.list[i].count.text = "0";
        }
    }

    private void RefreshFriendView(PictureSystemWindowManager.SystemTipEnum tip)
    {
        // Rows are rebuilt only while the friend panel is showing; otherwise only the icon and its
        // counter change.
        if (data == null || data.friendInfo == null || data.friendInfo.panel == null)
        {
            return;
        }
   
        if(data.friendInfo.panel != null && data.friendInfo.panel.activeSelf)
        {
            ShowFriendView();
        }
        // The guard checks entry 0, while the icon shown next is taken at the Friend enum index.
        if (data.tipIconList == null || data.tipIconList.list == null || data.tipIconList.list.Count == 0 || data.tipIconList.list[0] == null)
        {
            return;
        }
        
        Activity(data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.Friend].panel, true);

        ShowCount(tip);
    }

    private void ShowFriendView()
    {
        if (data == null || data.friendInfo == null)
        {
            return;
        }

        // The joystick stays off while the list is showing; Activity on the friend panel turns it
        // back on.
        MainWindowManager.GetInstance().JoystickActive = false;
        data.friendInfo.table.DestroyChildren();
        List<SystemTipMessage> list = PictureSystemWindowManager.GetInst().FriendList;

        for (int i = 0; i < list.Count; i++)
        {
            // Row name "i_index" lets the accept and ignore handlers recover the index; for
            // example, the third entry with index 88 is named "2_88".
            GameObject go = data.friendInfo.table.AddItemToTable(string.Format("{0}_{1}", i, list[i].index));

            if (go != null)
            {
                Transform t = go.transform;

                UISprite icon = t.FindChild("玩家职业图标模版").FindChild("Background").GetComponent<UISprite>();
                UILabel nameLabel = t.FindChild("好友名").GetComponent<UILabel>();
                UILabel levelLabel = t.FindChild("等级").GetComponent<UILabel>();
                GameObject refuseBtn = t.FindChild("按钮").FindChild("忽略按钮").gameObject;
                GameObject agreeBtn = t.FindChild("按钮").FindChild("添加按钮").gameObject;

                IconManager.SetRoleIcon(ResourcesReferenceTypeEnum.System, icon, list[i].operation - 1);
                nameLabel.text = list[i].name;
                levelLabel.text = string.Format("Lv.{0}", list[i].level);

                UIEventListener.Get(refuseBtn).onClick += OnClickFriendRefuse;
                UIEventListener.Get(agreeBtn).onClick += OnClickFriendAgree;
            }
        }
    }

    private void ShowCount(PictureSystemWindowManager.SystemTipEnum tip)
    {

        // Friend, Email and PvP use fixed slots 0, 1 and 2, while the others use their enum index;
        // QiYuTanBao passes null so its counter is blank, and tips with no case keep their
        // counter.
        switch (tip)
        {

            case PictureSystemWindowManager.SystemTipEnum.Friend:      //好友信息刷新
                SetShowCount(data.tipIconList.list[0].count, PictureSystemWindowManager.GetInst().FriendList);
                break;

            case PictureSystemWindowManager.SystemTipEnum.Email:        //邮件信息刷新
                data.tipIconList.list[1].count.text = PlayerGameInfo.GetInst().GetUnreadMailCount() + "";
                break;

            case PictureSystemWindowManager.SystemTipEnum.PvP:
                SetShowCount(data.tipIconList.list[2].count, PictureSystemWindowManager.GetInst().PvPList);
                break;

            case PictureSystemWindowManager.SystemTipEnum.XuanShangTask:
                SetShowCount(data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.XuanShangTask].count, PictureSystemWindowManager.GetInst().XuanShangList);
                break;
            case PictureSystemWindowManager.SystemTipEnum.QiYuTanBao:
                SetShowCount(data.tipIconList.list[(int)PictureSystemWindowManager.SystemTipEnum.QiYuTanBao].count, null);
                break;

        }
    }

    private void SetShowCount(UILabel label, List<SystemTipMessage> list)
    {
        // A null list gives an empty label instead of 0.
        label.text = list == null ? string.Empty : list.Count.ToString();
    }

    /// <summary>
    /// Null objects are ignored; any call on the friend panel, whether it shows or hides it, sets
    /// the joystick active.
    /// </summary>
    private void Activity(GameObject go, bool activity = true)
    {
        if (go == null)
        {
            return;
        }

        go.SetActive(activity);
        if (go.Equals(data.friendInfo.panel))
        {
            MainWindowManager.GetInstance().JoystickActive = true;
        }
    }
}
