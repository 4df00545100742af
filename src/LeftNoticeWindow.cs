/*
 * Shows one pickup notice at a time for a newly gained item or piece of equipment, and acts on it
 * when the player taps it. LeftNoticeWindowManager owns the queue in itemsList. InitNoticeUI draws
 * the head entry. OnClickNotice equips or uses that entry, removes it from the queue and asks the
 * manager for the next one. While the current task id is 9901 or 9903, a delayed Dressed callback
 * equips the head item by itself ten seconds after the notice appears, unless the player taps
 * first.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;

public class LeftNoticeWindow : UIWindow
{
    public LeftNoticeWindowData data;

    public LeftNoticeWindow()
    {
        
            
    }

    public override void Init(Window dat)
    {
        // The manager passes a LeftNoticeWindowData here, and every other method reads its widgets
        // through this field.
        data = (LeftNoticeWindowData)dat;
        base.Init();
    }
    
    public void InitNoticeUI(NewItemAndEquipInfoBack currData)
    {
        // Nothing is drawn until Init has bound the widget data.
        if (data == null)
            return;
        // Type 1 draws the equipment panel and type 0 draws the item panel, and each branch hides
        // the other panel. Any other type leaves the window unchanged.
        if (currData.type == 1)
        {
            newEquipData equipData = data.equipObjData;
            // The panel starts 1000 units to the right, so the tween at the end of this branch
            // slides it in to x 0 over half a second.
            equipData.equipNoticeObj.transform.localPosition = new Vector3(1000f, 30f, -1500f);
            equipData.equipNoticeObj.SetActive(true);
            data.itemObjData.itemNoticeObj.SetActive(false);
            
            Table_ItemContent Content = TableManager.GetItemContent(currData.modelID);
            if (Content != null)
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, equipData.equipIcon,  Content.icon_id, false);
                equipData.equipName.text = string.Format("{0}{1}", Content.GetItemColorBBCode(), Content.name);
            }
            
            equipData.cacheEquipPos = currData.position;
            if (currData.zhanLiChange > 0)
            {
                // The arrow sprite is changed only for a positive power change. A zero or negative
                // change hides the arrow instead.
                equipData.zhanLiArrow.spriteName = "苍穹变手游-魔盒-绿色箭头50%png";
            }
            else
            {
                equipData.zhanLiArrow.gameObject.SetActive(false);
            }
            equipData.addedZhanLi.text = currData.zhanLiChange.ToString();
            // The panel's GameObject name carries the bag position, so the click handler can
            // recover it from the clicked object.
            equipData.equipNoticeObj.name = currData.position.ToString();
            UIEventListener.Get(equipData.equipNoticeObj).onClick = OnClickNotice;
            TweenPosition.Begin(equipData.equipNoticeObj, 0.5f, new Vector3(0, 30, -1500));
            
            // For tasks 9901 and 9903 the auto-equip timer is restarted. Removing before adding
            // keeps only one pending Dressed call, which fires ten seconds after the latest
            // notice.
            if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 9901 || DiaNpcWindowManager.GetInstance().CurrentTaskId == 9903)
            {
                if (Dressed != null)
                {
                    ZLib.Tick.RemoveCallback(Dressed);
                    ZLib.Tick.AddDelayCallback(10.0f, Dressed);
                }
            }
        }
        else if (currData.type == 0)
        {
            newItemNoticeData itemData = data.itemObjData;
            itemData.itemNoticeObj.transform.localPosition = new Vector3(1000f, 30f, -1500f);
            itemData.itemNoticeObj.SetActive(true);
            data.equipObjData.equipNoticeObj.SetActive(false);
            
            Table_ItemContent Content = TableManager.GetItemContent(currData.modelID);
            if (Content != null)
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, itemData.itemIcon, Content.icon_id, false);
                itemData.itemName.text = string.Format("{0}{1}", Content.GetItemColorBBCode(), Content.name);
                // Only the item panel shows the shop description under the name.
                itemData.itemDescription.text = Content.shopDes;
            }

            itemData.cacheItemPos = currData.position;
            // The item panel is named the same way as the equipment panel, because OnClickNotice
            // parses this name back into a short position.
            itemData.itemNoticeObj.name = itemData.cacheItemPos.ToString();
            UIEventListener.Get(itemData.itemNoticeObj).onClick = OnClickNotice;
            TweenPosition.Begin(itemData.itemNoticeObj, 0.5f, new Vector3(0, 30, -1500));
        }
    }
    
    /// <summary>
    /// Moves the queue's head item from its bag position to the equip slot from its table row.
    /// Because it is a field initializer, it cannot use the instance, so it reaches the queue
    /// through the manager singleton. It does nothing when the queue is empty.
    /// </summary>
    private Action Dressed = () =>
    {   
        if (LeftNoticeWindowManager.GetInst().itemsList.Count > 0)
        {
            MelroLix.ARpg.GameInfo.Table.Table_ItemContent Content = TableManager.GetItemContent(LeftNoticeWindowManager.GetInst().itemsList[0].modelID);
            BackPackManager.GetInstance().SendChangeItemPosServer((short)LeftNoticeWindowManager.GetInst().itemsList[0].position, (short)Content.position);    
        }
    };

    private void OnClickNotice(GameObject obj)
    {
        // A tap cancels the pending auto-equip for these tasks, so the item is not moved a second
        // time.
        if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 9901 ||
            DiaNpcWindowManager.GetInstance().CurrentTaskId == 9903)
        {
            if (Dressed != null)
            {
                ZLib.Tick.RemoveCallback(Dressed);
            }
        }
         
        // If the queue is already empty, the window closes instead of acting on anything.
        if (LeftNoticeWindowManager.GetInst().itemsList.Count == 0)
        {
            LeftNoticeWindowManager.GetInst().Close();
            return;
        }
        
        // The live item is found by its unique id. If it is no longer in the bag, no request is
        // sent, but the entry is still dequeued below.
        ItemInfo itemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByUuid(LeftNoticeWindowManager.GetInst().itemsList[0].uniqueID);
        if (itemInfo != null)
        {
            // ItemType 0 takes the equip path: move the item to its slot and record its GS value
            // for that slot. RemoveWorseEquipsInQueue compares later notices against this record.
            if (itemInfo.ItemType == (byte) 0)
            {   
                //首次使用装备上传数据
                if (PlayerGameInfo.GetInst().Data != null && PlayerGameInfo.GetInst().Data.Level <= 30)
                {
                    SendRecordDataManager.GetInst().OnSendRecordData(106, -1);    
                }

                Table_ItemContent Content = TableManager.GetItemContent(LeftNoticeWindowManager.GetInst().itemsList[0].modelID);
                if (Content != null)
                {
                    BackPackManager.GetInstance().SendChangeItemPosServer(itemInfo.ItemPos, (short)Content.position);
                    // Overwriting or adding keeps exactly one GS value per slot, always the most
                    // recently equipped one.
                    if (LeftNoticeWindowManager.GetInst().lastEquipedGsValues.ContainsKey(Content.position))
                    {
                        LeftNoticeWindowManager.GetInst().lastEquipedGsValues[Content.position] = itemInfo.GSValue;
                    }
                    else
                    {
                        LeftNoticeWindowManager.GetInst().lastEquipedGsValues.Add(Content.position, itemInfo.GSValue);
                    }                    
                }
            }
            else
            {
                short itemPos = 0;
                // Other items are used once, from the position stored in the panel's name. A name
                // that does not parse as a short sends nothing.
                if (short.TryParse(obj.name, out itemPos))
                {
                    BackPackManager.GetInstance().SendUseItemServer(itemPos, 1);
                }
            }
            BackPackManager.GetInstance().PlayUseEquipSound(LeftNoticeWindowManager.GetInst().itemsList[0].modelID);
        }
        
        // Dequeues the entry and shows the next one. ShowNoticesOneByOne also cancels the
        // manager's pending auto-advance and schedules a fresh one.
        LeftNoticeWindowManager.GetInst().itemsList.RemoveAt(0);
        LeftNoticeWindowManager.GetInst().ShowNoticesOneByOne();
    }
}
