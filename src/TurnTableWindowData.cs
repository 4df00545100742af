using UnityEngine;

/// <summary>
/// Widgets of the turntable instance: the two rings, the monster and boss counts, the turn log and
/// the countdown.
/// </summary>
public class TurnTableWindowData : Window
{
    public GameObject showHideInterface;
    public GameObject backPic;
    public GameObject outRingObject;
    public GameObject innerRingObject;
    public GameObject startTurnBtn;
    public UIMix remainNum;
    public GameObject timesNumObj;
    public UIMix timesNum;
    public UILabel monsterName;
    public UILabel monsterNum;
    public UILabel bossName;
    public UILabel bossNum;
    public GameObject bigEff;
    /// <summary>
    /// The big effect once loaded.
    /// </summary>
    public GameObject bigEffect;
    public GameObject sceneBuffTips;
    public UITable leaderFallsTable;
    public GameObject turnLogsObject;
    public GameObject showTurnLogBtn;
    public UITable turnLogTable;
    public UICount timeCountDown;
    public GameObject mobanIcon;
    public GameObject mobanJiLu;
}
