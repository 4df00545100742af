using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// What a strengthen button asks for: the equipment, the kind of strengthening, its cost and
    /// whether missing stones are bought.
    /// </summary>
    public class EquipIntensifyBtnInfo : MonoBehaviour
    {
        public short equipPosition;     //装备位置
        public string equipUUID;        //装备UUID
        public byte confirm;            //已确认
        public byte intensifyType;      //IntensifyType
        public byte autoPurchaseFlag;   //材料不足时自动购买(1)
        public int consumeGoodsId;      //消耗的强化石
        public int consumeGoodsNum;     //消耗的强化石数量
        public int consumeGoldCoins;    //消耗的金币
        public int consumeDiamondCount; //自动购买消耗的钻石
    }
}
