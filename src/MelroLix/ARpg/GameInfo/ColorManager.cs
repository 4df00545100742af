/*
 * Stores text color tags, each a six-digit hex color inside square brackets, and turns numeric
 * codes into one of them. GetFontColorByType and getColorByQuality each map their own code set
 * onto the palette. GetDouHunRealm folds a realm id into a tier from -1 to 3, and
 * GetDouHunRealmColor turns that tier into a tag, so those two are called in that order. The class
 * keeps no state: it holds only constants and switches.
 */
using UnityEngine;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 统一管理字体颜色
    /// </summary>
    public class ColorManager
    {
        /// <summary>
        /// Every tag has the same shape: an opening bracket, six lowercase hex digits and a closing
        /// bracket.
        /// </summary>
        public const string c_white = "[ffffff]";
        public const string c_green = "[6cd950]";
        public const string c_green1 = "[7fffb2]";
        public const string c_blue = "[4096ff]";
        public const string c_purple = "[ac59ff]";
        public const string c_orange = "[ff824c]";
        public const string c_red = "[ff3333]";
        public const string c_gray = "[7a7a7a]";
        public const string c_lightBlue = "[99e3ff]";
        public const string c_deepBlue = "[298cac]";
        public const string c_yellow = "[ffcc33]";
        public const string c_yellow1 = "[efc032]";
        public const string c_lightYellow = "[ffe95a]";

        /// <summary>
        /// 禁止修改值
        /// </summary>
        public const string c_qingtong = "[ae8b62]";
        /// <summary>
        /// 禁止修改值
        /// </summary>
        public const string c_baiyin = "[b2d6d7]";
        public const string c_achiColor = "[4b321c]";
        public const string c_pink = "[c648bf]";
        public const string c_brown = "[584123]";
        public const string c_brown1 = "[4a311d]";
        public const string c_brownred = "[481114]";
        public const string c_black = "[000000]";

        public const string FRIEND_SEX_MAN = "[08a1de]";
        public const string FRIEND_SEX_WOMAN = "[b34d9f]";

        public const string JIEYI_JILU_TIME = "[5b3513]";
        public const string JIEYI_JILU_EVENT = "[d04907]";
        public const string c_expcolor = "[efd7b5]";
        public const string c_soulcolor = "[f1d9b7]";
        public const string c_marrycolor = "[880000]";

        public const string c_qiHun_name = "[ff787a]";

        /// <summary>
        /// 邮件分享颜色
        /// </summary>
        public const string c_3366 = "[ff6501]";

        /// <summary>
        /// Any type without a case, including 4 and 6 through 10, falls back to white. That is the
        /// same tag as type 0, so the result cannot tell an unknown type from type 0.
        /// </summary>
        public static string GetFontColorByType(int type)
        {
            switch (type)
            {
                case -1:
                    return c_gray;
                case 0:
                    return c_white;
                case 1:
                    return c_lightBlue;
                case 2:
                    return c_blue;
                case 3:
                    return c_yellow;
                case 5:
                    return c_purple;
                case 11:
                    return c_green;
                default:
                    return c_white;
            }
        }

        /// <summary>
        /// There is no fallback tag here: quality 8, negative values and anything above 9 return
        /// string.Empty, so concatenating the result adds no tag. Qualities 2 and 3 both give blue,
        /// 4 and 6 give orange, and 5 and 7 give purple.
        /// </summary>
        public static string getColorByQuality(int quality)
        {
            string returnStr = string.Empty;
            switch (quality)
            {
                case 0:
                    returnStr = c_white;
                    break;
                case 1:
                    returnStr = c_green;
                    break;
                case 2:
                    returnStr = c_blue;
                    break;
                case 3:
                    returnStr = c_blue;
                    break;
                case 4:
                    returnStr = c_orange;
                    break;
                case 5:
                    returnStr = c_purple;
                    break;
                case 6:
                    returnStr = c_orange;
                    break;
                case 7:
                    returnStr = c_purple;
                    break;
                case 9:
                    returnStr = c_red;
                    break;
                default:
                    break;
            }
            return returnStr;
        }


        /// <summary>
        /// 异界小队
        /// </summary>
        public static int GetDouHunRealm(int realmId)
        {
            // Ids of 22000 and up wrap into the 10000 to 21999 band with a period of 12000. For
            // example, 25500 becomes 10000 + 3500 = 13500 (tier 1), and 34000 becomes 10000 (tier
            // 0).
            if (realmId >= 22000)
            {
                realmId = 10000 + (realmId - 22000) % 12000;
            }

            // The tiers are 0 below 13000, 1 from 13000, 2 from 16000 and 3 from 19000. Only a
            // negative id reaches the -1 branch.
            if (realmId >= 0 && realmId < 13000)
            {
                return 0;
            }
            else if (realmId >= 13000 && realmId < 16000)
            {
                return 1;
            }
            else if (realmId >= 16000 && realmId < 19000)
            {
                return 2;
            }
            else if (realmId >= 19000)
            {
                return 3;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Expects the tier returned by GetDouHunRealm; -1 and any other value outside 0 to 3 get
        /// white.
        /// </summary>
        public static string GetDouHunRealmColor(int type)
        {
            switch (type)
            {
                case 0:
                    return c_green;
                case 1:
                    return c_blue;
                case 2:
                    return c_purple;
                case 3:
                    return c_orange;
                default:
                    return c_white;
            }
        }
    }
}
