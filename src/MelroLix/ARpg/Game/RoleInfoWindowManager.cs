/*
 * Runs the role information screen. A lazily created singleton loads the window prefab, attaches
 * component data to it, and starts loading a set of decorative effects. It turns clicks on the
 * screen's icons into feature-gated requests to open other windows. Each request is recorded as a
 * LoadWindowInfo in loadWindowList. When the target window reports it has shown, OnShowWindowOver
 * closes this screen without unloading the remaining pending loads and then fires that entry's
 * callback. Effect bundle paths are kept in effIndex so Close can unload them and the next open
 * loads them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    public class RoleInfoWindowManager : BaseUIWindowManager
    {
        private RoleInfoWindow roleWindow = null;  
        public RoleInfoWindowData data = null;  
        private Camera _uicamera;
        
        /// <summary>
        /// Maps an effect model id to its bundle file name. An id present here has already been
        /// requested, so LoadStartEffect does not load it twice while the screen is open.
        /// </summary>
        public Dictionary<int, string> effIndex = new Dictionary<int, string>();

        /// <summary>
        /// Sub-window loads started from this screen that have not yet been handed over. While this
        /// list is non-empty, ShowAndHide is ignored.
        /// </summary>
        private List<LoadWindowInfo> loadWindowList = new List<LoadWindowInfo>();

        public RoleInfoWindowManager() { }

        public RoleInfoWindow GetWindow()
        {
            if (roleWindow == null)
            {
                return null;
            }
            return roleWindow;
        }

        /// <summary>
        /// The instance is stored in UIManager.roleInfoWindowManager, and VInit runs only on the
        /// call that creates it.
        /// </summary>
        public static RoleInfoWindowManager GetInst()
        {
            if (UIManager.roleInfoWindowManager == null)
            {
                UIManager.roleInfoWindowManager = new RoleInfoWindowManager();
                UIManager.roleInfoWindowManager.VInit();
            }

            return UIManager.roleInfoWindowManager;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/N_JueseWindow";
            uicamera = GameObject.Find("Camera").GetComponent<Camera>();
            nUIdepth = 5;
            FullScreen = true;
            LoadDiKuangWindow = true;
            WindowType = UIWindowType.ROLE_INFO;
        }

        /// <summary>
        /// Window setup happens only when the prefab actually loaded. The photo command, effect
        /// loading and open callback at the end run either way.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (obj != null)
            {
                data = m_aObj.AddAndCreateConnection<RoleInfoWindowData>();
                tm = data;
                data.RightLianEffect.AddAndCreateConnection<PlayCreateLianData>();
                data.LeftLianEffect.AddAndCreateConnection<PlayCreateLianData>();

                for(int i = 0; i < data.playIcons.Count;i++)
                {
                    data.playIcons[i].AddAndCreateConnection<PlayIconScale>();
                }

                data.InitPlayIconsData();
                if (roleWindow == null)
                {
                    roleWindow = new RoleInfoWindow();
                }

                // The dialogue and lock-scene windows are closed together, but only when the
                // dialogue window is open.
                if (DiaNpcWindowManager.GetInstance().IsOpen)
                {
                    DiaNpcWindowManager.GetInstance().Close();
                    LockSceneWindowManager.GetInstance().Close();
                }
                roleWindow.Init(data);
                AddWindowToList(roleWindow);
                // Moves the screen onto layer 19 and places it far from the origin, at (-160000,
                // -32000, -250).
                TTools.SetLayer(m_aObj.transform, 19);
                m_aObj.transform.localPosition = new Vector3(-160000f, -32000f, -250f);
                if (ShortCutArrowWindowManager.GetInstance().IsOpen)
                {
                    ShortCutArrowWindowManager.GetInstance().Close();
                }
                SetShaLuShow();
            }
            
            CreatePlayerPhoto();
            LoadStartEffect();
            OnOpenCallBack();
        }

        private void SetShaLuShow()
        {
            if(PlayerGameInfo.GetInst().Data != null && roleWindow != null)
            {
                roleWindow.SetShaLuShow();
            }
        }

        /// <summary>
        /// Nine effect ids are handled the same way. An id already in effIndex is skipped;
        /// otherwise its model row is looked up, its file name recorded, and the load requested
        /// with the id as the parameter so OnLoadEffOver can tell the results apart. A missing
        /// table row returns at once, so ids after it are not requested on that call.
        /// </summary>
        private void LoadStartEffect()
        {
            if (!effIndex.ContainsKey(23518))
            {
                Table_ModelInfo effectInfo = TableManager.GetModelInfo(23518);
                if (effectInfo == null)
                {
                    return;
                }
                effIndex.Add(23518, effectInfo.strFileName);
                ResourceLoad.Load(effectInfo.strFileName, OnLoadEffOver, null, 23518);
            }
            if (!effIndex.ContainsKey(23537))
            {
                Table_ModelInfo effectInfo = TableManager.GetModelInfo(23537);
                if (effectInfo == null)
                {
                    return;
                }
                effIndex.Add(23537, effectInfo.strFileName);
                ResourceLoad.Load(effectInfo.strFileName, OnLoadEffOver, null, 23537);
            }
            if (!effIndex.ContainsKey(23538))
            {
                Table_ModelInfo effectInfo = TableManager.GetModelInfo(23538);
                if (effectInfo == null)
                {
                    return;
                }
                effIndex.Add(23538, effectInfo.strFileName);
                ResourceLoad.Load(effectInfo.strFileName, OnLoadEffOver, null, 23538);
            }
            if (!effIndex.ContainsKey(23539))
            {
                Table_ModelInfo effectInfo = TableManager.GetModelInfo(23539);
                if (effectInfo == null)
                {
                    return;
                }
                effIndex.Add(23539, effectInfo.strFileName);
                ResourceLoad.Load(effectInfo.strFileName, OnLoadEffOver, null, 23539);
            }
            if (!effIndex.ContainsKey(23540))
            {
                Table_ModelInfo effectInfo = TableManager.GetModelInfo(23540);
                if (effectInfo == null)
                {
                    return;
                }
                effIndex.Add(23540, effectInfo.strFileName);
                ResourceLoad.Load(effectInfo.strFileName, OnLoadEffOver, null, 23540);
            }
            if (!effIndex.ContainsKey(23541))
            {
                Table_ModelInfo effectInfo = TableManager.GetModelInfo(23541);
                if (effectInfo == null)
                {
                    return;
                }
                effIndex.Add(23541, effectInfo.strFileName);
                ResourceLoad.Load(effectInfo.strFileName, OnLoadEffOver, null, 23541);
            }
            if (!effIndex.ContainsKey(23542))
            {
                Table_ModelInfo effectInfo = TableManager.GetModelInfo(23542);
                if (effectInfo == null)
                {
                    return;
                }
                effIndex.Add(23542, effectInfo.strFileName);
                ResourceLoad.Load(effectInfo.strFileName, OnLoadEffOver, null, 23542);
            }
            if (!effIndex.ContainsKey(23543))
            {
                Table_ModelInfo effectInfo = TableManager.GetModelInfo(23543);
                if (effectInfo == null)
                {
                    return;
                }
                effIndex.Add(23543, effectInfo.strFileName);
                ResourceLoad.Load(effectInfo.strFileName, OnLoadEffOver, null, 23543);
            }
            if (!effIndex.ContainsKey(23544))
            {
                Table_ModelInfo effectInfo = TableManager.GetModelInfo(23544);
                if (effectInfo == null)
                {
                    return;
                }
                effIndex.Add(23544, effectInfo.strFileName);
                ResourceLoad.Load(effectInfo.strFileName, OnLoadEffOver, null, 23544);
            }
            
        }

        /// <summary>
        /// Returns without creating anything once Close has set data to null. The id passed through
        /// ResourceLoad.Load selects the parent. An id with no matching branch, or whose parent is
        /// null, has its instance destroyed at the end.
        /// </summary>
        private void OnLoadEffOver(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
        {
            if (obj == null || data == null)
            {
                return;
            }
            int index = (int)parameter;
            GameObject goact = UnityEngine.Object.Instantiate(obj) as GameObject;
            GameObject goParent = null;
            // The base effect returns early with its own offset of (0, -0.07, 1). If its parent is
            // null it falls through to the shared code and is destroyed.
            if (index == 23518)
            {
                goParent = data.diZuoeffParObj;
                if(goParent != null)
                {
                    goact.SetParent(goParent);
                    goact.transform.localPosition = new Vector3(0, -0.07f, 1);
                    goact.transform.localScale = Vector3.one;
                    return;
                }
            }
            else if (index == 23537)
            {
                goParent = data.rightSelectEffParObj;
                if (data != null)
                {
                    // The four child objects of the selection effect are found by name and stored
                    // on data. The prefab must contain children with exactly these names for the
                    // .gameObject access to succeed.
                    data.OnClickRightEffect = goact.transform.FindChild("xitongjiemian_fazhen03").gameObject;
                    data.OneRightEffect = goact.transform.FindChild("xitongjiemian_fazhen04").gameObject;
                    data.TwoRightEffect = goact.transform.FindChild("xitongjiemian_fazhen05").gameObject;
                    data.ThreeRightEffect = goact.transform.FindChild("xitongjiemian_fazhen06").gameObject;
                }
            }
            else if (index == 23538)
            {
               
                goParent = data.rightLiuGuangEffParObj;
                // The parent is deactivated immediately, so this effect stays hidden until other
                // code activates it again.
                data.rightLiuGuangEffParObj.SetActive(false);
            }
            else if (index == 23539)
            {
                goParent = data.rightCircleEffParObj;
                data.rightCircleEffParObj.SetActive(false);
            }
            else if (index == 23540)
            {
                goParent = data.leftSelectEffParObj;
                if (data != null)
                {
                    data.OnClickLeftEffect = goact.transform.FindChild("xitongjiemian_fazhen03").gameObject;
                    data.OneLeftEffect = goact.transform.FindChild("xitongjiemian_fazhen04").gameObject;
                    data.TwoLeftEffect = goact.transform.FindChild("xitongjiemian_fazhen05").gameObject;
                    data.TreeLeftEffect = goact.transform.FindChild("xitongjiemian_fazhen06").gameObject;
                }
            }
            else if (index == 23541)
            {
               goParent = data.leftLiuGuangEffParObj;
               data.leftLiuGuangEffParObj.SetActive(false);
            }
            else if (index == 23542)
            {
                goParent = data.leftCircleEffParObj;
                data.leftCircleEffParObj.SetActive(false);
            }
            else if (index == 23543)
            {
                goParent = data.rightJieMianParObj;
                if (data != null)
                {
                    // The first four children of the instance, in order, become the four stages of
                    // the right chain effect, so the prefab needs at least four children.
                    PlayCreateLianData lianData = data.RightLianEffect.GetComponent<PlayCreateLianData>();
                    lianData.oneEffectobj = goact.transform.GetChild(0).gameObject;
                    lianData.twoEffectobj = goact.transform.GetChild(1).gameObject;
                    lianData.threeEffectobj = goact.transform.GetChild(2).gameObject;
                    lianData.fourEffectobj = goact.transform.GetChild(3).gameObject;
                }
            }
            else if (index == 23544)
            {
                goParent = data.leftJieMianParObj;
                if (data != null)
                {
                    // Same as the right chain effect, but filling the left PlayCreateLianData.
                    PlayCreateLianData lianData = data.LeftLianEffect.GetComponent<PlayCreateLianData>();
                    lianData.oneEffectobj = goact.transform.GetChild(0).gameObject;
                    lianData.twoEffectobj = goact.transform.GetChild(1).gameObject;
                    lianData.threeEffectobj = goact.transform.GetChild(2).gameObject;
                    lianData.fourEffectobj = goact.transform.GetChild(3).gameObject;
                }
            }
            // Shared placement for every branch that did not return early: attach to the parent
            // with zero offset and unit scale.
            if (goParent != null)
            {
                goact.SetParent(goParent);
                goact.transform.localPosition = Vector3.zero;
                goact.transform.localScale = Vector3.one;
            }
            else
            {
                UnityEngine.Object.Destroy(goact);
            }
            

        }

        private IEnumerator YiHuoYinDaoDelay()
        {
            yield return new WaitForSeconds(0.2f);
        }

        private IEnumerator YinDaoDelay()
        {
            yield return new WaitForSeconds(2.2f);
        }

        /// <summary>
        /// 创建玩家头像
        /// </summary>
        public void CreatePlayerPhoto()
        {
            // Photo creation is handed to CommandManager's queue rather than done inline.
            AddSelfPhotoCommand cmd = (AddSelfPhotoCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_AddSelfPhoto);
            CommandManager.GetIns().VQueueCommand(cmd);
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack,parameter,info);
            DiKuangWindowManager.GetInstance().Open();
            // Assignment replaces any handlers already on the frame window's close list, so
            // closing the frame closes this screen.
            DiKuangWindowManager.GetInstance().OnCloseEventList = Close; ;
        }

        public override void Close()
        {
            // Effects are unloaded and effIndex emptied first, so the next open reloads them. data
            // is set to null at the end, which makes any effect load finishing after the close
            // return without instantiating anything.
            ClearEffDic(effIndex);
            RemoveWindow();
            base.Close();
            RemoveWindowFromList(roleWindow);
            NaJieWindowManager.GetInstance().ShowNajieYinDao = false;
            ActorsManager.Instance.DelActor(ActorType.NPC,99999,true);
            if (roleWindow != null)
            {
                roleWindow.Close(true);
                roleWindow.Clean();
                roleWindow = null;
            }
            data = null;
        }

        /// <summary>
        /// Copies the values into a list and unloads each bundle before clearing the dictionary. An
        /// empty dictionary is left as it is.
        /// </summary>
        public void ClearEffDic(Dictionary<int, string> dic)
        {
            if (dic.Count > 0)
            {
                List<string> strpath = new List<string>(dic.Values);
                for (int i = 0; i < strpath.Count; i++)
                {
                    ResourceLoad.UnLoadAssetBundle(strpath[i]);
                }
                dic.Clear();
            }
        }

        public Camera uicamera
        {
            set
            {
                _uicamera = value;
            }

            get
            {
                // Looks up the object named Camera again whenever the cached value is null.
                // Because Unity overloads the null check, this also covers a camera that has been
                // destroyed.
                if (_uicamera == null)
                {
                    _uicamera = GameObject.Find("Camera").GetComponent<Camera>();
                }
                return _uicamera;
            }
        }

        public void GetOnClickItem(Vector3 mousePos)
        {
            // Returns unless the camera, data and MovieRightBtn all exist.
            if (uicamera == null || data == null || data.MovieRightBtn == null)
            {
                return;
            }
            Ray ray = uicamera.ScreenPointToRay(mousePos);
            RaycastHit hit;
            Vector3 curOri = ray.origin;
            // The ray starts 2 units past MovieRightBtn's z and points along the reversed
            // direction for up to 1000 units. Only a collider carrying PlayIconScale counts as a
            // hit, and the ButtonType of its OnClickRoleBtnEvent selects the feature.
            curOri.z = data.MovieRightBtn.transform.position.z + 2;
            ray.origin = curOri;
            ray.direction *= -1;
            if (Physics.Raycast(ray, out hit, 1000))
            { 
                GameObject go = hit.collider.gameObject;
                if (go.GetComponent<PlayIconScale>())
                {
                    int type = go.GetComponent<OnClickRoleBtnEvent>().ButtonType;
                    // Every case except 11 records the click under its own id. If the feature is
                    // not open, it shows that case's message and returns without opening anything.
                    // Types outside 1 to 14 skip the checks and go straight to OpenWindow.
                    switch(type)
                    {
                        case 1:
                            {
                                string text = StringUtil.GetText("坐骑功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(122, -1);
                                if (!data.zuoqi.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 2:
                            {
                                string text = StringUtil.GetText("装备功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(117, -1);
                                // Equipment counts as closed when the status list is empty or its
                                // first entry is false.
                                if ((EquipWindowManager.GetInstance().equipOpenPartStatus.Count == 0) ||
                                   (EquipWindowManager.GetInstance().equipOpenPartStatus.Count != 0 && EquipWindowManager.GetInstance().equipOpenPartStatus[0] == false))
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 3:
                            {
                                string text = StringUtil.GetText("好友功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(125, -1);
                                if (!data.haoyou.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 4:
                            {
                                string text = StringUtil.GetText("斗魂功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(116, -1);
                                if (!DouHunWindowManager.GetInst().IsModuleOpened)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 5:
                            {
                                string text = StringUtil.GetText("异火功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(118, -1);
                                if (!data.yihuo.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 6:
                            {
                                string text = StringUtil.GetText("斗翼功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(119, -1);
                                if (!data.douyi.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 7:
                            {
                                string text = StringUtil.GetText("技能功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(126, -1);
                                if (!data.jineng.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 8:
                            {
                                string text = StringUtil.GetText("家族功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(124, -1);
                                if (!data.jiazu.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 9:
                            {
                                string text = StringUtil.GetText("背包功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(123, -1);
                                if (!data.beibao.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 10:
                            {
                                string text = StringUtil.GetText("任务功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(127, -1);
                                if (!data.renwu.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 11:
                            {
                                string text = StringUtil.GetText("结婚功能未开启");
                                if (!data.jiehun.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 12:
                            {
                                string text = StringUtil.GetText("称号功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(129, -1);
                                if (!data.richang.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                        case 13:
                            {
                                string text = StringUtil.GetText("纳戒功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(121, -1);
                                if (!PlayerGameInfo.GetInst().NajieIsOpen)
                                { 
                                    SystemMessageManager.GetInst().Msg(text, false, false); 
                                    return; 
                                }
                            }
                            break;
                        case 14:
                            {
                                string text = StringUtil.GetText("红颜功能未开启");
                                SendRecordDataManager.GetInst().OnSendRecordData(120, -1);
                                if (!data.liandan.isOpen)
                                {
                                    SystemMessageManager.GetInst().Msg(text, false, false);
                                    return;
                                }
                            }
                            break;
                    }
                    OpenWindow(type);
                    // Types 1, 2, 4, 5, 6, 13 and 14 play the chain effect toward the left point;
                    // every other type, such as 3, uses the right one.
                    if (type == 1 || type == 2 || type == 4 || type == 5 || type == 6 || type == 13 || type == 14)
                    {
                        PlayCreateLianData playLianEffect = data.LeftLianEffect.GetComponent<PlayCreateLianData>();
                        playLianEffect.data = data;
                        playLianEffect.PlayEffectMovie(data.LeftPoint, go.transform);
                    }
                    else
                    {
                        PlayCreateLianData playLianEffect = data.RightLianEffect.GetComponent<PlayCreateLianData>();
                        playLianEffect.data = data;
                        playLianEffect.PlayEffectMovie(data.RightPoint, go.transform);
                    }
                    data.IsPlayIng = true;
                    go.GetComponent<PlayIconScale>().PlayIconMovie();

                    //播放声音
                    if (go.GetComponent<UIWindowPlaySound>())
                    {
                        go.GetComponent<UIWindowPlaySound>().LoadSound();
                    }
                }
            }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void RemoveWindow()
        {
            // OnShowWindowOver sets CloseShowWindow to false around its own Close call, so pending
            // loads survive that close. Any other close unloads each entry's asset bundle and
            // empties the list.
            if (!CloseShowWindow)
            {
                return;
            }
            if (loadWindowList.Count > 0)
            {
                for (int i = 0; i < loadWindowList.Count; i++)
                {
                    if (loadWindowList[i] != null)
                    {
                        loadWindowList[i].UnLoadWindow();
                    }
                }
                loadWindowList.Clear();
            }
        }

        public override void ShowAndHide(bool bFlag)
        {
            // While any sub-window load is pending, show and hide requests are dropped.
            if (loadWindowList.Count == 0)
            {
                base.ShowAndHide(bFlag);
            }
        }

        /// <summary>
        /// With the default of -1, returns the first non-null entry. Otherwise returns the first
        /// entry of that type, or null when none matches.
        /// </summary>
        public LoadWindowInfo GetLoadWindowInfo(int type = -1)
        {
            if (loadWindowList.Count > 0)
            {
                for (int i = 0; i < loadWindowList.Count; i++)
                {
                    if (type == -1)
                    {
                        if (loadWindowList[i] != null)
                        {
                            return loadWindowList[i];
                        }
                    }
                    else
                    {
                        if (loadWindowList[i] != null && loadWindowList[i].GetCurrType == type)
                        {
                            return loadWindowList[i];
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the sub-window directly, without the feature checks in GetOnClickItem. Zero and
        /// negative types are ignored.
        /// </summary>
        public void AdvanceOpenWindow(int type)
        {
            if (type > 0)
            {
                OpenWindow(type);
            }
        }

        private void OpenWindow(int type)
        {
            // Nothing is recorded when the role window does not exist. Otherwise a pending entry
            // is stored under this type, which is how GetLoadWindowInfo and OnShowWindowOver find
            // it, and the role window then plays the transition for that type.
            if(roleWindow != null)
            {
                LoadWindowInfo loadInfo = new LoadWindowInfo(type);
                loadWindowList.Add(loadInfo);
                roleWindow.PlayEffectOver(type);
            }
        }

        public void OnShowWindowOver(int type)
        {
            if (loadWindowList.Count > 0)
            {
                for (int i = 0; i < loadWindowList.Count; i++)
                {
                    LoadWindowInfo wait = loadWindowList[i];
                    if (wait != null)
                    {
                        // A matching entry, or any entry when type is -1, is removed from the
                        // list. This screen is closed with CloseShowWindow false so RemoveWindow
                        // leaves the other pending loads alone, and the flag is then restored. The
                        // entry's CallBack then either delivers the loaded window or opens the
                        // wait window if the load has not finished.
                        if (wait.GetCurrType == type || type == -1)
                        {
                            loadWindowList.Remove(wait);
                            CloseShowWindow = false;
                            Close();
                            CloseShowWindow = true;
                            wait.CallBack();
                            wait = null;
                        }
                    }
                }
            }
        }

        public void RemoveCloseEventList(bool close = true)
        {
            // Forwards the close flag to the frame window's OnClickClose, with this manager's
            // Close as the handler.
            DiKuangWindowManager.GetInstance().OnClickClose(close,Close);
        }
    }
}
