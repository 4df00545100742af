using UnityEngine;

/// <summary>
/// Widgets of the escort reward window.
/// </summary>
public class YunBiaoRewardWindowData : Window
{
    public UITable rewardTable;
    public GameObject rewardTemplateOjb;
    public GameObject moban;
    public GameObject doubleRewardIcon;
    public UISprite huiEnSpt;
    public UILabel huiEnNameLbl;
    public UILabel huiEnDesLbl;
    public GameObject getRewardBtn;
}
