using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 一件物品（背包、身上、奖励或他人的装备）。ModelID is its row in the item table and IndexID
    /// its UUID; ItemPos up to 14 is worn, 101 to 599 is the bag, above 599 hidden.
    /// </summary>
    public class ItemInfo
    {
        /// <summary>
        /// 本次精炼增加的四象属性（精炼返回时整体替换）
        /// </summary>
        public static List<PropInfo> fFourTempValue = new List<PropInfo>();

        public string IndexID;          //物品UUID
        public int ModelID;             //物品表id
        public string Name;
        public int ItemType;            //物品类型 ItemType
        public short ItemPos;           //所在格子
        public int ItemNum;
        public bool ItemIsBinding;
        public int ItemRoleId;          //所属角色id，0 为商店或奖励中的物品
        public int ConsumeNum;          //需要消耗的数量
        public int Monster_count;       //经验奖励：按杀怪数计算
        public int CurrentPercenExp;    //经验奖励：当前等级经验的百分比
        public int grade_limit;         //使用等级
        public bool isBatchUse;         //可否批量使用
        public bool isNewItem;

        public int StrengthGrade;       //强化等级
        public bool isCanStrengthen;
        public bool isCanReFine;
        public int GSLevel;             //品质 EQUIP_QUALITY
        public int GSValue;             //战力
        public int MaxDurability;
        public int CurrDurability;

        public int Item_CDGroupId;
        public float cdStartTime;
        public float cdTotalTime;
        public float publicCDTotalTime;

        public List<PropInfo> BasePropList = new List<PropInfo>();      //基础属性
        public List<PropInfo> StrengthInfo = new List<PropInfo>();      //强化属性
        public List<PropInfo> fFourValue = new List<PropInfo>();        //四象基础属性，fMaxValue 为上限
        public List<PropInfo> fRefineValue = new List<PropInfo>();      //精炼属性
        public List<PropInfo> IdentifyInfo = new List<PropInfo>();      //已鉴定属性
        public List<ItemInsetInfo> mItemInsertInfo = new List<ItemInsetInfo>();   //镶嵌孔
        public List<SmritiInfo> smritiInfo = new List<SmritiInfo>();

        //排序时从物品表缓存的值
        public int levelTemp;
        public int qualityTemp;
        public int positionTemp;
        public int zhanLiTemp;

        /// <summary>
        /// Leaves every field at its default (ItemNum 0, lists empty) for the caller to fill.
        /// </summary>
        public ItemInfo()
        {
        }

        /// <summary>
        /// An item of this model as shown in rewards and shops: the values of its table row, one
        /// piece, unbound.
        /// </summary>
        public ItemInfo(int modelId)
        {
            ModelID = modelId;
            // Always one piece, whatever the table says; binding stays false and ItemRoleId 0.
            ItemNum = 1;
            Table_ItemContent content = TableManager.GetItemContent(modelId);
            // An unknown model still gives an item: Name stays null and the table-derived numbers
            // stay 0.
            if (content != null)
            {
                Name = content.name;
                ItemType = content.kind;
                grade_limit = content.grade_limit;
                isBatchUse = content.canBatch;
                GSLevel = content.grade;
                GSValue = content.modelCombatPower;
            }
        }

        /// <summary>
        /// 某属性的精炼值（同键的精炼属性之和）
        /// </summary>
        public float GetRefineValue(ENUM_ITEM_PROP prop)
        {
            // Entries sharing the key are all added; no entry gives 0.
            return SumOf(fRefineValue, (int)prop);
        }

        /// <summary>
        /// 某属性的四象基础值加精炼值
        /// </summary>
        public float GetAllRefineValue(ENUM_ITEM_PROP prop)
        {
            // Example: base entries of 30, and refine entries of 12 and 5, give 47.
            return SumOf(fFourValue, (int)prop) + GetRefineValue(prop);
        }

        /// <summary>
        /// 本次精炼给该属性增加的值，没有则为 0
        /// </summary>
        public float getJinglianAddition(int propertyId)
        {
            // Reads the static list shared by every item, so any item returns the last refine's
            // additions.
            return SumOf(fFourTempValue, propertyId);
        }

        /// <summary>
        /// 精炼一次消耗的精炼石数量，按装备品阶：品阶 + 1
        /// </summary>
        public int GetJingLianConsumeItemCount()
        {
            // Example: grade 3 costs 4 stones, grade 0 costs 1.
            Table_ItemContent content = TableManager.GetItemContent(ModelID);
            if (content == null)
            {
                // An unknown model costs one stone, as grade 0 would.
                return 1;
            }
            return content.grade + 1;
        }

        private static float SumOf(List<PropInfo> list, int key)
        {
            // Float sum in list order; an empty list or no matching key gives 0.
            float sum = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].nKey == key)
                {
                    sum += list[i].fValue;
                }
            }
            return sum;
        }
    }
}
