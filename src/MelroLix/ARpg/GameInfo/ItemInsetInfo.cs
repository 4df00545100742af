/*
 * Plain data with no logic; vallist starts as an empty list rather than null.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 装备上的一个镶嵌孔：孔的属性类型、镶嵌的魔核物品 id（0 为空孔）和魔核带来的属性
    /// </summary>
    public class ItemInsetInfo
    {
        public int id;
        public InsetType insetType;
        public List<PropInfo> vallist = new List<PropInfo>();
    }
}
