using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One main tab of the ranking window: its kind, its child tab buttons and their data, and the
/// parent object that folds the child tabs open.
/// </summary>
public class RankingTabData : MonoBehaviour
{
    public RANKING_TAB TabIndex;
    public List<GameObject> childTabObjList;
    public List<RankingChildTabData> childTabSCList;
    public GameObject childTabParentObj;
    public bool isOpen;
}
