using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the role window: the role model in the middle, the system buttons on both rings
/// with their lock and red-point marks, and the anchors of the line and circle effects played
/// when a button is clicked.
/// </summary>
public class RoleInfoWindowData : Window
{
    /// <summary>
    /// The system a button opens, by the button type of OnClickRoleBtnEvent.
    /// </summary>
    public enum MovieType
    {
        ZUOQI = 1,
        ZHUANGBEI,
        HAOYOU,
        DOUHUN,
        YIHUO,
        DOUYI,
        JINENG,
        JIAZU,
        BEIBAO,
        RENWU,
        JIEHUN,
        CHENGHAO,
        NAJIE,
        RICHANG,
    }

    /// <summary>
    /// A system button; isOpen tells whether its system is unlocked.
    /// </summary>
    [Serializable]
    public class OnClickBtn
    {
        public GameObject button;
        public UISprite systemIcon;
        public GameObject lockSystemIcon;
        public GameObject redPointTip;
        public bool isOpen;
    }

    /// <summary>
    /// The role in the middle.
    /// </summary>
    [Serializable]
    public class RoleMidInfo
    {
        public UILabel RoleName;
        public GameObject Model;
        public GameObject PhotoCtrl;
        public GameObject shaLuObj;
        public UILabel shaLuNum;
    }

    public RoleMidInfo MidInfo;
    public GameObject takePhotoBtn;
    public GameObject ShowBtn;
    public OnClickBtn zuoqi;
    public OnClickBtn zhuangbei;
    public OnClickBtn haoyou;
    public OnClickBtn douhun;
    public OnClickBtn yihuo;
    public OnClickBtn douyi;
    public OnClickBtn jineng;
    public OnClickBtn jiazu;
    public OnClickBtn beibao;
    public OnClickBtn renwu;
    public OnClickBtn jiehun;
    public OnClickBtn richang;
    public OnClickBtn najie;
    public OnClickBtn liandan;
    public List<GameObject> greenPointList;
    /// <summary>
    /// The system buttons that scale when clicked (PlayIconScale).
    /// </summary>
    public List<GameObject> playIcons;
    public GameObject MovieLeftBtn;
    public GameObject MovieRightBtn;
    public GameObject LeftLianEffect;
    public GameObject RightLianEffect;
    public Transform LeftPoint;
    public Transform RightPoint;
    public GameObject diZuoeffParObj;
    public GameObject leftCircleEffParObj;
    public GameObject rightCircleEffParObj;
    public GameObject leftJieMianParObj;
    public GameObject rightJieMianParObj;
    public GameObject leftLiuGuangEffParObj;
    public GameObject rightLiuGuangEffParObj;
    public GameObject leftSelectEffParObj;
    public GameObject rightSelectEffParObj;
    /// <summary>
    /// Parts of the loaded circle effects, found by name once they load.
    /// </summary>
    public GameObject OnClickLeftEffect;
    public GameObject OneLeftEffect;
    public GameObject TwoLeftEffect;
    public GameObject TreeLeftEffect;
    public GameObject OnClickRightEffect;
    public GameObject OneRightEffect;
    public GameObject TwoRightEffect;
    public GameObject ThreeRightEffect;
    /// <summary>
    /// True while a button's effect plays.
    /// </summary>
    public bool IsPlayIng;
    /// <summary>
    /// Called with the button type when its effect has played.
    /// </summary>
    public Action<int> playEffectOver;

    /// <summary>
    /// Resets the play state before the buttons are used.
    /// </summary>
    public void InitPlayIconsData()
    {
        IsPlayIng = false;
    }
}
