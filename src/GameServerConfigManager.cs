/*
 * Fetches server configuration over HTTP for the login flow and stores the results on this
 * component and in ConstantConfig. getHost must finish first: its coroutine sets
 * ConstantConfig.SERVER_STATUS_URL, which every other request uses as its base URL. Each public
 * method starts a coroutine that shows the wait animation, sends one WWW request, parses the reply
 * and then raises one of four private events. Callers register for those events through
 * setCallBack and remove them with SubCallBack. getServerStatus writes its parsed values into this
 * object's public fields by reflection.
 */
using UnityEngine;
using System.Collections;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Config;
using System.Collections.Generic;
using System.Reflection;
using MelroLix.ARpg.Game;
using System;
using MelroLix.ARpg.Engine;

public class GameServerConfigManager : MonoBehaviour
{
    //server status

    public bool IsCom;
    /// <summary>
    /// The public fields from serverid to port are filled by getServerStatusConfig, which matches
    /// each reply entry's name to a field name. Renaming one of these fields stops it from being
    /// set.
    /// </summary>
    public int serverid;
    public int status;
    public string cdnurl;
    public string copyurl;
    public int copyflag;
    public string ip;

    public string servername = string.Empty;
    /// <summary>
    /// Holds the notice text from getServerWeiHuConfig, or a fixed fallback text when that request
    /// fails or returns nothing.
    /// </summary>
    public string serverWHStr = string.Empty;

    public int port;
    public string version;
    public ArrayList ServerList;
    public ArrayList ServerLateList;
    /// <summary>
    /// True after a status reply that changed ip or port compared with their values before the
    /// reply.
    /// </summary>
    public bool ServerChanged;
    /// <summary>
    /// Becomes true only when getHostConfig finishes without taking the version-update branch.
    /// </summary>
    public bool IsHostGot;

    public delegate void Handler();
    private event Handler ServerListEvent;
    private event Handler LateServerListEvent;
    private event Handler ServerStatusEvent;
    private event Handler ServerWHEvent;

    public void GetServerWeiHuInfo(string serverid, string openId)
    {

        StartCoroutine(getServerWeiHuConfig(serverid, openId));
    }

    IEnumerator getServerWeiHuConfig(string sId, string openId)
    {
        string URL = ConstantConfig.SERVER_STATUS_URL + "cgi-bin/snotice.php?openId=" + openId + "&serverid=" + sId + GetHttpStr();
        WWW www = new WWW(URL);
        yield return www;

        if (www.error != null || string.IsNullOrEmpty(www.text))
        {
            // An error or an empty body both fall back to the localized fixed text, so
            // ServerWHEvent always has a string to show.
            this.serverWHStr = StringUtil.GetText("Đang bao trì, mời Quý Đấu Giả quay lại sau");
        }
        else
        {
            this.serverWHStr = www.text;
        }
        if (this.ServerWHEvent != null)
        {
            ServerWHEvent();
        }
    }

    public void getServerStatus(string sId, string openId)
    {
        StartCoroutine(getServerStatusConfig(sId,openId));
    }

    IEnumerator getServerStatusConfig(string sId,string openId)
    {
        WaitWindowManager.GetInstance().WaitAnimCon(true);
        Type type = GetType();
        string URL = ConstantConfig.SERVER_STATUS_URL + "cgi-bin/status?openid=" + openId + "&serverid=" + sId + GetHttpStr();

        WWW www = new WWW(URL);
        yield return www;

        if (www.error != null || string.IsNullOrEmpty(www.text))
        {
            SystemMessageManager.GetInst().SendMsgToScreen(StringUtil.GetText("获取服务器信息失败！"));
            WaitWindowManager.GetInstance().WaitAnimCon(false);
            yield break;
        }

        // The reply is parsed as "name,value" pairs separated by '|'. For example,
        // "serverid,12|port,8001" sets serverid to 12 and port to 8001.
        string[] ss = www.text.Split('|');
        // The old address is kept so that ServerChanged can be computed after the fields are
        // overwritten.
        string oldIp = ip;
        int oldPort = port;

        for (int i = 0; i < ss.Length; i++)
        {
            string[] tem = ss[i].Split(',');
            // Entries with no comma are skipped. If a name matches no public field, GetField
            // returns null and SetFieldValue does nothing.
            if (tem.Length < 2)
                continue;
            for (int j = 0; j < tem.Length; j++)
            {
                string field = tem[0];
                FieldInfo info = type.GetField(field);
                SetFieldValue(this, info, tem[1]);
            }
        }

        // Copies the parsed address into ConstantConfig, where the connection code reads it.
        ConstantConfig.STR_SERVER_ADDR = ip;
        ConstantConfig.STR_SERVER_PORT = port;
        ConstantConfig.SERVER_ID = serverid;


        this.ServerChanged = (oldIp != ip || oldPort != port);
        if (ServerStatusEvent != null)
        {
            ServerStatusEvent();
        }

        WaitWindowManager.GetInstance().WaitAnimCon(false);
        yield break;
    }





    public void getServerList()
    {
        StartCoroutine(getServerListConfig());
    }

    IEnumerator getServerListConfig()
    {
        WaitWindowManager.GetInstance().WaitAnimCon(true);

        string URL = ConstantConfig.SERVER_STATUS_URL + "cgi-bin/serverlist.jsp?cid=" + SystemInfo.deviceUniqueIdentifier + GetHttpStr();
        WWW www = new WWW(URL);
        yield return www;

        if (www.error != null || string.IsNullOrEmpty(www.text))
        {
            SystemMessageManager.GetInst().SendMsgToScreen(StringUtil.GetText("获取服务器列表失败！"));
            WaitWindowManager.GetInstance().WaitAnimCon(false);
            yield break;
        }
        // The body is expected to be a JSON array of objects. Each object must carry a groupId for
        // the sort below.
        ArrayList AL = (ArrayList)JsonTest.jsonDecode(www.text);
        // A decoded list that is null or empty leaves ServerList unchanged and raises no event.
        if (AL != null && AL.Count > 0)
        {
            AL.Sort(new myReverserClass());
            this.ServerList = AL;
            if (ServerListEvent != null)
            {
                ServerListEvent();
            }
        }

        WaitWindowManager.GetInstance().WaitAnimCon(false);
        yield break;
    }

    public void getLateServerList(string openId)
    {
        StartCoroutine(getLateServerListConfig(openId));
    }

    IEnumerator getLateServerListConfig(string openId)
    {
        WaitWindowManager.GetInstance().WaitAnimCon(true);

        string URL = ConstantConfig.SERVER_STATUS_URL + "cgi-bin/lastLoginServerList?openid=" + openId + "&cid=" + SystemInfo.deviceUniqueIdentifier + GetHttpStr();
        WWW www = new WWW(URL);

        yield return www;

        // Only a network error aborts here. An empty body still reaches the decoder.
        if (www.error != null)
        {
            SystemMessageManager.GetInst().SendMsgToScreen(StringUtil.GetText("获取最近登录服务器列表失败！"));
            WaitWindowManager.GetInstance().WaitAnimCon(false);
            yield break;
        }

        ArrayList AL = (ArrayList)JsonTest.jsonDecode(www.text);
        // ServerLateList always takes the decoded result, even null. ServerList is replaced only
        // by a non-empty list. The event fires in both cases.
        this.ServerLateList = AL;
        if (AL != null && AL.Count > 0)
        {
            this.ServerList = AL;
        }
        if (LateServerListEvent != null)
        {
            LateServerListEvent();
        }
        WaitWindowManager.GetInstance().WaitAnimCon(false);
        yield break;
    }


    string GetHttpStr()
    {
        // Appended to every status and list URL, so the server receives the platform index and the
        // client version number.
        return "&pfid=" + PlatformManager.instance.GetPlatformIndex() + "&version=" + FileUnZipManager.GetIns().verNum;
    }




    /// <summary>
    /// Converts the reply text to the field's declared type. float, int, double and byte get a
    /// parse step, and any other type receives the raw string.
    /// </summary>
    private void SetFieldValue(object obj, FieldInfo info, string str)
    {
        if (obj == null || info == null)
            return;

        Type t = info.FieldType;

        if (t.Equals(typeof(float)))
        {

            info.SetValue(obj, str.GetFloatFromString());
        }
        else if (t.Equals(typeof(int)))
        {
            info.SetValue(obj, str.GetIntFromString());

        }
        else if (t.Equals(typeof(double)))
        {
            info.SetValue(obj, double.Parse(str));
        }
        else if (t.Equals(typeof(byte)))
        {
            info.SetValue(obj, str.GetByteFromString());
        }
        else
        {
            info.SetValue(obj, str);
        }
    }




    /// <summary>
    /// Orders server entries by integer groupId, ascending. A groupId that does not parse counts as
    /// 0, so such entries sort with group 0. For example, groupIds "3", "1" and "x" end up in the
    /// order x, 1, 3.
    /// </summary>
    public class myReverserClass : IComparer
    {
        int IComparer.Compare(object x, object y)
        {
            int y2 = 0;
            Hashtable a = (Hashtable)y;
            int.TryParse(a["groupId"].ToString(), out y2);
            int x2 = 0;
            a = (Hashtable)x;
            int.TryParse(a["groupId"].ToString(), out x2);
            return new CaseInsensitiveComparer().Compare(x2, y2);
        }
    }


    /// <summary>
    /// Adds one handler to each event. Pass the same delegates to SubCallBack before the subscriber
    /// goes away, or the events will keep calling it.
    /// </summary>
    public void setCallBack(Handler GetServerListBack, Handler GetLateServerListBack, Handler ServerStatusBack, Handler ServerWh)
    {
        ServerListEvent += GetServerListBack;

        LateServerListEvent += GetLateServerListBack;

        ServerStatusEvent += ServerStatusBack;

        ServerWHEvent += ServerWh;
    }

    // 取消接口
    public void SubCallBack(Handler GetServerListBack, Handler GetLateServerListBack, Handler ServerStatusBack, Handler ServerWh)
    {
        ServerListEvent -= GetServerListBack;

        LateServerListEvent -= GetLateServerListBack;

        ServerStatusEvent -= ServerStatusBack;
        ServerWHEvent -= ServerWh;
    }




    public void destoryThis()
    {
        Destroy(this);
    }






    /// <summary>
    /// With no argument, the host key is chosen by runtime platform. GetSendStr then expands that
    /// key into the full list of ids to request.
    /// </summary>
    public void getHost(string host = "")
    {
        if (host == string.Empty)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                host = "HOST_ANDROID_NET";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                host = "HOST_IOS_NET";
            }
            else
            {
                host = "HOST_QA";
            }
        }
        host = GetSendStr(host);
        StartCoroutine(getHostConfig(host));
    }

    IEnumerator getHostConfig(string str)
    {
        // The seven ids are looked up by position below. Index 0 is the host, 1 the client version
        // list, 2 the resource version, 3 the status server, 4 the download path, and 5 and 6 are
        // optional overrides for 0 and 2.
        string[] keys = str.Split('|');
        LoginHelper.GetInstace().ConnectServer_res = 1;

        WaitWindowManager.GetInstance().WaitAnimCon(true);
        string URL = ConstantConfig.SERVER_GET_ALL_CONFIG_URL + "gameres/updateinfo.jsp?ids=" + WWW.EscapeURL(str);
        WWW www = new WWW(URL);
        yield return www;
        if (www.error != null)
        {
            LoginHelper.GetInstace().ConnectServer_res = 3;
            WaitWindowManager.GetInstance().WaitAnimCon(false);
            yield break;
        }

        Hashtable HT = (Hashtable)JsonTest.jsonDecode(www.text);
        bool hasNewVersion = false;
        string downPath = string.Empty;

        bool useKey5 = false;
        bool useKey6 = false;
        // Ids 5 and 6 may be missing or empty, and they only switch the override on. Any other
        // missing id sets ConnectServer_res to 9999 and ends the coroutine.
        for (int i = 0; i < keys.Length; i++)
        {
            if (HT == null)
            {
                LoginHelper.GetInstace().ConnectServer_res = 9999;
                yield break;
            }

            object valueObj = HT[keys[i]];

            if (i == 5)
            {
                if (valueObj != null && !string.IsNullOrEmpty(valueObj.ToString()))
                {
                    useKey5 = true;
                }
            }
            else if (i == 6)
            {
                if (valueObj != null && !string.IsNullOrEmpty(valueObj.ToString()))
                {
                    useKey6 = true;
                }
            }
            else if (valueObj == null)
            {
                LoginHelper.GetInstace().ConnectServer_res = 9999;
                yield break;
            }


        }

        ResVerMagager.HOST = HT[useKey5 ? keys[5] : keys[0]].ToString();
        ConstantConfig.SetClientVersionList(HT[keys[1]].ToString());
        // int.Parse needs the chosen resource-version value to be a plain integer.
        ConstantConfig.RESOURCE_LAST_VERSION = int.Parse(HT[useKey6 ? keys[6] : keys[2]].ToString());
        ConstantConfig.SERVER_STATUS_URL = HT[keys[3]].ToString();
        downPath = HT[keys[4]].ToString();
        FileUnZipManager.GetIns().NewestVerNum = ConstantConfig.CLIENT_LAST_VERSION;
        ConstantConfig.NEED_COMBE_CONFIGFILES = true;
        // Config files are merged when no local ResVersion is stored. Otherwise they are merged
        // only when the remote version is newer: remote 120 against a stored 118 gives true, and
        // 118 against 118 gives false.
        if (PlayerPrefs.HasKey("ResVersion"))
        {
            int localResVer = PlayerPrefs.GetInt("ResVersion");
            ConstantConfig.NEED_COMBE_CONFIGFILES = ConstantConfig.RESOURCE_LAST_VERSION > localResVer;
        }

        hasNewVersion = FileUnZipManager.GetIns().hasNewVersion();
        // The reply holds only the host part, so the scheme and a trailing slash are added here.
        // The other URLs append "cgi-bin/..." directly to this value.
        ConstantConfig.SERVER_STATUS_URL = string.Format("http://{0}/", ConstantConfig.SERVER_STATUS_URL);

        // The update runs only when a newer version exists and a download path was supplied. In
        // that case ConnectServer_res stays at 1 and IsHostGot is not set.
        if (hasNewVersion && !string.IsNullOrEmpty(downPath))
        {
            Action down = delegate
            {
                LoginHelper.GetInstace().updateLoadingTips(StringUtil.GetText("Đang cập nhật, vui lòng chờ..."));
                PlatformManager.instance.UpdateVersion(downPath);
            };
            LoginHelper.GetInstace().step6_1(0, down, 0);
        }
        else
        {

            LoginHelper.GetInstace().ConnectServer_res = 2;
            IsHostGot = true;
        }
        yield break;
    }

    string GetSendStr(string str)
    {
        // Template for the seven ids: '#' becomes the host key and '$' becomes the platform index.
        // With the key HOST_QA and platform index 3, the result is
        // "HOST_QA|version_3|version_HOST_QA|loginServer_3|apkload_3|res_3|version_res_3".
        string s = "#|version_$|version_#|loginServer_$|apkload_$|res_$|version_res_$";
        s = s.Replace("#", str).Replace("$", PlatformManager.instance.GetPlatformIndex());
        // Spaces are stripped so that the ids sent in the query match the keys later read back
        // from the JSON reply.
        s = s.Replace(" ", string.Empty);
        return s;
    }

}
