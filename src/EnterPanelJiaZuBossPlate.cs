/*
 * Inspector references for one boss entry: labels, an icon, several state objects, countdown
 * objects and a start button, with no behaviour of its own.
 */
using UnityEngine;

public class EnterPanelJiaZuBossPlate : MonoBehaviour
{

    public UILabel       name;
    public UISprite      icon;
    public UILabel       lockStateLabel;
    public GameObject unlockState;
    public GameObject waitBossLiveState;
    public GameObject combatState;
    public GameObject killedState;
    public UILabel combatPower;
    public UILabel reward;
    public GameObject countDownTimeObject;
    public UILabel countDownTime;
    public UILabel firstKillBossJiaZu;
    public GameObject StartButton;

}
