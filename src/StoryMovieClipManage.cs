using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;

/// <summary>
/// Plays the story movies (剧情动画): a movie prefab (PlayMovieObject or PlayMovieObject1) is
/// loaded, shown until its clip ends or the player skips it, and then the callback the caller
/// left is run: callBackFun with taskID (task hand-in or accept), callBackFun2 with iMsg (task
/// progress), callBackFun3 (the scene load). A movie played with isRecord is remembered per role
/// in PlayerPrefs, so isShowMovieClip(name, false) is true only until it has been shown.
/// </summary>
public class StoryMovieClipManage
{
    public delegate void TaskCallBack(int taskId);
    public delegate void TaskMsgCallBack(CommandSys iMsg, bool isShowMovieClip);

    private const string MOVIE_PATH = "ArtRes/Movie/{0}.prefab";
    private const string RECORD_KEY = "StoryMovie_{0}_{1}";

    private static StoryMovieClipManage instance;

    /// <summary>
    /// Story movies may play; off from leaving the game until the hero data comes again.
    /// </summary>
    public bool isShow = true;
    /// <summary>
    /// A movie was started and has not ended (it may still be loading).
    /// </summary>
    public bool isPlay;
    /// <summary>
    /// The movie is loaded and playing.
    /// </summary>
    public bool movieIsPlaying;
    /// <summary>
    /// The task whose movie plays; the hero's task pathing reads it and clears it.
    /// </summary>
    public int taskID;
    /// <summary>
    /// The hero's occupation, counted from 0.
    /// </summary>
    public int Occupation;
    public TaskCallBack callBackFun;
    public TaskMsgCallBack callBackFun2;
    public CommandSys iMsg;
    public System.Action callBackFun3;

    private string movieName = string.Empty;
    private bool isLockScreen;
    private bool isRecord;
    private GameObject movieObj;

    public static StoryMovieClipManage GetInstance()
    {
        if (instance == null)
        {
            instance = new StoryMovieClipManage();
        }
        return instance;
    }

    /// <summary>
    /// Whether the movie has (isShowed true) or has not (isShowed false) been shown to this role.
    /// </summary>
    public bool isShowMovieClip(string name, bool isShowed)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }
        return IsRecorded(name) == isShowed;
    }

    /// <summary>
    /// Loads and plays a movie. With lockScreen the lock screen with the skip button covers the
    /// game until the movie ends; with record the movie counts as shown once it ends. Returns false
    /// when there is no movie name or another movie is playing.
    /// </summary>
    public bool ShowMovie(string name, bool lockScreen, bool record)
    {
        if (string.IsNullOrEmpty(name) || isPlay)
        {
            return false;
        }
        movieName = name;
        isLockScreen = lockScreen;
        isRecord = record;
        isPlay = true;
        movieIsPlaying = false;
        if (isLockScreen)
        {
            LockSceneWindowManager.GetInstance().OpenLockScreen(1, null, null, 100, true);
            LockSceneWindowManager.GetInstance().SetTxtShow(true);
        }
        ResourceLoad.Load(string.Format(MOVIE_PATH, name), OnLoadMovieOver, null, name);
        return true;
    }

    /// <summary>
    /// Skips the movie (the skip button of the lock screen): it ends now, callbacks included.
    /// </summary>
    public void OverLoad()
    {
        if (!isPlay)
        {
            return;
        }
        PlayMovieObject player = movieObj != null ? movieObj.GetComponent<PlayMovieObject>() : null;
        PlayMovieObject1 player1 = movieObj != null ? movieObj.GetComponent<PlayMovieObject1>() : null;
        if (player != null)
        {
            player.controlMovieEnd();
        }
        else if (player1 != null)
        {
            player1.controlMovieEnd();
        }
        else
        {
            MovieEnd();
        }
    }

    /// <summary>
    /// Forgets the movie state when the player leaves the game: a playing movie is removed
    /// without its callbacks.
    /// </summary>
    public void ReData()
    {
        isPlay = false;
        movieIsPlaying = false;
        taskID = 0;
        callBackFun = null;
        callBackFun2 = null;
        callBackFun3 = null;
        iMsg = null;
        movieName = string.Empty;
        if (movieObj != null)
        {
            Object.Destroy(movieObj);
            movieObj = null;
        }
        if (isLockScreen)
        {
            isLockScreen = false;
            LockSceneWindowManager.GetInstance().CloseLockScreen();
        }
    }

    private void OnLoadMovieOver(string path, Object obj, object parameter, bool isPoolRes)
    {
        // A movie stopped while it was loading is not shown.
        if (!isPlay || (string)parameter != movieName)
        {
            return;
        }
        if (obj == null)
        {
            MovieEnd();
            return;
        }
        movieObj = Object.Instantiate(obj) as GameObject;
        PlayMovieObject player = movieObj.GetComponent<PlayMovieObject>();
        PlayMovieObject1 player1 = movieObj.GetComponent<PlayMovieObject1>();
        if (player != null)
        {
            player.playEndCallBack = MovieEnd;
        }
        else if (player1 != null)
        {
            player1.playEndCallBack = MovieEnd;
        }
        movieIsPlaying = true;
        if (isLockScreen)
        {
            LockSceneWindowManager.GetInstance().SetTxtShow(false);
        }
    }

    /// <summary>
    /// The movie ended: it is removed, the hero may move again and the waiting callbacks run.
    /// </summary>
    private void MovieEnd()
    {
        if (!isPlay)
        {
            return;
        }
        isPlay = false;
        movieIsPlaying = false;
        if (movieObj != null)
        {
            GameObject go = movieObj;
            movieObj = null;
            Object.Destroy(go);
        }
        if (isRecord)
        {
            PlayerPrefs.SetInt(GetRecordKey(movieName), 1);
        }
        if (isLockScreen)
        {
            isLockScreen = false;
            LockSceneWindowManager.GetInstance().CloseLockScreen();
        }
        SpiritInfo data = ActorsManager.Instance.SelfPawn != null ? ActorsManager.Instance.SelfPawn.Data : PlayerGameInfo.GetInst().Data;
        if (data != null)
        {
            data.SPRITE_SPECIAL_STATE[6] = false;
        }

        TaskCallBack fun = callBackFun;
        TaskMsgCallBack fun2 = callBackFun2;
        System.Action fun3 = callBackFun3;
        CommandSys msg = iMsg;
        callBackFun = null;
        callBackFun2 = null;
        callBackFun3 = null;
        iMsg = null;
        if (fun != null)
        {
            fun(taskID);
        }
        if (fun2 != null)
        {
            fun2(msg, false);
        }
        if (fun3 != null)
        {
            fun3();
        }
    }

    private bool IsRecorded(string name)
    {
        return PlayerPrefs.GetInt(GetRecordKey(name), 0) == 1;
    }

    private string GetRecordKey(string name)
    {
        int roleId = PlayerGameInfo.GetInst().Data != null ? PlayerGameInfo.GetInst().Data.IndexID : 0;
        return string.Format(RECORD_KEY, roleId, name);
    }
}
