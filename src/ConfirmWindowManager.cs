/*
 * Manages the single shared confirm dialog. Show packs each request into a ConfirmWindowInfo and
 * either queues it in CacheList while the dialog is open or opens the UI resource with
 * SetconfireWindowInfo as the after-open callback. LoadResObjOk builds a ConfirmWindow around the
 * loaded ConfirmWindowData when none exists. SetconfireWindowInfo then fills the title, text, item
 * icon and diamond cost, and registers the request's callback in onClick or autoOnClick, where the
 * window's button handler picks it up together with Data. Close tears the window down and clears
 * the static references so the next load starts fresh, while ShowExpOrDouQiWin reuses the dialog
 * as an item-selection list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;
using Object = UnityEngine.Object;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;

public class ConfirmWindowManager : BaseUIWindowManager
{
    private List<ConfirmWindowInfo> list;
    /// <summary>
    /// Requests waiting while the dialog is open, oldest first; the list is created on first
    /// access, so callers never see null.
    /// </summary>
    public List<ConfirmWindowInfo> CacheList
    {
        get {
            if (list == null) {
                list = new List<ConfirmWindowInfo>();
            }
            return list;
        }
    }

    public bool isHuanjingluopan = false;
    /// <summary>
    /// Callback for a plain dialog: state is true only for OK, and data is the request's Data.
    /// </summary>
    public delegate void BoolDelegate(bool state, object data);
    /// <summary>
    /// Callback for a dialog with the auto-buy toggle; ConfirmWindow.onClick computes the middle
    /// flag from the toggle.
    /// </summary>
    public delegate void AutoBuyDelegate(bool state, bool autoBuy, object data);
    /// <summary>
    /// The request currently on screen; its formatter produces the countdown text.
    /// </summary>
    private ConfirmWindowInfo currWindowInfo = null;
    /// <summary>
    /// Payload of the request on screen, handed back to whichever callback fires.
    /// </summary>
    public object Data = null;
    /// <summary>
    /// SetconfireWindowInfo sets one of onClick and autoOnClick per request; each is cleared once
    /// it fires or when the window closes.
    /// </summary>
    public BoolDelegate onClick;
    public AutoBuyDelegate autoOnClick;
    /// <summary>
    /// Static, like data below; Close sets both to null.
    /// </summary>
    private static ConfirmWindow confireWindow;
    private static ConfirmWindowData data;
    /// <summary>
    /// Last computed diamond cost as text, kept so the auto-buy toggle can restore it after showing
    /// 0.
    /// </summary>
    public string saveCommonJinzuan;

    public static ConfirmWindowManager GetInstance
    {
        get
        {
            // Created on first access and stored on UIManager, so VInit runs once for the shared
            // instance.
            if (UIManager.confirmWindowManager == null)
            {
                UIManager.confirmWindowManager = new ConfirmWindowManager();
                UIManager.confirmWindowManager.VInit();
            }
            return UIManager.confirmWindowManager;
        }
    }

    /// <summary>
    /// 初始化窗口属性
    /// </summary>
    public override void VInit()
    {
        base.VInit();
        this.FullScreen = false;
        this.CanShowFullScreen = true;
        this.strWindowName = "UI/CommonconfirmWindow";
        nUIdepth = 20;
        disPoseAllUI = false;
        WindowType = UIWindowType.CONFIRM;
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public override void Close()
    {
        // The window is removed from the list before teardown; nulling confireWindow and data
        // makes the next LoadResObjOk create a new ConfirmWindow with an empty selection list.
        RemoveWindowFromList(confireWindow);
        if (confireWindow != null)
        {
            //关闭窗口
            confireWindow.Clean();
            confireWindow.Close(true);
            confireWindow = null;
        }
        data = null;
        base.Close();
    }
    /// <summary>
    /// 加载UI资源回调
    /// </summary>
    /// <param name="path"></param>
    /// <param name="obj"></param>
    /// <param name="parameter"></param>
    /// <param name="isPoolRes"></param>
    protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            data = UIObject.AddAndCreateConnection<ConfirmWindowData>(m_aObj);
            tm = data;
            UIObject.AddAndCreateConnection<itemSpriteData>(data.itemTemplate.gameObject);
            // The window is created, its z offset and layer set, and its collider resized only
            // when no window exists yet.
            if (confireWindow == null)
            {
                confireWindow = new ConfirmWindow();
                confireWindow.Init(data);
                this.AddWindowToList(confireWindow);

                UnityEngine.Vector3 tempvect3 = this.m_aObj.transform.localPosition;

                tempvect3.z = -2000.0f; 

                this.m_aObj.transform.localPosition = tempvect3;

                TTools.SetLayer(this.m_aObj.transform, 19);

                // The Background collider next to the content label is sized 300 units larger than
                // the screen on each axis, e.g. 1580 by 1020 on a 1280 by 720 screen.
                data.content.transform.parent.FindChild("Background").GetComponent<BoxCollider>().size = new Vector3(Screen.width + 300, Screen.height + 300, 0);
            }
        }
        // Runs whether or not the resource produced an object.
        this.OnOpenCallBack();
    }

    /// <summary>
    /// 创建icon图标
    /// </summary>
    /// <param name="spr"></param>
    /// <param name="item"></param>
    private void CreateItemSprite(itemSprite spr, ItemInfo item)
    {
        // Both branches map quality the same way: green, blue and purple use GSLevelString entries
        // 0, 1 and 2, white clears the frame, and any other level leaves it unchanged. Only
        // non-equipment items also get their count set. Requires confireWindow to exist.
        switch ((ItemType)item.ItemType)
        {
            case ItemType.EQUIP:
                switch ((EQUIP_QUALITY)item.GSLevel)
                {
                    case EQUIP_QUALITY.WHITE_QUALITY:
                        spr.SetItemQuality(string.Empty);
                        break;
                    case EQUIP_QUALITY.GREEN_QUALITY:
                        spr.SetItemQuality(confireWindow.windowData.GSLevelString[0]);
                        break;
                    case EQUIP_QUALITY.BLUE_QUALITY:
                        spr.SetItemQuality(confireWindow.windowData.GSLevelString[1]);
                        break;
                    case EQUIP_QUALITY.PURPLE_QUALITY:
                        spr.SetItemQuality(confireWindow.windowData.GSLevelString[2]);
                        break;
                    default:
                        break;
                }
                break;
            default:
                switch ((EQUIP_QUALITY)item.GSLevel)
                {
                    case EQUIP_QUALITY.WHITE_QUALITY:
                        spr.SetItemQuality(string.Empty);
                        break;
                    case EQUIP_QUALITY.GREEN_QUALITY:
                        spr.SetItemQuality(confireWindow.windowData.GSLevelString[0]);
                        break;
                    case EQUIP_QUALITY.BLUE_QUALITY:
                        spr.SetItemQuality(confireWindow.windowData.GSLevelString[1]);
                        break;
                    case EQUIP_QUALITY.PURPLE_QUALITY:
                        spr.SetItemQuality(confireWindow.windowData.GSLevelString[2]);
                        break;
                    default:
                        break;
                }
                spr.itemNumber = item.ItemNum;
                break;
        }
    }

    /// <summary>
    /// 显示确认窗口
    /// </summary>
    /// <param name="title">窗口的标题</param>
    /// <param name="content">显示的内容</param>
    /// <param name="countDown">倒计时时长</param>
    /// <param name="timeOut">如果倒计时结束是给出windowdata的parameter --true执行回掉里面的true，false执行回掉里面的false</param>
    /// <param name="autoBuy">是否显示自动购买</param>
    /// <param name="autoBuycallBack">自动购买回掉方法</param>
    /// <param name="callBack">回掉方法</param>
    /// <param name="items">显示的装备或物品信息</param>
    /// <param name="isSingle">如果此时这个窗口处于打开状态，是否关闭之前的窗口</param>
    public void Show(string title, string content, int countDown, bool timeOut, bool autoBuy,
        AutoBuyDelegate autoBuycallBack = null, BoolDelegate callBack = null, ItemInfo items = null, object data = null, bool isSingle = false)
    {
        // While a dialog is open and isSingle is false, the request is queued and ConfirmWindow
        // shows it after the current dialog closes; with isSingle true it goes straight to Open.
        if (IsOpen && !isSingle)
        {
            // Any countDown of 0 or more counts as a countdown; -1 means none.
            bool isCountDown = ((countDown > -1) ? true : false); 
            ConfirmWindowInfo info = new ConfirmWindowInfo(title, content, isCountDown, countDown, timeOut, callBack, items, data,autoBuy,autoBuycallBack);
            this.CacheList.Add(info);
            return;
        }
        bool isCountDown1 = ((countDown > -1) ? true : false); 
        ConfirmWindowInfo _info = new ConfirmWindowInfo(title, content, isCountDown1, countDown, timeOut, callBack, items, data, autoBuy, autoBuycallBack);
        Open(SetconfireWindowInfo, _info);//此回调会在相应窗口的OnEnable完成后回调
    }

    /// <summary>
    /// 显示确认窗口
    /// </summary>
    /// <param name="title">窗口的标题</param>
    /// <param name="content">显示的内容</param>
    /// <param name="countDown">倒计时时长</param>
    /// <param name="timeOut">如果倒计时结束是给出windowdata的parameter --true执行回掉里面的true，false执行回掉里面的false</param>
    /// <param name="callBack">回掉方法</param>
    /// <param name="items">显示的装备或物品信息</param>
    /// <param name="isSingle">如果此时这个窗口处于打开状态，是否关闭之前的窗口</param>
    public void Show(string title, string content, int countDown, bool timeOut, BoolDelegate callBack = null, ItemInfo items = null, object data = null, bool isSingle = false)
    {
        // Overload without auto-buy: passes autoBuy false and no auto callback.
        this.Show(title, content, countDown, timeOut, false, null, callBack, items, data, isSingle);
    }

    /// <summary>
    /// 显示确认窗口
    /// </summary>
    /// <param name="title">窗口的标题</param>
    /// <param name="content">显示的内容</param>
    /// <param name="callBack">回掉方法</param>
    /// <param name="items">显示的装备或物品信息</param>
    /// <param name="isSingle">如果此时这个窗口处于打开状态，是否关闭之前的窗口</param>
    public void Show(string title, string content, BoolDelegate callBack = null, ItemInfo items = null, object data = null, bool isSingle = false)
    {
        // Overload without a countdown: -1 turns it off, so timeOut has no effect.
        this.Show(title, content, -1, false, callBack, items, data, isSingle);
    }

    /// <summary>
    /// 刷新窗口信息
    /// </summary>
    /// <param name="parameter"></param>
    public void SetconfireWindowInfo(object parameter)
    {
        // Does nothing until the window and its widgets exist.
        if (parameter == null || confireWindow == null || confireWindow.windowData == null)
        {
            return;
        }

        this.currWindowInfo = (ConfirmWindowInfo)parameter;
        confireWindow.windowData.title.text = this.currWindowInfo.title;
        this.Data = this.currWindowInfo.data;
         
        //注册回调
        if (this.currWindowInfo.autocallBack == null)
        {
            // Only one callback is registered: the auto callback when there is one, otherwise the
            // plain one.
            onClick = this.currWindowInfo.callBack;
        }
        else 
        {
            autoOnClick = this.currWindowInfo.autocallBack;
        }

        // With an item, the dialog uses the content label plus the icon and price panel; without
        // one it uses itemText. itemText is also the label the countdown redraws, so live
        // countdown text appears only in the item-less layout.
        if (this.currWindowInfo.items != null)         
        {
            confireWindow.windowData.autoBuyPanel.SetActive(true);
            ItemInfo _info = this.currWindowInfo.items;

            GameObject icon = confireWindow.windowData.items;
            itemSprite itemSpr = icon.GetComponent<itemSprite>();
            
            if (itemSpr != null)
            {
                //显示道具购买按钮
                this.CreateItemSprite(itemSpr, _info);
                itemSpr.SetItemInfo(_info);
                if (this.currWindowInfo.autoBuy)
                {
                    // An owned count below the required count is shown in red, e.g. 2 owned of 5
                    // needed gives "[ff4242]2[-]/5".
                    if (_info.ItemNum < _info.ConsumeNum)
                    {
                        itemSpr.itemNum.text = string.Format("[ff4242]{0}[-]/{1}", _info.ItemNum.ToString(), _info.ConsumeNum.ToString());
                    }
                    else
                    {
                        itemSpr.itemNum.text = string.Format("{0}/{1}", _info.ItemNum.ToString(), _info.ConsumeNum.ToString());
                    }
                    confireWindow.windowData.autoBuy.gameObject.SetActive(true);
                    confireWindow.windowData.consumeJinZuan.SetActive(true);
                    confireWindow.windowData.text.alignment = NGUIText.Alignment.Left;
                }
                else 
                {
                    itemSpr.itemNum.text = string.Format("{0}", _info.ItemNum.ToString());
                    confireWindow.windowData.text.alignment = NGUIText.Alignment.Center;
                }

                // When no product entry exists for the model, the cost falls back to the full
                // ConsumeNum times 27 whatever the stock, e.g. 4 gives "108".
                ProductInfo productInfo = MelroLix.ARpg.GameInfo.ResourcesManager.GetInst().GetProductInfoByProductId(_info.ModelID);
                if (productInfo != null)
                {
                    // The cost covers only the shortfall: owning 2 with 5 required gives countSub
                    // -3, so 3 times productPrice; owning enough gives 0.
                    int countSub = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(_info.ModelID) - _info.ConsumeNum;
                    saveCommonJinzuan = (((countSub < 0) ? Math.Abs(countSub) : 0) * productInfo.productPrice).ToString();
                    confireWindow.windowData.consumeJinZuanNum.text = saveCommonJinzuan;
                }
                else
                {
                    //获取钻石书价格 27钻每个
                    saveCommonJinzuan = (_info.ConsumeNum * 27).ToString();
                    confireWindow.windowData.consumeJinZuanNum.text = saveCommonJinzuan;
                }               
            }
            confireWindow.windowData.text.text = this.currWindowInfo.content;          
            confireWindow.windowData.content.gameObject.SetActive(true);
            confireWindow.windowData.itemContent.gameObject.SetActive(false);
        } 
        else 
        {
            confireWindow.windowData.content.gameObject.SetActive(false);
            confireWindow.windowData.autoBuyPanel.SetActive(false);
            confireWindow.windowData.itemContent.gameObject.SetActive(true);
            confireWindow.windowData.itemText.text = this.currWindowInfo.content;
            confireWindow.windowData.itemText.alignment = NGUIText.Alignment.Center;
        }

        // isCountDown was decided in Show from countDown > -1.
        if (this.currWindowInfo.isCountDown)
        {
            confireWindow.InitCountDown(this.currWindowInfo.isCountDown, this.currWindowInfo.timeOut, this.currWindowInfo.countDown);
        }

        // Runs after the item branch and sets the toggle and cost visibility again from the same
        // flag. With an item, the toggle starts checked only when strictly more are owned than
        // needed: 5 owned for 3 needed checks it, 3 for 3 does not.
        if (this.currWindowInfo.autoBuy)
        {
            confireWindow.windowData.autoBuy.gameObject.SetActive(true);
            confireWindow.windowData.consumeJinZuan.SetActive(true);
            confireWindow.windowData.text.alignment = NGUIText.Alignment.Left;
            if (this.currWindowInfo != null && this.currWindowInfo.items != null)
            {
                int countSub = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(this.currWindowInfo.items.ModelID) - this.currWindowInfo.items.ConsumeNum;
                confireWindow.windowData.autoBuy.value = countSub > 0? true : false;
            }
        }
        else
        {
            confireWindow.windowData.autoBuy.gameObject.SetActive(false);
            confireWindow.windowData.consumeJinZuan.SetActive(false);
            confireWindow.windowData.text.alignment = NGUIText.Alignment.Center;
        }
    }

    /// <summary>
    /// 说明
    /// </summary>
    /// <param name="b"></param>
    public void ShowUsePrompting(bool b) {
        // Requires the dialog data to be loaded; the parent of the usePrompting toggle is what
        // gets shown or hidden.
        if (b)
        {
            data.usePrompting.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            data.usePrompting.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 发送使用道具
    /// </summary>
    /// <param name="cmd"></param>
    public void SendUseItem(short cmd) { 
        // Request layout: the fixed code 16012, then the bag position, then a count of 1.
        RequestCommand request = new RequestCommand();
        request.add(16012);
        request.add(cmd);
        request.add(1);//机缘就一个，只能一个个用
        Net.VSendMessage(request);
    }

    /// <summary>
    /// 判断是否可以使用经验丹
    /// </summary>
    public void IsUseExperience() 
    {
        // Returns when no dialog data is loaded; otherwise acts only while the usePrompting toggle
        // is checked.
        if (data == null)
        {
            return;
        }
        if (data.usePrompting.value)
        {          
            // Item 16001 is preferred over 16000; if the player owns neither, nothing is sent.
            if (PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(16001) != null)
            {
                short pos = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(16001).ItemPos;

                SendUseItem(pos);
            }
            else if (PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(16000) != null)
            {
                short pos = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(16000).ItemPos;
                SendUseItem(pos);
            }
        }
    }

    public void IsCancelPrompting(bool b)
    {
        // Requires loaded dialog data.
        data.usePrompting.value = b;
    }

    /// <summary>
    /// //显示当前的倒计时
    /// </summary>
    /// <param name="count"></param>
    public void GetCurrCountDownStr(int count)
    {
        // Called by ConfirmWindow on each countdown tick; writes the formatted text into itemText
        // using the current request's split content.
        confireWindow.windowData.itemText.text = currWindowInfo.GetCurrCountDownStr(count);
    }

    /// <summary>
    /// //显示精钻不足
    /// </summary>
    public void JingZuanBuzu(BoolDelegate boolCallBack)
    {
        // Unlike Show, this drops the prompt instead of queueing it when a confirm dialog is
        // already open.
        if (this.IsOpen)
        { 
            return;
        }
        ConfirmWindowManager.GetInstance.Show(StringUtil.GetText("晶钻不足"), 
            StringUtil.GetText("您拥有的晶钻不足，是否前往充值？"), boolCallBack);
    }


    /// <summary>
    /// 取消走精钻充值
    /// </summary>
    /// <param name="state"></param>
    /// <param name="data"></param>
    public void GoToVipWindow(bool state, object data)
    {
        // Matches BoolDelegate so it can be passed as a dialog callback; a cancel (false) does
        // nothing.
        if(state){
            VipWindowManager.GetInstance().Open(VipWindowManager.PANEL_TYPE.PURCHASE_DIAMOND);
            //vip窗口打开的情况下排行榜要关闭
            if (FengYunBangWindowManager.GetInstance().IsOpen) {
                FengYunBangWindowManager.GetInstance().Close();
            }         
        }
    }

    /// <summary>
    /// 显示向下滚动列表
    /// </summary>
    /// <param name="itemList"></param>
    public void ShowExpOrDouQiWin(List<int> itemList) {
        // Opens the dialog without a ConfirmWindowInfo, so no callback is registered and the
        // item-use buttons drive the dialog.
        this.Open(ExpOrDouQiWinOpened, itemList);//此回调会在相应窗口的OnEnable完成后回调
    }

    /// <summary>
    /// 在经验丹已打开
    /// </summary>
    /// <param name="parameter"></param>
    private void ExpOrDouQiWinOpened(object parameter)
    {
        if (data == null || confireWindow == null)
        {
            return;
        }
        // The panel's render queue is set back to automatic before the list rows are built.
        data.GetComponent<UIPanel>().renderQueue = UIPanel.RenderQueue.Automatic;

        confireWindow.UpdateSelectPanel(parameter);
    }
}
