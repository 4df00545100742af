namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A FengYunBang opponent: rank, name, occupation, battle capacity and the looks its model is
    /// built from.
    /// </summary>
    public class BeThChallenger
    {
        public int roleId;
        public string roleName;
        public byte occupationId;
        public int roleRank;
        public int roleBattleCapacity;
        public int shapeOfWeaponId;
        public int shapeOfHeadId;
        public int shapeOfClothesId;
        public int shapeOfTrousersId;
        public int mountModeId;
        public int wingModeId;
    }
}
