/*
 * Owns one lock-scene window, created lazily by GetInstance and stored on UIManager.
 * OpenLockScreen records the depth and jump-button choice, turns off the joystick and asks the
 * base class to load the prefab. LoadResObjOk then builds a LockSceneWindow from the loaded
 * object, and the open callback applies alpha, the click callback, panel depth and button
 * visibility. Close tears the window down and resets depth, button and login-tip flags to their
 * defaults; CloseLockScreen also turns the joystick back on.
 */
using UnityEngine;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using ZLib;

public class LockSceneWindowManager : BaseUIWindowManager
{
	private float _lockSceneObjectAlpha;
	private LockSceneWindow _window;
	public LockSceneWindowData data;
	private bool isShowBtn=false;
	private int depth = 100;
	public bool beTipsWindowClose = true;
	public bool isShowLoginWaitTips;

    public LockSceneWindowManager()
	{
	}

	public LockSceneWindowData GetWindowData()
	{
		if (data == null)
		{
			return null;
		}
		return data;
	}

	public static LockSceneWindowManager GetInstance()
	{
		if (UIManager.lockSceneWindowManager == null)
		{
			UIManager.lockSceneWindowManager = new LockSceneWindowManager();
			// VInit runs once, right after construction, so name, depth and window type are set
			// before any Open.
			UIManager.lockSceneWindowManager.VInit();
		}
		return UIManager.lockSceneWindowManager;
	}

	public override void VInit ()
	{
		strWindowName = "UI/CommonyapingWindow";
		FullScreen = false;
		nUIdepth = depth;
		ShowWaitAnim = false;
		disPoseAllUI = false;
		CanShowFullScreen = true;
		WindowType = UIWindowType.LOCK_SCENE;
		base.VInit();
	}

	/// <summary>
	/// uiDepth goes into both depth fields now so the base load uses it, and the open callback
	/// reapplies it to the UIPanel once the prefab exists; for example, uiDepth 300 gives panel
	/// depth 300 until Close resets it to 100.
	/// </summary>
	public void OpenLockScreen(float lockSceneObjectAlpha = 1, System.Action clickLockScreenCallBack = null, 
	                           BaseUIWindowManager.CallBackDelegate callBackOpen = null, int uiDepth = 100, bool isShowJumpBtn = false)
	{
		depth = uiDepth;
		nUIdepth = depth;
		isShowBtn = isShowJumpBtn;
		// 开启时候关闭摇杆
		MainWindowManager.GetInstance().JoystickActive = false;
		// Runs after loading; if _window is still null, no alpha, click handler or depth is
		// applied.
		BaseUIWindowManager.CallBackDelegate callOpen = delegate(object parameter) {
			if (_window != null)
			{
				_window.setLockSceneObjectAlpha (lockSceneObjectAlpha);
				_window.AddClickEvent (clickLockScreenCallBack);
				if (callBackOpen != null) {
					callBackOpen.Invoke (null);
				}
				if (_window._windowData != null) {
					_window._windowData.GetComponent<UIPanel> ().depth = this.depth;
				}
				if (_window._windowData != null && _window._windowData.jumpBtn != null)
				{
					_window._windowData.jumpBtn.SetActive(this.isShowBtn);
				}
			}
		};
		Open(callOpen, null, null);
		// beTipsWindowClose becomes false only when a caller passes callBackOpen, and Close sets
		// it back to true.
		if (callBackOpen != null) {
			beTipsWindowClose = false;
		}
	}

	public void SetTxtShow(bool b)
	{
		if (_window != null && _window._windowData != null && _window._windowData.loadTxt != null)
		{
			_window._windowData.loadTxt.gameObject.SetActive(b);
			if (b)
			{
				_window._windowData.loadTxt.text = StringUtil.GetText("[b0f5ff]动画加载中，请您耐心等待...");
			}
		}
	}

	public void ShowLoginWaitLockScene()
	{
		isShowLoginWaitTips = true;
		Open();
	}

	public void SetBtnShow(bool b)
	{
		if (_window != null && _window._windowData != null && _window._windowData.jumpBtn != null)
		{
			_window._windowData.jumpBtn.gameObject.SetActive(b);
		}
	}

	public void LockSceneOpenCallBack(object param)
	{
		if (LoadOver)
        {
			_window._windowData.GetComponent<UIPanel>().depth = 5;
			this.depth = 5;
		}
	}

	public void SevenDayCallBack(object param)
	{
		if (LoadOver)
        {
			_window._windowData.GetComponent<UIPanel>().depth = 5;
			this.depth = 5;
			_window._windowData.lockSceneObject.transform.localPosition = Vector3.zero;
		}
	}

	public void CloseLockScreen()
	{
		Close();
		MainWindowManager.GetInstance().JoystickActive = true;
	}

	public override void Close ()
	{
		if (_window != null)
		{
			_window.Close(true);
			_window.Clean();
			_window = null;
			data = null;
		}

		isShowLoginWaitTips = false; 
		depth = 100;
		nUIdepth = 100;
		isShowBtn = false;
		base.Close ();
		beTipsWindowClose = true;
	}

	protected override void LoadResObjOk (string path, Object obj, object parameter, bool isPoolRes)
	{
		base.LoadResObjOk (path, obj, parameter, isPoolRes);
		if (null != m_aObj)
		{
			TTools.SetLayer(m_aObj.transform, 19);
			// The layer is set on the whole hierarchy before the data component is attached; the
			// loading text starts hidden, and the login tips show only if ShowLoginWaitLockScene
			// set its flag before the load.
			data = UIObject.AddAndCreateConnection<LockSceneWindowData>(m_aObj, null);	
			this.tm = data;
			_window = new LockSceneWindow();
			_window.Init(data);
			SetTxtShow(false);

            if(isShowLoginWaitTips)
            {
                _window._windowData.loginWaitTips.gameObject.SetActive(true);
            }

            if (_window._windowData.jumpBtn != null)
            {
                _window._windowData.jumpBtn.SetActive(isShowBtn);
            }

        }
		// OnOpenCallBack runs even when no object was loaded, which is why the callback from
		// OpenLockScreen checks _window for null.
		OnOpenCallBack();
	}

	public override void Open (BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
	{
		base.Open(openCallBack, parameter, info);
	}

	public void SetLockSceneAlpha(float alpha)
	{
		if (_window != null)
		{
			_window.setLockSceneObjectAlpha(alpha);
		}
	}
}
