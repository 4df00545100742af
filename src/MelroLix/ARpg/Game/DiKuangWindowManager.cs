/*
 * Manages a full-screen bottom-frame window that shows the player's combat power and four currency
 * counts, plus a back button and buttons that add copper and jz. A lazily created single instance
 * configures itself in VInit. Open loads the window resource, and LoadResObjOk builds the
 * DiKuangWindow component and fills its labels. upDataCharDate refreshes the labels when exp or
 * power commands fire. Other windows can replace shown values with ShowOtherData and swap button
 * callbacks with ChangeBtnEvent and ChangeBtn. OnClickClose clears those overrides; when closeSelf
 * is true it also destroys the window and unloads its resource.
 */
using System.Collections.Generic;
using UnityEngine;
using ZLib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    public class DiKuangWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// Stays null until the resource load completes, and is set back to null on a full close,
        /// so every member that writes to windowData depends on a successful load.
        /// </summary>
        public DiKuangWindow m_aDiKuangWindowCom;
        private DiKuangWindowData data;
        /// <summary>
        /// Invoked from OnClickClose each time the window closes, including partial closes where
        /// closeSelf is false.
        /// </summary>
        public OnCloseEvent OnCloseEventList;
        public bool thisIsOpen = false;

        #region 公共进入返回按钮功能
        public delegate void BackDelegate();
        public BackDelegate backOnClick;
        #endregion
        /// <summary>
        /// 铜钱增加
        /// </summary>
        public delegate void CopperAddDelegate();
        public CopperAddDelegate copperAddOnClick;
        /// <summary>
        /// 元宝增加
        /// </summary>
        public delegate void JzDelegate();
        public JzDelegate jzAddOnClick;

        /// <summary>
        /// 是否显示其他界面额外传来的战力值
        /// </summary>
        private bool isShowOtherFightNum;
        /// <summary>
        /// 是否显示其他界面额外传来的有色铜值
        /// </summary>
        private bool isShowOtherCopper;
        /// <summary>
        /// 是否显示其他界面额外传来的无色元宝值
        /// </summary>
        private bool isShowOtherJZ;

        /// <summary>
        /// 默认显示铜钱加减按钮
        /// </summary>
        public bool isShowCopperAddBtn = true;
        /// <summary>
        /// 默认显示元宝加减按钮
        /// </summary>
        public bool isShowJZAddBtn = true;

        public DiKuangWindowManager()
        {
        }

        public DiKuangWindow GetWindow()
        {
            if (null == m_aDiKuangWindowCom)
            {
                return null;
            }
            return m_aDiKuangWindowCom;
        }

        public DiKuangWindowData GetDiKuangData()
        {
            if (null == data)
            {
                return null;
            }
            return data;
        }

        /// <summary>
        /// 获取UIManager实例
        /// </summary>
        /// <returns></returns>
        public static DiKuangWindowManager GetInstance()
        {
            // 单件模式
            if (null == UIManager.diKuangWindowManager)
            {
                UIManager.diKuangWindowManager = new DiKuangWindowManager();
                UIManager.diKuangWindowManager.VInit();
            }

            return UIManager.diKuangWindowManager;
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // Both commands route to the same refresh; the command data itself is ignored by
            // upDataCharDate.
            CommandManager.GetIns().VAddListener(upDataCharDate, (uint)(CommandType.eGameCmdType_JXD_Exp_Changed));
            CommandManager.GetIns().VAddListener(upDataCharDate, (uint)(CommandType.eGameCmdType_JXD_Power_Changed));
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            // Method-group delegates compare equal by target and method, so removing a fresh
            // upDataCharDate delegate unregisters the one added above.
            CommandManager.GetIns().VRemoveListener(upDataCharDate, (uint)(CommandType.eGameCmdType_JXD_Exp_Changed));
            CommandManager.GetIns().VRemoveListener(upDataCharDate, (uint)(CommandType.eGameCmdType_JXD_Power_Changed));
        }

        /// <summary>
        /// The first open registers this manager and starts an asynchronous load with LoadResObjOk
        /// as the callback; a later open on an already loaded window just shows it and fires the
        /// open callback at once.
        /// </summary>
        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            this.openCallBack = openCallBack;
            this.parameter = parameter;
            IsOpen = true;
            if (!UIWindowContorl.GetInstance().isOpenWindow(this))
            {
                UIWindowContorl.GetInstance().m_ltWindowManager.Add(this);
                UIWindowContorl.GetInstance().LoadWindow(strWindowName, LoadResObjOk, int.MaxValue);
            }
            else
            {
                ShowAndHide(true);
                OnOpenCallBack();
            }
        }

        public override void VInit()
        {
            // base.VInit runs first so the settings below override any defaults it sets.
            base.VInit();

            strWindowName = "UI/2DbgcommonWindow";
            nUIdepth = 0;
            LoadDiKuangWindow = true;
            ShowWaitAnim = false;
            FullScreen = true;
            CanShowFullScreen = true;
            priority = -1;
            WindowType = UIWindowType.DI_KUANG;
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            if (null != m_aObj)
            {
                Vector3 v = m_aObj.transform.localPosition;
                data = UIObject.AddAndCreateConnection<DiKuangWindowData>(m_aObj, null);
                tm = data;
                // Keeps the loaded object's x and y but forces its local z to a fixed depth.
                m_aObj.transform.localPosition = new Vector3(v.x, v.y, 200);

                // Guards against building a second component if the load callback runs again while
                // one already exists.
                if (m_aDiKuangWindowCom == null)
                {
                    m_aDiKuangWindowCom = new DiKuangWindow();
                    // Called before m_iHost and Init are set, but it only needs a non-null
                    // m_aDiKuangWindowCom to start the input delay.
                    StartBtnDelayResponse();
                    m_aDiKuangWindowCom.m_iHost = this;
                    m_aDiKuangWindowCom.Init(data as Window);
                    AddWindowToList(m_aDiKuangWindowCom);
                    TTools.SetLayer(m_aObj.transform, 19);
                    m_aDiKuangWindowCom.windowData.addCopperBtn.SetActive(isShowCopperAddBtn);
                    m_aDiKuangWindowCom.windowData.addJzBtn.SetActive(isShowJZAddBtn);
                    // Fills the labels right away instead of waiting for the first exp or power
                    // command.
                    upDataCharDate(null);
                    ShowOrHideMainCamera(true);
                }
            }
            // Runs even when m_aObj is null, so callers are notified whether or not the object
            // loaded.
            OnOpenCallBack();
        }

        /// <summary>
        /// With closeSelf false, only the overrides, the back callback, the button visibility and
        /// the tips are reset, and the close events run; the window stays loaded.
        /// </summary>
        public void OnClickClose(bool closeSelf = true, OnCloseEvent close = null)
        {
            if (NBackPackWindowManager.GetInstance().IsOpen)
            {
                NBackPackWindowManager.GetInstance().Close();
            }           
            isShowOtherFightNum = false;
            isShowOtherCopper = false;
            isShowOtherJZ = false;

            backOnClick = null;

            if (m_aDiKuangWindowCom != null)
            {
                m_aDiKuangWindowCom.windowData.addCopperBtn.SetActive(true);
                m_aDiKuangWindowCom.windowData.addJzBtn.SetActive(true);
            }

            ItemTipsWindowManager.GetInstance.CloseAllTips();



            if (leftTopIco)
            {
                leftTopIco.transform.position = new Vector3(-18, leftTopIco.transform.position.y, leftTopIco.transform.position.z);
            }

            if (closeSelf)
            {
                IsOpen = false;
            }
            if (OnCloseEventList != null)
            {
                // The given handler is removed before the event is raised, so it is not called for
                // this close; the second null check covers the case where removing it empties the
                // event.
                if (close != null)
                {
                    OnCloseEventList -= close;
                }
                if(OnCloseEventList!=null)
                OnCloseEventList();
            }

            backOnClick = null;
            if (closeSelf)
            {
                // Blocks input and cancels a pending delay callback so EndBtnDelayResponse cannot
                // run against a window that is being torn down.
                m_bIsBtnCanResponse = false;
                Tick.RemoveCallback(EndBtnDelayResponse);

                ShowOrHideMainCamera(false);
                if (m_aDiKuangWindowCom != null && null != m_aDiKuangWindowCom.windowData)
                {
                    m_aDiKuangWindowCom.windowData = null;
                }
                if (null != m_aObj)
                {
                    GameObject.Destroy(m_aObj);
                }
                // Removing this manager from the list makes isOpenWindow false, so the next Open
                // reloads the resource instead of calling ShowAndHide.
                UIWindowContorl.GetInstance().m_ltWindowManager.Remove(this);
                if (m_aDiKuangWindowCom != null)
                {
                    m_aDiKuangWindowCom.Clean();
                    m_aDiKuangWindowCom = null;
                }
                data = null;
                UIWindowContorl.GetInstance().UnLoadWindow(strWindowName, LoadResObjOk, false);
                if (ShortCutArrowWindowManager.GetInstance().IsOpen)
                {
                    ShortCutArrowWindowManager.GetInstance().Close();
                }

                ResourceLoad.SetCollect();
                // The currency callbacks are cleared only on a full close; a partial close keeps
                // them.
                copperAddOnClick = null;
                jzAddOnClick = null;
            }

            if (QiumoxujingManager.GetInstance().IsOpen)
            {
                QiumoxujingManager.GetInstance().RepositionAgainM();
            }
        }

        public override void ShowAndHide(bool bFlag)
        {
            base.ShowAndHide(bFlag);
            // Each show or hide restarts the input delay, so a quick click right after the window
            // reappears is ignored.
            thisIsOpen = bFlag;
            StartBtnDelayResponse();
        }

        /// <summary>
        /// 通用按按钮是否可响应
        /// </summary>
        private bool m_bIsBtnCanResponse = false;
        /// <summary>
        /// Becomes true only after EndBtnDelayResponse runs; StartBtnDelayResponse and a full close
        /// set it back to false.
        /// </summary>
        public bool IsBtnCanResponse { get { return m_bIsBtnCanResponse; } }
        /// <summary>
        /// 通用按按钮延迟可响应时间
        /// </summary>
        private int m_iBtnDelayResponse = 1;

        /// <summary>
        /// 开启按钮延时可响应
        /// </summary>
        private void StartBtnDelayResponse()
        {
            // Does nothing before the component exists, so m_bIsBtnCanResponse keeps its current
            // value in that case.
            if (m_aDiKuangWindowCom != null)
            {
                m_aDiKuangWindowCom.StartBtnDelayResponse();
                m_bIsBtnCanResponse = false;
                Tick.AddDelayCallback(EndBtnDelayResponse, m_iBtnDelayResponse);
            }
        }
        private void EndBtnDelayResponse()
        {
            m_bIsBtnCanResponse = true;
            if (m_aDiKuangWindowCom != null)
            {
                m_aDiKuangWindowCom.EndBtnDelayResponse();
            }

        }

        public override void Close()
        {
            // Detaches the component before the full close; OnClickClose then cleans it and sets
            // it to null.
            RemoveWindowFromList(m_aDiKuangWindowCom);
            OnClickClose(true, null);
        }

        GameObject leftTopIco = null;
        /// <summary>
        /// Matches by substring: an icon is shown when its object name appears anywhere in
        /// windowName. When several icons match, all are shown and leftTopIco keeps the last one,
        /// which OnClickClose and ChangeBtn later reposition. Requires a loaded window.
        /// </summary>
        public void SetListTopIco(string windowName)
        {
            leftTopIco = null;
            for (int i = 0; i < m_aDiKuangWindowCom.windowData.icoArr.Count; i++)
            {
                if (windowName.IndexOf(m_aDiKuangWindowCom.windowData.icoArr[i].name) >= 0)//如果找到了就显示对象
                {
                    m_aDiKuangWindowCom.windowData.icoArr[i].SetActive(true);
                    leftTopIco = m_aDiKuangWindowCom.windowData.icoArr[i];
                }
                else
                {
                    m_aDiKuangWindowCom.windowData.icoArr[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// 修改按钮响应
        /// </summary>
        /// <param name="copperAddCallBack"></param>
        /// <param name="jzAddCallBack"></param>
        public void ChangeBtnEvent(bool isShowCopperAddBtn, CopperAddDelegate copperAddCallBack, bool isShowJzAddBtn, JzDelegate jzAddCallBack)
        {
            // Passing null callbacks clears the handlers without changing how the buttons are
            // shown.
            copperAddOnClick = copperAddCallBack;
            jzAddOnClick = jzAddCallBack;

            // Storing the flags lets a reload in LoadResObjOk restore the same button visibility.
            // The window must already be loaded.
            this.isShowCopperAddBtn = isShowCopperAddBtn;
            m_aDiKuangWindowCom.windowData.addCopperBtn.SetActive(isShowCopperAddBtn);
            this.isShowJZAddBtn = isShowJzAddBtn;
            m_aDiKuangWindowCom.windowData.addJzBtn.SetActive(isShowJZAddBtn);
        }

        /// <summary>
        /// 修改底框按钮
        /// </summary>
        /// <param name="isShowBreakBtn">是否显示底框返回按钮</param>
        public void ChangeBtn(bool isShowBreakBtn, BackDelegate callback = null)
        {
            // A null callback clears the back handler; isShowBreakBtn is not read here.
            backOnClick = callback;

            if (leftTopIco)
            {
                leftTopIco.transform.localPosition = new Vector3(-18, leftTopIco.transform.localPosition.y, leftTopIco.transform.localPosition.z);
            }
        }

        /// <summary>
        /// 显示其他界面传入的额外值
        /// </summary>
        /// <param name="fightNum"></param>
        /// <param name="copper"></param>
        /// <param name="jz"></param>
        public void ShowOtherData(string fightNum, string copper, string jz)
        {
            // For each argument, null means show the player's own value again, and non-null shows
            // the given text. A non-numeric fightNum makes TryParse produce 0, so 0 is displayed.
            // The window must already be loaded.
            if (fightNum != null)
            {
                isShowOtherFightNum = true;
                int otherFight;
                int.TryParse(fightNum, out otherFight);
                m_aDiKuangWindowCom.windowData.fightNumLabel.SetCombatPowerStr(otherFight);
            }
            else
            {
                isShowOtherFightNum = false;
                upDataCharDate(null);
            }

            if (copper != null)
            {
                isShowOtherCopper = true;
                m_aDiKuangWindowCom.windowData.copperLabel.text = copper;
                // The add button is hidden while an injected value is shown; passing null for that
                // value shows the button again.
                m_aDiKuangWindowCom.windowData.addCopperBtn.SetActive(false);
            }
            else
            {
                isShowOtherCopper = false;
                m_aDiKuangWindowCom.windowData.addCopperBtn.SetActive(true);
                upDataCharDate(null);
            }

            if (jz != null)
            {
                isShowOtherJZ = true;
                m_aDiKuangWindowCom.windowData.jingzuanLabel.text = jz;
                m_aDiKuangWindowCom.windowData.addJzBtn.SetActive(false);
            }
            else
            {
                isShowOtherJZ = false;
                m_aDiKuangWindowCom.windowData.addJzBtn.SetActive(true);
                upDataCharDate(null);
            }
        }

        /// <summary>
        /// The early return makes it safe to call from commands before the window is loaded or
        /// after it is closed.
        /// </summary>
        private void upDataCharDate(IEngineCommandDataPtr cmd)
        {
            if (m_aDiKuangWindowCom == null)
            {
                return;
            }

            int copper = 0;
            string returnStr = string.Empty;

            if (!isShowOtherFightNum && m_aDiKuangWindowCom != null && null != m_aDiKuangWindowCom.windowData
                && PlayerGameInfo.GetInst().Data != null)
            {
                m_aDiKuangWindowCom.windowData.fightNumLabel.SetCombatPowerStr((int)PlayerGameInfo.GetInst().Data.ManZhanLi);
            }

            // The same local holds each of the four counts in turn, so only one value is live at a
            // time.
            copper = PlayerGameInfo.GetInst().CurrencyInfo.currentGoldCoinsCount;
            if (!isShowOtherCopper && m_aDiKuangWindowCom != null && null != m_aDiKuangWindowCom.windowData
                && m_aDiKuangWindowCom.windowData.copperLabel.text != copper.ToString())
            {
                // Values of 100000 and above are integer-divided by 10000 with V appended; for
                // example 123456 becomes 12V, while 99999 stays 99999.
                returnStr = copper > 99999 ? copper / 10000 + "V" : copper.ToString();
                m_aDiKuangWindowCom.windowData.copperLabel.text = returnStr;
            }

            copper = PlayerGameInfo.GetInst().CurrencyInfo.bindGoldCoinsCount;
            // The bound copper label follows the same isShowOtherCopper flag as the main copper
            // label, so one override freezes both.
            if (!isShowOtherCopper && m_aDiKuangWindowCom != null && null != m_aDiKuangWindowCom.windowData
                && m_aDiKuangWindowCom.windowData.bindCopper.text != copper.ToString())
            {
                returnStr = copper > 99999 ? copper / 10000 + "V" : copper.ToString();
                m_aDiKuangWindowCom.windowData.bindCopper.text = returnStr;
            }

            copper = PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount;
            // Both jz labels follow isShowOtherJZ even though ShowOtherData writes only
            // jingzuanLabel.
            if (!isShowOtherJZ && m_aDiKuangWindowCom != null && null != m_aDiKuangWindowCom.windowData
                 && m_aDiKuangWindowCom.windowData.jingzuanLabel.text != copper.ToString())
            {
                returnStr = copper > 99999 ? copper / 10000 + "V" : copper.ToString();
                m_aDiKuangWindowCom.windowData.jingzuanLabel.text = returnStr;
            }

            copper = PlayerGameInfo.GetInst().CurrencyInfo.bindDiamondCount;
            if (!isShowOtherJZ && m_aDiKuangWindowCom != null && null != m_aDiKuangWindowCom.windowData
                 && m_aDiKuangWindowCom.windowData.bindJingZuan.text != copper.ToString())
            {
                returnStr = copper > 99999 ? copper / 10000 + "V" : copper.ToString();
                m_aDiKuangWindowCom.windowData.bindJingZuan.text = returnStr;
            }
        }

        public void ShowOrHideMainCamera(bool flag)
        {
            // The factory result is cast to ShowMainCamear. The flag is only stored in thisIsOpen;
            // it is not passed on the command.
            ShowMainCamear cmd = (ShowMainCamear)TEngineFactory.CreateCommand(CommandType.eCmdType_EnterShowMainCamear);
            thisIsOpen = flag;
            CommandManager.GetIns().VTriggerCommand(cmd);
        }
    }

}
