using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the shared frame of full-screen windows: currencies, combat power, the title icons
/// of the windows that use it and its buttons.
/// </summary>
public class DiKuangWindowData : Window
{
    public GameObject m_aClose;
    public GameObject breakBtn;
    public GameObject zhanLiBtn;
    public GameObject addCopperBtn;
    public GameObject addJzBtn;
    public UIMix fightNumLabel;
    public UILabel copperLabel;
    public UILabel bindCopper;
    public UILabel jingzuanLabel;
    public UILabel bindJingZuan;
    /// <summary>
    /// Title icons, each named after the window it belongs to.
    /// </summary>
    public List<GameObject> icoArr;
    public PlaySoundCopy backSound;
    public PlaySoundCopy closeSound;
}
