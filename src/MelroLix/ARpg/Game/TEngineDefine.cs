namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Engine values of scene entities: their type (SpiritInfo.Type, the ENUM_SPRITE_TYPE codes),
    /// life state and sit state.
    /// </summary>
    public class TEngineDefine
    {
        /// <summary>
        /// Each value equals its ENUM_SPRITE_TYPE code, so a cast converts either way without a
        /// lookup.
        /// </summary>
        public enum ENUM_ENTITYTYPE
        {
            TYPE_PLAYER = (int)ENUM_SPRITE_TYPE.ROLE,                //角色
            TYPE_MONSTER = (int)ENUM_SPRITE_TYPE.MONSTER,            //怪物
            TYPE_NPC = (int)ENUM_SPRITE_TYPE.NPC,                    //NPC
            TYPE_DROPITEM = (int)ENUM_SPRITE_TYPE.DROP_GOODS,        //掉落物品
            TYPE_SKILL2 = (int)ENUM_SPRITE_TYPE.SPECIAL_SKILL,       //技能
            TYPE_ITEM = (int)ENUM_SPRITE_TYPE.GATHER_GOODS,          //可采集物品
            TYPE_SHADOW = (int)ENUM_SPRITE_TYPE.ROLESHADOW,          //角色影子
            TYPE_PLAYERUIMODE = (int)ENUM_SPRITE_TYPE.PLAYER_MODEL,  //界面角色模型
        }

        public enum ENUM_LIFESTATE
        {
            /// <summary>
            /// Values here must match the codes the life state is stored with.
            /// </summary>
            TSTATE_LIVE = 0,    //活着
            TSTATE_DEATH = 1,   //死亡
        }

        public enum ENUM_SITSTATE
        {
            /// <summary>
            /// Only sitting has a name. Any other value means not sitting.
            /// </summary>
            TSTATE_SIT = 1,     //打坐
        }
    }
}
