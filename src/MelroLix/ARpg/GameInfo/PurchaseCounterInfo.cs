/*
 * Wraps a private map from a counter's int value to its count. Writers clear the map and then add
 * each counter, and readers query it by PURCHASECOUNTER.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 各计数器（PURCHASECOUNTER）已购买的次数，由服务器的购买情况消息整体刷新
    /// </summary>
    public class PurchaseCounterInfo
    {
        private Dictionary<int, int> purchaseCounterDic = new Dictionary<int, int>();

        public void ClearPurchaseCount()
        {
            purchaseCounterDic.Clear();
        }

        public void AddToPurchaseCounterDic(int key, int value)
        {
            // Assigning through the indexer means a repeated key overwrites the earlier count; Add
            // would throw instead.
            purchaseCounterDic[key] = value;
        }

        /// <summary>
        /// A counter the server did not send counts as 0.
        /// </summary>
        public int GetPurchaseCount(PURCHASECOUNTER counter)
        {
            int count = 0;
            // On a miss, TryGetValue writes 0. After ClearPurchaseCount, for example, every
            // counter reads 0.
            purchaseCounterDic.TryGetValue((int)counter, out count);
            return count;
        }
    }
}
