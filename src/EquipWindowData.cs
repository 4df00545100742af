using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the equipment window: the tabs, the equipment bar and the effect anchors of
/// strengthening, refining and inheriting.
/// </summary>
public class EquipWindowData : Window
{
    public GameObject RightArrow;
    public GameObject chuanChengMiddleEffparObj;
    public GameObject chuanChengNormalEffParObj;
    public GameObject chuanChengStartEffParObj;
    public GameObject chuanChengSuccEffParObj;
    public GameObject defaultNoticeLblObj;
    public UITable equipBarParentObj;
    public GameObject equipItemTemplateObj;
    public GameObject intensifyRedTip;
    public List<GameObject> intfyBothSideEffParObj;
    public GameObject intfyCircleParObj;
    public GameObject intfyNormalEffParObj;
    public GameObject leftArrow;
    public GameObject refineDownEffparObj;
    public GameObject refineNormalEffParObj;
    public GameObject refineRedTip;
    public GameObject refineSuccessEffParObj;
    public GameObject refineUpEffParObj;
    public GameObject[] titleBtns;
    public GameObject xiangQianRedTip;
}
