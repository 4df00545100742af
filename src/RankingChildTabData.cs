using UnityEngine;

/// <summary>
/// One child tab of the ranking window: the ranking it asks for (with the dungeon for dungeon
/// scores), its name, and the background sprites of the selected and the normal look.
/// </summary>
public class RankingChildTabData : MonoBehaviour
{
    public RANKING_CHILD_TAB childTabIndex;
    public int fuBenID;
    public bool isSelected;
    public UISprite bgSpt;
    public UILabel nameLbl;
    public string selectedBgSptName;
    public string defaultBgSptName;
}
