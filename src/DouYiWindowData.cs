/*
 * Holds the wing window's widget references with no logic of its own: the transform panel
 * (DouYiHuanHua) and the condense panel (DouYiNingYu) read and write these fields, so both panels
 * share the same name label and other widgets.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the wing window: training, condensing, transforming and the wing model with its stars and effects.
/// </summary>
public class DouYiWindowData : Window
{
    public GameObject[] addValue;
    public UIToggle autoBuyXiuLian;
    public UIToggle autoNiniYu;
    public UIToggle autoXiuLian;
    /// <summary>
    /// DouYiNingYu activates this object's parent, not the object itself, after a condense with
    /// baoJi above zero.
    /// </summary>
    public GameObject baoJi;
    public Transform chiBangZore;
    public Transform chiBangZoreNY;
    public GameObject[] closeSMBtn;
    public GameObject cuiYiDan;
    /// <summary>
    /// Written by both panels: DouYiHuanHua with the chosen look's name, DouYiNingYu with the
    /// condensed wing's name, so the last writer wins.
    /// </summary>
    public UILabel dyName;
    public Transform dyroot;
    public UIMix fightNumLabel;
    public Transform[] fullEffect;
    public GameObject fullLv;
    public GameObject guiZuTIShiNingYu;
    public GameObject guiZuTIShiXiuLian;
    /// <summary>
    /// DouYiHuanHua empties and refills this table; each row is named by a wing make id, which is
    /// parsed back with int.Parse, and needs "name" and "wear" children.
    /// </summary>
    public UITable huanHuaTable;
    public GameObject[] huanHuanCloseTran;
    public GameObject leftBtnEffParObj;
    public GameObject leftXiuLianEffParObj;
    public GameObject[] lvFullHideObj;
    public Transform[] moveEffect;
    public GameObject ningYuEffParObj;
    public GameObject ningYuSM;
    public GameObject ningYuSuccessParObj;
    public GameObject nowShunXingPanel;
    public GameObject openShunXingBtn;
    public GameObject rightBtnEffParObj;
    public GameObject rightXiuLianEffParObj;
    public Transform[] showHuanHua;
    public Transform[] showNingLian;
    public Transform[] showXiuLian;
    public UILabel[] shuxing;
    public UILabel[] sixNum;
    public GameObject smBtn;
    public List<GameObject> starEffParObj;
    public GameObject starModelObj;
    public UITable starTable;
    public GameObject toFiyBtn;
    public GameObject toHuanHuaBtn;
    public List<GameObject> upDataNum;
    public UISprite upText;
    public UILabel useCopperNum;
    public UILabel useDouQiNum;
    public UILabel useYaoJingZuan;
    public UILabel useYaonNum;
    public GameObject xiuLianBtn;
    public GameObject xiuLianSM;
    public GameObject[] xiuLianType;
    public GameObject[] xiuLianTypeTrans;
    public GameObject zeroJieWingParObj;
}
