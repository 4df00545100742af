/*
 * Lazily creates one window manager and, when its prefab has loaded, connects the window's
 * widgets, wires its three buttons and reports the open. VInit must run before loading, since it
 * sets the window path and flags; GetInstance runs it once, on first creation.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The dialog the back key opens: confirm quits the game, cancel and close return to it.
/// </summary>
public class AndroidBackWindowManager : BaseUIWindowManager
{
    private static AndroidBackWindowManager instance;
    private AndroidBackWindowData data;

    public static AndroidBackWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new AndroidBackWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/AndroidBackWindow";
        CanShowFullScreen = true;
        ShowWaitAnim = false;
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            // Widgets are connected and buttons wired only when the prefab object exists;
            // OnOpenCallBack still runs when it does not.
            data = UIObject.AddAndCreateConnection<AndroidBackWindowData>(m_aObj);
            // The background is made 300 units larger than the screen in each dimension, so
            // 1280x720 gives 1580x1020.
            tm = data;
            // The background catches every tap around the dialog.
            data.bgBC.size = new Vector3(Screen.width + 300, Screen.height + 300, 0);
            UIEventListener.Get(data.confirmButton).onClick = delegate(GameObject go)
            {
                Application.Quit();
            };
            UIEventListener.Get(data.cancelButton).onClick = delegate(GameObject go)
            {
                Close();
            };
            UIEventListener.Get(data.closeButton).onClick = delegate(GameObject go)
            {
                Close();
            };
        }
        OnOpenCallBack();
    }

    public override void Close()
    {
        base.Close();
        // Dropping data leaves nothing pointing at the closed window; LoadResObjOk sets it again
        // on the next load.
        data = null;
    }
}
