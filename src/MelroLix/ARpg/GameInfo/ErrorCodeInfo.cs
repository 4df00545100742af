/*
 * Turns numeric server error codes into the Chinese message shown to the player. The constants
 * name each code, and GetErrorCodeInfo switches on them to pick the text. The codes run from 10000
 * to 10022, with a gap between 10007 and 10015.
 */
using UnityEngine;

namespace MelroLix.ARpg.GameInfo
{
    public class ErrorCodeInfo
    {
        public const int SERVER_ROLES_FULL = 10000;
        public const int SERVER_CONNECTION_TOO_LONG = 10001;
        public const int SERVER_ACCOUNT_ERROR = 10002;
        public const int SERVER_PASSWORD_ERROR = 10003;
        public const int SERVER_RELOGIN = 10004;
        public const int SERVER_ROLE_ALREADY_DEL = 10005;
        public const int SERVER_ACCOUT_CANNOT_USE = 10006;
        public const int ROLE_IS_ON_PLAY_CAN_NOT_DELETE = 10007;

        public const int ROLE_LIST_SIZE_OVER_FOUR = 10015;
        public const int ROLE_NAME_ALREADY_EXIST = 10016;
        public const int ROLE_NAME_TOO_LONG = 10017;
        public const int ROLE_NAME_TOO_SHORT = 10018;
        public const int ROLE_NAME_CONTAIN_ERROR_SYMBOL = 10019;
        public const int ROLE_NAME_CONTAIN_BLACK_LIST_NAME = 10020;

        public const int ROLE_IS_LIMITE = 10021;
        public const int SERVER_MAINTAINING = 10022;
        /// <summary>
        /// Every branch assigns returnStr, so the result is never empty. Any code without a case,
        /// including those in the 10008 to 10014 gap, returns the generic "错误!" text.
        /// </summary>
        public static string GetErrorCodeInfo(int errorcode)
        {
            string returnStr = string.Empty;
            switch (errorcode)
            {
                // Despite the constant's name, the message for 10000 tells the player that the
                // server is busy and to retry later.
                case SERVER_ROLES_FULL:
                    returnStr = "服务器繁忙，请稍后再试";
                    break;
                case SERVER_CONNECTION_TOO_LONG:
                    returnStr = "连接超时，请稍后再试";
                    break;
                case SERVER_ACCOUNT_ERROR:
                    returnStr = "账号错误，请确认后重新输入";
                    break;
                case SERVER_PASSWORD_ERROR:
                    returnStr = "密码错误，请确认后重新输入";
                    break;
                case SERVER_RELOGIN:
                    returnStr = "账户在其他地方登录";
                    break;
                case SERVER_ROLE_ALREADY_DEL:
                    returnStr = "角色已经删除,请重新选择角色";
                    break;
                case SERVER_ACCOUT_CANNOT_USE:
                    returnStr = "账号不可用,请重新输入账号";
                    break;
                case ROLE_IS_ON_PLAY_CAN_NOT_DELETE:
                    returnStr = "角色在游戏中，不能删除";
                    break;
                // The limits quoted in these messages (4 roles, 6 and 2 characters) are literal
                // text. They are not taken from any constant, and nothing in this class checks
                // them.
                case ROLE_LIST_SIZE_OVER_FOUR:
                    returnStr = "创建角色失败,角色数量大于4";
                    break;
                case ROLE_NAME_ALREADY_EXIST:
                    returnStr = "创建角色失败,角色名称已存在";
                    break;
                case ROLE_NAME_TOO_LONG:
                    returnStr = "角色名称不可以多于6个字";
                    break;
                case ROLE_NAME_TOO_SHORT:
                    returnStr = "角色名称必须多于2个字";
                    break;
                case ROLE_NAME_CONTAIN_ERROR_SYMBOL:
                    returnStr = "角色名称包含不合法的符号";
                    break;
                case ROLE_NAME_CONTAIN_BLACK_LIST_NAME:
                    returnStr = "角色名称包含不合法的名称";
                    break;
                // The anti-addiction message hard-codes a rest period of five hours.
                case ROLE_IS_LIMITE:
                    returnStr = "您现在处于防沉迷保护时间，需下线休息5小时候后再登陆";
                    break;
                case SERVER_MAINTAINING:
                    returnStr = "服务器维护中";
                    break;
                default:
                    returnStr = "错误!";
                    break;
            }
            return returnStr;
        }
    }
}
