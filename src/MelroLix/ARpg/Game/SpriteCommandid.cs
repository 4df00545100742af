namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Messages of sprites entering and leaving the view (NetViewBack reads them).
    /// </summary>
    public enum SpriteCommandid
    {
        PlayerEnterView = 11201,        //玩家进入视野
        NPCEnterView = 11202,           //NPC进入视野
        MonsterEnterView = 11203,       //怪物进入视野
        DropItemEnterView = 11205,      //物品进入视野
        CollectEnterView = 11207,       //采集物进入视野
        CharacterLeaveEnter = 11220,    //离开视野
    }
}
