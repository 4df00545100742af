/*
 * Shows a reward popup that reveals received items one at a time with effects. Init casts the
 * data, starts loading two effect prefabs by fixed model IDs, records their file names in the
 * manager's effIndex, and copies the hideChildren and full-screen settings. AddListenerEvent wires
 * the OK and quit buttons, registers OnShowItems as the manager's static callback and may open a
 * guide step. When the manager calls OnShowItems, the reward table is positioned for the item
 * count and a coroutine on the data component turns on each reward slot in turn and clones the
 * loaded item effect onto it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;

using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
public class ShowGetItemsWindow : UIWindow
{
    ShowGetItemsWindowData data;
    static Action aeq;
    public ShowGetItemsWindow() : base() { }
    public override void Init(Window dat)
    {
        data = (ShowGetItemsWindowData)dat;
        InitUI();
        this.hideChildren = data.hideChildren;
        ShowGetItemsWindowManager.GetInst().CanShowFullScreen = data.canShowWhenFullScreen;
        base.Init();
    }
    public override void Open(bool byuser)
    {
        base.Open(byuser);
    }
    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        UIEventListener.Get(this.data.OkBtn).onClick = OnClickOK;
        UIEventListener.Get(data.quitBtn).onClick = OnIfClickQuit;
        ShowGetItemsWindowManager.OnShowItems = OnShowItems;
        showGuide(); 
    }
    private void showGuide()
    {
        // Passed to OpenYinDao together with OkBtn; it closes this guide type and then sends the
        // task-deliver response for the current NPC task.
        Action aEq = () =>
        {
            YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.ONLING_GIFT__CLAIM_GIFT);
            DiaNpcWindowManager.GetInstance().TaskDeliverResp(DiaNpcWindowManager.GetInstance().CurrentTaskId);
        };
        // The guide step is offered only while a guide is already open and the current NPC task ID
        // is 9904.
        if (YinDaoWindowManager.GetInstance().IsOpen && DiaNpcWindowManager.GetInstance().CurrentTaskId == 9904)
        {
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.ONLING_GIFT__CLAIM_GIFT, data.OkBtn, null, aEq, true);
        }
    } 
    public override void Clean()
    {
        base.Clean();
        data = null;
        
    }
    public void InitUI()
    {
        // Both effects load asynchronously, so their callbacks check data for null in case Clean
        // ran before the load returned.
        Table_ModelInfo itemInfo = TableManager.GetModelInfo(23517);
        if (itemInfo != null)
        {
            ShowGetItemsWindowManager.GetInst().effIndex.Add(23517, itemInfo.strFileName);
            ResourceLoad.Load(itemInfo.strFileName, OnLoadTitleEffOver, null, false, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }
        else
        {

        }
        Table_ModelInfo itemInfo2 = TableManager.GetModelInfo(23519);
        if (itemInfo2 != null)
        {
            ShowGetItemsWindowManager.GetInst().effIndex.Add(23519, itemInfo2.strFileName);
            ResourceLoad.Load(itemInfo2.strFileName, OnLoadItemEffOver, null, false, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }
        else
        {

        }
    }
    void OnLoadTitleEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null || data == null) return;
        if (data.titleEffObj != null)
        {
            GameObject boxEff = Instantiate(obj) as GameObject;
            boxEff.SetParent(data.titleEffObj);
            boxEff.transform.localScale = new Vector3(320, 320, 0);
            boxEff.transform.localPosition = Vector3.zero;
        }
        // The title starts at y=110 and moves to y=-110 over 0.5 s; the description starts at
        // scale zero and grows to full size over 0.3 s after a 0.5 s delay, so it appears as the
        // title movement ends.
        data.titleOffsetObj.transform.localPosition = new Vector3(0, 110, 0);
        data.DescriptionLab.transform.localScale *= 0; 
        TweenPosition.Begin(data.titleOffsetObj, 0.5f, new Vector3(0, -110, 0));
        TweenScale.Begin(data.DescriptionLab.gameObject, 0.3f, Vector3.one).delay = 0.5f;
    }
    void OnIfClickQuit(GameObject obj)
    {
        MelroLix.ARpg.Game.ShowGetItemsWindowManager.GetInst().Close();
    }
    void OnClickOK(GameObject go)
    {
        // The manager callback runs first with parameter1. For JiangLiWindow, searchPackage is
        // called and the popup is not closed here; for any other source the popup closes.
        if (ShowGetItemsWindowManager.GetInst().CallBack != null)
        {
            ShowGetItemsWindowManager.GetInst().CallBack(ShowGetItemsWindowManager.GetInst().parameter1);
        }
        if (ShowGetItemsWindowManager.GetInst().sourceWindow == ShowGetItemsWindowManager.SourceWindow.JiangLiWindow)
        {
            JiangLiWindowManager.GetInstance().searchPackage(1, 0, 0, 0);
        }
        else
        {
            MelroLix.ARpg.Game.ShowGetItemsWindowManager.GetInst().Close();
        }
    }
    void OnShowItems(List<ShowItemsInfo> list, int count, string title, string btnName)
    {
        if (data != null)
        {
            // x offset is (count mod 6) × -45; for example, 3 items give -135 and 7 give -45. For
            // a non-zero multiple of 6 the modulo is 0, so x is set to -270, the value a full row
            // of 6 produces.
            data.rewardListTable.transform.localPosition = new Vector3(list.Count % 6 * -45, 22, 0);
            if ((list.Count % 6) == 0 && list.Count > 5)
            {
                data.rewardListTable.transform.localPosition = new Vector3( -270, 22, 0);
            }
                        
            data.StartCoroutine(OnShowItemsObj(list, count, title, btnName));
            
           
        }
        else
        {
            
        }
    }
    void OnLoadItemEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null || data == null) return;
        if (data.itemEffOnModel != null)
        {
            GameObject itemEff = Instantiate(obj) as GameObject;
            itemEff.SetParent(data.itemEffOnModel);
            itemEff.transform.localPosition = Vector3.zero;
            itemEff.transform.localScale = new Vector3(320, 320, 0);
        }
    }
    IEnumerator OnShowItemsObj(List<ShowItemsInfo> list,int count,string title,string btnName)
    {
        // Read once, before the 0.8 s wait; this child is the template cloned onto each revealed
        // slot.
        Transform itemEffTrans = data.itemEffOnModel.transform.GetChild(0);

        yield return new WaitForSeconds(0.8f);
        for (int i = 0; i < list.Count; i++)
        {

            GameObject obj = data.RewardListObj[i];
            obj.SetActive(true);
            itemSprite gspr = obj.GetComponent<itemSprite>();
            ItemInfo inf = new ItemInfo(list[i].itemId);
            inf.ItemNum = list[i].num;
            // isBind 3 keeps the ItemInfo's default binding; 1 marks the item bound, and any other
            // value marks it unbound.
            if (list[i].isBind != 3)
            {
                inf.ItemIsBinding = list[i].isBind == 1 ? true : false; ;
            }
            gspr.SetItemInfo(inf, true);
            if (itemEffTrans != null)
            {
                GameObject currEffObj = Instantiate(itemEffTrans.gameObject) as GameObject;
                currEffObj.SetParent(obj);
                currEffObj.transform.localPosition = Vector3.zero;
                currEffObj.transform.localScale = new Vector3(320, 320, 0);
            }
            // Each slot starts at three times its scale and tweens to unit scale over 0.3 s, with
            // slots starting 0.2 s apart; 5 items finish about 0.8 + 4×0.2 + 0.3 = 1.9 s after the
            // call.
            obj.transform.localScale *= 3;
            TweenScale.Begin(obj, 0.3f, Vector3.one);
            yield return new WaitForSeconds(0.2f);
        }
    }
}
