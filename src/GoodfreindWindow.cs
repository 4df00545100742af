/*
 * Drives a three-tab social window with a friend list, an enemy list and an add-friend list, each
 * in its own panel holding a UITable of row items. Init stores the window data, AddListenerEvent
 * wires the buttons, tab toggles and the manager's static refresh callbacks, and Open then shows
 * the friend tab. Showing a tab activates its panel, clears its table, records the tab on the
 * manager and sends a request; the manager later calls OnRefreshView or OnRefreshSearchView, which
 * build rows from its cached lists. Friend and enemy rows are named "index_id", and their buttons
 * recover the player id by walking up three parents and parsing that name, while search rows are
 * named by the bare id. When the guide window is open, several steps also point a guide prompt at
 * the next button to press.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;

public class GoodfreindWindow : UIWindow
{
    /// <summary>
    /// Set in Init and read by nearly every handler, so the handlers assume Init has already run.
    /// </summary>
    public N_GoodFriendWindowData data;

    public override void Init(Window data)
    {
        // The incoming Window must really be an N_GoodFriendWindowData for this cast to succeed;
        // hideChildren is taken from it before base.Init runs.
        this.data = (N_GoodFriendWindowData)data;
        hideChildren = data.hideChildren;
        base.Init();
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);

        // Each open starts on the friend tab, whatever tab was shown last time.
        ShowView(GoodfreindWindowManager.ShowView.Friend);
    }

    public override void Clean()
    {
        base.Clean();
    }

    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        // Toggles are renamed to their list index here, which OnClickToggle later parses back out
        // of the GameObject name.
        SetPageAddListeren();

        // These use plain assignment, so calling AddListenerEvent again replaces the handlers; the
        // toggles in SetPageAddListeren use += instead.
        UIEventListener.Get(data.addFriendView.searchBtn).onClick = OnClickSearchFriend;
        UIEventListener.Get(data.addFriendView.AddAllBtn).onClick = OnClickAddFriendAll;

        // The claim-all button may be absent from the prefab, so it is only wired when present.
        if (data.friendView.claimAllDouQiButton != null)
        {
            UIEventListener.Get(data.friendView.claimAllDouQiButton).onClick = OnClickClaimAllDouQi;
        }

        // Reaching the end of either list fires OnScrollLast, which asks the manager for more
        // rows; AddTableItem re-arms the callback after each batch.
        data.friendView.viewInfo.scrollBar.onScrollLast = OnScrollLast;
        data.enemyView.viewInfo.scrollBar.onScrollLast = OnScrollLast;
        // These are static members on the manager type, so the most recently initialised window is
        // the one that receives the refreshes.
        GoodfreindWindowManager.OnRefreshView = OnRefreshView;//请求界面数据（有滚动加载）
        GoodfreindWindowManager.OnRefreshSearchView = OnRefreshSearchView;//搜索界面数据刷新
        GoodfreindWindowManager.OnRefreshPlayerData = OnRefreshPlayerData;//好友对象单个刷新

        MelroLix.ARpg.Game.DiKuangWindowManager.GetInstance().ChangeBtn(true, backToRolePanel);
    }
    /// <summary>
    /// Clears the claim checkmark on every friend row, then asks the manager to claim from all
    /// friends; each row must contain this child path for the lookup to succeed.
    /// </summary>
    private void OnClickClaimAllDouQi(GameObject go)
    {
        if (data == null) return;
        UITable table = data.friendView.viewInfo.table;

        for (int i = 0; i < table.children.Count; i++)
        {
            Transform child = table.children[i];
            GameObject checkMark = child.FindChild("未展开/操作按钮/1领取斗气按钮/Checkmark").gameObject;
            if (checkMark)
            {
                checkMark.SetActive(false);
            }
        }

        // The checkmarks are already hidden before this request goes out, so the UI does not wait
        // for the server's answer.
        GoodfreindWindowManager.GetInst().ClaimAllFriendsDouQi();
    }

    /// <summary>
    /// Closes the frame window first and only then opens the role info window.
    /// </summary>
    private void backToRolePanel()
    {
        MelroLix.ARpg.Game.DiKuangWindowManager.GetInstance().OnClickClose();
        MelroLix.ARpg.Game.RoleInfoWindowManager.GetInst().Open();
    }
    void OnScrollLast()
    {
        // ShowFriendView resets the manager's page to -1 before the first request; each later
        // scroll-to-end sends another Friend request.
        GoodfreindWindowManager.GetInst().NetSendView(GoodfreindWindowManager.ShowView.Friend);
    }

    void OnRefreshView()
    {
        // Rows are added to whichever table the manager marks as current; AddTableItem appends
        // without clearing, so successive pages accumulate in the table.
        GoodfreindWindowManager.ShowView nowShowView = GoodfreindWindowManager.GetInst().CurrShowView;
        switch (nowShowView)
        {
            case GoodfreindWindowManager.ShowView.Friend:
                AddTableItem(data.friendView.viewInfo.table, true);
                break;
            case GoodfreindWindowManager.ShowView.Enemy:
                AddTableItem(data.enemyView.viewInfo.table, false);
                break;
        }
    }

    //根据界面数据是否有值，设置是否显示文本
    private void SetNoDataShowLabel(GameObject obj, bool show)
    {
        // A null object is skipped, so views whose prefab lacks a no-data label need no special
        // case.
        if (obj != null)
            Activtiy(obj, show);
    }

    void OnRefreshSearchView()
    {
        AddTableSearchFriend(data.addFriendView.viewInfo.table);
    }

    /// <summary>
    /// Updates or removes the single row for one player id, matching rows by the id after the
    /// underscore, e.g. row "3_1052" matches id 1052.
    /// </summary>
    public void OnRefreshPlayerData(int id)
    {
        // Ids of zero or below are ignored.
        if (id <= 0) return;

        UITable table = null;
        bool isFriend = true;
        GoodfreindWindowManager.ShowView nowShowView = GoodfreindWindowManager.GetInst().CurrShowView;
        switch (nowShowView)
        {
            case GoodfreindWindowManager.ShowView.Friend:
                table = data.friendView.viewInfo.table;
                isFriend = true;
                break;
            case GoodfreindWindowManager.ShowView.Enemy:
                table = data.enemyView.viewInfo.table;
                isFriend = false;
                break;
            case GoodfreindWindowManager.ShowView.AddFriend:
                // The add-friend table uses bare-id names and is rebuilt whole, so single-player
                // refreshes are not applied there.
                return;
        }

        GoodFriendFriendAndEnemyVo vo = GoodfreindWindowManager.GetInst().GetPlayerData(id);
        // A null result means the manager no longer caches this player, so the matching row is
        // destroyed; returning at once avoids iterating the children list after it changes.
        if (vo == null)//从缓冲区判断对象是否存在
        {
            for (int i = 0; i < table.children.Count; i++)
            {
                if (int.Parse(table.children[i].name.Split('_')[1]) == id)
                {
                    table.DestroyChild(table.children[i].name);
                    return;
                }
            }
        }
        else
        {
            for (int i = 0; i < table.children.Count; i++)
            {
                if (int.Parse(table.children[i].name.Split('_')[1]) == id)
                {
                    // Only the first matching row is rewritten.
                    SetFriendOrEnemyData(table.children[i], vo, isFriend);
                    break;
                }
            }
        }
    }

    void SetPageAddListeren()
    {
        // Names become "0", "1", "2" in list order, and with += each call adds another click
        // handler to every toggle.
        for (int i = 0; i < data.toggleList.Count; i++)
        {
            data.toggleList[i].name = i.ToString();
            UIEventListener.Get(data.toggleList[i].gameObject).onClick += OnClickToggle;
        }
    }

    private void OnClickToggle(GameObject go)
    {
        if (go == null) return;

        // The tab index comes from the name given in SetPageAddListeren.
        int index = int.Parse(go.name);

        // A click that turns a toggle off is ignored, so only the tab being switched on reacts.
        if (data == null || data.toggleList == null || data.toggleList[index] == null || !data.toggleList[index].value)
            return;

        // The index is compared with the ShowView value's number, so the toggle order has to match
        // that enum's numeric order (0 friend, 1 enemy, 2 add friend).
        if (index == (int)GoodfreindWindowManager.GetInst().currentShowView)
            return;

        switch (index)
        {
            case 0:
                // Both friend and enemy tables are emptied when switching to either of those two
                // tabs, so no stale rows remain in the hidden one.
                if (data.friendView != null && data.friendView.viewInfo != null && data.friendView.viewInfo.table != null)
                {
                    data.friendView.viewInfo.table.DestroyChildren();
                }

                if (data.enemyView != null && data.enemyView.viewInfo != null && data.enemyView.viewInfo.table != null)
                {
                    data.enemyView.viewInfo.table.DestroyChildren();
                }

                ShowView(GoodfreindWindowManager.ShowView.Friend);
                break;
            case 1:
                if (data.enemyView != null && data.enemyView.viewInfo != null && data.enemyView.viewInfo.table != null)
                {
                    data.enemyView.viewInfo.table.DestroyChildren();
                }
                if (data.friendView != null && data.friendView.viewInfo != null && data.friendView.viewInfo.table != null)
                {
                    data.friendView.viewInfo.table.DestroyChildren();
                }
                ShowView(GoodfreindWindowManager.ShowView.Enemy);
                break;
            case 2:
                // The add-friend table is cleared inside ShowAddFriendView.
                ShowView(GoodfreindWindowManager.ShowView.AddFriend);
                break;
        }
    }

    /// <summary>
    /// Turns the toggle at index to value and every other toggle to the opposite; with three
    /// toggles, index 2 and true gives false, false, true. Only indices from 1 to Count-1 are
    /// accepted, so index 0 returns without change.
    /// </summary>
    public void SetPageToggle(int index, bool value)
    {
        if (data == null || data.toggleList == null)
            return;

        if (data.toggleList.Count > index && index > 0)
        {
            for (int i = 0; i < data.toggleList.Count; i++)
            {
                if (i == index)
                {
                    data.toggleList[i].value = value;
                }
                else
                {
                    data.toggleList[i].value = !value;
                }
            }
        }
    }
    private void OnClickAddSearchFriend(GameObject go)
    {
        // The invite button sits directly under a search row, and search rows are named by the
        // bare id, so the parent name parses straight to the id.
        int id = int.Parse(go.transform.parent.name);
        GoodfreindWindowManager.GetInst().Send_21024(0, id);
        // The player is dropped from the manager's search cache and its row destroyed, so a later
        // OnRefreshSearchView does not show it again.
        GoodfreindWindowManager.GetInst().RemoveSearchData(id);
        data.addFriendView.viewInfo.table.DestroyChild(go.transform.parent.name);
    }

    /// <summary>
    /// Sends one add request for each search row still shown, then empties the table.
    /// </summary>
    private void OnClickAddFriendAll(GameObject go)
    {
        if (data == null || data.addFriendView == null || data.addFriendView.viewInfo == null || data.addFriendView.viewInfo.table == null)
            return;

        var list = data.addFriendView.viewInfo.table.children;
        for (int i = 0; i < list.Count; i++)
        {
            // Search rows carry bare-id names, unlike the "index_id" friend rows.
            int id = int.Parse(list[i].name);
            GoodfreindWindowManager.GetInst().Send_21024(0, id);
        }

        data.addFriendView.viewInfo.table.DestroyChildren();


        // During the guide, the next prompt points at the frame window's close button; pressing it
        // ends the guide step, closes the frame window and reports delivery of the current NPC
        // task.
        if(YinDaoWindowManager.GetInstance().IsOpen)
        {
            UIEventListener.VoidDelegate yinDaoCallBack = delegate (GameObject gameObject)
            {
                YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW);
               
                    MelroLix.ARpg.Game.DiKuangWindowManager.GetInstance().OnClickClose(true);
                

                MelroLix.ARpg.Game.DiaNpcWindowManager.GetInstance().TaskDeliverResp(
                    MelroLix.ARpg.Game.DiaNpcWindowManager.GetInstance().CurrentTaskId);
                return;
            };

            DiKuangWindowData diKuangData = MelroLix.ARpg.Game.DiKuangWindowManager.GetInstance().GetDiKuangData();
            // If the frame data or its close button is missing, the guide step is skipped and
            // nothing else happens.
            if (diKuangData == null)
            {
                return;
            }
            GameObject closeWindowObj = diKuangData.m_aClose;
            if (closeWindowObj == null)
            {
                return;
            }
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, closeWindowObj, yinDaoCallBack);
        }
    }

    private void OnClickSearchFriend(GameObject go)
    {
        // The typed text is sent with a first argument of 1, while ShowAddFriendView sends 0 with
        // an empty string; the results come back through OnRefreshSearchView.
        GoodfreindWindowManager.GetInst().Send_21011(1, data.addFriendView.input.value);
    }

    /// <summary>
    /// Sending flowers and praising both end here and only show a localized message.
    /// </summary>
    private void OtherNotOpen()
    {
        SystemMessageManager.GetInst().Msg(StringUtil.GetText("暂未开放"));
    }

    private void OnClickSendFlowers(GameObject go)
    {
        OtherNotOpen();
    }

    private void OnClickPraise(GameObject go)
    {
        OtherNotOpen();
    }

    private void OnClickReceiveDouQi(GameObject go)
    {
        // Checks the remaining claim count first, then whether this row's Checkmark child is
        // active, which marks that there is something to claim.
        if (GoodfreindWindowManager.GetInst().acceptDouQiTimesLeft > 0)
        {
            if (go.transform.FindChild("Checkmark").gameObject.activeSelf)
            {
                // The button sits three levels below the row, whose name is "index_id", so index 1
                // of the split is the player id.
                string[] split = go.transform.parent.parent.parent.name.Split('_');
                string str = split[1];
                int id = int.Parse(str);
                GoodfreindWindowManager.GetInst().Send_21039(id);
                // Hiding the checkmark right after sending makes a second click on the same row
                // take the failure branch.
                go.transform.FindChild("Checkmark").gameObject.SetActive(false);
            }
            else
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("该好友未赠送或已领取，本次领取失败"));
            }
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("领取次数已达到上限，无法继续领取"));
        }
    }

    /// <summary>
    /// Mirrors OnClickReceiveDouQi with the give counter and request, but shows the success message
    /// straight away rather than after a server reply.
    /// </summary>
    private void OnClickGiveDouQi(GameObject go)
    {
        if(GoodfreindWindowManager.GetInst().giveDouQiTimesLeft > 0)
        {
            if (go.transform.FindChild("Checkmark").gameObject.activeSelf)
            {
                string[] split = go.transform.parent.parent.parent.name.Split('_');
                string str = split[1];
                int id = int.Parse(str);
                GoodfreindWindowManager.GetInst().Send_21037(id);
                go.transform.FindChild("Checkmark").gameObject.SetActive(false);

                SystemMessageManager.GetInst().Msg(StringUtil.GetText("赠送好友斗气成功"));
            }
            else
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("已赠送，无法再次赠送"));
            }
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("赠送斗气次数达到上限，赠送失败"));
        }
    }

    /// <summary>
    /// Needs the player in the manager's cache because chat is opened by player name; the frame
    /// window is closed first if it is open.
    /// </summary>
    private void OnClickPrivateChat(GameObject go)
    {
        int id = int.Parse(go.transform.parent.parent.parent.name.Split('_')[1]);
        GoodFriendFriendAndEnemyVo vo = GoodfreindWindowManager.GetInst().GetPlayerData(id);
        if (vo != null)
        {
            if(DiKuangWindowManager.GetInstance().IsOpen)
            {
                DiKuangWindowManager.GetInstance().OnClickClose(true);
            }
            ChatWindowManager.GetInstance().Open(ChatChannelType.Private, vo.name, null, FromWindow.GOOD_FRIENDS_WINDOW);
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("找不到此玩家数据"));
        }
    }

    /// <summary>
    /// Opens the other player's view by id alone, without consulting the manager's cache.
    /// </summary>
    private void OnClickViewInfo(GameObject go)
    {
        int id = int.Parse(go.transform.parent.parent.parent.name.Split('_')[1]);
        BackPackManager.GetInstance().OpenLookOtherPlayer(id);
    }

    /// <summary>
    /// Opens a mail in write mode addressed by the cached player's name, or reports a missing
    /// player.
    /// </summary>
    private void OnClickSendEmail(GameObject go)
    {
        int id = int.Parse(go.transform.parent.parent.parent.name.Split('_')[1]);
        GoodFriendFriendAndEnemyVo vo = GoodfreindWindowManager.GetInst().GetPlayerData(id);
        if (vo != null)
        {
            MailWindowManager.GetInstance().Open(MAIL.Write, vo.name);
        }
        else
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("找不到此玩家数据"));
        }
    }

    private void OnClickInvitationTeam(GameObject go)
    {
        int id = int.Parse(go.transform.parent.parent.parent.name.Split('_')[1]);
        TeamManager.GetInstance().invite(id);
    }

    /// <summary>
    /// Sends the request with flag 1 and drops the row from the friend table at once;
    /// OnClickAddFriend uses flag 0 and drops it from the enemy table.
    /// </summary>
    private void OnClickAddEnemy(GameObject go)
    {
        string name = go.transform.parent.parent.parent.name;
        int id = int.Parse(name.Split('_')[1]);
        GoodfreindWindowManager.GetInst().Send_21002(1, id);
        data.friendView.viewInfo.table.DestroyChild(name);
    }

    private void OnClickAddFriend(GameObject go)
    {
        string name = go.transform.parent.parent.parent.name;
        int id = int.Parse(name.Split('_')[1]);
        GoodfreindWindowManager.GetInst().Send_21002(0, id);
        data.enemyView.viewInfo.table.DestroyChild(name);
    }

    /// <summary>
    /// Shared by friend and enemy rows: sends a removal request with flag 0, then destroys the row
    /// in whichever table the manager marks as current.
    /// </summary>
    private void OnClickRemove(GameObject go)
    {
        if (data == null || go == null || go.transform.parent == null || go.transform.parent.parent == null || go.transform.parent.parent.parent == null)
            return;

        string name = go.transform.parent.parent.parent.name;
        int id = int.Parse(name.Split('_')[1]);
        GoodfreindWindowManager.GetInst().Send_21006(0, id);

        if (GoodfreindWindowManager.GetInst().CurrShowView == GoodfreindWindowManager.ShowView.Enemy)
        {
            // A missing table returns here, which also skips ResetCanRequestSearch below.
            if (data.enemyView == null || data.enemyView.viewInfo == null || data.enemyView.viewInfo.table == null)
                return;
            data.enemyView.viewInfo.table.DestroyChild(name);
        }
        else if (GoodfreindWindowManager.GetInst().CurrShowView == GoodfreindWindowManager.ShowView.Friend)
        {
            if (data.friendView == null || data.friendView.viewInfo == null || data.friendView.viewInfo.table == null)
                return;
            data.friendView.viewInfo.table.DestroyChild(name);
        }
        GoodfreindWindowManager.GetInst().ResetCanRequestSearch();

    }

    /// <summary>
    /// Shows exactly one of the three panels and scrolls its list back to the top; each table
    /// GameObject must carry a UIScrollView with a vertical scroll bar.
    /// </summary>
    private void SetViewActivity(GoodfreindWindowManager.ShowView view)
    {
        switch (view)
        {
            case GoodfreindWindowManager.ShowView.Friend:
                Activtiy(data.friendView.viewInfo.panel, true);
                Activtiy(data.enemyView.viewInfo.panel, false);
                Activtiy(data.addFriendView.viewInfo.panel, false);
                data.friendView.viewInfo.table.gameObject.GetComponent<UIScrollView>().verticalScrollBar.value = 0;
                break;
            case GoodfreindWindowManager.ShowView.Enemy:
                Activtiy(data.enemyView.viewInfo.panel, true);
                Activtiy(data.friendView.viewInfo.panel, false);
                Activtiy(data.addFriendView.viewInfo.panel, false);
                data.enemyView.viewInfo.table.gameObject.GetComponent<UIScrollView>().verticalScrollBar.value = 0;
                break;
            case GoodfreindWindowManager.ShowView.AddFriend:
                Activtiy(data.addFriendView.viewInfo.panel, true);
                Activtiy(data.friendView.viewInfo.panel, false);
                Activtiy(data.enemyView.viewInfo.panel, false);
                data.addFriendView.viewInfo.table.gameObject.GetComponent<UIScrollView>().verticalScrollBar.value = 0;
                break;
        }
    }

    /// <summary>
    /// Panel visibility is switched before the tab's data request; CurrShowView is set last, and
    /// OnRefreshView and OnRefreshPlayerData route by it, while each Show method also sets
    /// currentShowView, which OnClickToggle reads.
    /// </summary>
    public void ShowView(GoodfreindWindowManager.ShowView view)
    {
        SetViewActivity(view);
        switch (view)
        {
            case GoodfreindWindowManager.ShowView.Friend:
                ShowFriendView();
                break;
            case GoodfreindWindowManager.ShowView.Enemy:
                ShowEnemyView();
                break;
            case GoodfreindWindowManager.ShowView.AddFriend:
                ShowAddFriendView();
                break;
            default:
                ShowFriendView();
                break;
        }
        GoodfreindWindowManager.GetInst().CurrShowView = view;
    }

    /// <summary>
    /// Shows the no-data label, empties the table both through the manager and through the table
    /// itself, resets paging to -1 and requests the first page; AddTableItem hides the label once
    /// rows exist.
    /// </summary>
    void ShowFriendView()
    {
        if (data)
        {
            N_GoodFriendWindowData.PlayerViewInfo friendViewInfo = null;
            if (data.friendView != null && data.friendView.viewInfo != null)
            {
                friendViewInfo = data.friendView.viewInfo;
            }

            if (friendViewInfo != null && friendViewInfo.label != null)
            {
                SetNoDataShowLabel(friendViewInfo.label.gameObject, true);
            }

            if (friendViewInfo != null && friendViewInfo.table != null)
            {
                GoodfreindWindowManager.GetInst().DestroyChildren(friendViewInfo.table.gameObject);
                friendViewInfo.table.DestroyChildren();
            }
            GoodfreindWindowManager.GetInst().currentShowView = GoodfreindWindowManager.ShowView.Friend;
            GoodfreindWindowManager.GetInst().page = -1;
            GoodfreindWindowManager.GetInst().NetSendView(GoodfreindWindowManager.ShowView.Friend);

            // During the guide, the prompt points at the third toggle; its callback switches that
            // toggle on and calls OnClickToggle directly, because the handler is wired to clicks
            // rather than to value changes.
            if(YinDaoWindowManager.GetInstance().IsOpen)
                {
                //切换到添加好友界面的逻辑
                UIEventListener.VoidDelegate yinDaoCallBack = delegate (GameObject go)
                {
                    if (data.toggleList != null && data.toggleList.Count > 2)
                    {
                        data.toggleList[2].value = true;
                        OnClickToggle(data.toggleList[2].gameObject);
                    }
                    return;
                };
                // Despite the blank line, this if guards the OpenYinDao call that follows.
                if(data.toggleList != null && data.toggleList.Count > 2)

                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.FRIEND__OPEN_ONE_BUTTON_ADD_FRIENDS_PANEL, data.toggleList[2].gameObject, yinDaoCallBack);
            }

        }
    }

    /// <summary>
    /// Unlike the friend tab, the request is sent before the table is cleared and no page reset is
    /// done here.
    /// </summary>
    void ShowEnemyView()
    {
        SetNoDataShowLabel(data.enemyView.viewInfo.label.gameObject, true);
        GoodfreindWindowManager.GetInst().NetSendView(GoodfreindWindowManager.ShowView.Enemy);
        GoodfreindWindowManager.GetInst().DestroyChildren(data.enemyView.viewInfo.table.gameObject);
        data.enemyView.viewInfo.table.DestroyChildren();
        GoodfreindWindowManager.GetInst().currentShowView = GoodfreindWindowManager.ShowView.Enemy;
    }

    /// <summary>
    /// Requests the recommended list with an empty search, clears the table, then rebuilds it at
    /// once from whatever search results the manager already caches.
    /// </summary>
    void ShowAddFriendView()
    {
        SetNoDataShowLabel(data.addFriendView.viewInfo.label.gameObject, true);   
        GoodfreindWindowManager.GetInst().Send_21011(0, string.Empty);
        GoodfreindWindowManager.GetInst().DestroyChildren(data.addFriendView.viewInfo.table.gameObject);
        data.addFriendView.viewInfo.table.DestroyChildren();
        OnRefreshSearchView();
        GoodfreindWindowManager.GetInst().currentShowView = GoodfreindWindowManager.ShowView.AddFriend;

        // During the guide, the next prompt points at the Add All button.
        if (YinDaoWindowManager.GetInstance().IsOpen)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.FRIEND__ADD_ALL_FRIENDS, data.addFriendView.AddAllBtn);
        }
    }

    void AddTableItem(UITable table, bool isFriend)
    {
        // Walks the manager's full cached list, keeping only entries whose isFriend matches this
        // table and skipping ids IsHaveTrans already finds.
        List<GoodFriendFriendAndEnemyVo> listVo = GoodfreindWindowManager.GetInst().GetAllFriendDate();
        for (int i = 0; i < listVo.Count; i++)
        {
            if (listVo[i].isFriend == isFriend)//过滤类型
            {
                if (!table.IsHaveTrans(listVo[i].id.ToString()))//过滤重复
                {
                    // Row names join the list position and id, e.g. position 3 with id 1052 gives
                    // "3_1052"; the row handlers and OnRefreshPlayerData rely on the part after
                    // the underscore.
                    GameObject go = table.AddItemToTable(string.Format("{0}_{1}", i, listVo[i].id.ToString()));
                    SetFriendOrEnemyData(go.transform, listVo[i], isFriend);
                    // The expanded part holds the function buttons, bound by their position in
                    // this table.
                    UITable operationTable = go.transform.FindChild("展开").FindChild("功能按钮").GetComponent<UITable>();
                    if (isFriend)
                    {
                        SetOperation(Operation.FriendOperation, operationTable.children);
                    }
                    else
                    {
                        SetOperation(Operation.EnemyOperation, operationTable.children);
                    }
                }
            }
        }
        if (isFriend)
        {
            // The no-data label is only hidden here, never shown again; the Show methods switch it
            // on.
            if (table.children.Count > 0)
            {
                SetNoDataShowLabel(data.friendView.viewInfo.label.gameObject, false);
            }
            // Re-enables the scroll-to-end callback so the next page can be requested.
            data.friendView.viewInfo.scrollBar.CanCallBack = true;
        }
        else
        {
            if (table.children.Count > 0)
            {
                SetNoDataShowLabel(data.enemyView.viewInfo.label.gameObject, false);
            }
            data.enemyView.viewInfo.scrollBar.CanCallBack = true;
        }
    }

    /// <summary>
    /// Fills the collapsed part of a friend or enemy row; called for new rows and again by
    /// OnRefreshPlayerData for existing ones.
    /// </summary>
    void SetFriendOrEnemyData(Transform trans, GoodFriendFriendAndEnemyVo vo, bool isFriend)
    {
        Transform noOpen = trans.transform.FindChild("未展开");
        UISprite jobImg = noOpen.FindChild("玩家职业图标模版").FindChild("Background").GetComponent<UISprite>();
        UILabel nameLabel = noOpen.FindChild("玩家名").GetComponent<UILabel>();
        UILabel lvLabel = noOpen.FindChild("等级").GetComponent<UILabel>();
        UILabel lineLabel = noOpen.FindChild("线路").GetComponent<UILabel>();
        // Job types are 1-based while the icon index is 0-based, so jobType 1 selects icon 0.
        IconManager.SetRoleIcon(ResourcesReferenceTypeEnum.Good, jobImg, vo.jobType - 1);
        nameLabel.text = vo.name;
        lvLabel.text = "Lv." + vo.lv;

        if (vo.isLine)
        {
            // Line id 100 shows a dedicated localized name instead of its number; other online
            // line ids show as the number followed by the line suffix.
            if(vo.lineId == 100)
            {
                lineLabel.text = StringUtil.GetText("{0}线", StringUtil.GetText("野外争夺"));
            }
            else
            {
                lineLabel.text = StringUtil.GetText("{0}线", vo.lineId);
            }
        }
        else
        {
            lineLabel.text = StringUtil.GetText("离线");
        }

        if (isFriend)
        {
            UITable operationTable = noOpen.FindChild("操作按钮").GetComponent<UITable>();
            GameObject sendBtn = operationTable.transform.FindChild("2赠送斗气按钮").gameObject;
            // The give button shows only while gives remain and this friend's give status is not
            // 1.
            if (GoodfreindWindowManager.GetInst().giveDouQiTimesLeft > 0)
            {
                if (vo.douqiGiveStatus == 1)
                {
                    sendBtn.SetActive(false);
                }
                else
                {
                    sendBtn.SetActive(true);
                }
            }
            else
            {
                sendBtn.SetActive(false);
            }
            // Plain assignment means refreshing a row replaces the handler rather than stacking
            // it.
            UIEventListener.Get(sendBtn).onClick = OnClickGiveDouQi;

            GameObject receiveBtn = operationTable.transform.FindChild("1领取斗气按钮").gameObject;
            // The claim button shows only while claims remain and this friend's accept status is
            // 1, the reverse status check from the give button.
            if (GoodfreindWindowManager.GetInst().acceptDouQiTimesLeft > 0)
            {
                if (vo.douqiAcceptStatus == 1)
                {
                    receiveBtn.SetActive(true);
                }
                else
                {
                    receiveBtn.SetActive(false);
                }
            }
            else
            {
                receiveBtn.SetActive(false);
            }
            UIEventListener.Get(receiveBtn).onClick = OnClickReceiveDouQi;
        }
        else
        {
            // Enemy rows show the map name in place of the friend action buttons.
            UILabel placeLabel = noOpen.FindChild("所在地图").GetComponent<UILabel>();
            placeLabel.text = vo.mapName;
        }
    }

    /// <summary>
    /// Clears the table and rebuilds one row per cached search result, so each call shows exactly
    /// the manager's current search list.
    /// </summary>
    void AddTableSearchFriend(UITable table)
    {
        table.DestroyChildren();

        List<GoodFriendSearchVo> listVo = GoodfreindWindowManager.GetInst().GetSearchVoDate();
        for (int i = 0; i < listVo.Count; i++)
        {
            // Rows are named by the bare id, which OnClickAddSearchFriend and OnClickAddFriendAll
            // parse.
            GameObject go = table.AddItemToTable(listVo[i].id.ToString());
            if(go != null)
            {
                Transform trans = go.transform;
                UISprite jobImg = trans.FindChild("玩家职业图标模版").FindChild("Background").GetComponent<UISprite>();
                UILabel nameLabel = trans.FindChild("好友名").GetComponent<UILabel>();
                UILabel lvLabel = trans.FindChild("等级").GetComponent<UILabel>();
                UILabel lineLabel = trans.FindChild("线路").GetComponent<UILabel>();
                GameObject inviteBtn = trans.FindChild("点击邀请按钮").gameObject;

                IconManager.SetRoleIcon(ResourcesReferenceTypeEnum.Good, jobImg, listVo[i].job - 1);
                nameLabel.text = listVo[i].name;
                lvLabel.text = string.Format("Lv.{0}", listVo[i].lv);
                lineLabel.text = listVo[i].line <= 0 ? "--" : StringUtil.GetText("{0}线", listVo[i].line);

                // += is safe here because every row was freshly created after the table was
                // cleared.
                UIEventListener.Get(inviteBtn).onClick += OnClickAddSearchFriend;
            }
        }
        if (table.children.Count > 0)
        {
            SetNoDataShowLabel(data.addFriendView.viewInfo.label.gameObject, false);
        }
    }

    #region Operation
    enum Operation
    {
        FunctionOperation,      //周围玩家按钮
        FriendOperation,        //好友按钮
        EnemyOperation          //仇敌按钮
    }

    /// <summary>
    /// Buttons are bound by position, so their order in the prefab's operation table decides which
    /// action each one triggers.
    /// </summary>
    void SetOperation(Operation operation, List<Transform> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            SetOperationListener(operation, list[i].gameObject, i);
        }
    }

    void SetOperationListener(Operation operation, GameObject go, int index)
    {
        switch (operation)
        {
            case Operation.FunctionOperation:
                SetFunctionOperation(go, index);
                break;
            case Operation.FriendOperation:
                SetFriendOperation(go, index);
                break;
            case Operation.EnemyOperation:
                SetEnemyOperation(go, index);
                break;
        }
    }

    void SetFunctionOperation(GameObject go, int index)
    {
        // Only the first two positions get handlers; positions 2 and 3 and any later ones stay
        // unbound.
        switch (index)
        {
            case 0:     //发送小红花
                UIEventListener.Get(go).onClick += OnClickSendFlowers;
                break;
            case 1:     //赞他
                UIEventListener.Get(go).onClick += OnClickPraise;
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    void SetFriendOperation(GameObject go, int index)
    {
        // Friend rows expect six buttons in this order; any extra buttons get no handler.
        switch (index)
        {
            case 0:     //私聊
                UIEventListener.Get(go).onClick += OnClickPrivateChat;
                break;
            case 1:     //查看信息
                UIEventListener.Get(go).onClick += OnClickViewInfo;
                break;
            case 2:     //私信
                UIEventListener.Get(go).onClick += OnClickSendEmail;
                break;
            case 3:     //邀请入队
                UIEventListener.Get(go).onClick += OnClickInvitationTeam;
                break;
            case 4:     //设为仇敌
                UIEventListener.Get(go).onClick += OnClickAddEnemy;
                break;
            case 5:     //删除好友
                UIEventListener.Get(go).onClick += OnClickRemove;
                break;
        }
    }

    void SetEnemyOperation(GameObject go, int index)
    {
        // Enemy rows expect five buttons, with position 3 adding the player as a friend and
        // position 4 sharing OnClickRemove with friend rows.
        switch (index)
        {
            case 0:     //私聊
                UIEventListener.Get(go).onClick += OnClickPrivateChat;
                break;
            case 1:     //查看信息
                UIEventListener.Get(go).onClick += OnClickViewInfo;
                break;
            case 2:     //私信
                UIEventListener.Get(go).onClick += OnClickSendEmail;
                break;
            case 3:     //加为好友
                UIEventListener.Get(go).onClick += OnClickAddFriend;
                break;
            case 4:     //删除仇敌
                UIEventListener.Get(go).onClick += OnClickRemove;
                break;
        }
    }

    /// <summary>
    /// Visibility changes go through the manager's Activity method rather than setting the
    /// GameObject directly.
    /// </summary>
    void Activtiy(GameObject go, bool activtiy = true)
    {
        GoodfreindWindowManager.GetInst().Activity(go, activtiy);
    }
    #endregion
}
