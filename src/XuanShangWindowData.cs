using UnityEngine;

/// <summary>
/// Widgets of the bounty window.
/// </summary>
public class XuanShangWindowData : Window
{
    public GameObject hasFarendPanel;
    public GameObject noFarendPanel;
    public UITable saveList;
    public UITable starList;
    public GameObject starUpBtn;
    public UIToggle autoBuy;
}
