using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// The bounty window: the star page (XuanShangStar) and the saved page (XuanShangSave).
/// isAutoUpStar is set while stars are raised automatically; a manual raise clears it.
/// </summary>
public class XuanShangWindow : UIWindow
{
    private XuanShangWindowData winData;
    private XuanShangStar star;
    private XuanShangSave save;

    public bool isAutoUpStar;

    public override void Init(Window data)
    {
        winData = (XuanShangWindowData)data;
        star = new XuanShangStar(winData, this);
        save = new XuanShangSave(winData, this);
        base.Init();
    }

    /// <summary>
    /// Fills page 0 (stars) or page 1 (saved).
    /// </summary>
    public void ShowPage(int page)
    {
        if (page == 1)
        {
            save.Init();
        }
        else
        {
            star.Init();
        }
    }

    public void SetStarData(int type, int id)
    {
        star.SetStarData(type, id);
    }

    public void SetSaveData(int type, int id)
    {
        save.SetSaveData(type, id);
    }

    public override void Clean()
    {
        base.Clean();
        winData = null;
        star = null;
        save = null;
    }
}
