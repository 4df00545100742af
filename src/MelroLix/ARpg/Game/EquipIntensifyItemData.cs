using System;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One strengthening part of the strengthen tab (common or soul): the stone it uses, its cost,
    /// the button and the auto purchase toggle. The window hands in how to read the player's gold
    /// and diamonds.
    /// </summary>
    public class EquipIntensifyItemData : MonoBehaviour
    {
        public UISprite equipIconSpt;                   //强化石图标
        public GameObject ConsumeStoneObj;              //强化石
        public UILabel remainAndConsumeStoneCountLbl;   //拥有/消耗
        public UILabel consumeGoldCountLbl;             //消耗金币
        public UILabel diamondCountLbl;                 //自动购买消耗钻石
        public GameObject intensifyBtnObj;              //强化按钮 EquipIntensifyBtnInfo
        public UIToggle autoPurchaseToggle;             //材料不足时自动购买

        public int CacheMyCount;                        //拥有的强化石
        public int CacheConsumeCount;                   //消耗的强化石
        public int CacheDiamondCount;                   //自动购买消耗的钻石

        public Func<int> GetPlayerAllGold;
        public Func<int> GetPlayerAllDiamond;

        /// <summary>
        /// Whether missing stones are bought with diamonds.
        /// </summary>
        public bool IsOpenAutoPurchase
        {
            get { return autoPurchaseToggle != null && autoPurchaseToggle.value; }
        }
    }
}
