using UnityEngine;

/// <summary>
/// Widgets of the loading window: progress, tips, the role shown while loading and the update
/// prompts for a new version or new resources.
/// </summary>
public class LoadingWindowData : Window
{
    public UISlider m_iSlider;
    public UILabel m_iLabel;
    public UILabel tips;
    public UILabel initTips;
    public GameObject firstTips;
    public GameObject loadingTips;
    public GameObject stateTipsGo;
    public GameObject GameBg;
    public GameObject go1;
    public GameObject role;
    public UILabel[] font_text;
    public GameObject userConfirm;
    public GameObject newverT;
    public UILabel updateVerTxt;
    public GameObject down_newver;
    public GameObject cancel_newver;
    public GameObject newresT;
    public UILabel updateResTxt;
    public GameObject down_newres;
    public GameObject cancel_newres;
    public UILabel curr_ver;
    public UILabel newest_ver;
}
