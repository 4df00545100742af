/*
 * Numbers the resource-info tables with explicit, sparse values in three bands: 1 to 52 plus 70, a
 * dynamically loaded band from 200, and 1000 on its own; no member is 0, so the enum's default
 * value matches no name.
 */
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 资源信息表类型
    /// </summary>
    public enum T_RESINFO_TYPE
    {
        //行为类型
        E_WRONGTIP                     = 1,             //错误提示表
        /// <summary>
        /// Because every value is explicit, reordering members leaves the numbers unchanged, but a
        /// new member needs a value not already taken.
        /// </summary>
        E_NPC                          = 2,             //NPC表
        E_SKILL                        = 3,             //技能表
        E_MONSTER                      = 4,             //怪物表
        E_ITEM                         = 5,             //道具表
        E_MOUNT                        = 6,             //坐骑表
        E_UP_LEVEL                     = 7,             //升级表
        E_DOUHUN                       = 8,             //斗魂锻造
        E_NAJIE                        = 9,             //那界
        E_TITLE_CONTENT                = 10,            //头衔内容表
        E_SERVER_LIST                  = 11,             //服务器
        E_BUFF                         = 12,            //Buff信息表
        E_SKILL_LEVEL_UP               = 13,             //技能升级信息
        E_COLLECT                      = 14,             //采集表
        E_EQUIP_IDENTIFY               = 15,             //装备鉴定
        E_EQUIP_IDENTIFY_PROP          = 16,             //装备鉴定属性表
        E_DOUYI_MAKE                   = 17,             //斗艺制作表
        E_DOUYI_SCROLLS                = 18,             //卷轴的技能信息
        E_WARFORGE_MODEL               = 19,             //战炉模型表
        E_INSTANCE                     = 20,             //副本信息表
        E_ACTIVITY                     = 21,             //活动信息表
        E_SYSTEM_OPEN                  = 22,             //功能开放表
        E_TOKEN                        = 23,             //虎符表
        E_MONSTER_NUMERICAL_MODEL      = 24,             //怪物数值模型
        E_INSTANCE_GROUP               = 25,             //副本组信息表
        E_MOUNT_SOULS                  = 26,             //坐骑灵魂信息
        E_TOPICS                       = 27,             //答题题库
        E_MOUNT_SKILL_TREE             = 28,             //坐骑技能树
        E_MOUNT_LEVEL_EXP              = 29,             //坐骑等级经验
        E_GAME_PARAM                   = 30,             //游戏参数表
        E_INTENSIFY_CONSUME            = 31,             //炼化消耗表
        E_INTENSIFY_PROPERTY           = 32,             //炼化属性表
        E_MAP                          = 33,             //地图表
        E_TASK                         = 34,        //任务
        E_FIRE_CONTENT                 = 35,        //先天火
        E_FIRE_EVOLUTION               = 36,        //进化表
        E_FIRE_PROP                    = 37,        //发分属性表
        E_FIRE_RANK                    = 38,        //经脉升级表
        E_FIRE_TITLE                   = 39,        //称号表
        E_FIRE_OPEN_SYSTEM_COST        = 40,        //开启系统消耗表    
        E_PRIVILEGE_MODE               = 41,        //特权表
        E_STORY                        = 42,        //剧情表文件
        E_VIP_MODE                     = 43,        //vip信息文件
        E_BEAUTY                       = 44,        //美人表
        E_BEAUTY_LV                    = 45,        //相性表
        E_BEAUTY_INITMATE              = 46,    //初始配偶表
        E_DOUYI_PARAMS                 = 47,        //斗艺参数表
        E_GANG_SKILL                   = 48,     //家族技能表
        E_RewardActivity               = 49,     //奖励类的活动表
        E_LoopTask                     = 50,     //环任务
        E_PERSONCHALLEGE               = 51,     //个人声望挑战
        /// <summary>
        /// Values 1 to 52 run without gaps up to here.
        /// </summary>
        E_PERSONCHALLEGEREWARD         = 52,     //个人声望挑战奖励
        /// <summary>
        /// Jumps from 52 to 70, leaving 53 to 69 unassigned.
        /// </summary>
        E_HONGYAN                      = 70, //红颜
        
        
        //动态加载
        E_ICON                         = 200,             //ICON信息表
        /// <summary>
        /// Follows E_ICON at 200; 200 to 203 run consecutively.
        /// </summary>
        E_MOVIE_GOTO                   = 201,             //电影队列
        E_SKILLGUI_ID                  = 202,             //skillgui ID
        E_NPCLIST                      = 203,        //NPC列表
        /// <summary>
        /// Skips from 203 to 206, so 204 and 205 are unassigned.
        /// </summary>
        E_TRANSPOINT                   = 206,        //时空传送晶石
        /// <summary>
        /// Skips 207 to 209 after 206.
        /// </summary>
        E_SOUNDLIST                    =210,        //音效列表
        /// <summary>
        /// Skips 211; from here 212 to 217 run consecutively.
        /// </summary>
        E_MOVIELIST                    = 212,        //影片列表
        E_MAPLIST                      = 213,        //战场地图加载列表
        E_MOVEJIANTOU                  = 214,
        E_MAPMONSTER                   = 215,        //boss坐标点列表
        E_POOLMANAGER                  = 216,        //资源池管理器
        /// <summary>
        /// Ends the 200 band at 217, so the next free value after it is 218.
        /// </summary>
        E_BOOKMODELINFO                = 217,        //击杀任务书模型信息

        /// <summary>
        /// Stands alone at 1000, far past both other bands.
        /// </summary>
        E_INTERNATIONAL_TEXT_IN_CODE   = 1000, //国际化代码文件
    }
}
