/*
 * Manages the movie window as a single instance kept in UIManager and created on first use. When
 * the prefab loads, it builds a MoviePlayWindow whose Init starts playback, and Close releases
 * that window. The movie window calls back through this manager to close itself and to fire
 * callback.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;


/// <summary>
/// Movie播放
/// </summary>
public class MoviePlayWindowManager : BaseUIWindowManager
{
    private MoviePlayWindow window;
    private MoviePlayWindowData data;

    public static MoviePlayWindowManager GetInstance()
    {
        if (UIManager.moviePlayWindowManager == null)
        {
            UIManager.moviePlayWindowManager = new MoviePlayWindowManager();
            UIManager.moviePlayWindowManager.VInit();
        }
        return UIManager.moviePlayWindowManager;
    }

    public override void VInit()
    {
        base.VInit();

        CanShowFullScreen = true;
        strWindowName = "UI/MoviePlayWindow";
        nUIdepth = 3;
        disPoseAllUI = false;
        WindowType = UIWindowType.MOVIE_PLAY;
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);

        // Uses the MoviePlayWindowData already present on the prefab, adds the window to the list
        // before Init starts playback, and puts the object on layer 19.
        if (null != m_aObj)
        {
            window = new MoviePlayWindow();
            data = m_aObj.GetComponent<MoviePlayWindowData>();

            tm = data;
            AddWindowToList(window);
            window.Init(data);

            TTools.SetLayer(m_aObj.transform, 19);
        }

        OnOpenCallBack();
    }

    /// <summary>
    /// The window is removed from the list and the base close runs before the window is cleaned,
    /// after which both fields are nulled.
    /// </summary>
    public override void Close()
    {
        RemoveWindowFromList(window);
        base.Close();
        if (window != null)
        {
            window.Clean();
            window = null;
        }
        data = null;
    }

    public delegate void callBackDelegate();

    public CallBackDelegate callback;
}
