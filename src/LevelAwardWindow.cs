/*
 * Shows the level gift list. Each award level gets a row of item icons and a button whose state
 * depends on the player's level and on whether the gift was already claimed. The data comes from
 * LevelAwardWindowManager.levelAwardData. Claiming sends a request and marks the row claimed
 * locally at once. Closing goes back through the manager and re-enables the joystick that Init
 * turned off.
 */
using System;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;
using Object = UnityEngine.Object;


/// <summary>
/// 等级礼包窗口
/// </summary>

public class LevelAwardWindow : UIWindow
{
    private LevelAwardWindowData data;
    
    public LevelAwardWindow()
    {
    }

    public override void Init(Window dat)
    {
        data = (LevelAwardWindowData) dat;
        base.Init(data);
        // The joystick stays disabled while the window is open, and CloseWindow turns it back on.
        MainWindowManager.GetInstance().JoystickActive = false;
        SetPanelData();
    }

    private void SetPanelData()
    {
        if (data == null)
        {
            return;
        }

        LevelAwardPackage levelAwards = LevelAwardWindowManager.GetInst().levelAwardData;   
        // The loop is bounded by levelCount, not by the list's Count, so perLevelData must hold at
        // least levelCount entries.
        for (int j = 0; j < levelAwards.levelCount; j++)
        {
            GameObject row = data.awardListTable.AddItemToTable(levelAwards.perLevelData[j].level.ToString(), j);
            // num is the number of icon slots in the row prefab. Slots beyond perLevelAwardCount
            // are hidden: with 4 slots and 3 awards, slot 3 is hidden.
            int num = row.GetComponent<LevelAwardMod>().awardItemsList.Count;
            row.GetComponent<LevelAwardMod>().levelLbl.text = StringUtil.GetText("[9369aa]{0}级可领取", levelAwards.perLevelData[j].level);
            for (int k = 0; k < num; k++)
            {
                itemSpriteData iData = row.GetComponent<LevelAwardMod>().awardItemsList[k];
                // Every slot gets the tips handler, including the slots that are hidden below.
                UIEventListener.Get(iData.gameObject).onClick = OnClickShowTips;
                if (k < levelAwards.perLevelData[j].perLevelAwardCount)
                {   
                    LevelAwardItemData currentItem = levelAwards.perLevelData[j].thisLevelAwardData[k];
                    iData.itemNum.text = currentItem.itemCount.ToString();
                    
                    Table_ItemContent itemcent = TableManager.GetItemContent(currentItem.itemID);
                    if (itemcent != null)
                    {
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.Equip, iData.itemIcon, itemcent.icon_id);
                        int iiconid = itemcent.GetEquipQualityIconId(false);
                        IconManager.SetIcon(ResourcesReferenceTypeEnum.LevelAward, iData.itemQuality, iiconid);
                        // itemId is set only when a table entry exists, and OnClickShowTips reads
                        // it back.
                        iData.itemId = currentItem.itemID;
                    }
                }
                else
                {
                    iData.gameObject.SetActive(false);
                }
            }
            LevelAwardMod obj = row.GetComponent<LevelAwardMod>();
            // The level check comes first, so a row above the player's level shows the not-yet
            // button whatever its accepted value is.
            if (PlayerGameInfo.GetInst().Data.Level < levelAwards.perLevelData[j].level)
            {
                obj.acceptBtn.SetActive(false);
                obj.cantAcceptBtn.SetActive(true);
                obj.alreadyAcceptBtn.SetActive(false);
            }
            else if (levelAwards.perLevelData[j].accepted == 1)
            {
                obj.acceptBtn.SetActive(false);
                obj.cantAcceptBtn.SetActive(false);
                obj.alreadyAcceptBtn.SetActive(true);
            }
            else
            {
                obj.cantAcceptBtn.SetActive(false);
                obj.alreadyAcceptBtn.SetActive(false);
                obj.acceptBtn.SetActive(true);
                // The button's name carries the level, which OnClickAcceptAwardBtn and
                // ResetBtnState parse back with int.Parse.
                obj.acceptBtn.name = levelAwards.perLevelData[j].level.ToString();
                UIEventListener.Get(obj.acceptBtn).onClick = OnClickAcceptAwardBtn;
            }
        }
        UIEventListener.Get(data.closeBtn).onClick = CloseWindow;
    }
    
    private void OnClickShowTips(GameObject obj)
    {
        itemSpriteData iData = obj.GetComponent<itemSpriteData>();
        if (iData != null)
        {
            int itemid = iData.itemId;
            ItemTipsWindowManager.GetInstance.ShowItemTips(itemid);
        }
    }
    
    private void OnClickAcceptAwardBtn(GameObject obj)
    {   
        int level = int.Parse(obj.name);
        
        // The request carries command 66002, the byte 2 and the level. The UI is updated
        // immediately afterwards, without waiting for a reply.
        RequestCommand command = new RequestCommand();
        command.add(66002);
        command.add((byte)2);
        command.add(level);
        Net.VSendMessage(command);
        ResetBtnState(obj);
    }

    private void ResetBtnState(GameObject obj)
    {
        LevelAwardPackage levelAwards = LevelAwardWindowManager.GetInst().levelAwardData;
        // Every entry with the clicked level is set to accepted 1, so CheckCanAcceptLevelAward no
        // longer counts it as claimable.
        for (int i = 0; i < levelAwards.perLevelData.Count; i++)
        {
            if (levelAwards.perLevelData[i].level == int.Parse(obj.name))
            {
                levelAwards.perLevelData[i].accepted = 1;
                // Shows a sibling, found by name under the button's parent, and hides the clicked
                // button.
                obj.transform.parent.FindChild("已领取状态").gameObject.SetActive(true);
                obj.SetActive(false);
            }
        }
    }

    private void CloseWindow(GameObject obj)
    {
        LevelAwardWindowManager.GetInst().Close();
        MainWindowManager.GetInstance().JoystickActive = true;
    }
}
