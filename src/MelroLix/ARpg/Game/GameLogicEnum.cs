namespace MelroLix.ARpg.Game
{
	// login module state define
    internal enum ELoginState
    {
        /// <summary>
        /// Values are implicit, 0 to 4 in listed order. Inserting a state renumbers every state
        /// after it.
        /// </summary>
        ENull, ECreate, EVerifyAccount, EWaitVerifyAccount, EAllOk
    }

    public enum SERVER_TYPE
    {
        /// <summary>
        /// -1 marks "no server". 0 is a real type, so a default SERVER_TYPE means the game server,
        /// not null.
        /// </summary>
        SERVER_TYPE_NULL    = -1,//无效值
        SERVER_TYPE_GAME    = 0,//测试服务器的游戏类型
        SERVER_TYPE_BATTLE  = 1,//测试服务器的战场类型
    }

    public enum LogicSceneEnum
    {
        e_sceneNone = 0,
        e_landBattle = 1,
    }
       //处理重连结果返回
    public enum ENUM_RECONNECT_RESULT 
    { 
        /// <summary>
        /// Results start at 1, so zero or a default value matches no reconnect result.
        /// </summary>
        RECONNECT_SUCCESS	= 1,//成功
        RECONNECT_FAILURE	= 2,//失败
        RECONNECT_ERROR     = 3,//错误 
        OTHER_LOGIN         = 4,
    };

    public enum ENUM_TGAMESTATE
    {
        /// <summary>
        /// No member is 0, so a default ENUM_TGAMESTATE is none of the listed states.
        /// </summary>
        GAMESTATE_NV    = -1,
        GAMESTATE_KUAFU = 1,
        GAMESTATE_BACK  = 2,
    };

    public enum PLAYER_MODE_AREA_TYPE
    {
        DEFAULT                 = 0,
        FENG_YUN_BANG_WINDOW    = 1,
    }
    
    public enum FENGYUNBANG_MODEL
    {   
        DEFAULT_INIT    = 0,
        FAILED          = 1,
        SUCCESS         = 2,
    }

    public enum INVALID_CONN
    {
        PUBLIC_CONN = 1,
        SCENE_CONN = 2,

    }

    #region MyRegion

    /// <summary>
    /// 枚举说明 : 游戏玩家状态
    /// 描述 :   游戏玩家状态枚举
    /// 备注 :  
    /// </summary>
    public enum PLAYER_STATE
    {
       /// <summary>
       /// Only the first state is numbered. The rest run 1 to 7 in listed order, so inserting a
       /// line shifts every later state.
       /// </summary>
       ENUM_PLAYERSTATE_NOMOVE      = 0,		// 禁止移动
       ENUM_PLAYERSTATE_NOUSESKILL,			// 禁止使用技能
       ENUM_PLAYERSTATE_NOUSEITEM,			// 禁止使用道具
       ENUM_PLAYERSTATE_HIDE,				// 玩家隐藏
       ENUM_PLAYERSTATE_UNATTACKABLE,	    // 玩家不可攻击

       ENUM_PLAYERSTATE_TUSHABAOHU,         // 玩家处于免疫屠杀状态中
       ENUM_PLAYERSTATE_NOMOVE_PRIVITE,     //本地上设置的不可移动
       ENUM_PLAYERSTATE_NO_TRANSPOINT,      //禁止传送点传送
    }


    /// <summary>
    /// 枚举说明 : 怪物标识枚举
    /// 描述 :   怪物标识
    /// 备注 :  
    /// </summary>
    public enum TMonster_Camp ///< 怪物阵营类型
    {
        ENUM_MONSTER_CAMP = 0, //怪物
        ENUM_PLAYER_CAMP = 1,//玩家
        ENUM_GUARD_CAMP = 2,//守护
    }

     /// <summary>
    /// 枚举说明 : 行为方式枚举
    /// 描述 :   行为方式枚举
    /// 备注 :  
    /// </summary>
    public enum T_ControllerType
    {
        E_NONE = 0,
        E_PlayerController = 1, //玩家控制
        E_AIController = 2,//后台AI自动控制
        E_RemoteController = 3,//远端控制
    }
    
    #endregion
    public enum ENUM_BATTLETYPE
    {
        TYPE_NULL      =0,       //空
        TYPE_BATTLE    =1,       //战斗
        TYPE_PK        =2,       //PK
        TYPE_DULE      =3,       //1对1决斗
    }
}
