using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The field battle window and the field battle state: IsStartFieldFight while the player is on
/// the way into a field battle, IsTimeToStartYW while the field battle activity is open.
/// </summary>
public class FieldFightWindowManager : BaseUIWindowManager
{
    private static FieldFightWindowManager instance;
    private FieldFightWindow window;
    private FieldFightWindowData data;

    public bool IsStartFieldFight;
    public bool IsTimeToStartYW;

    public static FieldFightWindowManager GetInstance()
    {
        if (instance == null)
        {
            instance = new FieldFightWindowManager();
            instance.VInit();
        }
        return instance;
    }

    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/FieldFightWindow";
        FullScreen = true;
        LoadDiKuangWindow = true;
    }

    /// <summary>
    /// Opens the window; fromMainWindow tells whether the main window's button opened it, and is
    /// passed on as the open parameter.
    /// </summary>
    public void Open(bool fromMainWindow)
    {
        Open(null, fromMainWindow);
    }

    /// <summary>
    /// Asks to move onto the field battle form of the current line.
    /// </summary>
    public void ChangeFieldFightServerLine()
    {
        MainWindowManager.GetInstance().TabServerLineRightNow(ServerLineManager.GetInstance().serverLine, 1);
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);
        if (null != m_aObj)
        {
            data = UIObject.AddAndCreateConnection<FieldFightWindowData>(m_aObj);
            tm = data;
            window = new FieldFightWindow();
            window.Init(data);
            AddWindowToList(window);
        }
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
    }
}
