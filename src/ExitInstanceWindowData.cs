using UnityEngine;

/// <summary>
/// Widgets of the leave-instance panel: the button, the countdown and the monster count.
/// </summary>
public class ExitInstanceWindowData : Window
{
    public GameObject exitInstBtn;
    public GameObject TimeCountObj;
    public UILabel TimeCountLabel;
    public GameObject xuanjiMonsterObj;
    public UILabel updateMonsterNum;
}
