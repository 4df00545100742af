using System.Collections.Generic;

/// <summary>
/// The family boss event: its state, the boss fought, the countdown of the state and the boss
/// plates.
/// </summary>
public class JiaZuBossEventInfo
{
    /// <summary>
    /// State of the event, as the server sends it.
    /// </summary>
    public enum EventState
    {
        CLOSSED = 0,        //未开启
        OPENED = 1,         //已开启，等待Boss出现
        BOSS_LIVEING = 2,   //Boss存活
    }

    public EventState state;
    public int bossId;
    public long countDownTime;
    public List<EnterPanelBossPlateInfo> bossList;
}
