/*
 * Keeps the player's current PK mode in a lazily created singleton, sends mode-change requests to
 * the server, and relays UI selection changes to OnPKModelChange subscribers.
 */
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;

public class BattleModeManager : TBaseClass
{
    private static BattleModeManager model = null;
    private PKModelEnum pkModel;

    //更新pk头像
    public delegate void PKModelChange(int model);
    /// <summary>
    /// Static event raised by SetPKSelectionChange; nothing happens when it has no subscribers.
    /// </summary>
    public static PKModelChange OnPKModelChange;

    public static BattleModeManager GetInstance
    {
        get
        {
            if (model == null)
                model = new BattleModeManager();
            return model;
        }
    }

    public PKModelEnum PKModel
    {
        get { return pkModel; }
        set
        {
            if (pkModel != value)
                pkModel = value;
        }
    }

    public void SetPKSelectionChange(int model)
    {
        if (OnPKModelChange != null)
            OnPKModelChange(model);
    }
    /// <summary>
    /// 刷新pk模式
    /// </summary>
    public void ResetModel(int model)
    {
        // Only the Peace, GoodAndEvil and Slaughter values update the mode; any other number
        // leaves it unchanged.
        switch (model)
        {
            case (int)PKModelEnum.Peace:
                pkModel = PKModelEnum.Peace;
                break;
            case (int)PKModelEnum.GoodAndEvil:
                pkModel = PKModelEnum.GoodAndEvil;
                break;
            case (int)PKModelEnum.Slaughter:
                pkModel = PKModelEnum.Slaughter;
                break;
        }
    }

    public void ChangePkMode(byte val)
    {
        // Refuses with a message while auto-fight is on. Otherwise it sends the value and leaves
        // pkModel unchanged; a later ResetModel call updates it.
        if (AutoFightManager.Instance.IsAutoFight)
        {
            SystemMessageManager.GetInst().Msg(StringUtil.GetText("当前处于挂机状态，不能切换PK模式！"));
            return;
        }
        RequestCommand rc = new RequestCommand();
        rc.add((int)CommandID.MSG_CHANGE_USER_PK_MODE);
        rc.add(val);
        Net.VSendMessage(rc);
    }
}
