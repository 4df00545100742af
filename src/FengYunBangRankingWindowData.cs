using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the Feng Yun ranking list.
/// </summary>
public class FengYunBangRankingWindowData : Window
{
    public GameObject closeBtnObj;
    public List<GameObject> rankingBtnObjList;
    public GameObject rankingItemParentObj;
    public GameObject rankingItemTemplateObj;
    public GameObject moreBtnObj;
}
