/*
 * Runs a confirm dialog built from a ConfirmWindowData. Init wires the buttons, and each normal
 * button press goes through onClick, which fires the one-shot callback held by
 * ConfirmWindowManager, closes the dialog through the manager and then shows the oldest request
 * waiting in its CacheList. InitCountDown starts a timer that ticks once a second; each tick
 * decrements a counter and has the manager redraw the countdown text, and when the counter reaches
 * zero it presses OK or cancel. In a second mode, filled by UpdateSelectPanel, the dialog lists
 * items the player can tick, and its confirm button sends one use request per ticked bag position
 * before closing the same way.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using UnityEngine;
using MelroLix.ARpg.Net;

public class ConfirmWindow : UIWindow {

    /// <summary>
    /// Widget bundle handed in by Init and set to null in Close; CheckCountDown and onClick test it
    /// to tell whether the window is still open.
    /// </summary>
    public ConfirmWindowData windowData;
    /// <summary>
    /// Chooses which button a finished countdown presses: true presses OK, false presses cancel.
    /// </summary>
    private bool timeOut = false;
    /// <summary>
    /// Seconds left, decremented once per tick by CheckCountDown.
    /// </summary>
    private int countDown = 0;
    /// <summary>
    /// Flag passed to autoOnClick; onClick sets it on every press before using it.
    /// </summary>
    private bool autoBuy = true;
    
    /// <summary>
    /// Bag positions (ItemPos) ticked in the item-selection panel, kept without duplicates;
    /// UseItemConfirmObjOnClick sends one use request per entry.
    /// </summary>
    private List<int> useItemList = new List<int>();

    /// <summary>
    /// Whether the price label shows the saved diamond cost; each click on the auto-buy toggle
    /// flips it.
    /// </summary>
    public bool isShowPrice = true;
    public override void Init(Window data)
    {
        // The cast throws if Init is given any other Window subtype.
        this.windowData = (ConfirmWindowData)data;
        base.Init();
        // Listeners can only be attached after windowData is set, because initListener reads its
        // buttons.
        initListener();
        ShowConfiemUpgradeInsetGuide();
    }


    /// <summary>
    /// 增加镶嵌引导
    /// </summary>
    private void ShowConfiemUpgradeInsetGuide()
    {
        // Opens a guide step on the OK button only when the current task id is 12094 and the
        // active guide is the upgrade-inset one, passing the equipment window's
        // ShowCloseInsetPanelGuide as the last argument.
        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 12094 && 
        YinDaoWindowManager.GetInstance().getCurrentGuideType() == YinDaoWindowManager.GUIDE_TYPE.INSET__UPGRADE_INSET) 
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.INSET__CONFIRM_UPGRADE_INSET,
            windowData.okBtn, null, EquipWindowManager.GetInstance().GetWindow().ShowCloseInsetPanelGuide);
        }
    }

    public override void Close(bool byuser)
    {
        base.Close(byuser);
        // removeListener must run before windowData is cleared, because it reads the buttons from
        // it.
        removeListener();
        this.windowData = null;
    }

    /// <summary>
    /// 监听 
    /// </summary>
    void initListener()
    {
        // The three main buttons share onClick, which tells them apart by the GameObject it
        // receives; these are the only handlers removeListener unhooks.
        UIEventListener.Get(windowData.closeBtn).onClick += onClick;
        UIEventListener.Get(windowData.okBtn).onClick += onClick;
        UIEventListener.Get(windowData.cancelBtn).onClick += onClick;
        // The auto-buy toggle only flips the price label here; onClick reads its checked state
        // later.
        UIEventListener.Get(windowData.autoBuy.gameObject).onClick  = OnClickAutoBtnEvent;
        UIEventListener.Get(this.windowData.useItemClose).onClick = this.useItemCloseObjOnClick;
        // Close and cancel on the item-selection panel both just close the dialog and show the
        // next queued request, sending nothing.
        UIEventListener.Get(this.windowData.useItemCancle).onClick = this.useItemCloseObjOnClick;
        UIEventListener.Get(this.windowData.useItemConfirm).onClick = this.UseItemConfirmObjOnClick;
    }

    /// <summary>
    /// 钻石书和钻石不足的时候是否使用钻石的按钮回调
    /// </summary>
    /// <param name="go"></param>
    private void OnClickAutoBtnEvent(GameObject go)
    {
        if (windowData != null && windowData.autoBuy != null)
        {
            if (go.Equals(windowData.autoBuy.gameObject))
            {
                // Example: with saveCommonJinzuan at "54", the first click shows "0" and the next
                // click restores "54"; the value comes from the manager's last price calculation.
                isShowPrice = !isShowPrice;
                if (isShowPrice)
                {
                    windowData.consumeJinZuanNum.text = ConfirmWindowManager.GetInstance.saveCommonJinzuan;
                }
                else
                {
                    windowData.consumeJinZuanNum.text = "0";
                }
            }
        }
    }

    /// <summary>
    /// 销毁监听
    /// </summary>
    void removeListener()
    {
        if (windowData != null && UIEventListener.Get(windowData.closeBtn).onClick != null)
        {
            UIEventListener.Get(windowData.closeBtn).onClick -= onClick;
        }
        if (windowData != null && UIEventListener.Get(windowData.okBtn).onClick != null)
        {
            UIEventListener.Get(windowData.okBtn).onClick -= onClick;
        }
        if (windowData != null && UIEventListener.Get(windowData.cancelBtn).onClick != null)
        {
            UIEventListener.Get(windowData.cancelBtn).onClick -= onClick;
        }
        // Clearing both manager callbacks means a dialog closed without a button press never
        // reports back.
        ConfirmWindowManager.GetInstance.autoOnClick = null;
        ConfirmWindowManager.GetInstance.onClick = null;
    }

    /// <summary>
    /// 监听回调 
    /// </summary>
    /// <param name="go"></param>
    void onClick(GameObject go)
    {
        // The countdown is cancelled first, so no later tick can press a button again after this
        // press has closed the dialog.
        TDelayInvok.Instance.CancelInvoke("CheckCountDown");
        if (windowData != null) { 
          // The auto-buy callback takes precedence; SetconfireWindowInfo registers only one of the
          // two callbacks per request.
          if (ConfirmWindowManager.GetInstance.autoOnClick != null)
          {
              // While the toggle is visible, the flag passed on is the inverse of its value
              // (unchecked gives true, checked gives false); when the toggle is hidden, the flag
              // is false.
              if (windowData.autoBuy.gameObject.activeSelf)
              {
                  if (windowData.autoBuy.value == false)
                  {
                      autoBuy = true;
                  }
                  else
                  {
                      autoBuy = false;
                  }
              }
              else {
                  autoBuy = false;
              }
              // Only OK reports true; close and cancel both report false. Each callback is cleared
              // after it runs, so the next press or tick cannot fire it again.
              if (go == windowData.okBtn)
              {
                  ConfirmWindowManager.GetInstance.autoOnClick(true, autoBuy, ConfirmWindowManager.GetInstance.Data);
                  ConfirmWindowManager.GetInstance.autoOnClick = null;
              }
              else
              {
                  ConfirmWindowManager.GetInstance.autoOnClick(false, autoBuy, ConfirmWindowManager.GetInstance.Data);
                  ConfirmWindowManager.GetInstance.autoOnClick = null;
              }
          }           
          else if (ConfirmWindowManager.GetInstance.onClick != null)
           {
              if (go == windowData.okBtn)
              {
                  ConfirmWindowManager.GetInstance.onClick(true, ConfirmWindowManager.GetInstance.Data);
                  ConfirmWindowManager.GetInstance.onClick = null;
              }
              else
              {
                  ConfirmWindowManager.GetInstance.onClick(false, ConfirmWindowManager.GetInstance.Data);
                  ConfirmWindowManager.GetInstance.onClick = null;
              }
          }
        }
        // Closing through the manager tears down this window, through Close and removeListener,
        // before the next request is shown with isSingle false.
        ConfirmWindowManager.GetInstance.Close();
        // Requests made while the dialog was open wait in CacheList in arrival order; the oldest
        // is removed and shown now.
        if (ConfirmWindowManager.GetInstance.CacheList.Count > 0)
        {
            ConfirmWindowInfo info = ConfirmWindowManager.GetInstance.CacheList[0];
            ConfirmWindowManager.GetInstance.CacheList.Remove(info);
            ConfirmWindowManager.GetInstance.Show(info.title, info.content, info.countDown, info.timeOut, info.autoBuy,
                info.autocallBack, info.callBack, info.items, info.data, false);
        }
    }

    /// <summary>
    /// 初始化倒计时
    /// </summary>
    /// <param name="isCountDown"></param>
    /// <param name="timeOut"></param>
    /// <param name="countDown"></param>
    public void InitCountDown(bool isCountDown,  bool timeOut, int countDown) {
        this.timeOut = timeOut;
        this.countDown = countDown;
        // The timer is registered under the name "CheckCountDown", which is the key onClick and
        // CheckCountDown use to cancel it.
        TDelayInvok.Instance.InvokeRepeating("CheckCountDown", CheckCountDown, 0, 1f);
    }
    
    /// <summary>
    /// 检查是否倒计时结束
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="cancelCallBack"></param>
    private void CheckCountDown(object obj, ref bool cancelCallBack)
    {
        // A tick that arrives after Close (windowData null) stops the timer instead of touching
        // released widgets.
        if(windowData == null){
            TDelayInvok.Instance.CancelInvoke("CheckCountDown");
            return;
        }
        // Example: started at 3, the first two ticks leave 2 and 1 and redraw the label, and the
        // third reaches 0 and presses OK or cancel according to timeOut. A start value of 0
        // presses on the first tick.
        countDown--;
        if (countDown <= 0) {
            // Setting cancelCallBack asks the timer to stop; onClick also cancels it by name.
            cancelCallBack = true;
            if (timeOut)
            {
                onClick(windowData.okBtn);
            }
            else {
                onClick(windowData.cancelBtn);
            }
        }
        else
        {
            // Redraws the item-less text label with the remaining seconds, formatted by the
            // current ConfirmWindowInfo.
            ConfirmWindowManager.GetInstance.GetCurrCountDownStr(countDown);
        }

    }

    #region 使用道具
    
    /// <summary>
    /// 使用道具确定按钮回调
    /// </summary>
    /// <param name="go"></param>
    private void UseItemConfirmObjOnClick(GameObject go) {

        // Each position is sent with a count of 1, narrowed from int to short for
        // SendUseItemServer.
        for (int i = 0; i < this.useItemList.Count;i++ )
        {
            BackPackManager.GetInstance().SendUseItemServer((short)this.useItemList[i], 1);
        }
        // null is passed because the close handler does not use its GameObject argument.
        this.useItemCloseObjOnClick(null);
    }

    /// <summary>
    /// 使用道具关闭按钮回调
    /// </summary>
    /// <param name="go"></param>
    private void useItemCloseObjOnClick(GameObject go) {

        // Does the same teardown and queue hand-off as the end of onClick, but invokes no
        // callback.
        ConfirmWindowManager.GetInstance.Close();
        if (ConfirmWindowManager.GetInstance.CacheList.Count > 0)
        {
            ConfirmWindowInfo info = ConfirmWindowManager.GetInstance.CacheList[0];
            ConfirmWindowManager.GetInstance.CacheList.Remove(info);
            ConfirmWindowManager.GetInstance.Show(info.title, info.content, info.countDown, info.timeOut, info.autoBuy,
                info.autocallBack, info.callBack, info.items, info.data, false);
        }
    }

    /// <summary>
    /// 更新面板上显示
    /// </summary>
    /// <param name="parameter"></param>
    public void UpdateSelectPanel(object parameter) {

        // Switches the dialog to its item-list layout and removes rows left by any earlier call
        // before rebuilding.
        this.windowData.secBoxObj.SetActive(false);
        this.windowData.expAndDouQiObj.SetActive(true);
        this.windowData.expAndDouQiTbl.DestroyChildren();

        // parameter must be a List<int> of item ids; any other type gives null here, and the Count
        // read below then throws.
        List<int> itemList = parameter as List<int>;

        for (int i = 0; i < itemList.Count; i++) {
            // One row per id, named by its index in the list.
            GameObject itemObj = this.windowData.expAndDouQiTbl.AddItemToTable(i.ToString(), -1);
            itemSprite itemSpr = itemObj.GetComponent<itemSprite>();

            ItemInfo itemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(itemList[i]);

            // An id the player does not own still gets a row, built from a fresh ItemInfo with a
            // count of 0.
            if (itemInfo == null)
            {
                itemInfo = new ItemInfo(itemList[i]);
                itemInfo.ItemNum = 0;
            }
            itemSpr.SetItemInfo(itemInfo);

            // Only owned items show the selectable background, and ShowSelecObj ignores clicks on
            // rows without it.
            if (itemInfo.ItemNum == 0)
            {
                itemSpr.itemData.itemNum.text = "0";
                itemSpr.itemData.selectedBj.SetActive(false);
            }
            else
            {
                itemSpr.itemData.selectedBj.SetActive(true);
            }

            itemSpr.itemData.itemNum.gameObject.SetActive(true);


            // A click on a row toggles its selection in ShowSelecObj.
            UIEventListener.Get(itemObj).onClick = ShowSelecObj;
        }
    }
    /// <summary>
    /// 显示选中
    /// </summary>
    /// <param name="go"></param>
    void ShowSelecObj(GameObject go) {
        itemSprite itemSpr = go.GetComponent<itemSprite>();
        if (itemSpr == null)
        {
            return;
        }
        // activeInHierarchy is checked, so a row whose background is enabled but hidden by a
        // parent also counts as unselectable.
        if (itemSpr.itemData.selectedBj.activeInHierarchy) {

            // Each click flips the tick mark and mirrors it in useItemList, keyed by bag position
            // rather than item id; the Contains checks keep the list free of duplicates.
            if (!itemSpr.itemData.selected.activeInHierarchy)
            {
                itemSpr.itemData.selected.SetActive(true);
                if (!useItemList.Contains(itemSpr.itemInfo.ItemPos))
                {
                    useItemList.Add(itemSpr.itemInfo.ItemPos);
                }
            }
            else {
                itemSpr.itemData.selected.SetActive(false);
                if (useItemList.Contains(itemSpr.itemInfo.ItemPos))
                {
                    useItemList.Remove(itemSpr.itemInfo.ItemPos);
                }
            }
        }
    }
    #endregion
}
