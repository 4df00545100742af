/*
 * Maps the integer result of a failed skill use, 1 through 16, to a short Chinese message through
 * GetUseSkillErrorInfo. The constants give each code a name, and the switch picks the text.
 */
namespace MelroLix.ARpg.GameInfo
{
    public class UseSkillErrorInfo
    {
        /// <summary>
        /// Code 1 is a general cooldown failure. Codes 13 and 14 split cooldown into shared and
        /// per-skill cases, each with its own message.
        /// </summary>
        public const int USE_SKILL_ERROR_CD = 1;
        public const int USE_SKILL_ERROR_CONSUME = 2;
        public const int USE_SKILL_ERROR_TARGET = 3;
        public const int USE_SKILL_ERROR_TARGETDIE = 4;
        public const int USE_SKILL_ERROR_DISTANCE = 5;
        public const int USE_SKILL_ERROR_SKILLISNULL = 6;
        public const int USE_SKILL_ERROR_MAP = 7;
        public const int USE_SKILL_ERROR_PKMODE = 8;
        public const int USE_SKILL_ERROR_MAPPKLEVEL = 9;
        public const int USE_SKILL_ERROR_PEACEPROTECT = 10;
        public const int USE_SKILL_ERROR_NEWDIE = 11;
        public const int USE_SKILL_ERROR_PKLEVELLIMIT = 12;
        public const int USE_SKILL_ERROR_COMMON_CD = 13;//公用CD
        public const int USE_SKILL_ERROR_SKILL_CD = 14;//技能CD
        public const int USE_SKILL_ERROR_SP_LESS_THAN = 15;//怒气不足
        public const int USE_SKILL_ERROR_OTHER = 16;


        /// <summary>
        /// Codes outside 1 to 16, such as 0 or negative values, get the generic "错误!" text.
        /// </summary>
        public static string GetUseSkillErrorInfo(int errorcode)
        {
            string returnStr = string.Empty;
            switch (errorcode)
            {
                case USE_SKILL_ERROR_CD:
                    returnStr = "CD不满足";
                    break;
                case USE_SKILL_ERROR_CONSUME:
                    returnStr = "技能消耗不足";
                    break;
                // Code 3 leaves returnStr at string.Empty, so it is the only named code whose
                // result is empty.
                case USE_SKILL_ERROR_TARGET:
                    break;
                case USE_SKILL_ERROR_TARGETDIE:
                    returnStr = "目标死亡";
                    break;
                case USE_SKILL_ERROR_DISTANCE:
                    returnStr = "距离不足";
                    break;
                case USE_SKILL_ERROR_SKILLISNULL:
                    returnStr = "技能为空";
                    break;
                // Codes 7 through 12 cover PK rules: the map ban, PK mode, level gap, peace
                // protection, newbie protection and the PK level limit.
                case USE_SKILL_ERROR_MAP:
                    returnStr = "地图禁止PK";
                    break;
                case USE_SKILL_ERROR_PKMODE:
                    returnStr = "PK模式禁止PK";
                    break;
                case USE_SKILL_ERROR_MAPPKLEVEL:
                    returnStr = "地图限制等级差别大的角色PK";
                    break;
                case USE_SKILL_ERROR_PEACEPROTECT:
                    returnStr = "对方处于和平保护模式";
                    break;
                case USE_SKILL_ERROR_NEWDIE:
                    returnStr = "新手保护";
                    break;
                case USE_SKILL_ERROR_PKLEVELLIMIT:
                    returnStr = "PK级别限制";
                    break;
                case USE_SKILL_ERROR_COMMON_CD:
                    returnStr = "公用CD不足";
                    break;
                case USE_SKILL_ERROR_SKILL_CD:
                    returnStr = "技能CD不足";
                    break;
                case USE_SKILL_ERROR_SP_LESS_THAN:
                    returnStr = "怒气不足";
                    break;
                // Code 16 has its own message for an unknown skill error, separate from the
                // default used for codes without a case.
                case USE_SKILL_ERROR_OTHER:
                    returnStr = "技能未知错误";
                    break;
                default:
                    returnStr = "错误!";
                    break;
            }
            return returnStr;
        }
    }
}
