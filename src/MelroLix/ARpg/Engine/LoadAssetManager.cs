/*
 * Queues load requests and runs at most one at a time. addTask adds an item and tries to start
 * one. LoadNext picks the waiting item with the smallest Priority value and sends AssetItems to
 * handler and all other items to handler1. Both handlers must be set before addTask, and the
 * loader must call LoadOver after each load ends, or the queue stalls.
 */
using UnityEngine;
using System.Collections.Generic;
namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 管理多线程计数器
    /// </summary>
    public class LoadAssetManager
    {
        //加载的信息列表
        public List<LoadItem> dict = new List<LoadItem>();
        //当前的任务数量  单线程同一时间只能加载一个
        public int currDownCount = 0;
        //AssetItem 加载
        public System.Action<AssetItem> handler;
        public System.Action<LoadItem> handler1;
        public void addTask(LoadItem node)
        {
            dict.Add(node);
            LoadNext();
        }
        private void LoadNext()
        {
            LoadItem item = null;
            //加载列表里有任务时
            if (currDownCount < 1)//加载数+1
            {
                // A smaller Priority value wins; on a tie the earlier item stays, so with
                // priorities 5, 3, 3 the first 3 is chosen.
                for (int i = 0; i < dict.Count; i++)//获取优先级最高的加载项
                {
                    if (item == null)
                    {
                        item = dict[i];
                    }
                    else if (item.Priority > dict[i].Priority)
                    {
                        item = dict[i];
                    }
                }
                if (item != null)//进行加载
                {
                    // The item is removed before its handler runs, so a handler that calls addTask
                    // cannot pick the same item again.
                    dict.Remove(item);
                    currDownCount++;
                    if (item is AssetItem)
                    {
                        handler((AssetItem)item);
                    }
                    else
                    {
                        handler1(item);
                    }
                }
            }
        }
        public void LoadOver()
        {
            // Frees the single slot and starts the next waiting item at once.
            currDownCount--;
            LoadNext();
        }
    }
}
