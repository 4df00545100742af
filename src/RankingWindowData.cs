using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the ranking window: the main tabs with their child tabs, the ranking rows and the
/// buttons.
/// </summary>
public class RankingWindowData : Window
{
    public GameObject closeBtnObj;
    public GameObject goBackBtnObj;
    public List<GameObject> mainTabObjList;
    public List<RankingTabData> mainTabSCList;
    public UITable mainTabUITabel;
    public UILabel rankingValueTitleNameLbl;
    public UITable rankingItemUItable;
    public GameObject rankingItemTemplateObj;
    public UIScrollBar rankingItemScrollBar;
    public GameObject moreBtnObj;
    public GameObject moreBtnParentObj;
    public UILabel myRankingLbl;
    public GameObject effect1Obj;
    public GameObject effect4Obj;
    public GameObject effect5Obj;
}
