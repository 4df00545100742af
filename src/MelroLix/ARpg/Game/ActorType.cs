namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 角色类型，即 SpiritInfo.Type 的取值（ActorsManager 按它分组保存角色），
    /// 编号同 ENUM_SPRITE_TYPE。整型常量，可直接与 Data.Type 比较或传给 ActorsManager。
    /// </summary>
    public class ActorType
    {
        public const int PAWN_PLAYER = 0x00;       // 角色（主角与其他玩家）
        public const int OTHERPLAYER = PAWN_PLAYER;
        public const int AT_Player = PAWN_PLAYER;
        public const int PET = 0x01;               // 宠物
        public const int MONSTER = 0x02;           // 怪物
        public const int AT_Monster = MONSTER;
        public const int NPC = 0x04;               // NPC
        public const int Actor_Npc = NPC;
        public const int ACTOR_GATHER = 0x08;      // 可采集物品
        public const int PLAYER_COLLECT = ACTOR_GATHER;
        public const int Actor_Npc_Hand = 0x09;    // 被保护者（护送NPC）
        public const int HORSE = 0x0A;             // 坐骑
        public const int PLAYER = 0x13;            // 界面展示用的角色模型（99999 自己，99998 配偶）
        public const int SecondPlayer = PLAYER;
    }
}
