using UnityEngine;

/// <summary>
/// Widgets of the tarot page of the adventure window: the cards, their messages and the card tip.
/// </summary>
public class QiYuTaLuoWindowData : Window
{
    public GameObject Sm;
    public GameObject SmBtn;
    public GameObject[] SmCloseBtn;
    public GameObject[] cards;
    public GameObject[] msg;
    public GameObject tipsCloseBtn;
    public UILabel tipsDesc;
    public UISprite tipsIcon;
    public GameObject tipsLockScene;
    public UILabel tipsName;
    public GameObject tipsPanel;
    public UISprite tipsQuality;
    public UILabel tipsTime;
    public GameObject xinPaiBtn;
}
