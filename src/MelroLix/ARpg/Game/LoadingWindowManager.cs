/*
 * Runs the full-screen loading window, created lazily as a singleton on UIManager. Open disables
 * the joystick if the main window is showing. LoadResObjOk builds a LoadingWindow from the loaded
 * prefab and applies the game font; when the network reports connected, it also fills in a
 * level-based tip and loads a walking guide model under data.role. LoadOver stays false during
 * setup and becomes true only once the window exists, so setters called before then have no
 * effect. Close fires CloseLoadingWindow, restores the joystick, drops the window and unloads the
 * guide model bundle.
 */
namespace MelroLix.ARpg.Game
{
    using MelroLix.ARpg.Config;
    using MelroLix.ARpg.Engine;
    using MelroLix.ARpg.GameInfo;
    using MelroLix.ARpg.GameInfo.Table;
    using UnityEngine;
    using ZLib;

    public class LoadingWindowManager : BaseUIWindowManager
    {
        private LoadingWindow window;
        private LoadingWindowData data;
        public bool AtBegin = true;
        private bool tableLoaded;
        public OnCloseWindowEvent CloseLoadingWindow;
        private GameObject g1;
        private GameObject g2;
        private GameObject g3;
        private string PATH = "gameres/LoadingMessage.txt";
        private bool addGo;
        private bool firstRun;
        private string loadingRPPic1 = "ArtRes/UIRes/Public/Textures/UI/Loading_f11.prefab";
        private string loadingRPPic2 = "ArtRes/UIRes/Public/Textures/UI/Loading_f21.prefab";
        private string loadingRPPic3 = "ArtRes/UIRes/Public/Textures/UI/Loading_f31.prefab";

        public LoadingWindowManager()
        {
        }

        public static LoadingWindowManager GetInst()
        {
            if (UIManager.loadingWindowManager == null)
            {
                UIManager.loadingWindowManager = new LoadingWindowManager();
                UIManager.loadingWindowManager.VInit();
            }
            return UIManager.loadingWindowManager;
        }

        /// <summary>
        /// Empty override, so base show/hide toggling never applies to this window.
        /// </summary>
        public override void ShowAndHide(bool bFlag)
        {
        }

        public override void VInit()
        {
            // base.VInit runs before these assignments, so the values below are the ones left in
            // place.
            base.VInit();
            base.strWindowName = "UI/LoadingWindow";
            base.nUIdepth = 5000;
            base.disPoseAllUI = false;
            base.FullScreen = true;
            base.LoadDiKuangWindow = false;
            base.WindowType = UIWindowType.LOADING;
        }

        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
            if (MainWindowManager.GetInstance().IsShow)
            {
                MainWindowManager.GetInstance().JoystickActive = false;
            }
        }

        // 加载配置表
        /// <summary>
        /// 加载配置表
        /// </summary>
        public void loadTxt() {
            // 表没有加载完则加载一次  
            if (!tableLoaded) {
                // tableLoaded is set before the request starts, so a second call does nothing even
                // if the first load has not finished.
                tableLoaded = true;
                // The path is DOWNLOAD_XML_PATH plus gameres/LoadingMessage.txt;
                // LoadResourceFormText hands the returned text to the loading-tip table.
                ResourceLoad.GetIns().LoadTable(ConstantConfig.DOWNLOAD_XML_PATH + PATH, LoadResourceFormText, null);
            }
        }

        private void LoadResourceFormText(string text, object obj) {
            TableManager.TableInitLoadingTxtContent(text);
        }

        public override void Close()
        {
            // Subscribers are notified before any teardown, while window is still set.
            if (this.CloseLoadingWindow != null)
            {
                this.CloseLoadingWindow();
            }
            base.RemoveWindowFromList(this.window);
            base.Close();
            if (MainWindowManager.GetInstance().IsShow)
            {
                MainWindowManager.GetInstance().JoystickActive = true;
            }
            if (this.window != null)
            {
                this.window.Clean();
                this.window = null;
            }
            this.data = null;

            //卸载指引模型
            int modelId = 6064;
            // Unloads the same model path that loadGuideRoleModel loads, even if the model was
            // never requested.
            string path = TableManager.GetModelPathById(modelId);
            ResourceLoad.UnLoadAssetBundle(path, OnGuideRoleModelLoadOver, false);
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            // LoadOver is held false during setup so setters do not reach a half-built window; if
            // m_aObj is null it stays false.
            LoadOver = false;
            if (null != this.m_aObj)
            {
                this.data = UIObject.AddAndCreateConnection<LoadingWindowData>(this.m_aObj);

                for (int i = 0; i < data.font_text.Length; i++)
                {
                    if (data.font_text[i] != null && LoadRESManager.GetIns().gameFont != null)
                    {
                        data.font_text[i].trueTypeFont = LoadRESManager.GetIns().gameFont;
                    }
                }

                data.m_iLabel.text = StringUtil.GetText("守门斗者正在验证您的斗气等级，请稍候");

                this.tm = this.data;
                // An existing window is reused, so only the first load adds it to the window list.
                if (this.window == null)
                {
                    this.window = new LoadingWindow();
                    this.window.Init(this.data);
                    base.AddWindowToList(this.window);
                }
                // Connected sessions get a tip text, AddTipsGoPic(true) and the guide model;
                // otherwise only AddTipsGoPic(false) runs.
                if (this.Net.ConnectStatus)
                {
                    this.window.SetRodomTxt(this.GetRondomTxt());
                    this.window.AddTipsGoPic(true);
                    this.loadGuideRoleModel();
                }
                else
                {
                    this.window.AddTipsGoPic(false);
                }
                LoadOver = true;
            }
            // Callbacks run even when m_aObj is null. After them, the first-time login flag is
            // cleared and the version labels are set, which reach the window only when LoadOver is
            // true.
            this.OnOpenCallBack();

            LoginHelper.GetInstace().LoginGameFirstTime = false;
            setVersion(FileUnZipManager.GetIns().verNum, FileUnZipManager.GetIns().NewestVerNum);
        }

        private void loadGuideRoleModel()
        {
            if (window == null || data == null)
            {
                return;
            }

            int modelId = 6064;
            string path = TableManager.GetModelPathById(modelId);
            ResourceLoad.Load(path, OnGuideRoleModelLoadOver);
        }

        private void OnGuideRoleModelLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            // The window may have closed during the asynchronous load; in that case the result is
            // not used.
            if (obj == null || window == null || data == null)
            {
                return;
            }

            GameObject actorModelObj = UnityEngine.Object.Instantiate(obj) as GameObject;
            if (actorModelObj == null)
            {
                return;
            }

            // The model is parented under data.role at scale 100, turned 90 degrees on Y and set
            // to layer 19; its child 0 must exist or GetChild throws.
            actorModelObj.transform.parent = data.role.transform;
            actorModelObj.transform.localScale = new Vector3(100, 100, 100);
            actorModelObj.transform.localPosition = Vector3.zero;
            actorModelObj.transform.rotation = Quaternion.Euler(0, 90, 0);
            TTools.SetLayerModel(actorModelObj.transform, 19);

            GameObject gameObj = actorModelObj.transform.GetChild(0).gameObject;
            var animation = gameObj.GetComponentInChildren<Animation>();
            if (animation == null)
            {
                return;
            }

            // The walk clip loops; a missing Animation leaves the model static.
            animation.wrapMode = WrapMode.Loop;
            animation.Play("walk");
        }

        /// <summary>
        /// Uses the player's level when player data exists; without it, asks for level 0 with the
        /// true flag.
        /// </summary>
        public string GetRondomTxt() {
            SpiritInfo ator = PlayerGameInfo.GetInst().Data;
            if (ator != null) {
                float mlevel = ator.Level;
                return TableManager.GetLoadingTxtByLevel(mlevel, false);
            }
            return TableManager.GetLoadingTxtByLevel(0, true);
        }

        /// <summary>
        /// Each of these setters forwards to window only when LoadOver is true, so calls made
        /// during loading are dropped.
        /// </summary>
        public void SetProgress(float fProgress)
        {
            if (LoadOver)
                this.window.SetProgress(fProgress);
        }

        public void SetText(string strText)
        {
            if (LoadOver)
                this.window.SetText(strText);
        }

        public void SetTipsText(string strText)
        {
            if (LoadOver)
                this.window.SetTipsText(strText);
        }

        public void UnZipView()
        {
            if (LoadOver)
            {
                // 隐藏经验条和进度条
                this.window.setUnZip();
                hideMidTips();
            }
        }

        public void hideMidTips()
        {
            if (LoadOver)
                this.window.hideMidTips();
        }

        public void ShowUpdateWindow(int state, System.Action call, string str)
        {
            if (LoadOver)
                this.window.ShowUpdateWindow(state, call, str);
        }

        public void AddCallBack(System.Action call)
        {
            if (LoadOver)
                this.window.SetCallBack(call);
        }
        public void showDefault() {
            if(LoadOver)
                this.window.DefaultView();
        }


        public void setVersion( string cur, string last)
        {
            if(LoadOver)
                this.window.setVersion(cur, last);
        }

        public delegate void OnCloseWindowEvent();
    }
}
