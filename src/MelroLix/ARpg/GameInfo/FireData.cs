using System.Runtime.InteropServices;

namespace MelroLix.ARpg.GameInfo
{
    #region 先天火相关结构

    /// <summary>
    /// 描  述：先天火
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BFireInfo
    {
        /// <summary>
        /// Two shorts, 4 bytes in total.
        /// </summary>
        public short fireId;			//先天火ID
        public short fireNum;		//先天火当前数量
    };

    /// <summary>
    /// 描  述：发出的先天火经脉
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BFire_SendDev
    {
        /// <summary>
        /// The short aligns to 2, so one padding byte follows _pos: _num sits at offset 2 and the
        /// struct is 4 bytes.
        /// </summary>
        public byte _pos;		//卡槽标记
        public short _num;	//先天火个数
    };

    /// <summary>
    /// 描  述：先天火加成属性
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BFire_Attribute
    {
        /// <summary>
        /// Two padding bytes follow _type, putting _value at offset 4 and _starvalue at 8, for 12
        /// bytes.
        /// </summary>
        public short _type;		//加成类型
        public float _value;		//加成数值
        public int _starvalue;
    };

    #endregion

    #region 剧情表现类型
    /// <summary>
    /// 描  述：剧情表现类型
    /// </summary>
    public enum EventStoryType
    {
        //关闭当前UI窗口
        SHIELD_VIEW = 0,

        //创建NPC精灵
        CREATE_SPRITE_NPCMODLE = 1,

        //创建怪物精灵
        CREATE_SPRITE_MONSTER = 2,

        /// <summary>
        /// Values are explicit and contiguous from 0 to 14.
        /// </summary>
        CREATE_SPRITE_OTHER = 3,

        //播放动作
        PLAY_ACTION = 4,

        //移动到固定点
        MOVE_PALY_POS = 5,

        //说话
        SPRITE_SPEAK = 6,

        //移除精灵
        REMOVE_SPRITE = 7,

        //移除所有临时精灵
        REMOVE_ALL_SPRITE = 8,

        //释放技能
        SKILL_SPRITE = 9,

        //朝向精灵面向
        OPPAINT_SPRITE_ROT = 10,

        //对位置释放技能
        PLAY_USE_SKILLBYPOS = 11,

        //释放技能给精灵
        PLAY_USE_SKILLSPRITE = 12,

        //精灵大面光
        SPRITE_EXPLICIT = 13,

        //播放剧情窗口打开的内置动画
        OPEN_CURRENT_WINDOW = 14
    }
    #endregion
}
