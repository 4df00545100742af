using UnityEngine;

/// <summary>
/// One activity block of the activity window: its open and closed look, the recommend star, the
/// times or count label and the double reward icon.
/// </summary>
public class ActivityGrid : MonoBehaviour
{
    public GameObject openState;
    public GameObject closeState;
    public UISprite tipsStar;
    public UILabel tiemNum;
    public GameObject DoubleRewardIcon;
}
