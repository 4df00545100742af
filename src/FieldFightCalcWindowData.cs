using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the field battle result.
/// </summary>
public class FieldFightCalcWindowData : Window
{
    public BoxCollider bgBCollider;
    public GameObject closeBtn;
    public UILabel titleNameLbl;
    public List<FieldFightRankingData> rankingList;
}
