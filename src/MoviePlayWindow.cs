/*
 * Plays a full-screen movie once the window is initialised, with hidden controls and a black
 * background, and resets the "first" preference to 0. After a 10-second delay, stop closes the
 * manager and invokes its callback with null.
 */
using UnityEngine;
using ZLib;

public class MoviePlayWindow : UIWindow
{
    public MoviePlayWindow()
    {
    }

    public override void Init(Window data)
    {
        base.Init();
        PlayerPrefs.SetInt("first", 0);
        Handheld.PlayFullScreenMovie("movie.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        Tick.AddDelayCallback(stop, 10f);
        initListener();
    }

    //关闭
    public override void Close(bool byuser)
    {
        base.Close(byuser);
        removeListener();
    }

    //打开
    public override void Open(bool byuser)
    {
        base.Open(byuser); initListener();
    }

    private void initListener()
    {
    }


    private void removeListener()
    {
    }

    void onClick(GameObject go)
    {
    }

    /// <summary>
    /// Runs once from the delayed callback set in Init; the callback is read from the manager after
    /// Close, so it survives the close.
    /// </summary>
    private void stop()
    {
        LoginHelper.GetInstace().Dadian(14);
        MoviePlayWindowManager.GetInstance().Close();
        if (MoviePlayWindowManager.GetInstance().callback != null)
        {
            MoviePlayWindowManager.GetInstance().callback(null);
        }
    }
}
