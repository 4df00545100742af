using System;
using UnityEngine;

/// <summary>
/// Widgets of the title window: the title list, the chosen title's properties and the preview of
/// the player with the title above the health bar.
/// </summary>
public class ChengHaoWindowData : Window
{
    /// <summary>
    /// The preview health bar: player name and title.
    /// </summary>
    [Serializable]
    public class HealthInfo
    {
        public UILabel playerName;
        public UILabel chengHaoName;
        public UISprite backGround;
        public UITable healthTable;
    }

    public UITable chengHaoTable;
    public GameObject moBanTemp;
    public GameObject moBanProp;
    public GameObject currentTitleObj;
    public UISprite curTitleBackGround;
    public UILabel curTitleLabel;
    public GameObject rightPropertiesObj;
    public UITable propertiesTable;
    public UILabel desLable;
    public UILabel timeDesLable;
    public GameObject useChengHaoObj;
    public GameObject hideChengHaoObj;
    public GameObject healthBarObj;
    public HealthInfo healthInfo;
    public Transform photoPos;
    public GameObject dragControl;
    public GameObject effPos;
}
