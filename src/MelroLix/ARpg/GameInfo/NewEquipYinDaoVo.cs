namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 新装备引导的一件装备：物品 UUID、模型 id 和战力差（-1 为不显示）
    /// </summary>
    public class NewEquipYinDaoVo
    {
        public string uuid;
        public int mid;
        public int fightNum;
    }
}
