using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the world map: the map points, the NPC list and the travel dialog.
/// </summary>
public class WorldMapWindowData : Window
{
    public List<WorldMapPointItemData> mapPointList;
    public GameObject npcListObj;
    public UITable npcListTable;
    public GameObject dialogObj;
    public BoxCollider dialogBC;
    public UILabel dialogTargetDeslbl;
    public GameObject moveBtn;
    public GameObject transBtn;
    public GameObject closeDialogBtn;
}
