/*
 * Declares escort-activity states and purchase-counter IDs; the lower escort names reuse the upper
 * values, so each pair compares equal.
 */
namespace MelroLix.ARpg.Game
{
    public enum YUN_BIAO_STATE
    {
        NO_ACTIVITY = 0,
        REACH_LIMIT = 1,
        NOT_START = 2,
        PAUSE = 3,
        RUNING = 4,
        CAN_GET_REWARD = 5,
        // The names NetYunBiaoBack reads the escort state byte under.
        NON = NO_ACTIVITY,
        /// <summary>
        /// Because aliases share values, ToString on such a value may return either name.
        /// </summary>
        BEGIN = NOT_START,
        OVER = PAUSE,
        PROCESS = RUNING,
        COMPLETE = CAN_GET_REWARD,
    }
}

namespace MelroLix.ARpg.GameInfo
{
    public enum PURCHASECOUNTER
    {
        DEFAULT = 0,
        COUNTER_3V3 = 15,
        COUNTER_YUN_BIAO = 16,
        COUNTER_JIE_BIAO = 17,
        COUNTER_SOUL_PAWER = 18,
        COUNTER_FENGYUN = 21,
    }
}
