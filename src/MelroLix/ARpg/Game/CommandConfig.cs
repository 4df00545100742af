namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Message ids of death, revival, movement and skills, as the net readers register them.
    /// </summary>
    public class CommandConfig
    {
        /// <summary>
        /// Attribute keys of a sprite attribute list; experience comes as a long.
        /// </summary>
        public enum CharacterProtocolsType
        {
            CPT_SPRITE_EXPERIENCE = 36, //经验
        }

        public const int Client_SpriteReliveBack = 11011;   //复活请求: type, auto
        public const int Server_SpriteDeath = 11012;        //精灵死亡或复活
        public const int Server_SpriteMoveBack = 11106;     //精灵移动
        public const int Server_SyncStopMove = 11112;       //精灵停止移动
        public const int Server_Skill_ItemCDTime = 16013;   //技能物品CD
        public const int Server_UseSkillResult = 17001;     //使用技能结果
        public const int Server_ActivateSkillBack = 17004;  //激活技能
        public const int Server_SpriteUseSkillBack = 17007; //使用技能返回
        public const int SKill_Level_Condition = 69028;     //技能升级条件
    }
}
