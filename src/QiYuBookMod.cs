using UnityEngine;

/// <summary>
/// One chapter or biography button of the adventure book: its selected and unselected look with
/// their names, the collected mark and the red tip.
/// </summary>
public class QiYuBookMod : MonoBehaviour
{
    public GameObject selfObj;
    public GameObject selectedObj;
    public GameObject unselectedObj;
    public UILabel selectedObjNameLbl;
    public UILabel unselectedObjNameLbl;
    public UISprite[] nameSprs;
    public GameObject downTip;
    public GameObject redTip;

    /// <summary>
    /// Shows the chapter number on the name sprites (chapters are numbered from 1).
    /// </summary>
    public void SetNameSprs(int chapter)
    {
        if (nameSprs == null)
        {
            return;
        }
        for (int i = 0; i < nameSprs.Length; i++)
        {
            nameSprs[i].spriteName = string.Format("奇遇-第{0}章", chapter);
        }
    }
}
