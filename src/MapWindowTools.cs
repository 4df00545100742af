using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

/// <summary>
/// The small map (SLG map) of the main window: it marks the transfer points of the current map
/// and opens the map window when clicked. The main window hands in its data when it loads.
/// </summary>
public static class MapWindowTools
{
    public static MainWindowData mainWindowData;

    /// <summary>
    /// Rebuilds the marks under pointParent: one copy of the main window's map point template for
    /// each transfer point of the current map, placed by scaling map cells to the size of
    /// mapParent.
    /// </summary>
    public static void InitMapPoint(Transform pointParent, Transform mapParent)
    {
        if (pointParent == null)
        {
            return;
        }
        for (int i = pointParent.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(pointParent.GetChild(i).gameObject);
        }
        if (mainWindowData == null || mainWindowData.mapPointTemplate == null || TableManager.curMap == null)
        {
            return;
        }
        List<Table_TransPointContent> transPoints = TableManager.GetTransPointByMapId(TableManager.curMap.mID);
        int mapWidth = PathFindingHelp.GetInst().MapWidth;
        int mapHeight = PathFindingHelp.GetInst().MapHeight;
        if (transPoints == null || mapWidth <= 0 || mapHeight <= 0)
        {
            return;
        }
        Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(mapParent != null ? mapParent : pointParent).size;
        for (int i = 0; i < transPoints.Count; i++)
        {
            Table_TransPointContent transPoint = transPoints[i];
            GameObject point = Object.Instantiate(mainWindowData.mapPointTemplate) as GameObject;
            point.name = string.Format("{0}_{1}_{2}", transPoint.id, transPoint.posx, transPoint.posz);
            point.transform.parent = pointParent;
            point.transform.localScale = Vector3.one;
            point.transform.localPosition = new Vector3(transPoint.posx * size.x / mapWidth, transPoint.posz * size.y / mapHeight, 0f);
            point.SetActive(true);
        }
    }

    /// <summary>
    /// Click on the small map: opens the map window.
    /// </summary>
    public static void OnClickOpenSmalSlgMap(GameObject go)
    {
        MapWindowManager.GetInstance().Open();
    }
}
