using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// An item dropped on the ground (11205): the item (its id, model, kind, name and count) with
    /// its grade from the item table, its drop effect, its tile, and whether it is an item (0) or
    /// equipment (1).
    /// </summary>
    public class DropItemInfo : ItemInfo
    {
        public int ItemGrade;
        public int ItemDropEffectId;
        public int ItemPosX;
        public int ItemPosY;
        public int Item_GoodsType;
    }
}
