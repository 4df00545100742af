/*
 * Fills a reward popup with item icons. Init binds the prefab data, wires the receive button,
 * picks a source list by the manager's rewardType, and rebuilds the table with one item per entry.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using UnityEngine;

class GetRewardWindow : UIWindow
{
    public GetRewardWindowData data;


    public override void Init(Window dat)
    {
        data = (GetRewardWindowData)dat;
        base.Init();

        initData();

    }

    private void initData()
    {
        UIEventListener.Get(data.receiveRewardBtn).onClick = recevieBtnOnClick;

        instanceRewardList();
    }

    /// <summary>
    /// 创建奖励列表
    /// </summary>
    private void instanceRewardList()
    {
        // rewardType is read only here, during Init, so it must be set before the window loads.
        // Only 1 is handled; any other value leaves the table as it is.
        int type = GetRewardWindowManage.GetInstance().rewardType;
        if (type == 1)
        {
            //创建在线礼包列表、
            SetRewardListTable(JiangLiWindowManager.GetInstance().onLineRewardList);
        }
    }

    private void SetRewardListTable(List<ShowItemsInfo> list)
    {
        data.rewardListTable.DestroyChildren();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = data.rewardListTable.AddItemToTable(i.ToString(),-1);
            itemSprite itemSprite = obj.GetComponent<itemSprite>();
            ItemInfo item = new ItemInfo(list[i].itemId);
            item.ItemNum = list[i].num;
            // isBind 1 marks the item bound and every other value except 3 marks it unbound, e.g.
            // 0 gives false; 3 leaves the ItemInfo default.
            if (list[i].isBind != 3)
            {
                item.ItemIsBinding = list[i].isBind == 1 ?  true :  false;
            }
            itemSprite.SetItemInfo(item);
        }
    }

    private void recevieBtnOnClick(GameObject go)
    {

    }

}
