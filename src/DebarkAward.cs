using UnityEngine;

/// <summary>
/// One row of the login award and growth fund pages: its condition and amount and its three
/// button states (cannot receive, receive, received).
/// </summary>
public class DebarkAward : MonoBehaviour
{
    public UILabel returnCondition;
    public UILabel returnCount;
    public GameObject getButton;
    public GameObject gotButton;
    public GameObject cannotGetButton;
}
