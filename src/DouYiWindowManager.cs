/*
 * Manages a full-screen wing window with three data sets (xiuLian, ningYu and huanHua) that arrive
 * in rev handlers and are pushed into a DouYiWindow. Opening goes VInit, then the base loader,
 * then LoadResObjOk. That builds the window and starts six effect loads, and each load completes
 * through OnLoadEffOver. When the count of completed loads reaches six, the window's listeners are
 * set up and a panel is chosen. Close unloads every bundle recorded in effIndex plus the wing
 * model bundle, then drops the window and its data so the next open rebuilds everything.
 */
using UnityEngine;
using System.Text;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using System.Collections.Generic;
public class DouYiWindowManager : BaseUIWindowManager
{
    /// <summary>
    /// Returns true when xiuLian data has arrived and its isOpen is nonzero; before the first
    /// rev18002, or after ClearDouYiInfo, it returns false.
    /// </summary>
    public bool IsOpened()
    {
        if (null == xiuLianMsgInfo || xiuLianMsgInfo.isOpen == 0)
        {
            return false;
        }
        return true;
    }

    private DouYiWindow gfWindow;

    private DouYiWindowData data;
    /// <summary>
    /// Returns the component created in LoadResObjOk, or null before the prefab has loaded and
    /// after Close.
    /// </summary>
    public DouYiWindowData GetWindowData()
    {
        if (this.data == null)
        {
            return null;
        }
        return this.data;
    }

    // 通过静态函数实现单通道访问该类
    public static DouYiWindowManager GetInstance()
    {
        if (UIManager.douYiWindowManager == null)
        {
            UIManager.douYiWindowManager = new DouYiWindowManager();

            UIManager.douYiWindowManager.VInit();
        }
        return UIManager.douYiWindowManager;
    }
    // 初始化本类UI对象的相关函数
    public override void VInit()
    {

        base.VInit();

        this.strWindowName = "UI/DouyiWindow";

        this.FullScreen = true;
        this.nUIdepth = 3;
        this.LoadDiKuangWindow = true;
        this.WindowType = UIWindowType.DOU_YI;
    }

    /// <summary>
    /// The base loader must run first, because it sets m_aObj. If the prefab failed to load, every
    /// setup step is skipped, but OnOpenCallBack still fires.
    /// </summary>
    protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);

        if (null != this.m_aObj)
        {
            // The created data component is also stored in tm. Each addValue entry gets a
            // DouYiNingYuMod attached before the window reads the data in Init.
            this.data = this.m_aObj.AddAndCreateConnection<DouYiWindowData>();
            this.tm = data;
            for (int i = 0; i < this.data.addValue.Length; i++)
            {
                this.data.addValue[i].AddAndCreateConnection<DouYiNingYuMod>();
            }

            this.gfWindow = new DouYiWindow();
            this.gfWindow.Init(this.data);

            this.AddWindowToList(this.gfWindow);

            this.m_aObj.transform.SetLayer(19);

            // loadCount is reset before the loads start, because OnLoadEffOver counts against a
            // target of six. SelectOpenPanel runs here and again once all effects finish.
            loadCount = 0;
            LoadStartEffects();

            SelectOpenPanel();
            ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.DouYi);
        }
        this.OnOpenCallBack();
    }

    /// <summary>
    /// Hides upText's parent and allocates six-slot moveEffect and fullEffect arrays, which are
    /// filled by the 23513 and 23514 callbacks. Each model ID is requested only if effIndex does
    /// not already hold it. Its file name is recorded first so Close can unload it, and the ID is
    /// passed as the load parameter so OnLoadEffOver can tell the results apart.
    /// </summary>
    private void LoadStartEffects()
    {
        if (gfWindow == null || gfWindow.winData == null)
        {
            return;
        }
        gfWindow.winData.upText.parent.gameObject.SetActive(false);

        gfWindow.winData.moveEffect = new Transform[6];
        gfWindow.winData.fullEffect = new Transform[6];

        if (!GetInstance().effIndex.ContainsKey(23509))
        {
            Table_ModelInfo modelEntry = TableManager.GetModelInfo(23509);
            GetInstance().effIndex.Add(23509, modelEntry.strFileName);
            ResourceLoad.Load(modelEntry.strFileName, OnLoadEffOver, null, 23509);
        }
        if (!GetInstance().effIndex.ContainsKey(23510))
        {
            Table_ModelInfo modelEntry = TableManager.GetModelInfo(23510);
            GetInstance().effIndex.Add(23510, modelEntry.strFileName);
            ResourceLoad.Load(modelEntry.strFileName, OnLoadEffOver, null, 23510);
        }
        if (!GetInstance().effIndex.ContainsKey(23511))
        {
            Table_ModelInfo modelEntry = TableManager.GetModelInfo(23511);
            GetInstance().effIndex.Add(23511, modelEntry.strFileName);
            ResourceLoad.Load(modelEntry.strFileName, OnLoadEffOver, null, 23511);
        }
        if (!GetInstance().effIndex.ContainsKey(23513))
        {
            Table_ModelInfo modelEntry = TableManager.GetModelInfo(23513);
            GetInstance().effIndex.Add(23513, modelEntry.strFileName);
            ResourceLoad.Load(modelEntry.strFileName, OnLoadEffOver, null, 23513);
        }
        if (!GetInstance().effIndex.ContainsKey(23514))
        {
            Table_ModelInfo modelEntry = TableManager.GetModelInfo(23514);
            GetInstance().effIndex.Add(23514, modelEntry.strFileName);
            ResourceLoad.Load(modelEntry.strFileName, OnLoadEffOver, null, 23514);
        }
        if (!GetInstance().effIndex.ContainsKey(23512))
        {
            Table_ModelInfo modelEntry = TableManager.GetModelInfo(23512);
            GetInstance().effIndex.Add(23512, modelEntry.strFileName);
            ResourceLoad.Load(modelEntry.strFileName, OnLoadEffOver, null, 23512);
        }

    }

    /// <summary>
    /// Maps a model ID to its asset file name. It serves both as the guard against loading the same
    /// effect twice and as the unload list for Close, which clears it.
    /// </summary>
    public Dictionary<int, string> effIndex = new Dictionary<int, string>();

    private int loadCount;
    /// <summary>
    /// loadCount is incremented before any check, so failed or skipped loads still count toward
    /// six. Any early return inside the branches below also skips the completion check at the end
    /// for that call.
    /// </summary>
    public void OnLoadEffOver(string path, Object obj, object parameter, bool isPoolRes)
    {
        loadCount++;
        if (obj == null || gfWindow == null || gfWindow.winData == null)
        {
            return;
        }
        int loadID = (int)parameter;
        if (loadID == 23509)
        {
            // Two instances of the same prefab go under the left and right button parents at scale
            // 320. If the left parent is missing, the right one is not filled either.
            if (gfWindow.winData.leftBtnEffParObj == null)
            {
                return;
            }
            GameObject go = Object.Instantiate(obj) as GameObject;
            go.SetParent(gfWindow.winData.leftBtnEffParObj);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(320, 320, 0);
            if (gfWindow.winData.rightBtnEffParObj == null)
            {
                return;
            }
            GameObject go1 = Object.Instantiate(obj) as GameObject;
            go1.SetParent(gfWindow.winData.rightBtnEffParObj);
            go1.transform.localPosition = Vector3.zero;
            go1.transform.localScale = new Vector3(320, 320, 0);
        }
        if (loadID == 23510 || loadID == 23511)
        {
            // Both 23510 and 23511 write starModelObj, so whichever finishes last is kept. Every
            // star parent gets a hidden instance that the window can switch on later.
            if (gfWindow.winData.starEffParObj == null || gfWindow.winData.starEffParObj.Count == 0)
            {
                return;
            }
            gfWindow.winData.starModelObj = obj as GameObject;
            for (int i = 0; i < gfWindow.winData.starEffParObj.Count; i++)
            {
                GameObject go = Object.Instantiate(obj) as GameObject;
                go.SetParent(gfWindow.winData.starEffParObj[i]);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = new Vector3(1, 1, 1);
                go.SetActive(false);
            }
        }
        if (loadID == 23513)
        {
            if (gfWindow.winData.leftXiuLianEffParObj == null)
            {
                return;
            }
            GameObject go = Object.Instantiate(obj) as GameObject;
            go.SetParent(gfWindow.winData.leftXiuLianEffParObj);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(1, 1, 1);

            // Child order is reversed. For i = 0 the code reads child 2 and the name ends in 01,
            // and for i = 2 it reads child 0 with suffix 03. This fills slots 0 to 2.
            for (int i = 0; i < 3; i++)
            {
                gfWindow.winData.moveEffect[i] = go.transform.GetChild(2 - i).FindChild("douyi_yidong");
                StringBuilder sb = new StringBuilder("douyi_xiulian_chenggong0" + (i + 1).ToString());
                gfWindow.winData.fullEffect[i] = go.transform.GetChild(2 - i).FindChild(sb.ToString());
            }
        }
        // j counts down from 6 while i counts up. So slot 3 takes child 0 with suffix 06, slot 4
        // takes child 1 with suffix 05, and slot 5 takes child 2 with suffix 04.
        int j = 6;
        if (loadID == 23514)
        {
            if (gfWindow.winData.rightXiuLianEffParObj == null)
            {
                return;
            }
            GameObject go = Object.Instantiate(obj) as GameObject;
            go.SetParent(gfWindow.winData.rightXiuLianEffParObj);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = new Vector3(1, 1, 1);
            for (int i = 3; i < 6; i++)
            {
                gfWindow.winData.moveEffect[i] = go.transform.GetChild(i - 3).FindChild("douyi_yidong");
                StringBuilder sb = new StringBuilder("douyi_xiulian_chenggong0" + j.ToString());
                gfWindow.winData.fullEffect[i] = go.transform.GetChild(i - 3).FindChild(sb.ToString());
                j--;
            }

        }
        if (loadID == 23512)
        {
            // The instance is parented under chiBangZore, and chiBangZore is then replaced by the
            // instance's own transform. After this, the window data points at the effect rather
            // than at the original holder.
            if (gfWindow.winData.chiBangZore == null)
            {
                return;
            }
            GameObject go = Object.Instantiate(obj) as GameObject;
            go.SetParent(gfWindow.winData.chiBangZore.gameObject);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            gfWindow.winData.chiBangZore = go.transform;
        }

        // Reached only when the sixth callback gets this far. It marks effects ready, lets the
        // window set up its listeners, and re-selects the panel now that the effects exist.
        if (loadCount == 6)
        {
            gfWindow.EffLoadedOver = true;
            gfWindow.InitLis();
            SelectOpenPanel();
        }

    }

    /// <summary>
    /// Shows panel 1 when ningYu data reports open, and panel 0 otherwise. ningYuMsgInfo must
    /// already be set by rev18004 before this runs. The frame's back button is then pointed at
    /// Back.
    /// </summary>
    private void SelectOpenPanel()
    {
        if (gfWindow == null)
        {
            return;
        }
        if (ningYuMsgInfo.isOpen == 1)
        {
            gfWindow.ShowPanel(1);
        }
        else
        {
            gfWindow.ShowPanel(0);
        }

        DiKuangWindowManager.GetInstance().ChangeBtn(true, Back);
    }

    /// <summary>
    /// Clears the back handler before closing, then returns to the role info window.
    /// </summary>
    public void Back()
    {
        DiKuangWindowManager.GetInstance().ChangeBtn(true, null);
        Close();
        RoleInfoWindowManager.GetInst().Open();
    }


    /// <summary>
    /// tempChiBangID is reset so that ShowChiBang loads the same wing again after reopening. Effect
    /// bundles are unloaded from a copied list of file names and then effIndex is cleared, so the
    /// next LoadStartEffects requests all six again.
    /// </summary>
    public override void Close()
    {
        tempChiBangID = 0;
        if (effIndex.Count > 0)
        {
            List<string> fileList = new List<string>(effIndex.Values);
            for (int i = 0; i < fileList.Count; i++)
            {
                ResourceLoad.UnLoadAssetBundle(fileList[i],null, false);
            }
            effIndex.Clear();
        }
      
        this.RemoveWindowFromList(this.gfWindow);
        if (!string.IsNullOrEmpty(chiBangFile))
        {
            // The wing bundle is unloaded through its load callback with true. isAddChiBang is
            // restored so a pending load cannot block ShowChiBang after reopening.
            ResourceLoad.UnLoadAssetBundle(chiBangFile, LoadWindResObjOk, true);
            chiBangFile = null;
        }
        isAddChiBang = true;
        
        base.Close();

        // The window is cleaned only after base.Close. Both references are nulled afterwards, so
        // the rev handlers' gfWindow null checks treat the window as closed.
        if (this.gfWindow != null)
        {
            this.gfWindow.Clean();
        }
        this.gfWindow = null;
        this.data = null;
    }
    public DouYiXiuLianMsgInfo xiuLianMsgInfo;
    public DouYiNingYuMsgInfo ningYuMsgInfo;
    public DouYiHuanHuaInfo huanHuaMsgInfo;

    /// <summary>
    /// Holds a copy of the previous xiuLian data, or null, taken by rev18002 before each
    /// replacement.
    /// </summary>
    public DouYiXiuLianMsgInfo lastDouYiXiuLianMsgInfo;

    public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
    {
        base.Open(openCallBack, parameter, info);

    }

    /// <summary>
    /// Parses pairs written as key:value, separated by ';' if any ';' is present and by ','
    /// otherwise. For example, "1:5;2:7" gives {1:5, 2:7}, and in "3:4,3:9" only the first key 3 is
    /// kept. An empty string returns an empty dictionary. Non-numeric parts make int.Parse throw,
    /// and a part without ':' fails at array2[1].
    /// </summary>
    public Dictionary<int, int> ToDictionary(string str)
    {
        Dictionary<int, int> dictionary = new Dictionary<int, int>();
        if (str != string.Empty)
        {
            string[] array;
            if (str.IndexOf(';') >= 0)
            {
                array = str.Split(new char[]
					{
						';'
					});
            }
            else
            {
                array = str.Split(new char[]
					{
						','
					});
            }
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] != null && array[i] != string.Empty)
                {
                    string[] array2 = array[i].Split(new char[]
						{
							':'
						});
                    if (!dictionary.ContainsKey(int.Parse(array2[0])))
                    {
                        dictionary.Add(int.Parse(array2[0]), int.Parse(array2[1]));
                    }
                }
            }
        }
        return dictionary;
    }


    /// <summary>
    /// Each send method writes the command number first and then its byte argument, if any, before
    /// handing the request to Net.
    /// </summary>
    public void send18001(byte type)
    {
        RequestCommand request = new RequestCommand();
        request.add(18001);
        request.add(type);
        Net.VSendMessage(request);
    }

    public void send18003(byte auotBuy)
    {
        RequestCommand request = new RequestCommand();
        request.add(18003);
        request.add(auotBuy);
        Net.VSendMessage(request);
    }

    public void send18005(byte id)
    {
        RequestCommand request = new RequestCommand();
        request.add(18005);
        request.add(id);
        Net.VSendMessage(request);
    }

    public void send18007()
    {
        RequestCommand request = new RequestCommand();
        request.add(18007);
        Net.VSendMessage(request);
    }

    /// <summary>
    /// When isAdd is 0 and the window is open, only button 0 is re-enabled and the stored data is
    /// kept. Otherwise the old data is cloned into lastDouYiXiuLianMsgInfo before being replaced.
    /// An open record is never replaced by a closed one: with current isOpen 1 and incoming 0, the
    /// current record stays.
    /// </summary>
    public void rev18002(DouYiXiuLianMsgInfo info)
    {
        if (info.isAdd == 0 && this.gfWindow != null)
        {
            this.gfWindow.OpenBtn(0);
            return;
        }
        lastDouYiXiuLianMsgInfo = xiuLianMsgInfo == null ? null : xiuLianMsgInfo.Clone();
        if (xiuLianMsgInfo == null)
        {
            xiuLianMsgInfo = info;
        }
        else if (xiuLianMsgInfo.isOpen <= 0 || info.isOpen > 0)
        {
            xiuLianMsgInfo = info;
        }
        if (gfWindow != null)
        {
            gfWindow.SetXiuLianData(null);
        }
    }

    /// <summary>
    /// As in rev18002, isAdd 0 with an open window only re-enables button 1. Otherwise
    /// ningYuMsgInfo is stored unconditionally before the player's wing fields are updated.
    /// </summary>
    public void rev18004(DouYiNingYuMsgInfo info)
    {
        if (info.isAdd == 0 && this.gfWindow != null)
        {
            this.gfWindow.OpenBtn(1);
            return;
        }
        ningYuMsgInfo = info;

        int wingId = 0;
        if (PlayerGameInfo.GetInst().Data != null)
        {
            if (PlayerGameInfo.GetInst().Data.DouYiWingIDYX != info.wid)
            {
                PlayerGameInfo.GetInst().Data.DouYiWingIDYX = info.wid;
            }
            // Wing precedence is DouYiMustID if nonzero, otherwise DouYiWingIDYX, which was just
            // set to info.wid. If both are 0 and douYiID is set, the table entry's modelId is
            // used. A missing table entry returns before the window refresh and the wing change.
            wingId = PlayerGameInfo.GetInst().Data.DouYiMustID != 0 ? PlayerGameInfo.GetInst().Data.DouYiMustID : PlayerGameInfo.GetInst().Data.DouYiWingIDYX;
            if (wingId == 0 && info.douYiID != 0)
            {
                if (TableManager.GetWindMakeContent(info.douYiID) == null)
                {
                    return;
                }
                Table_WindMakeContent winMakeCont = TableManager.GetWindMakeContent(info.douYiID);
                wingId = winMakeCont.modelId;
            }
            if (PlayerGameInfo.GetInst().Data.DouYiWingID != wingId)
            {
                PlayerGameInfo.GetInst().Data.DouYiWingID = wingId;
            }
        }
       
        if (gfWindow != null)
        {
            gfWindow.SetNingYuData(null);
        }

        // When the resolved wing is nonzero, the local player's model is changed to match it. This
        // happens even if the window is closed.
        if (wingId != 0)
        {
            Pawn role = ActorsManager.Instance.SelfPawn;
            if (role != null && role.PawnModule != null)
            {
                role.PawnModule.ChangeWing(wingId);
            }
        } 
    }

    /// <summary>
    /// Does nothing unless the window is open and player data exists. On success, both wing fields
    /// take wid, and the wing to show is resolved with the same precedence as rev18004, using mid
    /// for the table fallback.
    /// </summary>
    public void rev18006(int isOK, int wid, int mid)
    {
        if (gfWindow == null || PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }

        if (isOK == 1)
        {
            gfWindow.SetHuanHuaData(wid, mid);
            PlayerGameInfo.GetInst().Data.DouYiWingIDYX = wid;
            PlayerGameInfo.GetInst().Data.DouYiWingID = wid;
            int wingId = PlayerGameInfo.GetInst().Data.DouYiMustID != 0 ? PlayerGameInfo.GetInst().Data.DouYiMustID : PlayerGameInfo.GetInst().Data.DouYiWingIDYX;
            if (wingId == 0 && mid != 0)
            {
                if (TableManager.GetWindMakeContent(mid) == null)
                {
                    return;
                }
                Table_WindMakeContent winMakeCont = TableManager.GetWindMakeContent(mid);
                if (winMakeCont != null)
                {
                    wingId = winMakeCont.modelId;
                }
            }

            if (wingId != 0)
            {
                Pawn role = ActorsManager.Instance.SelfPawn;
                if (role != null)
                {
                    role.PawnModule.ChangeWing(wingId);
                }
            }
        }

    }

    /// <summary>
    /// An empty huanHua list shows a message and leaves the current panel in place. Otherwise panel
    /// 2 opens, and the back button returns to SelectOpenPanel instead of closing the window.
    /// </summary>
    public void rev18008(DouYiHuanHuaInfo info)
    {
        if (gfWindow == null || info == null)
        {
            return;
        }
        huanHuaMsgInfo = info;
        if (huanHuaMsgInfo.huanHuaList.Count == 0)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("没有可幻化斗翼"), false, false);
            return;
        }
        gfWindow.ShowPanel(2);
        DiKuangWindowManager.GetInstance().ChangeBtn(true, SelectOpenPanel);
    }

    /// <summary>
    /// Applies another actor's wing. The data field is always updated, but the model changes only
    /// while that actor's avatar effects are shown.
    /// </summary>
    public void rev18010(int roleID, int wid)
    {
        Pawn enemy = (Pawn)ActorsManager.Instance.GetActorById(roleID);
        if (enemy != null)
        {
            enemy.Data.DouYiWingIDYX = wid;
            if (enemy.AvatarAndEffectShow)
            {
                enemy.PawnModule.ChangeWing(wid);
            }
        }
    }

    /// <summary>
    /// Clearing this makes IsOpened return false and makes the next rev18002 accept its data
    /// whatever its isOpen value.
    /// </summary>
    public void ClearDouYiInfo()
    {
        this.xiuLianMsgInfo = null;
    }

    /// <summary>
    /// isAddChiBang is false while a wing model load is in flight. tempChiBangID remembers the last
    /// requested ID so repeated calls are ignored.
    /// </summary>
    private bool isAddChiBang = true;
    public int tempChiBangID;
    private GameObject chiBang;
    private string chiBangFile;
    /// <summary>
    /// Ignored while a load is pending or when the ID matches the last request. Any shown wing is
    /// destroyed and its bundle unloaded first. If the model table has no entry, tempChiBangID
    /// still changes but nothing loads and the guard stays open.
    /// </summary>
    public void ShowChiBang(int id)
    {
        if (!isAddChiBang || tempChiBangID == id)
        {
            return;
        }
        tempChiBangID = id;
        if (chiBang)
        {
            Object.DestroyObject(chiBang);
            if (!string.IsNullOrEmpty(chiBangFile))
            {
                ResourceLoad.UnLoadAssetBundle(chiBangFile, LoadWindResObjOk, false);
                chiBangFile = null;
            }
        }
        Table_ModelInfo unitInfo = TableManager.GetModelInfo(id);
        if (unitInfo != null)
        {
            isAddChiBang = false;
            ResourceLoad.Load(unitInfo.strFileName, LoadWindResObjOk);
        }
    }

    /// <summary>
    /// The pending flag is cleared before the checks, so a failed load or a closed window still
    /// lets the next ShowChiBang proceed. The instance is placed under dyroot at z -300, scale 100,
    /// on layer 19. Its bodyctrl animation is set to loop and started manually.
    /// </summary>
    private void LoadWindResObjOk(string path, Object obj, object parameter, bool isPoolRes)
    {
        isAddChiBang = true;
        if (obj == null || gfWindow == null || gfWindow.winData == null)
        {
            return;
        }
        chiBangFile = path;
        chiBang = Object.Instantiate(obj) as GameObject;

        chiBang.transform.SetLayer(19);
        chiBang.transform.parent = gfWindow.winData.dyroot;

        chiBang.transform.localPosition = new Vector3(0, 0, -300f);
        chiBang.transform.localScale = new Vector3(100, 100, 100);


        TTools.GetChildByName(chiBang.transform, "bodyctrl").gameObject.animation.playAutomatically = false;
        TTools.GetChildByName(chiBang.transform, "bodyctrl").gameObject.animation.wrapMode = WrapMode.Loop;
        TTools.GetChildByName(chiBang.transform, "bodyctrl").gameObject.animation.Play();
    }
}
//斗翼信息
public class DouYiXiuLianMsgInfo
{
    /// <summary>
    /// In rev18002 and rev18004, 0 means only re-enable the panel's button and keep the stored
    /// data.
    /// </summary>
    public int isAdd;

    public int isOpen;

    public int lv;

    public int shuLian;

    public string sLong;

    public string sNum;

    /// <summary>
    /// Copies sNum, sLong, isOpen, shuLian and lv into a new instance. isAdd is left at its default
    /// of 0.
    /// </summary>
    public DouYiXiuLianMsgInfo Clone()
    {
        return new DouYiXiuLianMsgInfo()
        {

            sNum = sNum,
            sLong = sLong,
            isOpen = isOpen,
            shuLian = shuLian,
            lv = lv
        };
    }
}

//斗翼宁羽信息
public class DouYiNingYuMsgInfo
{
    public int isAdd;

    public int isOpen;

    public int douYiID;

    public int luckNum;

    public int wid;

    public int baoJi;
}

//斗翼幻化信息
public class DouYiHuanHuaInfo
{
    /// <summary>
    /// rev18008 opens the panel only when this list is non-empty.
    /// </summary>
    public List<int> huanHuaList = new List<int>();

    public List<long> showTime = new List<long>();
}
