using System;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Widgets of the escort window's "my cargo" panel and its buy-insurance dialog, which
    /// YunBiaoMyCargoWindowManager fills.
    /// </summary>
    public class YunBiaoMyCargoWindowData : Window
    {
        [Serializable]
        public class MyCargoUI
        {
            public GameObject currentUIObj;
            public BoxCollider bgCollider;
            public GameObject closeBtn;
            public UILabel remainTimeLbl;
            public GameObject doubleRewardIcon;
            /// <summary>
            /// The article the escort carries.
            /// </summary>
            public YunBiaoItemData wenZhangEquip;
            public GameObject insureFlagObj;
            public GameObject buyInsureBtn;
            public GameObject yunBiaoEventBtn;
            /// <summary>
            /// The cargo rows, copies of myCargoTemplateObj (each a YunBiaoItemData); the table
            /// carries a UIScrollView.
            /// </summary>
            public UITable myCargoTable;
            public GameObject myCargoTemplateObj;
            /// <summary>
            /// The expected reward rows, copies of expectRewardTemplateObj.
            /// </summary>
            public UITable expectRewardTable;
            public GameObject expectRewardTemplateObj;
            public GameObject huiEnObj;
            public UISprite huiEnSpt;
            public UILabel huiEnNameLbl;
            public UILabel huiEnDesLbl;
            public GameObject huiEnTipObj;
            public UILabel huiEnTipMyCargoValueLbl;
            public UILabel huiEnTipDesLbl;
            public UILabel huiEnTipValue1Lbl;
            public UILabel huiEnTipValue2Lbl;
            public UILabel huiEnTipValue3Lbl;
            public UILabel huiEnTipValue4Lbl;
            public UILabel huiEnTipValue5Lbl;
        }

        [Serializable]
        public class DialogBuyInsureUI
        {
            public GameObject currentUIObj;
            public GameObject bgSptObj;
            public GameObject leftBtn;
            public GameObject rightBtn;
            public GameObject closeBtn;
        }

        public MyCargoUI myCargoUI;
        public DialogBuyInsureUI dialogBuyInsureUI;
    }
}
