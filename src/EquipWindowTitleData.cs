using UnityEngine;

/// <summary>
/// A tab button of the equipment window: the panel it shows and its notice point.
/// </summary>
public class EquipWindowTitleData : MonoBehaviour
{
    public GameObject controlPanelObj;  //标签对应的面板
    public GameObject noticePoint;      //提示点
}
