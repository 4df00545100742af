namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 怪物类型
    /// </summary>
    public enum ENUM_SPRITE_TYPE
    {
        /// <summary>
        /// NaN is -1 but ROLE is 0, so a default ENUM_SPRITE_TYPE is ROLE. Set NaN explicitly to
        /// mean "none".
        /// </summary>
        NaN = -1,
        ROLE = 0x00,// 角色
        PET = 0x01, // 宠物
        MONSTER = 0x02, // 怪物
        FLYER = 0x03, // 飞行物品
        NPC = 0x04, // NPC
        DROP_GOODS = 0x05,  // 掉落物品
        SPECIAL_INSTANCE = 0x06, // 特殊副本
        SPECIAL_SKILL = 0x07,	// 特殊技能
        GATHER_GOODS = 0x08,	// 可采集物品
        PROTECTED_OWNER = 0x09,	// 被保护者类型
        MOUNT = 0x0A,           // 坐骑
        REPLICATION = 0x0B,     // 镜像
        WARFORGED = 0x0C,       // 战炉图腾 
        OTHER = 0x0D,       // OTHER 
        ROLESHADOW = 0x0E,     //角色影子
        FLAG = 0x0F,        //旗子
        CANKILL_OWNER = 0x10, // 可以攻击的归属者类型
        EXIT = 0x11,                //出口物体
        JUMPPOINT = 0x12,       //时空传送点
        PLAYER_MODEL = 0x13, // 快速制作角色实体
    }

    /// <summary>
    /// 怪物运动类型
    /// </summary>
    public enum ENUM_SPRITE_MOVETYPE
    {
        /// <summary>
        /// Values run contiguously from 0x00 to 0x05, so MOVETYPE_JUMP is also the default.
        /// </summary>
        MOVETYPE_JUMP			= 0x00,
        MOVETYPE_PATH			= 0x01,
        MOVETYPE_MOVE			= 0x02,
        MOVETYPE_SHANXINA		= 0x03,
        MOVETYPE_FLY			= 0x04, 
        MOVETYPE_DIRECTION		= 0x05,
    }
}
