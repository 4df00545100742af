/*
 * Loads the message window as a singleton, builds a MessageWindow over the MessageWindowData
 * component of the loaded object, and routes every AddNewMessage call through the static
 * OnAddNewMessage delegate. Close unhooks the window and sets the delegate to null, so messages
 * added after that are dropped until the window opens again.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// 飘字管理：伤害、经验、buff、属性变化等飘字。消息交给 MessageWindow 显示（它在打开时登记
/// OnAddNewMessage），并为它把飘字放到屏幕上的位置。
/// </summary>
public class MessageManager : BaseUIWindowManager
{
    public delegate void AddNewMessageDelegate(string inDex, string type, string tag, string Numint, Vector3 pos, Transform trans);

    /// <summary>
    /// Set by the open MessageWindow; messages sent while no window listens are dropped.
    /// </summary>
    public static AddNewMessageDelegate OnAddNewMessage;

    private static MessageManager m_iInstance;

    private MessageWindow messageWindow;
    private MessageWindowData data;

    public MessageManager()
    {
    }

    public static MessageManager GetInst()
    {
        if (m_iInstance == null)
        {
            m_iInstance = new MessageManager();
            // VInit runs once, right after construction, so the window name, depth and screen
            // flags are set before any Open.
            m_iInstance.VInit();
        }
        return m_iInstance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/MessageWindow";
        nUIdepth = -10;
        FullScreen = false;
        CanShowFullScreen = true;
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);

        // If m_aObj is null, no window is built, yet OnOpenCallBack below still runs.
        if (null != m_aObj)
        {
            messageWindow = new MessageWindow();
            data = UIObject.AddAndCreateConnection<MessageWindowData>(m_aObj);
            tm = data;
            messageWindow.Init(data);
            AddWindowToList(messageWindow);
        }

        OnOpenCallBack();
    }

    public override void Close()
    {
        RemoveWindowFromList(messageWindow);

        base.Close();

        if (messageWindow != null)
        {
            messageWindow.Clean();
            messageWindow = null;
        }
        data = null;
        OnAddNewMessage = null;
    }

    /// <summary>
    /// 添加一条飘字，trans 为飘字跟随的挂点（头顶 hud）
    /// </summary>
    public void AddNewMessage(string inDex, string type, string tag, string Numint, Transform trans)
    {
        if (OnAddNewMessage != null)
        {
            // The position argument is always Vector3.zero from this method, so callers give only
            // the transform.
            OnAddNewMessage(inDex, type, tag, Numint, Vector3.zero, trans);
        }
    }

    /// <summary>
    /// Places a message at a screen point given from the top left corner (y grows downward).
    /// </summary>
    public void SetControlScreenPosition(GameObject control, float x, float y)
    {
        if (control == null || UICamera.mainCamera == null)
        {
            return;
        }
        // Screen space has y growing upward from the bottom, so y is flipped: on a screen 720
        // high, y = 100 from the top becomes 620.
        Vector3 world = UICamera.mainCamera.ScreenToWorldPoint(new Vector3(x, Screen.height - y, 0f));
        Vector3 local = control.transform.localPosition;
        control.transform.position = world;
        // Setting the world position also changes the local z, so the saved local z is put back to
        // keep the control's depth in its parent.
        control.transform.localPosition = new Vector3(control.transform.localPosition.x, control.transform.localPosition.y, local.z);
    }

    /// <summary>
    /// 场景主摄像机，用来把挂点投影到屏幕
    /// </summary>
    public Camera GetMainCamera()
    {
        return Camera.main;
    }
}
