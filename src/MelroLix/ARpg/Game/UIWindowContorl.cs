using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

/// <summary>
/// Keeps the list of window managers that are open (registered by BaseUIWindowManager.Open),
/// loads and unloads their prefabs under the UI camera, and hides, shows or closes them together.
/// </summary>
public class UIWindowContorl
{
    private static UIWindowContorl instance;

    /// <summary>
    /// Managers of the open windows, in the order they were opened.
    /// </summary>
    public List<BaseUIWindowManager> m_ltWindowManager = new List<BaseUIWindowManager>();

    /// <summary>
    /// Full-screen windows that hide the other windows as soon as they are asked to open instead
    /// of when their prefab has loaded. None is listed by default.
    /// </summary>
    private List<BaseUIWindowManager> m_ltNeedCloseWindow = new List<BaseUIWindowManager>();

    private Camera m_uiCamera;

    public static UIWindowContorl GetInstance()
    {
        if (instance == null)
        {
            instance = new UIWindowContorl();
        }
        return instance;
    }

    /// <summary>
    /// The NGUI camera every window is placed under.
    /// </summary>
    public Camera UiCamera
    {
        get
        {
            return m_uiCamera;
        }
    }

    /// <summary>
    /// True while an open window is a full-screen one.
    /// </summary>
    public bool IsFullScreenOpened
    {
        get
        {
            for (int i = 0; i < m_ltWindowManager.Count; i++)
            {
                if (m_ltWindowManager[i].FullScreen && m_ltWindowManager[i].IsOpen)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Builds the UI root ("UI Root" with its child "Camera") once; later calls do nothing.
    /// </summary>
    public void Init()
    {
        if (m_uiCamera != null)
        {
            return;
        }
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        Object.DontDestroyOnLoad(root);
        GameObject camera = new GameObject("Camera");
        camera.transform.parent = root.transform;
        m_uiCamera = camera.AddComponent<Camera>();
        // The UI camera looks straight at the UI, one UI unit a pixel, as the first scene sets it.
        m_uiCamera.orthographic = true;
        m_uiCamera.orthographicSize = Screen.height / 2f;
        camera.AddComponent<UICamera>();
    }

    public void VTick(float deltaTime)
    {
        List<BaseUIWindowManager> list = new List<BaseUIWindowManager>(m_ltWindowManager);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].VTick(deltaTime);
        }
    }

    /// <summary>
    /// Loads a window prefab; onLoadOver gets it with the UI camera's transform as parameter, the
    /// parent the window is placed under.
    /// </summary>
    public void LoadWindow(string strWindowName, AssetNode.OnLoadOver onLoadOver, int priority)
    {
        ResourceLoad.Load(strWindowName, onLoadOver, null, m_uiCamera.transform, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, priority);
    }

    /// <summary>
    /// Releases a window prefab loaded for onLoadOver; disposeAllUI releases it at once.
    /// </summary>
    public void UnLoadWindow(string strWindowName, AssetNode.OnLoadOver onLoadOver, bool disposeAllUI)
    {
        ResourceLoad.UnLoadAssetBundle(strWindowName, onLoadOver, disposeAllUI);
    }

    public void AddWindow(BaseUIWindowManager window)
    {
        if (!m_ltWindowManager.Contains(window))
        {
            m_ltWindowManager.Add(window);
        }
    }

    public void RemoveWindow(BaseUIWindowManager window)
    {
        m_ltWindowManager.Remove(window);
    }

    public bool isOpenWindow(BaseUIWindowManager window)
    {
        return m_ltWindowManager.Contains(window);
    }

    /// <summary>
    /// Shows or hides every open window. With bFullScreen (a full-screen window opening), the
    /// windows that may show over a full-screen one are left alone.
    /// </summary>
    public void ShowOrHideAllWindow(bool bShow, bool bFullScreen = false)
    {
        List<BaseUIWindowManager> list = new List<BaseUIWindowManager>(m_ltWindowManager);
        for (int i = 0; i < list.Count; i++)
        {
            if (bFullScreen && list[i].CanShowFullScreen)
            {
                continue;
            }
            list[i].ShowAndHide(bShow);
        }
    }

    /// <summary>
    /// Shows or hides every open window except those in exceptList.
    /// </summary>
    public void ShowOrHideAllWindow(bool bShow, List<BaseUIWindowManager> exceptList)
    {
        List<BaseUIWindowManager> list = new List<BaseUIWindowManager>(m_ltWindowManager);
        for (int i = 0; i < list.Count; i++)
        {
            if (exceptList != null && exceptList.Contains(list[i]))
            {
                continue;
            }
            list[i].ShowAndHide(bShow);
        }
    }

    /// <summary>
    /// Closes every open window except those in exceptList. A window closed meanwhile by another
    /// one's close is skipped.
    /// </summary>
    public void CloseAllWindow(List<BaseUIWindowManager> exceptList)
    {
        List<BaseUIWindowManager> list = new List<BaseUIWindowManager>(m_ltWindowManager);
        for (int i = 0; i < list.Count; i++)
        {
            if (exceptList != null && exceptList.Contains(list[i]))
            {
                continue;
            }
            if (!m_ltWindowManager.Contains(list[i]))
            {
                continue;
            }
            list[i].Close();
        }
    }

    /// <summary>
    /// Closes every open window but the special ones.
    /// </summary>
    public void CloseNormalWindow()
    {
        CloseAllWindow(GetSpecialWindowList());
    }

    /// <summary>
    /// Lets every open window's manager clean its state.
    /// </summary>
    public void AllWindowClean()
    {
        List<BaseUIWindowManager> list = new List<BaseUIWindowManager>(m_ltWindowManager);
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Clean();
        }
    }

    /// <summary>
    /// Closes, and so unloads, every open window.
    /// </summary>
    public void UnLoadAllWindow()
    {
        UnLoadAllWindow(null);
    }

    /// <summary>
    /// Closes, and so unloads, every open window except those in exceptList.
    /// </summary>
    public void UnLoadAllWindow(List<BaseUIWindowManager> exceptList)
    {
        CloseAllWindow(exceptList);
    }

    public List<BaseUIWindowManager> GetNeedCloseWindowList()
    {
        return m_ltNeedCloseWindow;
    }

    /// <summary>
    /// A new list of the open windows that stay when the others are closed: the main window,
    /// chat, health bars, the wait overlay and system messages. Callers add to it and remove
    /// from it freely.
    /// </summary>
    public List<BaseUIWindowManager> GetSpecialWindowList()
    {
        List<BaseUIWindowManager> list = new List<BaseUIWindowManager>();
        for (int i = 0; i < m_ltWindowManager.Count; i++)
        {
            switch (m_ltWindowManager[i].WindowType)
            {
                case UIWindowType.MAIN:
                case UIWindowType.CHAT:
                case UIWindowType.HEALTH:
                case UIWindowType.WAIT:
                case UIWindowType.SYSTEM_MESSAGE:
                    list.Add(m_ltWindowManager[i]);
                    break;
                default:
                    break;
            }
        }
        return list;
    }
}
