using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The revive window: shows what ReliveWindowManager.show was handed and counts the seconds down;
/// its buttons revive on the spot (2) or in town (1), and when the time runs out the town revival
/// is sent as the automatic one.
/// </summary>
public class ReliveWindow : UIWindow
{
    private ReliveWindowData data;
    private float timeLeft;

    public override void Init(Window dat)
    {
        data = (ReliveWindowData)dat;
        base.Init();
    }

    public override void VInit()
    {
        base.VInit();
        ReliveWindowManager manager = ReliveWindowManager.GetInstance;
        data.killerNameLbl.text = manager.killerName;
        data.needNumLbl.text = manager.needNum.ToString();
        data.timeLbl.text = manager.reviveTime.ToString();
        timeLeft = manager.reviveTime;
        UIEventListener.Get(data.nearBtn).onClick = delegate(GameObject go) { manager.Relive(2, 0); };
        UIEventListener.Get(data.cityBtn).onClick = delegate(GameObject go) { manager.Relive(1, 0); };
    }

    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        timeLeft -= deltaTime;
        if (timeLeft <= 0)
        {
            ReliveWindowManager.GetInstance.Relive(1, 1);
            return;
        }
        data.timeLbl.text = Mathf.CeilToInt(timeLeft).ToString();
    }
}
