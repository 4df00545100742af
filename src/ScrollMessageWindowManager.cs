/*
 * Shows scrolling messages through a window that registers addOrUpdateMsg after it loads. Msg
 * delivers straight to that delegate once the window has loaded. Before then, Msg queues the
 * message and its colour in two parallel lists and opens the window if it is closed. LoadResObjOk
 * builds the window, replays the queue through the delegate and clears it. Close drops the window,
 * its data and both delegates, so the next Msg queues again and reopens the window.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The stack of scrolling messages at the left. The window registers addOrUpdateMsg and
/// addOrUpdateMsgCellFly once loaded; messages given before that are shown when it loads.
/// </summary>
public class ScrollMessageWindowManager : BaseUIWindowManager
{
    public delegate void MsgDelegate(string msg, string color);

    private static ScrollMessageWindowManager instance;
    private ScrollMessageWindow window;
    private ScrollMessageWindowData data;
    /// <summary>
    /// Parallel to pendingColor: index i of each list holds one queued message and its colour. Msg
    /// adds to both lists together, and LoadResObjOk clears them together.
    /// </summary>
    private List<string> pendingMsg = new List<string>();
    private List<string> pendingColor = new List<string>();

    public MsgDelegate addOrUpdateMsg;
    public MsgDelegate addOrUpdateMsgCellFly;

    public static ScrollMessageWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new ScrollMessageWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/ScrollMessageWindow";
        CanShowFullScreen = true;
        ShowWaitAnim = false;
    }

    /// <summary>
    /// Adds a message to the stack; color is an NGUI colour prefix such as "[ff4242]", or null.
    /// </summary>
    public void Msg(string msg, string color)
    {
        // Queued entries and delegate calls get an empty string rather than null.
        if (color == null)
        {
            color = string.Empty;
        }
        // Both conditions must hold. After Close, the delegate is null again, so messages are
        // queued until a new window registers its handler.
        if (LoadOver && addOrUpdateMsg != null)
        {
            addOrUpdateMsg(msg, color);
            return;
        }
        pendingMsg.Add(msg);
        pendingColor.Add(color);
        // A window that is already open, or still loading, is not opened again; its LoadResObjOk
        // will replay the queue.
        if (!IsOpen)
        {
            Open();
        }
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            data = UIObject.AddAndCreateConnection<ScrollMessageWindowData>(m_aObj);
            tm = data;
            window = new ScrollMessageWindow();
            // Init runs before the replay below so the window can register addOrUpdateMsg first.
            window.Init(data);
            AddWindowToList(window);
            for (int i = 0; i < pendingMsg.Count; i++)
            {
                addOrUpdateMsg(pendingMsg[i], pendingColor[i]);
            }
        }
        // The queue is cleared even when no object was loaded, so those messages are dropped.
        pendingMsg.Clear();
        pendingColor.Clear();
        OnOpenCallBack();
    }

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
        // Without this, Msg would keep calling into the cleaned window instead of queueing and
        // reopening.
        addOrUpdateMsg = null;
        addOrUpdateMsgCellFly = null;
    }
}
