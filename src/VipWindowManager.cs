/*
 * Drives the VIP window, which switches between a VIP level panel and a diamond purchase panel.
 * When the shared instance is created, VInit parses the diamond goods once from the "chargeData"
 * game parameter. Open(type) records which panel to show. After the prefab loads, LoadResObjOk
 * attaches the data components, builds the VipWindow and calls OnOpenCallBack, which refreshes the
 * experience bar and opens the requested panel. _showingPanel tracks the visible panel, so opening
 * it again does nothing and UpdateVipInfo refreshes only what belongs to it. Purchases go out as
 * network requests. When the server sends the list of unbought goods, it is stored and the open
 * window is told to refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;

public class VipWindowManager:MelroLix.ARpg.Game.BaseUIWindowManager
{

    public enum PANEL_TYPE
    {
        NONE = 0,
        VIP,
        PURCHASE_DIAMOND
    }
    /// <summary>
    /// This stays NONE until a panel opens. Close resets it so the same-panel guard does not block
    /// the next open.
    /// </summary>
    private PANEL_TYPE _showingPanel = PANEL_TYPE.NONE;   //允许显示的Panel

    /// <summary>
    /// UpdateSelectedVipData reads this to choose which level's gift details to show.
    /// </summary>
    public int selectedVipLevel = 0; 

    //----------------View------------//
    private VipWindow _vipWindow;

    private VipWindowData data;
    /// <summary>
    /// Open(type) sets this and OnOpenCallBack reads it after loading. The inherited Open overload
    /// leaves it unchanged, so it reuses the last type.
    /// </summary>
    private PANEL_TYPE _openVipPanelType;

    //购买钻石---------------
    private List<DiamondGoodInfo> diamondGoodsInfos = new List<DiamondGoodInfo>();
    /// <summary>
    /// ReceiveNotPurchasedDiamondGoodsList replaces the contents of this list.
    /// </summary>
    public List<int> notPurchasedDiamondGoodsList = new List<int>();//未购买商品列表

    public VipWindowManager()
    {

    }
    public static VipWindowManager GetInstance()
    {
        if (UIManager.vipWindowManager == null)
        {
            UIManager.vipWindowManager = new VipWindowManager();
            UIManager.vipWindowManager.VInit();
        }
        return UIManager.vipWindowManager;
    }

    public override void VInit()
    {
        base.VInit();
        this.strWindowName = "UI/VipWindow";
        LoadDiKuangWindow = false;
        this.nUIdepth = 12;
        this.FullScreen = true;
        WindowType = UIWindowType.VIP;
        // The goods table is parsed here, once, because VInit runs only when GetInstance first
        // creates the instance.
        InitDiamondGoodInfo();
    }

    public void Open(PANEL_TYPE type = PANEL_TYPE.VIP)
    {
        // The type must be stored before base.Open, because OnOpenCallBack picks the panel from it
        // once loading completes.
        _openVipPanelType = type;
        base.Open();
    }

    public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
         base.Open(openCallBack, parameter, info);
    }
    //加载完成
    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        // The null check on _vipWindow stops the view from being rebuilt while one already exists.
        // OnOpenCallBack still runs below in either case.
        if (null != m_aObj && _vipWindow == null)
        {
            DiKuangWindowManager.GetInstance().OnClickClose();
            data = UIObject.AddAndCreateConnection<VipWindowData>(m_aObj);
            tm = data;

            // Data components are attached to the item and level templates and to every existing
            // goods row before the VipWindow is built over data.
            UIObject.AddAndCreateConnection<itemSpriteData>(data.itemObjectModel);
            UIObject.AddAndCreateConnection<VipPlateData>(data.vipLevelModel);
            //给Good添加脚本
            for (int i = 0; i < data.diamondGoodsPanel.diamondGoodsTable.mChildren.Count; i++)
            {
                GameObject goodsItem = data.diamondGoodsPanel.diamondGoodsTable.mChildren[i].gameObject;
                UIObject.AddAndCreateConnection<VipDiamondGoodsData>(goodsItem);
            }

            _vipWindow = new VipWindow();
            _vipWindow.Init(data);
            AddWindowToList(_vipWindow);
            LockSceneWindowManager.GetInstance().OpenLockScreen(0.5f, null, LockSceneWindowManager.GetInstance().LockSceneOpenCallBack, 100, false);
        }
        OnOpenCallBack();
    }
    protected override void OnOpenCallBack()
    {
        // Nothing is refreshed until LoadResObjOk has created the view.
        if (_vipWindow == null) {
            return;
        }
        base.OnOpenCallBack();

        if (vipInfo != null)
        {
            _vipWindow.SetVipLevelCount(vipInfo.levelNum);
        }
        UpdateVipExpData();

        //打开界面
        if (_openVipPanelType == PANEL_TYPE.PURCHASE_DIAMOND)
        {
            OpenPurchaseDiamondPanel();
        }
        else if (_openVipPanelType == PANEL_TYPE.VIP)
        {
            OpenVipPanel();
        }
        LockSceneWindowManager.GetInstance().OpenLockScreen(0.5f, null, LockSceneWindowManager.GetInstance().LockSceneOpenCallBack, 100, false);
    }
	//提取购钻表
    private void InitDiamondGoodInfo()
    {
        diamondGoodsInfos.Clear();
        // Format: comma-separated records, each "index*price*count*firstBonus*bonus". For example,
        // "1*6*60*60*0" is good 1 costing 6, giving 60, with a first-purchase bonus of 60.
        string data = TableManager.GetGameParamsByKey("chargeData");
        if (data == null)
        {
            return;
        }
        string[] records = data.Split(new string[] { "," }, System.StringSplitOptions.None);
        for (int i = 0; i < records.Length; i++)
        {
            // Empty entries, such as the one after a trailing comma, are skipped. A record with
            // fewer than five fields or a non-numeric field throws out of VInit.
            if (records[i] == System.String.Empty)
            {
                continue;
            }

            string[] record = records[i].Split(new string[] { "*" }, System.StringSplitOptions.None);
            DiamondGoodInfo goodInfo = new DiamondGoodInfo();
            //record[0] 序号
            goodInfo.index = int.Parse(record[0]);
            //record[1] 所需人民币
            goodInfo.price = float.Parse(record[1]);
            //record[2] 货币
            goodInfo.count = int.Parse(record[2]);
            //record[3] 首次额外所得货币币
            goodInfo.firstPresentDiamondCount = int.Parse(record[3]);
            //record[4] 赠送货币
            goodInfo.presentDiamondCount = int.Parse(record[4]);
            // The first-purchase sign is shown only when the first bonus is nonzero.
            goodInfo.isShowFirstSign = goodInfo.firstPresentDiamondCount == 0 ? false : true;

            diamondGoodsInfos.Add(goodInfo);
        }
        // Goods are sorted by descending index, so indices 1, 3, 2 become 3, 2, 1.
        diamondGoodsInfos.Sort(delegate(DiamondGoodInfo a, DiamondGoodInfo b)
        {
            return b.index.CompareTo(a.index);
        });
    }
    //有VipInf更新时，自身更新
    public void UpdateVipInfo()
    {
        // Updates that arrive while the window is closed are dropped. The next open refreshes from
        // vipInfo anyway.
        if (IsOpen == false)
        {
            return;
        }
        UpdateVipExpData();
        if (_showingPanel == PANEL_TYPE.VIP)
        {
            UpdateVipLevel();
            UpdateSelectedVipData();
        }
        else
        {
            UpdateGoodsList();
        }
    }
    //购钻列表更新
    private void UpdateGoodsList()
    {

    }
    //VIP经验更新
    private void UpdateVipExpData()
    {
        if (vipInfo == null || _vipWindow == null)
        {
            return;
        }
        var curVipLevelInfo = GetVipInfoByLevel(vipInfo.vipLevel);
        if (curVipLevelInfo == null)
        {
            return;
        }
        var needExp = curVipLevelInfo.upgradeExp;
        var remainExp = needExp - vipInfo.vipExp;
        var nextLevel = vipInfo.vipLevel + 1;

        // Progress is measured within the current level. For example, with level start exp 100,
        // upgradeExp 300 and vipExp 160, the bar is 60/200 = 0.3 and 140 exp remain.
        float curLevelExp = vipInfo.vipExp - curVipLevelInfo.exp;
        float nextLevelExp = needExp - curVipLevelInfo.exp;
        float percent = curLevelExp / nextLevelExp;
        _vipWindow.SetVipExp(percent, vipInfo.vipExp, needExp, remainExp, nextLevel);
    }
    //VIP礼包更新
    private void UpdateSelectedVipData()
    {
        _vipWindow.SetTargetVipInfo(GetVipInfoByLevel(selectedVipLevel), IsPurchasedGiftByLevel(selectedVipLevel));
    }
    //Vip称号更新
    private void UpdateVipLevel()
    {
        _vipWindow.SetVipLevel(vipInfo.vipLevel);
    }
    //关闭VIP界面
    public override void Close()
    {
        // Closing also releases the lock screen, refreshes the recharge window, re-enables the
        // joystick and re-shows the activity window if it is open.
        base.Close();
        RemoveWindowFromList(_vipWindow);
        if (_vipWindow != null)
        {
            _vipWindow.Clean();
            _vipWindow = null;
        }
        _showingPanel = PANEL_TYPE.NONE;
        data = null;
        LockSceneWindowManager.GetInstance().Close();

        RechargeWindowManager.GetInstance().RefreshWindowShow();
        MainWindowManager.GetInstance().JoystickActive = true;
        if (ActivityWindowManager.GetInstance().IsOpen)
        {
            ActivityWindowManager.GetInstance().ShowAndHide(true);
        }
    }
    //购买VIP礼包
    public void purchaseVipGift(int vipLevel)
    {
        RequestCommand cmd = new RequestCommand();
        // The request carries message id 110002 followed by the level, narrowed to a short.
        cmd.add(110002);
        short vipFlag = (short)vipLevel;
        cmd.add(vipFlag);
        Net.VSendMessage(cmd);
    }
    //购买钻石
    public void purchaseDiamond(int id)
    {
        RequestCommand cmd = new RequestCommand();
        int count = 1;//当前版本仅支持一次购买一个，不支持批量购买
        // The platform index arrives as a string and is parsed here; a non-numeric value throws
        // before anything is sent.
        int platformEnum = int.Parse(PlatformManager.instance.GetPlatformIndex());
        cmd.add(33005);
        cmd.add(id);
        cmd.add(platformEnum);
        cmd.add(count);
        Net.VSendMessage(cmd);
        // 显示等待协议界面
        LockSceneWindowManager.GetInstance().OpenLockScreen(0.6f, null, null, 100, false);

    }
    //根据vip level获取vip信息
    internal Table_VipModeContent GetVipInfoByLevel(int targetVipLevel)
    {
        return TableManager.GetVipModeInfo(targetVipLevel);
    }
    //是否已经买有该礼包
    internal bool IsPurchasedGiftByLevel(int targetVipLevel)
    {
        //vipBuy数组下标是：0123，1234,分别对应2345,3456,4567,而且没有0,1,于是
        targetVipLevel = (targetVipLevel == 0) ? 0 : (targetVipLevel - 1);
        // A missing vipInfo, a missing array, or an index past its end all count as not purchased.
        if (vipInfo == null || vipInfo.vipBuy == null || vipInfo.vipBuy.Length <= targetVipLevel)
        {
            return false;
        }
        return vipInfo.vipBuy[targetVipLevel];
    }
    //打开钻石购物界面
    internal void OpenPurchaseDiamondPanel()
    {
        // A null tm means the prefab has not loaded yet, so there is no view to switch.
        if (_showingPanel == PANEL_TYPE.PURCHASE_DIAMOND || tm == null)
        {
            return;
        }
        _showingPanel = PANEL_TYPE.PURCHASE_DIAMOND;
        _vipWindow.OpenDiamondGoodsPanel(diamondGoodsInfos);

    }
    /// <summary>
    /// This is read live from PlayerGameInfo on every access, so it always reflects the latest
    /// server data.
    /// </summary>
    public VIPInfo vipInfo
    {
        get
        {
            return PlayerGameInfo.GetInst().VipInfo;
        }
    }

    //VIP打开vip界面
    internal void OpenVipPanel()
    {
        if (_showingPanel == PANEL_TYPE.VIP || tm == null || vipInfo == null)
        {
            return;
        }
        _showingPanel = PANEL_TYPE.VIP;
        _vipWindow.OpenVipPanel(vipInfo.vipLevel, GetVipInfoByLevel(vipInfo.vipLevel), IsPurchasedGiftByLevel(vipInfo.vipLevel));

    }


    //接受未购商品列表
    public void ReceiveNotPurchasedDiamondGoodsList(string infoList)
    {
        if (null == notPurchasedDiamondGoodsList)
        {
            // The list is cleared on each call, so each message replaces the previous set rather
            // than adding to it. A null infoList leaves the list empty.
            notPurchasedDiamondGoodsList = new List<int>();
        }
        notPurchasedDiamondGoodsList.Clear();
        if (infoList == null)
        {
            return;
        }
        string[] records = infoList.Split(new string[] { ","}, System.StringSplitOptions.None);
        for (int i = 0; i < records.Length; i++)
        {
            if (records[i] == System.String.Empty)
            {
                continue;
            }
            int id = 0;
            // Non-numeric entries are skipped silently, unlike the chargeData parse, which throws
            // on them.
            if (int.TryParse(records[i], out id))
            {
                notPurchasedDiamondGoodsList.Add(id);
            }
        }
        //更新钻石购买项
        if (IsOpen && _vipWindow != null)
        {
            _vipWindow.UpdateGoodsListFirstPurchaseState();
        }
    }
    /// <summary>
    /// This is a linear search by index. It returns the first match, or null when no good has that
    /// id.
    /// </summary>
    public DiamondGoodInfo GetGoodsInfoById(int goodsId)
    {
        for (int i = 0; i < diamondGoodsInfos.Count; i++)
        {
            DiamondGoodInfo goodInfo = diamondGoodsInfos[i];
            if (goodInfo.index == goodsId)
            {
                return goodInfo;
            }
        }
        return null;
    }
}
