/*
 * Singleton that shows a combat power change on the rolling display. The first change loads the
 * window, and later changes reuse it while it exists. Close cleans the window and drops it, so the
 * next change loads it again.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The rolling display of a combat power change; it closes itself once the count has run.
/// </summary>
public class ZhanLiScrollWindowManager : BaseUIWindowManager
{
    private static ZhanLiScrollWindowManager instance;
    private ZhanLiScrollWindow window;
    private ZhanLiScrollWindowData data;

    /// <summary>
    /// Created on first use, and VInit sets the window path and flags before any Open.
    /// </summary>
    public static ZhanLiScrollWindowManager GetInst()
    {
        if (instance == null)
        {
            instance = new ZhanLiScrollWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/ZhanLiScrollWindow";
        CanShowFullScreen = true;
        ShowWaitAnim = false;
    }

    /// <summary>
    /// Counts the change (positive up, negative down) on the display, opening it first if needed.
    /// </summary>
    public void ShowScrollZhanLi(int add)
    {
        // After Close, window is null, so the change goes through Open and reaches the window in
        // StartScroll.
        if (LoadOver && window != null)
        {
            window.StartScrollZhanLi(add);
            return;
        }
        Open(StartScroll, add);
    }

    private void StartScroll(object add)
    {
        // LoadResObjOk leaves window null when no object was loaded.
        if (window != null)
        {
            window.StartScrollZhanLi(add);
        }
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            data = UIObject.AddAndCreateConnection<ZhanLiScrollWindowData>(m_aObj);
            tm = data;
            window = new ZhanLiScrollWindow();
            // The data's repeating step reaches SetCurrZhanLi only through this link.
            data.scrollWindow = window;
            window.Init(data);
            AddWindowToList(window);
        }
        OnOpenCallBack();
    }

    public override void Close()
    {
        RemoveWindowFromList(window);
        base.Close();
        // Nulling window and data here makes the next ShowScrollZhanLi load the window anew.
        if (window != null)
        {
            window.Clean();
            window = null;
        }
        data = null;
    }
}
