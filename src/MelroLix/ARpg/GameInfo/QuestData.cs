/*
 * Groups quest integer constants in three structs for tracking marks, quest states and task types;
 * they hold only const ints and no instance data.
 */
namespace MelroLix.ARpg.GameInfo
{
    //追踪目标信息
    public struct QuestMark 
    {
        /// <summary>
        /// Marks run 1 to 10, so 0 matches no mark.
        /// </summary>
        public const int ZhuXian = 1;
        public const int ZhiXian = 2;
        public const int FuBen   = 3;
        public const int HuoDong = 4;  
        public const int YongBingTuan = 5;
        public const int Trigger = 6;//箭头
        public const int XuanShang = 7;//攻击  
        public const int YunBiao = 8;
        public const int MarryQuest = 9;
        public const int PaoHuan = 10; //环任务
    }

    //任务状态
    public struct QuestState 
    {
        public const int UnAccepted    = 0; //未接
        public const int UnCompleted   = 1; //未完成
        public const int CanSubmit     = 2; //可提交
        public const int Submited      = 3; //已提交
        /// <summary>
        /// Failed and given-up are negative, so a value of 0 or more means a live state from 0 to
        /// 3.
        /// </summary>
        public const int Failured      = -1; //失败
        public const int GiveUped      = -2; //已放弃
        /// <summary>
        /// These alias earlier states: QUEST_FINISH equals CanSubmit (2), not Submited (3).
        /// </summary>
        public const int QUEST_RECEIVEABLE = UnAccepted;
        public const int QUEST_DOING       = UnCompleted;
        public const int QUEST_FINISH      = CanSubmit;
        public const int QUEST_FAIL        = Failured;
    } 

    //任务类型
    public struct TaskType
    {
        /// <summary>
        /// Task types also start at 1.
        /// </summary>
        public const int ShaGuai = 1;
        public const int CaiJi = 2;
        public const int ShouJi = 3;
        public const int DiaoLuo = 4;
        public const int TanHua = 5;
        public const int HuSong = 6;
        public const int TanSuo = 7;
        public const int ShouHu = 8;
        public const int XianZhiTiaoJian = 9;
        public const int DaTi = 10;
    }
}
