/*
 * Drives the four-slot box panel that merges equipment. Backpack picks fill slots through
 * ReadyCompoundEquip, slot clicks empty them, and the compound button sends the filled slots
 * through MoHeWindowManager, whose CompoundResult later plays a result effect and clears the
 * slots. Each slot is an itemSpriteData whose itemPos is positive when filled and -1 or 0 when
 * empty, and every method reads that field as the shared state. The manager assigns moheWindowData
 * before InitMoHeListener and ShowMoHePanel run, and most handlers use it without a null check.
 * Two effect prefabs are loaded at most once between closes, tracked in the manager's effIndex,
 * and each is shown for two seconds by a coroutine on the data object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;


public class MoHeWindow : UIWindow
{
    /// <summary>
    /// Component set bound by the manager in LoadResObjOk; it holds the slot list, buttons, labels
    /// and effect parents that every method here works on.
    /// </summary>
    public MoHeWindowData moheWindowData;
    float startTime;

    public MoHeWindow()
	{
	}

    /// <summary>
    /// Wires the button handlers and hides every slot's icon, quality frame and bind mark, then
    /// shows the one-key select button in place of the compound button, which is the state of an
    /// empty box.
    /// </summary>
    public void InitMoHeListener()
    {
        // These three use +=, so they add to any handler already attached; the handlers set below
        // use = and replace it.
        UIEventListener.Get(moheWindowData.storageBtn).onClick += OnClickStorageBtn;
        UIEventListener.Get(moheWindowData.shopBtn).onClick += OnClickShopBtn;
        UIEventListener.Get(moheWindowData.baiTanBtn).onClick += OnClickBaiTan;

        UIEventListener.Get(moheWindowData.compoundBtnObj).onClick = OnClickCompoundEvent;
        UIEventListener.Get(moheWindowData.oneKeySelectBtnObj).onClick = OnClickOneKeySelectEvent;

        UIEventListener.Get(moheWindowData.noteBtn).onClick = OnClickShowNoteBtn;
        UIEventListener.Get(moheWindowData.readNoteBtn).onClick = OnClickCloseNotePanel;
        UIEventListener.Get(moheWindowData.closeNoteBtn).onClick = OnClickCloseNotePanel;

        for (int i = 0; i < moheWindowData.fourPosList.Count; i++)
        {
            moheWindowData.fourPosList[i].itemIcon.gameObject.SetActive(false);
            moheWindowData.fourPosList[i].itemQuality.gameObject.SetActive(false);
            moheWindowData.fourPosList[i].bindAble.gameObject.SetActive(false);
            UIEventListener.Get(moheWindowData.fourPosList[i].gameObject).onClick = OnClickMoHePositionEvent;
        }

        moheWindowData.oneKeySelectBtnObj.SetActive(true);
        moheWindowData.compoundBtnObj.SetActive(false);

        // The storage button is relabelled here, and its handler calls Back rather than opening
        // storage.
        UILabel label = moheWindowData.storageBtn.GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = StringUtil.GetText("返回");
        }
    }


    private void OnClickShowNoteBtn(GameObject obj)
    {
        if (moheWindowData != null)
        {
            moheWindowData.notePanel.SetActive(true);
        }
    }


    private void OnClickCloseNotePanel(GameObject obj)
    {
        if (moheWindowData != null)
        {
            moheWindowData.notePanel.SetActive(false);
        }
    }

    private void OnClickStorageBtn(GameObject go)
    {
        MoHeWindowManager.GetInstance().Back();
    }

    private void OnClickShopBtn(GameObject go)
    {
        ItemTipsWindowManager.GetInstance.CloseAllTips();
        // The level check comes before Close, so a refused click leaves this window open.
        if (PlayerGameInfo.GetInst().Data.Level < 20)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("普通商店20级开启"));
            return;
        }
        MoHeWindowManager.GetInstance().Close();
        SuiShenShopManager.GetInstance().OpenShop(MoHeWindowManager.GetInstance());
    }

    private void OnClickBaiTan(GameObject go)
    {
        if (PlayerGameInfo.GetInst().Data.Level < 30)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("30级开启"));
            return;
        }
        MoHeWindowManager.GetInstance().Close();
        NBackPackWindowManager.GetInstance().Close();
        BaiTanWindowManage.GetInstance().Open();
    }

    /// <summary>
    /// Requests the progress and result effect models unless effIndex already holds their ids, then
    /// empties the slots. The id goes into effIndex before the asynchronous load so a second call
    /// while loading does not start another load; the load callbacks remove the id on failure so a
    /// later call retries.
    /// </summary>
    public void ShowMoHePanel() //显示魔盒
    {
        if (!MoHeWindowManager.GetInstance().effIndex.ContainsKey(23521))
        {
            Table_ModelInfo modelInfo = TableManager.GetModelInfo(23521);
            if (modelInfo != null)
            {
                MoHeWindowManager.GetInstance().effIndex.Add(23521, modelInfo.strFileName);
                ResourceLoad.Load(modelInfo.strFileName, OnLoadProgressEffOver, null, 23521);
            }
        }

        if (!MoHeWindowManager.GetInstance().effIndex.ContainsKey(23520))
        {
            Table_ModelInfo modelInfo = TableManager.GetModelInfo(23520);
            if (modelInfo != null)
            {
                MoHeWindowManager.GetInstance().effIndex.Add(23520, modelInfo.strFileName);
                ResourceLoad.Load(modelInfo.strFileName, OnLoadResultEffOver, null, 23520);
            }
        }

        ClearMoHeFourPosition();
    }

    /// <summary>
    /// Places the backpack's first selection, selectItemPos[0], into the first empty slot,
    /// enforcing that it matches the grade_limit of the equipment already in the box, then
    /// refreshes the buttons and the cost label.
    /// </summary>
    public void ReadyCompoundEquip() //预先检测选中装备
    {
        if (moheWindowData == null || moheWindowData.fourPosList == null || NBackPackWindowManager.GetInstance().selectItemPos.Count == 0)
            return;

        int itemId = NBackPackWindowManager.GetInstance().selectItemPos[0];
        // flag stays true only when the second loop finds no empty slot, which reports the box as
        // full.
        bool flag = true;
        ItemInfo info1 = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)itemId);
        if (info1 != null)
        {
            // Compares the pick only with the first filled slot: a grade_limit 40 pick against a
            // slot holding 40 passes, against 50 it shows the same-level message and returns
            // without placing anything.
            for (int i = 0; i < moheWindowData.fourPosList.Count; i++)
            {
                if (moheWindowData.fourPosList[i].itemPos >0)
                {
                    ItemInfo info2 = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)moheWindowData.fourPosList[i].itemPos);
                    if (info2 != null)
                    {
                        Table_ItemContent item = TableManager.GetItemContent(info2.ModelID);
                        Table_ItemContent info1Item = TableManager.GetItemContent(info1.ModelID);
                        if (item.grade_limit != info1Item.grade_limit)
                        {
                            SystemMessageManager.GetInst().Msg(StringUtil.GetText("相同等级的装备才能合成!"));
                            return;
                        }
                    }

                    // Stops at the first filled slot, so later filled slots are not compared.
                    break;
                }
            }
        }

        for (int i = 0; i < moheWindowData.fourPosList.Count; i++)
        {
            // Only the first empty slot is used; the break below ends the loop even when the item
            // lookup returns null, in which case nothing is placed but the box is not reported
            // full either.
            if (moheWindowData.fourPosList[i].itemPos <= 0)
            {
                flag = false;
                ItemInfo info = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)itemId);
                if (info != null)
                {
                    moheWindowData.fourPosList[i].itemPos = info.ItemPos;
                    // A new StringBuilder is built from the index id; SendCompoundEquip later
                    // sends it as a string.
                    moheWindowData.fourPosList[i].itemIndexId = new StringBuilder(info.IndexID);
                    moheWindowData.fourPosList[i].itemIcon.gameObject.SetActive(true);
                    moheWindowData.fourPosList[i].itemQuality.gameObject.SetActive(true);
                    Table_ItemContent item = TableManager.GetItemContent(info.ModelID);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.BackPack, moheWindowData.fourPosList[i].itemIcon, item.icon_id);
                    IconManager.SetIcon(ResourcesReferenceTypeEnum.BackPack, moheWindowData.fourPosList[i].itemQuality, item.GetEquipQualityIconId(true));
                    if(info.ItemIsBinding)
                    {
                        moheWindowData.fourPosList[i].bindAble.gameObject.SetActive(true);
                    }
                    else
                    {
                        moheWindowData.fourPosList[i].bindAble.gameObject.SetActive(false);
                    }

                    // Tells the backpack the item now sits in a slot; OnClickMoHePositionEvent
                    // passes false to undo this.
                    NBackPackWindowManager.GetInstance().ShowOrHideItem(itemId, true);
                }
                break;
            }
        }


        if (flag)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("放置失败，魔盒位置已被占满！"));
        }
        else
        {
            // Any placement switches the panel from one-key select to the compound button.
            if (!moheWindowData.compoundBtnObj.activeSelf)
            {
                moheWindowData.compoundBtnObj.SetActive(true);
            }
            if (moheWindowData.oneKeySelectBtnObj.activeSelf)
            {
                moheWindowData.oneKeySelectBtnObj.SetActive(false);
            }
        }
        // The cost label is recomputed after every attempt, including a full box.
        UpdateMoHeConsumeUIInfo();
    }


    /// <summary>
    /// Empties the clicked slot if it holds an item and returns it to the backpack view, then
    /// brings back the one-key select button once no slot is filled.
    /// </summary>
    void OnClickMoHePositionEvent(GameObject obj)
    {
        itemSpriteData itemSprite = obj.GetComponent<itemSpriteData>();
        if (itemSprite == null)
            return;

        if (itemSprite.itemPos > 0)
        {
            NBackPackWindowManager.GetInstance().ShowOrHideItem(itemSprite.itemPos, false);
            itemSprite.itemIcon.gameObject.SetActive(false);
            itemSprite.itemQuality.gameObject.SetActive(false);
            itemSprite.bindAble.gameObject.SetActive(false);
            itemSprite.itemPos = -1;
            itemSprite.itemId = -1;
            itemSprite.itemNumber = -1;
            itemSprite.m_itemType = -1;
        }

        int count = 0;
        for (int i = 0; i < moheWindowData.fourPosList.Count; i++)
        {
            if (moheWindowData.fourPosList[i].itemPos <= 0)
            {
                count++;
            }
        }

        // With four slots, count reaches 4 only when all are empty: removing the last remaining
        // item gives 4 and swaps the buttons back, while removing one of two items gives 3 and the
        // compound button stays.
        if (count >= 4)
        {
            moheWindowData.compoundBtnObj.SetActive(false);
            moheWindowData.oneKeySelectBtnObj.SetActive(true);
        }
        UpdateMoHeConsumeUIInfo();
    }

    /// <summary>
    /// Sums, for each filled slot, every value in consumeGoodsDic for that item's grade and shows
    /// the total. Example: two slots of a grade whose dictionary values are 100 and 50 give 150
    /// each, so 300; a slot whose grade has no entry adds nothing.
    /// </summary>
    void UpdateMoHeConsumeUIInfo()
    {
        int count = 0;
        for (int i = 0; i < moheWindowData.fourPosList.Count; i++)
        {
            if (moheWindowData.fourPosList[i].itemPos > 0)
            {
                ItemInfo itemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)moheWindowData.fourPosList[i].itemPos);
                if (itemInfo != null)
                {
                    Table_ItemContent item = TableManager.GetItemContent(itemInfo.ModelID);
                    GradeConsumeInfo info = null;
                    if (ResourcesManager.GetInst().consumeInfoDic.TryGetValue(item.grade, out info))
                    {
                        List<int> list = new List<int>(info.consumeGoodsDic.Values);
                        for (int j = 0; j < list.Count; j++)
                        {
                            count += list[j];
                        }
                    }
                }
            }
        }
        // The same prefix string precedes the number as in the zero text set by
        // ClearMoHeFourPosition.
        moheWindowData.consumeGoldCoinsLbl.text = "[b0f5ff]" + count;
    }

    /// <summary>
    /// Collects the filled slots, refuses with a message when there are none, plays the progress
    /// effect if its instance exists, and sends the slots through the manager; the slots are
    /// cleared only later, in CompoundResult.
    /// </summary>
    void OnClickCompoundEvent(GameObject obj)
    {
        List<itemSpriteData> posList = new List<itemSpriteData>();
        for (int i = 0; i < moheWindowData.fourPosList.Count; i++)
        {
            if (moheWindowData.fourPosList[i].itemPos > 0)
            {
                posList.Add(moheWindowData.fourPosList[i]);
            }
        }

        if (posList.Count <= 0)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("请选择要合成的装备！"));
            return;
        }

        // Unity names an instantiated object after its prefab with a (Clone) suffix, so this finds
        // the instance OnLoadProgressEffOver parented here; if that load failed or has not
        // finished, no effect plays but the request is still sent.
        Transform progressTras = moheWindowData.progressEffObj.transform.FindChild("mohehecheng_guocheng(Clone)");
        if (progressTras != null)
        {
            moheWindowData.StartCoroutine(PlayMoHeEffectDelay(progressTras.gameObject));
        }

        MoHeWindowManager.GetInstance().SendCompoundEquip(posList);
    }

    /// <summary>
    /// Handles the server answer forwarded by the manager: plays a sound, picks a result effect by
    /// state, and then clears the slots and restores the one-key select button whether or not a
    /// result effect was found. countOrPos is not read here.
    /// </summary>
    public void CompoundResult(byte state, int countOrPos)
    {
        MelroLix.ARpg.Game.SoundManager.Play(1558, MelroLix.ARpg.Game.WindowSoundSource.BeiBao, true);

        if (moheWindowData.resultEffObj.transform.FindChild("mohehecheng_jieguo(Clone)") != null)
        {
            // States 1 and 2 pick fixed children, state 3 picks by the grade of the manager's
            // moheFinalModelId, and any other state plays nothing.
            switch (state)
            {
                case 1: //失败
                    GameObject tmp1 = moheWindowData.resultEffObj.transform.FindChild("mohehecheng_jieguo(Clone)/1_shibai").gameObject;
                    moheWindowData.StartCoroutine(PlayMoHeEffectDelay(tmp1));
                    break;
                case 2: //碎片
                    GameObject tmp2 = moheWindowData.resultEffObj.transform.FindChild("mohehecheng_jieguo(Clone)/7_suipian").gameObject;
                    moheWindowData.StartCoroutine(PlayMoHeEffectDelay(tmp2));
                    break;
                case 3: //成功
                    // grade stays -1 when the model is not found, which matches no case below, so
                    // no effect plays; white quality also plays none.
                    int grade = -1;
                    Table_ItemContent itemContent = TableManager.GetItemContent(MoHeWindowManager.GetInstance().moheFinalModelId);
                    if (itemContent != null)
                    {
                        grade = itemContent.grade;
                    }
                    GameObject tmp3 = null;
                    switch ((EQUIP_QUALITY)grade)
                    {
                        case EQUIP_QUALITY.BLUE_QUALITY:
                            tmp3 = moheWindowData.resultEffObj.transform.FindChild("mohehecheng_jieguo(Clone)/3_lanse").gameObject;
                            moheWindowData.StartCoroutine(PlayMoHeEffectDelay(tmp3));
                            break;
                        case EQUIP_QUALITY.GREEN_QUALITY:
                            tmp3 = moheWindowData.resultEffObj.transform.FindChild("mohehecheng_jieguo(Clone)/2_lvse").gameObject;
                            moheWindowData.StartCoroutine(PlayMoHeEffectDelay(tmp3));
                            break;
                        case EQUIP_QUALITY.ORANGE_QUALITY:
                            tmp3 = moheWindowData.resultEffObj.transform.FindChild("mohehecheng_jieguo(Clone)/5_chengse").gameObject;
                            moheWindowData.StartCoroutine(PlayMoHeEffectDelay(tmp3));
                            break;
                        case EQUIP_QUALITY.PURPLE_QUALITY:
                            tmp3 = moheWindowData.resultEffObj.transform.FindChild("mohehecheng_jieguo(Clone)/4_zise").gameObject;
                            moheWindowData.StartCoroutine(PlayMoHeEffectDelay(tmp3));
                            break;
                        case EQUIP_QUALITY.RED_QUALITY:
                            tmp3 = moheWindowData.resultEffObj.transform.FindChild("mohehecheng_jieguo(Clone)/6_hongse").gameObject;
                            moheWindowData.StartCoroutine(PlayMoHeEffectDelay(tmp3));
                            break;
                        case EQUIP_QUALITY.WHITE_QUALITY:
                            break;
                    }
                    break;
            }
        }

        ClearMoHeFourPosition();
        moheWindowData.compoundBtnObj.SetActive(false);
        moheWindowData.oneKeySelectBtnObj.SetActive(true);
    }

    /// <summary>
    /// Deactivates and reactivates the object so an effect already showing starts over, keeps it on
    /// for two seconds, then hides it.
    /// </summary>
    private System.Collections.IEnumerator PlayMoHeEffectDelay(GameObject obj)
    {
        moheWindowData.StopCoroutine("PlayMoHeEffectDelay");
        if (obj.activeSelf)
        {
            obj.SetActive(false);
        }
        obj.SetActive(true);
        yield return new WaitForSeconds(2);
        obj.SetActive(false);
    }

    /// <summary>
    /// Hides the visuals and sets itemPos to -1 in every slot, the value the other methods test for
    /// emptiness, then resets the cost label to zero.
    /// </summary>
    void ClearMoHeFourPosition()
    {
        itemSpriteData itemSprite = null;
        for (int i = 0; i < moheWindowData.fourPosList.Count; i++)
        {
            itemSprite = moheWindowData.fourPosList[i].GetComponent<itemSpriteData>();
            if (itemSprite != null)
            {
                itemSprite.itemIcon.gameObject.SetActive(false);
                itemSprite.itemPos = -1;
                itemSprite.itemQuality.gameObject.SetActive(false);
                itemSprite.bindAble.gameObject.SetActive(false);
            }
        }

        moheWindowData.consumeGoldCoinsLbl.text = string.Format("{0}","[b0f5ff]0");
    }

    /// <summary>
    /// Picks up to four equipment items automatically and feeds each one through ReadyCompoundEquip
    /// as if chosen in the backpack.
    /// </summary>
    void OnClickOneKeySelectEvent(GameObject obj)
    {
        NBackPackWindowManager.GetInstance().OpenOrCloseSelect(0);
        // GetItemRage is called twice with the same range; the count from this first call bounds
        // the loop over the second list.
        int itemInfoCount = PlayerGameInfo.GetInst().GoodsInfo.GetItemRage(101, 599).Count;

        List<int> selectPosList = new List<int>();

        List<ItemInfo> list = PlayerGameInfo.GetInst().GoodsInfo.GetItemRage(101, 599); //选择全部装备
        List<ItemInfo> ItemInfoList = new List<ItemInfo>();
        if (itemInfoCount > 0)
        {
            List<MoHeWindow.KeyValue> equips = new List<MoHeWindow.KeyValue>();
            bool isHaveBind=false;
            // Only items that pass MoHeSelectItem are kept, and isHaveBind records whether any
            // kept item is bound.
            for (int i = 0; i < itemInfoCount; i++)
            {
                ItemInfo info = MoHeWindowManager.GetInstance().MoHeSelectItem(list[i].ItemPos);
                if (info != null)
                {
                    ItemInfoList.Add(info);
                }
                if (info != null && info.ItemIsBinding)
                {
                    isHaveBind = true;
                }
            }

            for (int i = 0; i < ItemInfoList.Count; i++)
            {
                Table_ItemContent item = TableManager.GetItemContent(ItemInfoList[i].ModelID);
                // If any eligible item is bound, only bound items become candidates; otherwise all
                // eligible items do. Example: two bound and three unbound eligible items leave
                // just the two bound ones.
                if (isHaveBind)
                {
                    if (ItemInfoList[i].ItemIsBinding)
                    {
                        MoHeWindow.KeyValue temp = new MoHeWindow.KeyValue();
                        temp.key = item.grade_limit;
                        temp.value = 1;
                        temp.itemPos = ItemInfoList[i].ItemPos;
                        equips.Add(temp);
                    }
                }
                else
                {
                    MoHeWindow.KeyValue temp = new MoHeWindow.KeyValue();
                    temp.key = item.grade_limit;
                    temp.value = 1;
                    temp.itemPos = ItemInfoList[i].ItemPos;
                    equips.Add(temp);
                }
            }

            // 1000 is the starting bound for the lowest grade_limit; candidates at 40, 30, 30 and
            // 50 give 30, and both grade 30 positions are kept.
            int minNumber = 1000; //取最低等级
            for (int i = 0; i < equips.Count; i++)
            {
                if ((int)equips[i].key < minNumber)
                {
                    minNumber = (int)equips[i].key;
                }
            }
            List<int> GetPosList = new List<int>();
            for (int i = 0; i < equips.Count; i++)
            {
                if ((int)equips[i].key == minNumber)
                {
                    GetPosList.Add(equips[i].itemPos);
                }
            }

            // Rebuilds the entries from current item info, carrying only position and GSValue for
            // sorting.
            List<MoHeWindow.KeyValue> minNumberList = new List<MoHeWindow.KeyValue>();
            for (int i = 0; i < GetPosList.Count; i++)
            {
                ItemInfo info = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)GetPosList[i]);
                if (info != null)
                {
                    MoHeWindow.KeyValue temp = new MoHeWindow.KeyValue();
                    temp.itemPos = info.ItemPos;
                    temp.gsValue = info.GSValue;
                    minNumberList.Add(temp);
                }
            }

            // KeyValueCompare orders by gsValue ascending, so the lowest values come first and are
            // the ones kept.
            minNumberList.Sort(new MoHeWindow.KeyValueCompare()); //按战力排序

            int countMin = minNumberList.Count > 4 ? 4 : minNumberList.Count; //只取前四个
            for (int i = 0; i < countMin; i++)
            {
                // IndexOf keeps a position from being selected twice.
                if (selectPosList.IndexOf(minNumberList[i].itemPos) < 0)
                {
                    selectPosList.Add(minNumberList[i].itemPos);
                }
            }
        }


        // Each chosen position goes to the backpack selection and then to ReadyCompoundEquip,
        // which reads selectItemPos[0]; one slot is filled per pass.
        for (int i = 0; i < selectPosList.Count; i++)
        {
            NBackPackWindowManager.GetInstance().OpenOrCloseSelect(selectPosList[i]);
            ReadyCompoundEquip();
        }

        if (selectPosList.Count <= 0)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("没有可以合成的装备"));
        }
    }


    /// <summary>
    /// On a failed load the id is removed from effIndex so ShowMoHePanel can request it again; on
    /// success the effect is instantiated under progressEffObj at its origin with the shown scale.
    /// </summary>
    void OnLoadProgressEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            if (MoHeWindowManager.GetInstance().effIndex.ContainsKey((int)parameter))
            {
                MoHeWindowManager.GetInstance().effIndex.Remove((int)parameter);
            }
            return;
        }
        // These checks use Unity's object truth test, which is also false for a destroyed object,
        // so a closed panel gets no instance.
        if (moheWindowData && moheWindowData.progressEffObj && moheWindowData.progressEffObj.gameObject != null)
        {
            GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
            EngineExpand.SetParent(go, moheWindowData.progressEffObj.gameObject);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(320, 320, 0);
        }
    }

    /// <summary>
    /// Works like OnLoadProgressEffOver for the result effect, except that a missing data object or
    /// resultEffObj also counts as failure and removes the id, so a later ShowMoHePanel loads it
    /// again.
    /// </summary>
    void OnLoadResultEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null || moheWindowData == null || moheWindowData.resultEffObj==null)
        {
            if (MoHeWindowManager.GetInstance().effIndex.ContainsKey((int)parameter))
            {
                MoHeWindowManager.GetInstance().effIndex.Remove((int)parameter);
            }
            return;
        }
        if (moheWindowData && moheWindowData.resultEffObj && moheWindowData.resultEffObj.gameObject != null)
        {

            GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
            EngineExpand.SetParent(go, moheWindowData.resultEffObj.gameObject);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(320, 320, 0);
        }
    }

    /// <summary>
    /// Scratch record for one-key selection: key holds a boxed grade_limit, and the same class is
    /// reused with only itemPos and gsValue filled for sorting.
    /// </summary>
    private class KeyValue
    {
        public object key;
        public object value;
        public int itemPos;
        public int gsValue;
    }

    private class KeyValueCompare : IComparer<MoHeWindow.KeyValue>
    {
        /// <summary>
        /// Equal gsValue compares as 0, and List.Sort is not stable, so tied items keep no fixed
        /// order.
        /// </summary>
        public int Compare(MoHeWindow.KeyValue a, MoHeWindow.KeyValue b)
        {
            return a.gsValue.CompareTo(b.gsValue);
        }
    }
}
