using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the seven-day gift window: a toggle per day, the reward lists and the model preview.
/// </summary>
public class SevenDayPackageWindowData : Window
{
    /// <summary>
    /// A day's toggle with its marks.
    /// </summary>
    [Serializable]
    public class SevenDayTemp
    {
        public GameObject tipSelect;
        public GameObject tipStar;
        public GameObject hookObj;
    }

    /// <summary>
    /// Where the previewed player, mount and wing models are placed; the HaveModel flags are set
    /// once a model is there.
    /// </summary>
    [Serializable]
    public class PackInfo
    {
        public Transform playerModelPos;
        public Transform mountModelPos;
        public Transform wingModelPos;
        public bool playerHaveModel;
        public bool mountHaveModel;
        public bool wingHaveModel;
    }

    public GameObject[] toggleListObjs;
    public List<SevenDayTemp> sevenDayToggleTemp;
    public GameObject[] packListObjs;
    public PackInfo packInfo;
    public UITable jiangLITable;
    public GameObject photoControl;
    public GameObject recevieObj;
    public GameObject recAlreadyObj;
    public GameObject cannotRecObj;
    public UILabel canNotRecUIlabel;
    public GameObject closeObj;
    public GameObject colliderObj;
}
