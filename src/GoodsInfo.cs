/*
 * Holds the player's items in one dictionary keyed by slot position, and answers lookups, counts
 * and filtered lists over it. Positions 14 and below are treated as worn equipment, 101 to 599 as
 * the bag, and positions above 599 as hidden items. Most queries copy the dictionary values into a
 * list first, so result order follows dictionary enumeration. The equipment list builders cache
 * table level, quality, position and combat power into each item's Temp fields, and
 * SortEquipInScrollBar reads them, so those fields must be filled before sorting. Several methods
 * count the bag through PlayerGameInfo.GetInst() rather than this instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;

// 存储包裹信息
public class GoodsInfo
{
    /// <summary>
    /// Keyed by each item's ItemPos at the time it is added, so each slot holds at most one item;
    /// code that changes ItemPos on a stored item must remove and re-add it, as ChangeTwoItem does,
    /// or lookups by position will miss it.
    /// </summary>
    private Dictionary<int, ItemInfo> goodsInfoList = new Dictionary<int, ItemInfo>();

    /// <summary>
    /// 删除某个物品 通过物品UUID
    /// </summary>
    /// <param name="uuid">物品UUID</param>
    public void DeleteGoodsOfList(string uuid)
    {
        // Finds the item by a linear scan over all values, then removes it by its position key; an
        // unknown, null or empty UUID leaves the dictionary unchanged.
        ItemInfo item = GetItemInfoByUuid(uuid);
        if (item != null)
        {
            goodsInfoList.Remove(item.ItemPos);
        }
    }

    /// <summary>
    /// 清空所有物品
    /// </summary>
    public void ClearAllGoods()
    {
        goodsInfoList.Clear();
    }
    /// <summary>
    /// 删除某个物品 通过物品位置
    /// </summary>
    /// <param name="pos">物品位置</param>
    public void DeleteGoodsByPos(int pos)
    {
        if (goodsInfoList.ContainsKey(pos))
        {
            goodsInfoList.Remove(pos);
        }
    }


    /// <summary>
    /// 添加或者更新 物品
    /// </summary>
    /// <param name="info">物品信息</param>
    public void AddOrUpdateGoodsOfList(ItemInfo info)
    {
        // Adding at an occupied position replaces the item already there, so two items can never
        // share an ItemPos.
        if (goodsInfoList.ContainsKey(info.ItemPos))
        {
            goodsInfoList[info.ItemPos] = info;
        }
        else
        {
            goodsInfoList.Add(info.ItemPos, info);
        }
    }


    /// <summary>
    /// 取得背包格子区间
    /// </summary>
    /// <param name="posA">A</param>
    /// <param name="posB">B</param>
    /// <returns></returns>
    public List<ItemInfo> GetItemRage(int posA, int posB, List<ItemInfo> inList = null)
    {
        // Passing inList lets a caller reuse one list across calls: it is cleared, filled with
        // items whose ItemPos lies in posA..posB inclusive, and the same instance is returned. For
        // example, posA 101 and posB 599 select the bag slots.
        if (inList != null)
        {
            inList.Clear();

            foreach (ItemInfo item in goodsInfoList.Values)
            {
                if (item != null)
                {
                    if (item.ItemPos >= posA && item.ItemPos <= posB)
                    {
                        inList.Add(item);
                    }
                }
            }
            return inList;
        }

        // Without a reusable list, a fresh list is built, so each call allocates a copy of all
        // values plus the filtered result.
        List<ItemInfo> list = new List<ItemInfo>(goodsInfoList.Values);
        return list.FindAll(delegate(ItemInfo item)
        {
            return (item != null && item.ItemPos >= posA && item.ItemPos <= posB);
        });
    }

    /// <summary>
    /// 取得背包物品数量
    /// </summary>
    /// <param name="goodsId">物品ID</param>
    public int GetGoodsCount(int goodsId)
    {
        // Only positions 101 and above count, and a stack whose ItemNum is 0 counts as one piece;
        // two stacks of ModelID 5 with ItemNum 0 and 3 give 4.
        List<ItemInfo> list = new List<ItemInfo>(goodsInfoList.Values);
        int count = 0;
        for (int i = 0, len = list.Count; i < len; i++)
        {
            if (list[i] != null && list[i].ModelID == goodsId && list[i].ItemPos >= 101)
            {
                count += list[i].ItemNum == 0 ? 1 : list[i].ItemNum;
            }
            else
            {
                continue;
            }
        }
        return count;
    }

    /// <summary>
    /// 通过UUID 查找物品
    /// </summary>
    /// <param name="indexId">物体UUID</param>
    /// <returns>物体信息</returns>
    public ItemInfo GetItemInfoByUuid(string indexId)
    {
        // Null or empty input returns null without scanning; otherwise the first item in
        // enumeration order whose IndexID matches is returned.
        if (indexId == null || string.Empty.Equals(indexId))
        {
            return null;
        }
        List<ItemInfo> list = new List<ItemInfo>(goodsInfoList.Values);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].IndexID.Equals(indexId))
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 背包内是否有特定类型的东西
    /// </summary>
    /// <param name="type">类型</param>
    /// <returns>是否存在</returns>
    public bool isItemInfoByItemType(ItemType type)
    {
        foreach (ItemInfo item1 in goodsInfoList.Values)
        {
            // Only bag slots 101 to 599 are checked, so worn and hidden items never make this
            // true; it returns on the first item whose ItemType equals the given type.
            if (item1 != null && item1.ItemPos >= 101 && item1.ItemPos <= 599)
            {
                Table_ItemContent items = TableManager.GetItemContent(item1.ModelID);

                if (item1 != null && item1.ItemType == (int)type )
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 取得特定类型的东西
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="isBody">是否需要装备</param>
    /// <param name="isHideItem">是否需要隐藏(潜能)装备</param>
    /// <returns>物品列表</returns>
    public List<ItemInfo> GetItemInfoByItemType(ItemType type, bool isBody = false, bool isHideItem = false)
    {
        List<ItemInfo> returnlist = new List<ItemInfo>();//返回列表
        List<ItemInfo> list = new List<ItemInfo>(goodsInfoList.Values);
        for (int i = 0, len = list.Count; i < len; i++)
        {
            // Position decides inclusion: 14 or below only when isBody is set, 15 to 599 always
            // (which includes slots 15 to 100), and above 599 only when isHideItem is set.
            if (list[i] != null && list[i].ItemType == (int)type)
            {
                if (list[i].ItemPos <= 14)
                {
                    if (isBody)
                    {
                        returnlist.Add(list[i]);
                    }
                }
                else if (list[i].ItemPos <= 599)
                {
                    returnlist.Add(list[i]);
                }
                else
                {
                    if (isHideItem)
                    {
                        returnlist.Add(list[i]);
                    }
                }
            }
        }
        return returnlist;
    }

    /// <summary>
    /// 通过 身体栏位 或 背包栏位 取物品信息
    /// </summary>
    /// <param name="pos">物品位置</param>
    /// <returns></returns>
    public ItemInfo GetItemInfoByItemPosition(short pos)
    {
        // The short position widens to the int key; an empty slot gives null, which SetItemCD,
        // UpDataItemCount and ChangeTwoItem rely on to skip the slot.
        if (goodsInfoList.ContainsKey(pos))
        {
            return goodsInfoList[pos];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 通过物品ID取物品信息
    /// </summary>
    /// <param name="itemId">物品ID</param>
    /// <returns></returns>
    public ItemInfo GetItemInfoByItemId(int itemId)
    {
        List<ItemInfo> list = new List<ItemInfo>(goodsInfoList.Values);
        for (int i = 0, len = list.Count; i < len; i++)
        {
            // Returns the first match in enumeration order, so with several stacks of the same
            // ModelID which one comes back is not fixed.
            if (list[i] != null && list[i].ModelID == itemId)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 设置物品CD时间
    /// </summary>
    /// <param name="pos">要设置的物品位置</param>
    /// <param name="startCD">物品的CD开始时间</param>
    /// <param name="totalCD">当前物品总的CD时间</param>
    /// <param name="publicCD">当前物品的公共时间</param>
    public void SetItemCD(int pos, float startCD, float totalCD, float publicCD)
    {
        // Writes the CD values onto the stored ItemInfo itself, so every holder of that object
        // sees them; an empty slot is ignored.
        ItemInfo info = GetItemInfoByItemPosition((short)pos);
        if (info != null)
        {
            info.cdStartTime = startCD;
            info.cdTotalTime = totalCD;
            info.publicCDTotalTime = publicCD;
        }
    }

    /// <summary>
    /// 通过物品ID，取得物品数量
    /// </summary>
    /// <param name="itemID">物品ID</param>
    /// <returns>数量</returns>
    public int GetItemTotalCountByID(int itemID)
    {
        // Unlike GetGoodsCount, this sums the raw ItemNum over every position, worn and hidden
        // items included, so a stack with ItemNum 0 adds nothing.
        List<ItemInfo> list = new List<ItemInfo>(goodsInfoList.Values);
        int count = 0;
        for (int i = 0, len = list.Count; i < len; i++)
        {
            if (list[i] != null && list[i].ModelID == itemID)
            {
                count += list[i].ItemNum;
            }
        }
        return count;
    }

    /// <summary>
    /// 深拷贝
    /// </summary>
    /// <param name="inf"></param>
    /// <returns></returns>
    public object CloneItemInfoOnDepth(ItemInfo inf)
    {
        // Round-trips the item through BinaryFormatter in memory to get an independent copy;
        // ItemInfo and every object it references must be serializable or Serialize throws. The
        // result is typed object and the caller must cast it.
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
        MemoryStream ms = new MemoryStream();
        bf.Serialize(ms, inf);
        ms.Position = 0;
        object obj = bf.Deserialize(ms);
        ms.Close();
        return obj;
    }

    /// <summary>
    /// 删除他的范围数据
    /// </summary>
    /// <param name="A">开始位置</param>
    /// <param name="B">结束位置</param>
    public void DeleteItemRange(int A, int B)
    {
        // Iterates a copied list because removing from goodsInfoList while enumerating its Values
        // would throw; bounds A and B are both inclusive.
        List<ItemInfo> list = new List<ItemInfo>(goodsInfoList.Values);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].ItemPos >= A && list[i].ItemPos <= B)
            {
                goodsInfoList.Remove(list[i].ItemPos);
            }
        }
    }

    /// <summary>
    /// Overwrites ItemNum on the item at pos with the given count; an empty slot is ignored.
    /// </summary>
    public void UpDataItemCount(int pos, int count)
    {
        ItemInfo info = GetItemInfoByItemPosition((short)pos);
        if (info != null)
        {
            info.ItemNum = count;
        }
    }

    /// <summary>
    /// 隐藏所有物品的新Icon
    /// </summary>
    public void HideIsNewIco()
    {
        // Clears the new-item flag on every stored item, worn and hidden ones included.
        List<ItemInfo> list = new List<ItemInfo>(goodsInfoList.Values);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].isNewItem = false;
        }
    }

    /// <summary>
    /// 与 TwoItem 互换数据的位置
    /// </summary>
    /// <param name="aItemNowPos">A 目前位置</param>
    /// <param name="aItemTargetPos">A 目标位置</param>
    /// <param name="bItemNowPos">b 目前位置</param>
    /// <param name="bItemTargetPos">b 目标位置</param>
    public void ChangeTwoItem(int aItemNowPos, int aItemTargetPos, int bItemNowPos, int bItemTargetPos)
    {
        // All four positions are cleared below, so an item at either target slot that is neither a
        // nor b is removed from the dictionary.
        int[] arry = new int[] { aItemNowPos, aItemTargetPos, bItemNowPos, bItemTargetPos };

        // Both items are read before any slot is cleared, since the deletes would otherwise make
        // these lookups return null.
        ItemInfo aItemInfo = GetItemInfoByItemPosition((short)aItemNowPos);
        ItemInfo bItemInfo = GetItemInfoByItemPosition((short)bItemNowPos);
		
		//删除字典里的老物品
		for(int i =0; i < arry.Length; i++)
        {
            DeleteGoodsByPos(arry[i]);
        }
        
        //把数据要换到的新目标位置覆盖掉
        if (aItemInfo != null)
        {
            // Positions change only while the items are out of the dictionary, so each key still
            // equals its item's ItemPos after re-adding. Example: a from 101 to 102 and b from 102
            // to 101 swaps the two slots.
            aItemInfo.ItemPos = (short)aItemTargetPos;
        }
        if (bItemInfo != null)
        {
            bItemInfo.ItemPos = (short)bItemTargetPos;
        }
        //加入到字典入
        if (aItemInfo != null)
        {
            AddOrUpdateGoodsOfList(aItemInfo);
        }
        if (bItemInfo != null)
        {
            AddOrUpdateGoodsOfList(bItemInfo);
        }
    }

    /// <summary>
    /// 当前所有物品是否大于背包大小
    /// </summary>
    /// <returns>true则为满了，否则为未满</returns>
    public bool IsFullOfBackbag(ItemInfo item)
    {
        // Counts occupied bag slots 101 to 599 and compares them with the open slot count; while
        // fewer are used, the bag is not full for any item.
        if (PlayerGameInfo.GetInst().GoodsInfo.GetItemRage(101, 599).Count < NBackPackWindowManager.GetInstance().openBackPackCount)
        {
            return false;
        }
        else
        {
            // Once every open slot is used, ItemType 26 is still accepted and ARMS items are
            // always rejected; other types depend on an existing stack.
            if (item.ItemType == 26)
            {
                return false;
            }
            if (item.ItemType == (int)ItemType.ARMS)
            {
                return true;
            }
            List<ItemInfo> list = new List<ItemInfo>(goodsInfoList.Values);
            for (int i = 0, len = list.Count; i < len; i++)
            {
                ItemInfo sameItem = list[i];
                // Only the first stack with the same type, binding and model decides. The bag
                // counts as full when that stack's ItemNum reaches the table addLimit. With no
                // matching stack it counts as full.
                if (sameItem.ItemType == item.ItemType && sameItem.ItemIsBinding == item.ItemIsBinding && sameItem.ModelID == item.ModelID)
                {
                    // A matching stack whose table row is missing does not decide, and the scan
                    // moves on to the next item.
                    Table_ItemContent info = TableManager.GetItemContent(item.ModelID);
                    if (info != null)
                    {
                        return sameItem.ItemNum >= info.addLimit;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// 返回包裹空位置：包裹打开数量 - 装备格子数量
    /// </summary>
    /// <returns>== count 为空位数</returns>
    public int GetEmptyCeilCount()
    {
        // Open slot count minus items in slots 101 to 599 of the PlayerGameInfo instance; 40 open
        // slots with 35 used gives 5.
        return NBackPackWindowManager.GetInstance().openBackPackCount - PlayerGameInfo.GetInst().GoodsInfo.GetItemRage(101, 599).Count;
    }

    /// <summary>
    /// 得到能进行强化的装备的列表
    /// </summary>
    /// <returns>装备列表</returns>
	public List<ItemInfo> GetCanIntensiveEquipInfoList()
	{
        // Takes OUTFIT-typed items including worn ones but not hidden ones; a candidate must also
        // have ItemType ARMS, isCanStrengthen set, a table row, and pass IsBelongToMyOccupation.
        List<ItemInfo> temp = GetItemInfoByItemType(ItemType.OUTFIT, true);

        List<ItemInfo> tempListEquipInBody = new List<ItemInfo>();
        List<ItemInfo> tempListEquipInBag = new List<ItemInfo>();

        List<ItemInfo> returnList = new List<ItemInfo>();
        Table_ItemContent itemInfo = null;

        for (int i = 0, len = temp.Count; i < len; i++)
		{
			if (temp[i] != null)
			{
                if (temp[i].ItemType == (int)ItemType.ARMS && temp[i].isCanStrengthen)
				{
					itemInfo = TableManager.GetItemContent(temp[i].ModelID);
                    if (itemInfo != null && itemInfo.IsBelongToMyOccupation(temp[i].ItemType))
                    {
                        // Caches table values on the item so the sorts below compare without
                        // further table lookups.
                        temp[i].levelTemp = itemInfo.grade_limit;
                        temp[i].qualityTemp = itemInfo.grade;
                        temp[i].positionTemp = itemInfo.position;
                        temp[i].zhanLiTemp = itemInfo.modelCombatPower;
					    if(temp[i].ItemPos<=14)
						{
						   tempListEquipInBody.Add(temp[i]);
						}
						else
						{
						   tempListEquipInBag.Add(temp[i]);
						}
                    }
				}
			}			
		}
		
        // Worn items come first in ascending positionTemp order; bag items follow in
        // SortEquipInScrollBar order.
        if (tempListEquipInBody.Count > 0)
        {
			tempListEquipInBody.Sort(delegate(ItemInfo a, ItemInfo b) {return a.positionTemp.CompareTo(b.positionTemp); });
			for(int i = 0; i < tempListEquipInBody.Count; i++)
			{
				returnList.Add(tempListEquipInBody[i]);
			}
        }
        if (tempListEquipInBag.Count > 0)
        {
			tempListEquipInBag = SortEquipInScrollBar(tempListEquipInBag);
			for(int i = 0; i < tempListEquipInBag.Count; i++)
			{
				returnList.Add(tempListEquipInBag[i]);
			}
        }
 
        // Only the working lists are cleared; the ItemInfo objects stay referenced by returnList
        // and the dictionary.
        temp.Clear();
        temp = null;
        tempListEquipInBody.Clear();
        tempListEquipInBody = null;
        tempListEquipInBag.Clear();
        tempListEquipInBag = null;

        return returnList;
	}

    /// <summary>
    /// 装备进行排序规则（部位相同的排序规则也适用于背包内所有装备之间的排序——强化界面）：
    ///1、首先按装备的等级排序，等级越高的在前面；
    ///2、其次按装备的品质基数排序，品质基数越高的在前面；
    ///3、按装备的部位排序，部位越小的在面前；
    ///4、按照装备的战力高低进行排序，战力越高的在前面。
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public List<ItemInfo> SortEquipInScrollBar(List<ItemInfo> list)
    {
        // Zero or one item is returned as is; longer lists are sorted in place and the same
        // instance is returned.
        if (list.Count <= 1)
        {
            return list;
        }
        // Four passes, one per key in the summary, each a bubble sort repeated list.Count squared
        // times. Later passes only swap neighbours that tie on all earlier keys, so earlier
        // ordering is kept. Example: level/quality 10/5, 20/3, 20/7 become 20/3, 20/7, 10/5 after
        // pass 0 and 20/7, 20/3, 10/5 after pass 1.
        for (int i = 0; i < 4; i++)
        {
            for (int s = list.Count * list.Count, k = 0; k < s; k++)
            {
                ItemInfo temp = null;
                for (int j = 0; j < list.Count; j++)
                {
                    // The last index has no right neighbour, so it is skipped; every swap compares
                    // j with j + 1.
                    if (j == list.Count - 1)
                    {
                        continue;
                    }
                    switch (i)
                    {
                        case 0:
                            if (list[j].levelTemp < list[j + 1].levelTemp)
                            {
                                temp = list[j];
                                list[j] = list[j + 1];
                                list[j + 1] = temp;
                            }
                            break;
                        case 1:
                            if (list[j].levelTemp == list[j + 1].levelTemp && list[j].qualityTemp < list[j + 1].qualityTemp)
                            {
                                temp = list[j];
                                list[j] = list[j + 1];
                                list[j + 1] = temp;
                            }
                            break;
                        case 2:
                            if (list[j].levelTemp == list[j + 1].levelTemp && list[j].qualityTemp == list[j + 1].qualityTemp && list[j].positionTemp > list[j + 1].positionTemp)
                            {
                                temp = list[j];
                                list[j] = list[j + 1];
                                list[j + 1] = temp;
                            }
                            break;
                        case 3:
                            if (list[j].levelTemp == list[j + 1].levelTemp && list[j].qualityTemp == list[j + 1].qualityTemp
                                && list[j].positionTemp == list[j + 1].positionTemp && list[j].zhanLiTemp < list[j + 1].zhanLiTemp)
                            {
                                temp = list[j];
                                list[j] = list[j + 1];
                                list[j + 1] = temp;
                            }
                            break;
                    }
                }
            }
        }
        return list;
    }
	
    /// <summary>
    /// 得到符合传承条件的装备的列表
    /// </summary>
    /// <returns>装备列表</returns>
	public List<ItemInfo> GetChuanChengEquipInfoList()
	{
        // Same candidates as the strengthening list but without the ARMS check; any OUTFIT item
        // with a table row can qualify.
        List<ItemInfo> temp = GetItemInfoByItemType(ItemType.OUTFIT, true);
		
		List<ItemInfo> returnList = new List<ItemInfo>();

        List<ItemInfo> tempListEquipInBody = new List<ItemInfo>();
        List<ItemInfo> tempListEquipInBag = new List<ItemInfo>();

        Table_ItemContent itemInfo = null;


        for (int i = 0; i < temp.Count; i++)
		{
			if (temp[i] != null)
			{
				// Items whose table row is missing are skipped before the grade check reads the
				// row.
				itemInfo = TableManager.GetItemContent(temp[i].ModelID);
                if (itemInfo == null) continue;
                // Inheritance requires a table grade_limit of at least 15. The table values are
                // cached onto the item because SortEquipInScrollBar reads these Temp fields.
                if (itemInfo.grade_limit >= 15 && itemInfo.IsBelongToMyOccupation(temp[i].ItemType))
				{
                    temp[i].levelTemp = itemInfo.grade_limit;
                    temp[i].qualityTemp = itemInfo.grade;
                    temp[i].positionTemp = itemInfo.position;
                    temp[i].zhanLiTemp = itemInfo.modelCombatPower;
				    if(temp[i].ItemPos<=14)
					{
					   tempListEquipInBody.Add(temp[i]);
					}
					else
					{
					   tempListEquipInBag.Add(temp[i]);
					}
				}				
			}			
		}
		
		// Worn items are added in enumeration order without sorting, unlike the strengthening
		// list; only bag items go through SortEquipInScrollBar.
		for(int i = 0; i < tempListEquipInBody.Count; i++)
		{
			returnList.Add(tempListEquipInBody[i]);
		}
		tempListEquipInBody.Clear();
		tempListEquipInBody = null;
		
        if (tempListEquipInBag.Count > 0)
        {
			tempListEquipInBag = SortEquipInScrollBar(tempListEquipInBag);
			for(int i = 0; i < tempListEquipInBag.Count; i++)
			{
				returnList.Add(tempListEquipInBag[i]);
			}
			tempListEquipInBag.Clear();
			tempListEquipInBag = null;
        }
        return returnList;
	}

    /// <summary>
    /// 得到符合镶嵌宝石条件的装备的列表
    /// </summary>
    /// <returns>装备列表</returns>
    public List<ItemInfo> GetCanXiangQianEquip()
    {
        List<ItemInfo> temp = GetItemInfoByItemType(ItemType.OUTFIT, true);
        List<ItemInfo> returnlist = new List<ItemInfo>();
        Table_ItemContent itemInfo = null;


        List<ItemInfo> tempListBody = new List<ItemInfo>();
        List<ItemInfo> tempListBadge = new List<ItemInfo>();

        for (int i = 0; i < temp.Count; i++)
        {
            ItemInfo info = temp[i];
            // Only ARMS items continue; the table row must also report maxGemHole above 0 and pass
            // the occupation check.
            if (info.ItemType != (int)ItemType.ARMS)
            {
                continue;
            }
            itemInfo = TableManager.GetItemContent(info.ModelID);
            if (itemInfo != null && itemInfo.maxGemHole > 0 && itemInfo.IsBelongToMyOccupation(temp[i].ItemType))
            {
                temp[i].levelTemp = itemInfo.grade_limit;
                temp[i].qualityTemp = itemInfo.grade;
                temp[i].positionTemp = itemInfo.position;
                temp[i].zhanLiTemp = itemInfo.modelCombatPower;
                if (temp[i].ItemPos <= 14)
                {
                    tempListBody.Add(temp[i]);
                }
                else
                {
                    tempListBadge.Add(temp[i]);
                }
            }
        }

        // Worn items keep enumeration order; bag items are appended after SortEquipInScrollBar
        // orders them.
        for (int i = 0; i < tempListBody.Count; i++)
        {
            returnlist.Add(tempListBody[i]);
        }
        tempListBody.Clear();
        tempListBody = null;

        if (tempListBadge.Count > 0)
        {
            tempListBadge = SortEquipInScrollBar(tempListBadge);
            for (int i = 0; i < tempListBadge.Count; i++)
            {
                returnlist.Add(tempListBadge[i]);
            }
            tempListBadge.Clear();
            tempListBadge = null;
        }
        return returnlist;
    }

    /// <summary>
    /// 得到符合洗炼条件的装备的列表
    /// </summary>
    /// <returns>装备列表</returns>
    public List<ItemInfo> GetCanReFineList()
    {
        List<ItemInfo> retuenlist = new List<ItemInfo>();
        List<ItemInfo> tempListBody = new List<ItemInfo>();
        List<ItemInfo> tempListBadge = new List<ItemInfo>();
        List<ItemInfo> temp = GetItemInfoByItemType(ItemType.OUTFIT, true);

        Table_ItemContent info = null;

        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i] != null)
            {
                info = TableManager.GetItemContent(temp[i].ModelID);
                // Eligible items are ARMS with isCanReFine set, a table row and a passing
                // occupation check, split into worn and bag as in the other builders.
                if (temp[i].ItemType == (int)ItemType.ARMS && temp[i].isCanReFine && info != null && info.IsBelongToMyOccupation(temp[i].ItemType))
                {
                    temp[i].levelTemp = info.grade_limit;
                    temp[i].qualityTemp = info.grade;
                    temp[i].positionTemp = info.position;
                    temp[i].zhanLiTemp = info.modelCombatPower;
                    if (temp[i].ItemPos <= 14)
                    {
                        tempListBody.Add(temp[i]);
                    }
                    else
                    {
                        tempListBadge.Add(temp[i]);
                    }
                }
            }
        }

        // Worn items are appended unsorted before the sorted bag items.
        for (int i = 0; i < tempListBody.Count; i++)
        {
            retuenlist.Add(tempListBody[i]);
        }
        tempListBody.Clear();
        tempListBody = null;

        if (tempListBadge.Count > 0)
        {
            tempListBadge = SortEquipInScrollBar(tempListBadge);
            for (int i = 0; i < tempListBadge.Count; i++)
            {
                retuenlist.Add(tempListBadge[i]);
            }
            tempListBadge.Clear();
            tempListBadge = null;
        }
        return retuenlist;
    }

    /// <summary>
    /// 获得非绑定物品的list
    /// </summary>
    /// <returns></returns>
	public List<ItemInfo> GetUnBindItemList()
	{
		List<ItemInfo> list = new List<ItemInfo>();
        // Scans every position, worn and hidden slots included, keeping items whose ItemIsBinding
        // is false.
        List<ItemInfo> temp = new List<ItemInfo>(goodsInfoList.Values);
		for (int i = 0; i < temp.Count; i++)
		{
            if (!temp[i].ItemIsBinding)
				list.Add(temp[i]);
		}
		return list;
	}

    /// <summary>
    /// 是否存在具有一个品质的物品
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public bool isItemPosByColor(EQUIP_QUALITY grade)
    {
        foreach (ItemInfo item1 in goodsInfoList.Values)
        {
            // Scans bag slots 101 to 599 and returns true on the first ARMS item whose table grade
            // equals the given quality.
            if (item1 != null && item1.ItemPos >= 101 && item1.ItemPos <= 599)
            {
                Table_ItemContent items = TableManager.GetItemContent(item1.ModelID);
            
                if (items.grade == (int)grade && item1.ItemType == (int)ItemType.ARMS )
                {
                    return true ;
                }
            }
        }
        return false;
    }
    
    /// <summary>
    /// 获得背包内某一品质装备的位置
    /// </summary>
    /// <param name="grade"></param>
    /// <returns></returns>
    public List<int> GetItemPosByColor(EQUIP_QUALITY grade)
    {
        // Reads bag slots 101 to 599 through the PlayerGameInfo instance and collects the ItemPos
        // of each ARMS item whose table grade matches.
        List<ItemInfo> list = PlayerGameInfo.GetInst().GoodsInfo.GetItemRage(101, 599);//背包内所有装备
        List<int> poslist = new List<int>();
        for (int i = 0, len = list.Count; i < len; i++)
        {
            if (list[i] != null)
            {
                Table_ItemContent item1 = TableManager.GetItemContent(list[i].ModelID);

                if (item1.grade == (int)grade && list[i].ItemType == (int)ItemType.ARMS)
                {
                    poslist.Add(list[i].ItemPos);
                }

            }
        }
        return poslist;
    }
}
