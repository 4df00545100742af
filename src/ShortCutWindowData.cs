using System;
using UnityEngine;

/// <summary>
/// Widgets of the quick-switch panel: one button per system, each drawn locked or unlocked.
/// </summary>
public class ShortCutWindowData : Window
{
    /// <summary>
    /// A system button with its locked and unlocked marks.
    /// </summary>
    [Serializable]
    public class ShortCutTemp
    {
        public GameObject selfObj;
        public GameObject lockObj;
        public GameObject UnLockObj;
    }

    public GameObject yaPing;
    public ShortCutTemp hongya;
    public ShortCutTemp zuoqi;
    public ShortCutTemp jiehun;
    public ShortCutTemp douhun;
    public ShortCutTemp douyi;
    public ShortCutTemp jineng;
    public ShortCutTemp jiazu;
    public ShortCutTemp renwu;
    public ShortCutTemp haoyou;
    public ShortCutTemp chenghao;
    public ShortCutTemp beibao;
    public ShortCutTemp najie;
    public ShortCutTemp yihuo;
    public ShortCutTemp zhuanbei;
}
