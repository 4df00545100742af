/*
 * Manages the friend window and keeps one shared manager in UIManager.goodFriendWindowManager,
 * which GetInst creates on first use. When resources load, it builds the window and its data
 * object, and Close tears both down. Friend and enemy lists, search results and per-player data
 * are stored in GoodfreindTempData. The handlers here update that store, then raise the static
 * refresh delegates, which Close clears. The page, type and allPageNum fields drive list paging in
 * NetSendView. Each Send_ method packs an opcode followed by its arguments into a RequestCommand,
 * and search requests are throttled through canRequestSearch and a delayed reset.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;
using ZLib;


public class GoodfreindWindowManager : BaseUIWindowManager
{
    /// <summary>
    /// Created in LoadResObjOk, then cleaned and set to null in Close, so it is null until the
    /// window resources have loaded.
    /// </summary>
    private GoodfreindWindow window;

    private N_GoodFriendWindowData data;

    /// <summary>
    /// Static, so it can be raised from any handler below; Close sets all three delegates to null
    /// so handlers registered while the window was open are not called afterwards.
    /// </summary>
    public static RefreshView OnRefreshView;

    public static RefreshView OnRefreshSearchView;

    public static RefreshPlayerData OnRefreshPlayerData;

    public delegate void RefreshView();

    public delegate void RefreshPlayerData(int id);

    public enum ShowView
    {
        Friend = 0,
        Enemy = 1,
        AddFriend = 2
    }

    private ShowView showView;

    /// <summary>
    /// Friend-list category sent with 21036: NetSendView sets 0 for Friend and 1 for Enemy, and
    /// Close resets it to 0.
    /// </summary>
    public sbyte type;

    public bool showRedPointTip;

    /// <summary>
    /// Gate for type 0 searches in Send_21011; closed whenever a search is sent and reopened by
    /// ResetCanRequestSearch, LoadResObjOk or Close.
    /// </summary>
    private bool canRequestSearch = true;

    public int remainUnacceptedDouqi;

    public int giveDouQiTimesLeft = 30;

    public int acceptDouQiTimesLeft = 30;

    /// <summary>
    /// Page count checked by NetSendView; 0 is treated as unknown, so paging is not capped.
    /// </summary>
    public int allPageNum;

    /// <summary>
    /// -1 means no page has been requested yet, so the first repeated NetSendView call on the same
    /// view increments it to 0.
    /// </summary>
    public sbyte page = -1;

    public ShowView currentShowView;

    private static GoodfreindWindowManager instance;

    /// <summary>
    /// Returns the manager held by UIManager, creating it and running VInit only when that slot is
    /// null.
    /// </summary>
    public static GoodfreindWindowManager GetInst()
    {
        if (UIManager.goodFriendWindowManager == null)
        {
            UIManager.goodFriendWindowManager = new GoodfreindWindowManager();
            UIManager.goodFriendWindowManager.VInit();
        }
        return UIManager.goodFriendWindowManager;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/N_GoodfriendWindow";
        FullScreen = true;
        LoadDiKuangWindow = true;
        nUIdepth = 3;
        WindowType = UIWindowType.FREIND;
    }

    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);
    }

    /// <summary>
    /// Callbacks and paging state are reset before base.Close, the window is cleaned after it, and
    /// data is dropped last; a later open rebuilds window and data in LoadResObjOk.
    /// </summary>
    public override void Close()
    {
        OnRefreshView = null;
        OnRefreshSearchView = null;
        OnRefreshPlayerData = null;
        IconManager.UnLoadResources(ResourcesReferenceTypeEnum.Good);
        // Back to the -1 sentinel so paging restarts at page 0 on the next request.
        page = -1;
        type = 0;
        RemoveWindowFromList(window);
        canRequestSearch = true;
        base.Close();
        if (window != null)
        {
            window.Clean();
            window = null;
        }
        data = null;
    }

    /// <summary>
    /// When the loaded object m_aObj exists, creates the data component on it, hands that data to a
    /// new window and registers the window; OnOpenCallBack runs in either case, so the caller's
    /// callback fires even when nothing was built.
    /// </summary>
    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            canRequestSearch = true;
            data = m_aObj.AddAndCreateConnection<N_GoodFriendWindowData>(null);
            tm = data;
            window = new GoodfreindWindow();
            window.Init(data);
            AddWindowToList(window);
            ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.HaoYou);
        }
        OnOpenCallBack();
    }

    public ShowView CurrShowView
    {
        get
        {
            return showView;
        }
        set
        {
            showView = value;
        }
    }

    /// <summary>
    /// If the window is not loaded yet, opens it with this same method as the open callback, so the
    /// add-friend view is selected once loading completes.
    /// </summary>
    public void ShowAddFriendView(object parameter)
    {
        if (LoadOver)
        {
            // Switches to the AddFriend view and turns on page toggle 2, which is the same number
            // as ShowView.AddFriend.
            window.ShowView(ShowView.AddFriend);
            window.SetPageToggle(2, true);
        }
        else
            Open(ShowAddFriendView, null);
    }

    /// <summary>
    /// Requests a list page through Send_21036: the same view as CurrShowView fetches the next
    /// page, and a different view fetches page 0 with the matching type. CurrShowView itself is not
    /// changed here.
    /// </summary>
    public void NetSendView(ShowView view)
    {
        if (CurrShowView == view)
        {
            // Example: with allPageNum 3 and page 1, page 2 is sent; at page 2, 3 < 3 fails and
            // nothing is sent. With allPageNum 0, every call advances the page.
            if (page + 1 < allPageNum || allPageNum == 0)
            {
                page++;
                Send_21036((byte)page, (byte)type);
            }
        }
        else
        {
            page = 0;
            // AddFriend has no case here, so type keeps whatever value it had before.
            switch (view)
            {
                case ShowView.Friend:
                    type = 0;
                    break;
                case ShowView.Enemy:
                    type = 1;
                    break;
            }
            Send_21036((byte)page, (byte)type);
        }
    }

    public List<GoodFriendFriendAndEnemyVo> GetAllFriendDate()
    {
        return GoodfreindTempData.GetInstance().GetFridenAndEnemyVoArr(true);
    }

    /// <summary>
    /// Keeps only entries whose isFriend flag is set, in store order; returns an empty list, never
    /// null, when the store gives null or no entries.
    /// </summary>
    public List<GoodFriendFriendAndEnemyVo> GetAllOnlyFriendData()
    {
        var list = new List<GoodFriendFriendAndEnemyVo>();
        var friList = GoodfreindTempData.GetInstance().GetFridenAndEnemyVoArr(true);
        if (friList != null && friList.Count > 0)
        {
            for (int i = 0; i < friList.Count; i++)
            {
                if (friList[i].isFriend)
                {
                    list.Add(friList[i]);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 收到21038 封装好友信息后，将好友相应的数据置为可领取
    /// </summary>
    /// <param name="id"></param>
    public void SetCanAcceptDouQiStatus(int id)
    {
        // Sets douqiAcceptStatus to 1 on the first entry with a matching id; if no entry matches,
        // nothing changes.
        for (int i = 0; i < GoodfreindTempData.GetInstance().fridenAndEnemyVoArr.Count; i++)
        {
            var vo = GoodfreindTempData.GetInstance().fridenAndEnemyVoArr[i];
            if (vo.id == id)
            {
                vo.douqiAcceptStatus = 1;
                break;
            }
        }
    }

    public GoodFriendFriendAndEnemyVo GetPlayerData(int index)
    {
        return GoodfreindTempData.GetInstance().GetPlayerData(index);
    }

    public List<GoodFriendSearchVo> GetSearchVoDate()
    {
        return GoodfreindTempData.GetInstance().GetSearchDate();
    }

    /// <summary>
    /// 移除已添加的好友
    /// </summary>
    /// <param name="id"></param>
    public void RemoveSearchData(int id)
    {
        GoodfreindTempData.GetInstance().DeleteSearchDate(id);
    }

    // 判断是不是朋友
    public bool GetIsFriend(int id)
    {
        // An id that is present only with isFriend false still returns false.
        var list = GoodfreindTempData.GetInstance().GetFridenAndEnemyVoArr(false);
        for (int i = 0; i < list.Count; i++)
        {
            var vo = list[i];
            // Matches on id and requires the isFriend flag.
            if (vo.id == id && vo.isFriend)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 设置点击之后成为好友
    /// </summary>
    /// <param name="vo"></param>
    public void SetWillFriend(GoodFriendFriendAndEnemyVo vo)
    {
        PictureSystemWindowManager.GetInst().AddFriendSystemTip(PictureSystemWindowManager.SystemTipEnum.Friend, vo.id, vo.jobType, vo.lv, vo.name);
    }

    /// <summary>
    /// Replaces rather than merges: clears the stored search results, then stores each entry of r
    /// in order, so r must not be null. The refresh only runs if a subscriber exists and the window
    /// has loaded.
    /// </summary>
    public void SetSearchDate(List<GoodFriendSearchVo> r)
    {
        GoodfreindTempData.GetInstance().DeleteAllSearchDate();
        for (int i = 0; i < r.Count; i++)
        {
            GoodfreindTempData.GetInstance().SetSearchDate(r[i]);
        }
        if (OnRefreshSearchView != null && LoadOver)
        {
            OnRefreshSearchView();
        }
    }

    /// <summary>
    /// Updates the online flag of the first entry with this id, and plays a sound only when the
    /// player comes online, with a different sound for friends and non-friends. OnRefreshPlayerData
    /// is raised whenever the window is loaded, even if no entry matched.
    /// </summary>
    public void UpDownLine(int id, bool isOnLine)
    {
        var list = GoodfreindTempData.GetInstance().GetFridenAndEnemyVoArr(false);
        for (int i = 0; i < list.Count; i++)
        {
            var vo = list[i];
            if (vo.id == id)
            {
                vo.isLine = isOnLine;
                if (isOnLine && vo.isFriend)
                {
                    SoundManager.Play(206, WindowSoundSource.MainWindow, true);
                }
                if (isOnLine && !vo.isFriend)
                {
                    SoundManager.Play(1004, WindowSoundSource.MainWindow, true);
                }
                break;
            }
        }
        if (OnRefreshPlayerData != null && LoadOver)
        {
            OnRefreshPlayerData(id);
        }
    }

    /// <summary>
    /// Unlike the search and per-player refreshes, OnRefreshView is raised here without checking
    /// LoadOver.
    /// </summary>
    public void SetFriendAndEnemy(List<GoodFriendFriendAndEnemyVo> r)
    {
        GoodfreindTempData.GetInstance().SetFriendAndEnemyDate(r);
        if (OnRefreshView != null)
        {
            OnRefreshView();
        }
    }

    /// <summary>
    /// Wraps the single entry in a list so it goes through the same SetFriendAndEnemyDate path as a
    /// full list, then refreshes and plays a sound.
    /// </summary>
    public void AddNweFriendAndEnemy(GoodFriendFriendAndEnemyVo vo)
    {
        List<GoodFriendFriendAndEnemyVo> lis = new List<GoodFriendFriendAndEnemyVo>();
        lis.Add(vo);
        GoodfreindTempData.GetInstance().SetFriendAndEnemyDate(lis);
        if (OnRefreshView != null)
        {
            OnRefreshView();
        }
        SoundManager.Play(1002, WindowSoundSource.MainWindow, true);
    }

    public void RemoveFriendAndEnemy(int id)
    {
        GoodfreindTempData.GetInstance().DeleteFriendAndEnemyDate(id);
        if (OnRefreshPlayerData != null && LoadOver)
        {
            OnRefreshPlayerData(id);
        }
    }

    /// <summary>
    /// Only fighrNum, home, line and mapDate from vo reach the store, through SetMiddleDate.
    /// </summary>
    public void UpDataPlayerDate(int id, GoodFriendPlayerDataVo vo)
    {
        GoodfreindTempData.GetInstance().SetMiddleDate(vo.fighrNum, vo.home, vo.line, vo.mapDate);
    }

    /// <summary>
    /// Packs the opcode and type, and appends id only for type 0 or 1; for type 2 and up the
    /// message carries no id, so the default -1 is never sent.
    /// </summary>
    public void Send_21024(byte type, int id = -1)
    {
        var m = new RequestCommand();
        m.add(21024);
        m.add(type);
        if (type <= 1)
        {
            m.add(id);
        }
        Net.VSendMessage(m);
    }

	//删除好友，非好友
    public void Send_21002(byte type, int id)
    {
        var m = new RequestCommand();
        m.add(21002);
        m.add(type);
        m.add(id);
        Net.VSendMessage(m);
    }

    /// <summary>
    /// 添加好友
    /// </summary>
    /// <param name="type">0：添加好友1：添加仇人</param>
    /// <param name="id"> id：玩家id</param>
    public void Send_21006(byte type, int id)
    {
        var m = new RequestCommand();
        m.add(21006);
        m.add(type);
        m.add(id);
        Net.VSendMessage(m);
    }

    public void Send_21009(string str)
    {
        var m = new RequestCommand();
        m.add(21009);
        m.add(str);
        Net.VSendMessage(m);
    }

    /// <summary>
    /// A type 0 search is dropped while the gate is closed; other types always go through but still
    /// close the gate. Stored search results are cleared before sending so old results are not
    /// mixed with the reply.
    /// </summary>
    public void Send_21011(byte type, string str)
    {
        if (!canRequestSearch && type == 0)
        {
            return;
        }
        GoodfreindTempData.GetInstance().DeleteAllSearchDate();
        canRequestSearch = false;
        var m = new RequestCommand();
        m.add(21011);
        m.add(type);
        m.add(str);
        Net.VSendMessage(m);
        // Removing the callback before adding it keeps a single pending reset, so each search
        // restarts the 20 delay instead of stacking callbacks.
        Tick.RemoveCallback(ResetCanRequestSearch);
        Tick.AddDelayCallback(20, ResetCanRequestSearch);
    }

    /// <summary>
    /// Unregisters itself from Tick before reopening the gate, so no scheduled reset is left
    /// pending.
    /// </summary>
    public void ResetCanRequestSearch()
    {
        Tick.RemoveCallback(ResetCanRequestSearch);
        canRequestSearch = true;
    }

    /// <summary>
    /// Packs id before str, the reverse of the parameter order; the packing order is the message
    /// layout.
    /// </summary>
    public void Send_21016(string str, int id)
    {
        var m = new RequestCommand();
        m.add(21016);
        m.add(id);
        m.add(str);
        Net.VSendMessage(m);
    }

    public void Send_21031(string str, int constellation) //修改心情
    {
        var m = new RequestCommand();
        m.add(21031);
        m.add(str);
        m.add(constellation);
        Net.VSendMessage(m);
    }

    public void Send_21034(int id)
    {
        var m = new RequestCommand();
        m.add(21034);
        m.add(id);
        Net.VSendMessage(m);
    }

	//type为好友类型
    public void Send_21036(byte page, byte type)
    {
        var m = new RequestCommand();
        m.add(21036);
        m.add(page);
        m.add(type);
        Net.VSendMessage(m);
    }

    public void Send_21037(int id)
    {
        var m = new RequestCommand();
        m.add(21037);
        m.add(id);
        Net.VSendMessage(m);
    }

    /// <summary>
    /// 领取好友斗气
    /// </summary>
    public void ClaimAllFriendsDouQi()
    {
        // Sends id 0, the whole-list value described on Send_21039.
        this.Send_21039(0);
    }

    /// <summary>
    /// 领取好友斗气
    /// </summary>
    /// <param name="id">好友id|0(全部领取)</param>
    public void Send_21039(int id)
    {
        var m = new RequestCommand();
        m.add(21039);
        m.add(id);
        Net.VSendMessage(m);
    }

}
