using UnityEngine;

/// <summary>
/// Widgets of the revive window: the killer's name, the count a revival on the spot needs, the
/// seconds before the automatic revival and the two revive buttons.
/// </summary>
public class ReliveWindowData : Window
{
    public UILabel killerNameLbl;
    public UILabel needNumLbl;
    public UILabel timeLbl;
    public GameObject nearBtn;
    public GameObject cityBtn;
}
