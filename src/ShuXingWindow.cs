using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;

/// <summary>
/// The attribute page of the backpack: one row per attribute of the player in uiTable.
/// isAdd is set while the page is to show values as additions.
/// </summary>
public class ShuXingWindow
{
    public static bool isAdd;

    private ShuXingWindowData data;

    /// <summary>
    /// The page's table object.
    /// </summary>
    public GameObject gameObject
    {
        get
        {
            return data.uiTable.gameObject;
        }
    }

    public void refresh(ShuXingWindowData shuXingData)
    {
        data = shuXingData;
        UpDateValue(false);
    }

    /// <summary>
    /// Fills the rows again from the player's data; reposition lays the table out again.
    /// </summary>
    public void UpDateValue(bool reposition)
    {
        if (data == null || PlayerGameInfo.GetInst().Data == null)
        {
            return;
        }
        SpiritInfo info = PlayerGameInfo.GetInst().Data;
        data.uiTable.DestroyChildren();
        AddRow(StringUtil.GetText("等级"), info.Level);
        AddRow(StringUtil.GetText("战力"), info.ManZhanLi);
        AddRow(StringUtil.GetText("攻击"), info.Attcak);
        AddRow(StringUtil.GetText("防御"), info.Defence);
        AddRow(StringUtil.GetText("力量"), info.Strength);
        AddRow(StringUtil.GetText("智力"), info.Intelligence);
        if (reposition)
        {
            data.uiTable.Reposition();
        }
    }

    private void AddRow(string name, float value)
    {
        GameObject row = data.uiTable.AddItemToTable(name);
        UILabel label = row.GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = string.Format("[3cadd2]{0}  [b0f5ff]{1}", name, (int)value);
        }
    }
}
