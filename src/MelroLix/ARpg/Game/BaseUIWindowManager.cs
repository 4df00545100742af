/*
 * Base class for managers that each own one NGUI window prefab. Open first checks whether the
 * window may open on the current server and then registers the manager with UIWindowContorl. If
 * the manager was not yet registered, Open asks UIWindowContorl to load the prefab named by
 * strWindowName, and LoadResObjOk instantiates it, parents it and shifts its panel depths by
 * nUIdepth. If the manager was already registered, Open only shows the existing object and runs
 * the open callback. Full-screen windows hide the other windows while open and can also open the
 * DiKuang window, whose close event is wired to Close; CloseWindow reverses each of these steps
 * and ends with Clean.
 */
namespace MelroLix.ARpg.Game
{
    using UnityEngine;
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// strWindowName starts empty and serves as the load and unload key and as the instance name,
    /// so it has to hold the prefab name before Open runs.
    /// </summary>
    public class BaseUIWindowManager : TBaseClass
    {
        protected bool m_bShow;
        protected bool m_bOpen;
        protected bool m_bLoadOver;
        protected bool m_bFullScreen;
        protected bool m_bCanShowFullScreen;
        /// <summary>
        /// Only read when FullScreen is set: Open then also opens DiKuangWindowManager and adds
        /// Close to its close event list, so closing that window closes this one too.
        /// </summary>
        protected bool m_bLoadDiKuangWindow;
        /// <summary>
        /// Reset to false by every Open that passes CanOpenWindow and set to true by CloseWindow.
        /// </summary>
        protected bool m_bCacelOpenWindow;
        protected GameObject m_aObj;
        private Camera mainCamera;
        private UIRoot root;
        public CallBackDelegate openCallBack;
        protected object parameter;
        /// <summary>
        /// Component that distroy tears down: each public field is nulled through reflection before
        /// the component is destroyed.
        /// </summary>
        protected MonoBehaviour tm;
        protected int priority;
        protected UIWindowType m_eUIWindowType;
        /// <summary>
        /// When true, the first Open without a LoadWindowInfo shows the wait window, and
        /// CloseWaitWindow stops its animation after loading or on close.
        /// </summary>
        protected bool m_bWaitAnimWindow = true;
        /// <summary>
        /// Passed to ShowOrHideAllWindow when a full-screen window closes, choosing whether the
        /// other windows are shown again.
        /// </summary>
        protected bool m_bCloseShowWindow = true;
        protected string strWindowName = string.Empty;
        /// <summary>
        /// Added to the depth of every UIPanel in the instantiated prefab; with nUIdepth 10, panels
        /// at depths 0 and 2 end up at 10 and 12.
        /// </summary>
        public int nUIdepth = 1;
        /// <summary>
        /// Third argument to UnLoadWindow in CloseWindow; the failed-load branch of LoadResObjOk
        /// passes false instead.
        /// </summary>
        protected bool disPoseAllUI = true;
        /// <summary>
        /// Sub-windows ticked by VTick each frame; AddWindowToList keeps nulls and duplicates out.
        /// </summary>
        private List<UIWindow> m_iOpenWindowList = new List<UIWindow>();
        /// <summary>
        /// One-shot value read by Close and reset to true after it, so Close(false) only affects
        /// that single close.
        /// </summary>
        private bool operation = true;
        private MyJson.IJsonNode node;

        public bool IsShow
        {
            get
            {
                return this.m_bShow;
            }
            set
            {
                this.m_bShow = value;
            }
        }

        public bool IsOpen
        {
            get
            {
                return this.m_bOpen;
            }
            set
            {
                this.m_bOpen = value;
            }
        }

        public bool CloseShowWindow
        {
            get
            {
                return this.m_bCloseShowWindow;
            }
            set
            {
                this.m_bCloseShowWindow = value;
            }
        }

        public bool LoadOver
        {
            get
            {
                return this.m_bLoadOver;
            }
            set
            {
                this.m_bLoadOver = value;
            }
        }

        public GameObject AObj
        {
            get
            {
                return this.m_aObj;
            }
        }

        public bool ShowWaitAnim
        {
            get
            {
                return this.m_bWaitAnimWindow;
            }
            set
            {
                this.m_bWaitAnimWindow = value;
            }
        }

        public bool FullScreen
        {
            get
            {
                return this.m_bFullScreen;
            }
            set
            {
                this.m_bFullScreen = value;
            }
        }

        public bool CanShowFullScreen
        {
            get
            {
                return this.m_bCanShowFullScreen;
            }
            set
            {
                this.m_bCanShowFullScreen = value;
            }
        }

        public bool LoadDiKuangWindow
        {
            get
            {
                return this.m_bLoadDiKuangWindow;
            }
            set
            {
                this.m_bLoadDiKuangWindow = value;
            }
        }

        public bool CacelOpenWindow
        {
            get
            {
                return this.m_bCacelOpenWindow;
            }
            set
            {
                this.m_bCacelOpenWindow = value;
            }
        }

        public List<UIWindow> OpenWindowList
        {
            get
            {
                return this.m_iOpenWindowList;
            }
            set
            {
                this.m_iOpenWindowList = value;
            }
        }

        public UIWindowType WindowType
        {
            get
            {
                return this.m_eUIWindowType;
            }
            set
            {
                this.m_eUIWindowType = value;
            }
        }

        /// <summary>
        /// Every overload funnels into the virtual four-argument Open, passing null for the
        /// callback, parameter or info it does not take.
        /// </summary>
        public void Open()
        {
            if (!this.CanOpenWindow())
            {
                return;
            }            
            this.Open(null, null);
        }

        public void Open(LoadWindowInfo info)
        {
            if (!this.CanOpenWindow())
            {
                return;
            }            
            this.Open(null, null, info);
        }

        public void Open(CallBackDelegate openCallBack, object parameter)
        {
            if (!this.CanOpenWindow())
            {
                return;
            }
            

            this.Open(openCallBack, parameter, null);
        }

        /// <summary>
        /// Stores the callback and parameter for OnOpenCallBack, which runs here only when the
        /// manager is already registered; LoadResObjOk in this class does not call it, so after a
        /// fresh load the callback runs through SetOpenCallBack or a subclass.
        /// </summary>
        public virtual void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            if (!this.CanOpenWindow())
            {
                return;
            }
            this.openCallBack = openCallBack;
            this.parameter = parameter;
            // Clears the cancel mark that an earlier CloseWindow left behind.
            this.CacelOpenWindow = false;
            bool flag = false;
            if (this.FullScreen)
            {
                // flag is true when UIWindowContorl's need-close list holds this manager; the
                // other windows are then hidden here, and the later hide calls in Open and
                // LoadResObjOk are skipped.
                flag = this.GetWindowHideData();
                if (flag)
                {
                    UIWindowContorl.GetInstance().ShowOrHideAllWindow(false, true);
                }
                if (this.LoadDiKuangWindow)
                {
                    DiKuangWindowManager.GetInstance().Open();
                    // A subscription is added on each full-screen Open with LoadDiKuangWindow, and
                    // CloseWindow removes one.
                    DiKuangWindowManager.GetInstance().OnCloseEventList += new OnCloseEvent(this.Close);
                }
            }
            // The wait window is shown only on a first open, while IsOpen is still false, and only
            // when no LoadWindowInfo is given.
            if (!this.IsOpen && this.ShowWaitAnim)
            {   
                
                this.IsOpen = true;
                if (info == null)
                {
                    this.OpenWaitWindow();
                }
            }
            // IsOpen is set before the load starts; if Close runs while loading, IsOpen becomes
            // false and LoadResObjOk discards the loaded object.
            this.IsOpen = true;
            // When the manager is not registered yet it is added and the prefab load starts with
            // the window's priority; LoadResObjOk ends up handling the result either way.
            if (!UIWindowContorl.GetInstance().isOpenWindow(this))
            {
                UIWindowContorl.GetInstance().AddWindow(this);
                if (info == null)
                {                    
                    UIWindowContorl.GetInstance().LoadWindow(strWindowName, LoadResObjOk, priority);
                }
                else
                {
                    // SetCallBack hands LoadResObjOk to info, and info.OnResLoadOver is what the
                    // loader calls.
                    info.SetCallBack(LoadResObjOk);
                    UIWindowContorl.GetInstance().LoadWindow(this.strWindowName, info.OnResLoadOver, priority);
                }
            }
            else
            {
                // Reopening a registered window: hide the others unless flag already did it, then
                // show the existing object and run the callback.
                if (this.FullScreen && !flag)
                {
                    UIWindowContorl.GetInstance().ShowOrHideAllWindow(false, true);
                }
                this.ShowAndHide(true);
                this.OnOpenCallBack();
            }
        }

        /// <summary>
        /// On the battle server type, DOU_HUN, ROLE_INFO and VIP windows are refused with a
        /// localized system message; on any other server every window type may open.
        /// </summary>
        public bool CanOpenWindow()
        {
            if (GameKuaFu.GetInst().CurrServer == SERVER_TYPE.SERVER_TYPE_BATTLE)
            {
                switch (WindowType)
                {
                    case UIWindowType.DOU_HUN:
                    case UIWindowType.ROLE_INFO:
                    case UIWindowType.VIP:
                        SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前不能打开此界面"), false, false);
                        return false;
                    default:
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Commands are registered before listeners are attached to them.
        /// </summary>
        public override void VInit()
        {
            
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            // Ticks each sub-window added through AddWindowToList, in insertion order.
            for (int i = 0; i < OpenWindowList.Count; i++)
            {
                OpenWindowList[i].VTick(deltaTime);
            }
        }

        /// <summary>
        /// Returns at once when IsOpen is false, so a second Close, for example one from the
        /// DiKuang close event after a direct call, does not tear down twice.
        /// </summary>
        public virtual void Close()
        {
            if (!this.IsOpen)
            {
                return;
            }
            this.CloseWindow(this.operation);
            this.operation = true;
        }

        /// <summary>
        /// With operation false, a full-screen window closes without showing the other windows
        /// again.
        /// </summary>
        public void Close(bool operation)
        {
            this.operation = operation;
            this.Close();
            this.operation = true;
        }

        /// <summary>
        /// Hook called last by CloseWindow, after the instance is destroyed and the manager
        /// unregistered; empty in this class.
        /// </summary>
        public virtual void Clean()
        {

        }

        /// <summary>
        /// Unlike Close, this runs even when IsOpen is already false; default operation true
        /// restores the other windows for full-screen managers.
        /// </summary>
        public void CloseWindow(bool operation = true)
        {
            CloseWaitWindow();
            // State is cleared before destruction, so a load finishing later sees IsOpen false and
            // is discarded in LoadResObjOk.
            CacelOpenWindow = true;
            IsOpen = false;
            LoadOver = false;
            distroy();
            UIWindowContorl.GetInstance().UnLoadWindow(strWindowName, LoadResObjOk, disPoseAllUI);
            UIWindowContorl.GetInstance().RemoveWindow(this);
            if (this.FullScreen)
            {
                // Other windows are restored only when operation is true and the DiKuang window is
                // not open; CloseShowWindow picks show or hide.
                if (operation&&!DiKuangWindowManager.GetInstance().IsOpen)
                {
                    UIWindowContorl.GetInstance().ShowOrHideAllWindow(CloseShowWindow, false);
                }
                if (this.LoadDiKuangWindow)
                {
                    DiKuangWindowManager.GetInstance().OnCloseEventList -= new OnCloseEvent(this.Close);
                }

            }
            Clean();
        }

        /// <summary>
        /// GetFields without binding flags returns public fields, each set to null before the
        /// component is destroyed; m_aObj is detached from its parent first, so it leaves the
        /// hierarchy at once even though Unity's Destroy runs at frame end.
        /// </summary>
        private void distroy()
        {
            if (tm != null)
            {
                var memberInfos = tm.GetType().GetFields();
                foreach (var field in memberInfos)
                {
                    field.SetValue(tm, null);
                }
                GameObject.Destroy(tm);
                tm = null;
            }
            if (m_aObj != null)
            {
                m_aObj.transform.parent = null;
                GameObject.Destroy(m_aObj);
            }
        }

        /// <summary>
        /// Only full-screen managers are checked against the need-close list; any other manager
        /// returns false.
        /// </summary>
        private bool GetWindowHideData()
        {
            if (this.FullScreen)
            {
                List<BaseUIWindowManager> needCloseWindowList = UIWindowContorl.GetInstance().GetNeedCloseWindowList();
                return needCloseWindowList.Contains(this);
            }
            return false;
        }

        protected virtual void OnOpenCallBack()
        {
            if (this.openCallBack != null)
            {
                this.openCallBack(this.parameter);
            }
        }

        /// <summary>
        /// Replaces the stored callback; if the prefab is already loaded the callback runs at once,
        /// otherwise it waits for a later OnOpenCallBack call.
        /// </summary>
        public void SetOpenCallBack(CallBackDelegate callback, object parameter)
        {
            this.openCallBack = callback;
            this.parameter = parameter;
            if (this.LoadOver)
            {
                this.OnOpenCallBack();
            }
        }

        public void AddWindowToList(UIWindow window)
        {
            if (window == null)
            {
                return;
            }
            if (!this.OpenWindowList.Contains(window))
            {
                this.OpenWindowList.Add(window);
            }
        }

        public void RemoveWindowFromList(UIWindow window)
        {
            if (window == null)
            {
                return;
            }
            if (this.OpenWindowList.Contains(window))
            {
                this.OpenWindowList.Remove(window);
            }
        }

        /// <summary>
        /// IsShow is updated even when no instance exists yet, so a later load can read it.
        /// </summary>
        public virtual void ShowAndHide(bool bFlag)
        {
            this.IsShow = bFlag;
            if (null == this.m_aObj)
            {
                return;
            }
            this.m_aObj.SetActive(bFlag);
        }

        /// <summary>
        /// Loader callback: a null object, or a window closed while loading, releases the resource
        /// and drops the manager from m_ltWindowManager; otherwise the prefab is instantiated and
        /// LoadOver is set.
        /// </summary>
        protected virtual void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null || !this.IsOpen)
            {
                this.CloseWaitWindow();
                UIWindowContorl.GetInstance().UnLoadWindow(this.strWindowName, this.LoadResObjOk, false);
                UIWindowContorl.GetInstance().m_ltWindowManager.Remove(this);
            }
            else
            {
                if (this.FullScreen && !this.GetWindowHideData())
                {
                    UIWindowContorl.GetInstance().ShowOrHideAllWindow(false, true);
                }
                // The new instance is created first; any previous instance is then destroyed and
                // replaced by it.
                GameObject source = UnityEngine.Object.Instantiate(obj) as GameObject;
                if (this.m_aObj != null)
                {
                    UnityEngine.Object.Destroy(this.m_aObj);
                    this.m_aObj = null;
                }
                this.m_aObj = source;
                // The loader parameter is taken as the parent Transform; anything else becomes
                // null and leaves the instance at the scene root.
                this.m_aObj.transform.parent = parameter as Transform;
                // World position is zeroed and scale reset to one after parenting.
                this.m_aObj.transform.position = Vector3.zero;
                this.m_aObj.transform.localScale = Vector3.one;
                source.name = strWindowName;
                List<UIPanel> list = NGUITools.FindInChildren<UIPanel>(this.m_aObj);
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        list[i].depth += this.nUIdepth;
                    }
                }
                this.IsShow = true;
                this.LoadOver = true;
                this.CloseWaitWindow();
            }
        }

        /// <summary>
        /// Opens the wait window and starts its animation; CloseWaitWindow only stops the
        /// animation.
        /// </summary>
        public void OpenWaitWindow()
        {
            WaitWindowManager.GetInstance().Open();
            WaitWindowManager.GetInstance().WaitAnimCon(true);
        }

        /// <summary>
        /// Does nothing when ShowWaitAnim is false, matching Open, which shows the wait window only
        /// in that case.
        /// </summary>
        private void CloseWaitWindow()
        {
            if (this.ShowWaitAnim)
            {
                WaitWindowManager.GetInstance().WaitAnimCon(false);
            }
        }



        private void waitingwindow(object obj, ref bool cancelCallBack)
        {
            WaitWindowManager.GetInstance().WaitAnimCon(false);
        }

        /// <summary>
        /// When activating and go is not itself named strWindowName, each parent up to the top of
        /// the hierarchy is activated too, since an active object under an inactive parent stays
        /// hidden; deactivating touches go alone.
        /// </summary>
        public void Activity(GameObject go, bool activity = true)
        {
            if (go == null)
            {
                return;
            }
            NGUITools.SetActive(go, activity);
            if (activity)
            {
                Transform transform = go.transform.parent;
                string name = go.name;
                while (((transform != null) && !(name == this.strWindowName)))
                {
                    NGUITools.SetActive(transform.gameObject, activity);
                    transform = transform.parent;
                }
            }
        }

        /// <summary>
        /// Unity's Destroy takes effect at frame end, so the child count stays the same during the
        /// loop and every child is reached.
        /// </summary>
        public void DestroyChildren(GameObject go)
        {
            if (go != null)
            {
                for (int i = 0; i < go.transform.GetChildCount(); i++)
                {
                    UnityEngine.Object.Destroy(go.transform.GetChild(i).gameObject);
                }
            }
        }

        public void HideChildren(GameObject go)
        {
            if (go != null)
            {
                for (int i = 0; i < go.transform.GetChildCount(); i++)
                {
                    go.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Cached after the first lookup: finds the object named MainCamera and takes the first
        /// Camera in it or its children.
        /// </summary>
        public Camera GetMainCamera()
        {
            if (mainCamera == null)
            {
                GameObject gameObject = GameObject.Find("MainCamera");
                if (gameObject != null)
                {
                    mainCamera = NGUITools.FindInChildren<Camera>(gameObject)[0];
                }
            }
            return mainCamera;
        }

        /// <summary>
        /// Cached; searched from UICamera.mainCamera's object upward through its parents.
        /// </summary>
        public UIRoot GetUIRoot()
        {
            if (root == null)
            {
                root = NGUITools.FindInParents<UIRoot>(UICamera.mainCamera.gameObject);
            }
            return root;
        }

        /// <summary>
        /// Falls back to 1 when no UIRoot is found.
        /// </summary>
        public float GetPixelSizeAdjustment()
        {
            return (GetUIRoot() != null) ? GetUIRoot().pixelSizeAdjustment : 1f;
        }

        /// <summary>
        /// x and y are rounded to whole units, for example 10.6 to 11 and 10.4 to 10, while z is
        /// kept.
        /// </summary>
        public void SetControlPosition(GameObject control, Vector3 pos)
        {
            if (control == null)
            {
                return;
            }
            pos.x = Mathf.RoundToInt(pos.x);
            pos.y = Mathf.RoundToInt(pos.y);
            control.transform.localPosition = pos;
        }

        public GameObject GetControl(Window window, string controlName)
        {
            if (window == null)
            {
                return null;
            }
            return GetControlInChildren(window.gameObject, controlName);
        }

        /// <summary>
        /// controlName is a slash-separated path, and each segment is searched depth-first under
        /// the match for the previous one, so segments need not be direct children; for
        /// "Panel/Btn", the first Panel in obj's subtree, obj included, is found, then the first
        /// Btn under it.
        /// </summary>
        public GameObject GetControlInChildren(GameObject obj, string controlName)
        {
            if (obj == null)
            {
                return null;
            }
            Transform transform = null;
            string[] strArray = controlName.Split(new char[] { '/' });
            Transform trans = obj.transform;
            for (int i = 0; i < strArray.Length; i++)
            {
                trans = GetControlInChildren(trans, strArray[i]);
                if (trans == null)
                {
                    return null;
                }
                if (i == (strArray.Length - 1))
                {
                    transform = trans;
                }
            }
            if (transform != null)
            {
                return transform.gameObject;
            }
            return null;
        }

        /// <summary>
        /// Pre-order search: trans itself is tested first, then each child subtree in index order,
        /// returning the first name match.
        /// </summary>
        private static Transform GetControlInChildren(Transform trans, string controlName)
        {
            if (trans.name == controlName)
            {
                return trans;
            }
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform transform = GetControlInChildren(trans.GetChild(i), controlName);
                if (transform != null)
                {
                    return transform;
                }
            }
            return null;
        }

        public Vector3 GetControlSize(Window window, string controlName)
        {
            return GetControlSize(GetControl(window, controlName));
        }

        /// <summary>
        /// The size comes from the first source found, in this order: a UILabel's pixelSize, a
        /// UIMix's pixelSize, a UISprite's localScale, and finally the bounds of the widgets below;
        /// x and y are rounded, z kept.
        /// </summary>
        public Vector3 GetControlSize(GameObject control)
        {
            if (control == null)
            {
                return Vector3.zero;
            }
            bool flag = true;
            Vector3 zero = Vector3.zero;
            if (flag)
            {
                UILabel component = control.GetComponent<UILabel>();
                if (component != null)
                {
                    flag = false;
                    zero = component.pixelSize;
                }
            }
            if (flag)
            {
                UIMix mix = control.GetComponent<UIMix>();
                if (mix != null)
                {
                    flag = false;
                    zero = mix.pixelSize;
                }
            }
            if (flag)
            {
                UISprite sprite = control.GetComponent<UISprite>();
                if (sprite != null)
                {
                    flag = false;
                    zero = control.transform.localScale;
                }
            }
            if (flag)
            {
                zero = NGUIMath.CalculateRelativeWidgetBounds(control.transform).size;
            }
            zero.x = Mathf.RoundToInt(zero.x);
            zero.y = Mathf.RoundToInt(zero.y);
            return zero;
        }

        public void SetControlPosition(Window window, string controlName, float posX, float posY, float posZ)
        {
            SetControlPosition(GetControl(window, controlName), posX, posY, posZ);
        }

        /// <summary>
        /// Same rounding as the Vector3 overload, with z passed through.
        /// </summary>
        public void SetControlPosition(GameObject control, float posX, float posY, float posZ)
        {
            if (control == null)
            {
                return;
            }
            posX = Mathf.RoundToInt(posX);
            posY = Mathf.RoundToInt(posY);
            control.transform.localPosition = new Vector3(posX, posY, posZ);
        }

        /// <summary>
        /// Forwards to UIObject's static helper with the same arguments.
        /// </summary>
        protected T AddAndCreateConnection<T>(GameObject obj, UIObject uiObject = null) where T : Component
        {
            return UIObject.AddAndCreateConnection<T>(obj, uiObject);
        }

        /// <summary>
        /// Signature of the open callback; it receives the parameter given to Open or
        /// SetOpenCallBack.
        /// </summary>
        public delegate void CallBackDelegate(object parameter);
    }
}
