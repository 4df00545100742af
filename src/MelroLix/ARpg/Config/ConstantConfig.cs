using System;
using UnityEngine;

namespace MelroLix.ARpg.Config
{
    /// <summary>
    /// Client-wide settings and session values. Server addresses are never written here: they
    /// come from StreamingAssets/config.txt (Main.InitConfig) and from the update info and server
    /// status that GameServerConfigManager fetches.
    /// </summary>
    public static class ConstantConfig
    {
        /// <summary>
        /// Prefix of every resource path inside the packaged resources, e.g. "Res/UI/Bag.ab".
        /// </summary>
        public static string PathSuff = "Res/";

        /// <summary>
        /// Root of the data tables. Tables packaged inside Resources live under
        /// "Script/ResourcesXML/" instead (ResourceLoad.LoadTable).
        /// </summary>
        public static string DOWNLOAD_XML_PATH = "ResourcesXML/";

        /// <summary>
        /// Extension of an asset bundle, and of the source asset it was built from.
        /// </summary>
        public static string fileSuff = ".ab";
        public static string SourceFileSuff = ".prefab";

        //账号
        public static string STR_PLAYER_NAME = string.Empty;
        public static string STR_PLAYER_PASSWORD = string.Empty;
        /// <summary>
        /// Session code the login server returns, used for automatic re-login.
        /// </summary>
        public static string STR_PLAYER_CODE = string.Empty;
        /// <summary>
        /// Account id and time stamp given by a platform sign-in.
        /// </summary>
        public static string STR_PLAYER_ID = string.Empty;
        public static string STR_TIMESTAMP = string.Empty;

        //服务器
        public static string STR_SERVER_ADDR = string.Empty;
        public static int STR_SERVER_PORT = 0;
        public static int SERVER_ID = 0;
        /// <summary>
        /// "http://host/" of the config server, from config.txt.
        /// </summary>
        public static string SERVER_GET_ALL_CONFIG_URL = string.Empty;
        /// <summary>
        /// Host key sent to the update info query, from config.txt (second field).
        /// </summary>
        public static string SERVER_HOST_STR = string.Empty;
        /// <summary>
        /// "http://host/" of the server list and status service, from the update info.
        /// </summary>
        public static string SERVER_STATUS_URL = string.Empty;

        /// <summary>
        /// 1 until the opening movie has been seen once (PlayerPrefs "first").
        /// </summary>
        public static int GAME_FIRST_RUN = 1;

        /// <summary>
        /// Newest resource version on the server, and whether it is newer than the one this
        /// client last synchronised (PlayerPrefs "ResVersion"), so the version lists must be
        /// merged again.
        /// </summary>
        public static int RESOURCE_LAST_VERSION = 0;
        public static bool NEED_COMBE_CONFIGFILES = false;

        /// <summary>
        /// True when the resource cache (or its marker file) was missing at start.
        /// </summary>
        public static bool CacheWasDelete = false;

        /// <summary>
        /// Client versions the server publishes; the last one is the newest.
        /// </summary>
        public static string[] CLIENT_VERSION_LIST = new string[0];
        public static string CLIENT_LAST_VERSION = string.Empty;

        /// <summary>
        /// Server time in milliseconds at login, and the local millisecond clock when it arrived.
        /// </summary>
        public static long SYSTEM_TIME = 0;
        public static long RECEIVE_SYSTEM_TIME_GAME_TIME_LEN = 0;

        /// <summary>
        /// Whether a lost connection is re-established by the heartbeat.
        /// </summary>
        public static bool RECONNECT_SERVER = true;

        public static Color mainSceneAmbientLight = Color.white;

        /// <summary>
        /// Where the demonstration pawn of the role creation scene stands under its holder.
        /// </summary>
        public static Vector3 YanWuPosi = Vector3.zero;

        /// <summary>
        /// Item kind of the JD card, whose use has to be confirmed.
        /// </summary>
        public const int ITEM_KIND_JINGDONGKA = (int)MelroLix.ARpg.Net.ItemType.JD_CARD;

        /// <summary>
        /// Clears the session values before the game thread starts.
        /// </summary>
        public static void Init()
        {
            STR_PLAYER_CODE = string.Empty;
            SYSTEM_TIME = 0;
            RECEIVE_SYSTEM_TIME_GAME_TIME_LEN = 0;
        }

        /// <summary>
        /// Versions separated by ',', ';' or '|', oldest first.
        /// </summary>
        public static void SetClientVersionList(string versions)
        {
            if (string.IsNullOrEmpty(versions))
            {
                CLIENT_VERSION_LIST = new string[0];
                CLIENT_LAST_VERSION = string.Empty;
                return;
            }
            CLIENT_VERSION_LIST = versions.Split(new char[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < CLIENT_VERSION_LIST.Length; i++)
            {
                CLIENT_VERSION_LIST[i] = CLIENT_VERSION_LIST[i].Trim();
            }
            CLIENT_LAST_VERSION = CLIENT_VERSION_LIST.Length > 0 ? CLIENT_VERSION_LIST[CLIENT_VERSION_LIST.Length - 1] : string.Empty;
        }

        /// <summary>
        /// URL of the packaged data (StreamingAssets) for WWW, without a trailing slash.
        /// </summary>
        public static string GetDataPath()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return Application.streamingAssetsPath;
            }
            return "file://" + Application.streamingAssetsPath;
        }

        /// <summary>
        /// URL of the packaged resources, with a trailing slash.
        /// </summary>
        public static string RESLoaclRootPath()
        {
            return GetDataPath() + "/";
        }

        /// <summary>
        /// Portrait icon of an occupation (1 to 4); 0 for anything that is not a player
        /// occupation.
        /// </summary>
        public static int GetRoleIconId(byte occupation)
        {
            if (occupation < 1 || occupation > 4)
            {
                return 0;
            }
            return 10100 + occupation;
        }

        /// <summary>
        /// Totem icon of an occupation (1 to 4), in its own-player or other-player form; 0 for
        /// anything else.
        /// </summary>
        public static int GetRoleTotemIconId(byte occupation, bool isSelf)
        {
            if (occupation < 1 || occupation > 4)
            {
                return 0;
            }
            return (isSelf ? 10120 : 10110) + occupation;
        }
    }
}
