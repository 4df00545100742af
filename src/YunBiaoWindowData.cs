using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the escort window: the goods station page, the robbery dialog and the detail page.
/// </summary>
public class YunBiaoWindowData : Window
{
    /// <summary>
    /// The goods station page.
    /// </summary>
    [Serializable]
    public class HuoZhanUI
    {
        public GameObject currentUIObj;
        public UILabel huoZhanTitleLbl;
        public Transform leftArrow;
        public Transform rightArrow;
        public List<YunBiaoItemData> teChanList;
        public List<YunBiaoItemData> cargoList;
        public UILabel cargoValueLimitLbl;
        public UISprite cargoValueLimitSpt;
        public UILabel storeCargoValueLbl;
        public UILabel diamondCountLbl;
        public UILabel refreshCargoLbl;
        public GameObject refreshCargoBtn;
        public GameObject myCargoBtn;
        public GameObject transCargoBtn;
        public UISprite tuoShowIconSpt;
    }

    /// <summary>
    /// The dialog asking to pay for the robbery.
    /// </summary>
    [Serializable]
    public class JieFengDialog
    {
        public GameObject currentUIObj;
        public GameObject dialogObj;
        public UILabel consumeCountLbl;
        public GameObject leftBtn;
        public GameObject rightBtn;
        public GameObject closeBtn;
    }

    public HuoZhanUI huoZhanUI;
    public JieFengDialog jieFengDialog;
    public GameObject yunBiaoDetailUI;
    public GameObject desBtn;
    public GameObject detailCloseBtn;
    public GameObject makeSureBtn;
}
