using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the collection book page of the adventure window: the chapter and biography tabs,
/// their lists, page slots and reward buttons, the attribute rewards and the rules panel.
/// </summary>
public class QiYuBookWindowData : Window
{
    /// <summary>
    /// A page slot; collected is set by the book to the page's state.
    /// </summary>
    [Serializable]
    public class PagesInfo
    {
        public GameObject selfBtn;
        public UILabel pageName;
        public bool collected;
    }

    /// <summary>
    /// An attribute reward: its icon and amount.
    /// </summary>
    [Serializable]
    public class AttrAwardData
    {
        public UISprite icon;
        public UILabel attrNum;
    }

    public GameObject chapterToggleBtn;
    public GameObject biographyToggleBtn;
    public UISprite chapTogBg;
    public UISprite bioTogBg;
    public GameObject chapterParObj;
    public GameObject biographyParObj;
    public UITable chapLeftParObj;
    public UITable bioLeftParObj;
    public List<PagesInfo> chapterPagesInfo;
    public List<PagesInfo> biographyPagesInfo;
    public UITable chapAwardsTable;
    public UITable bioAwardsTable;
    public List<GameObject> getChapAwardBtns;
    public List<GameObject> getBioAwardsBtns;
    public GameObject getAwardTextTip;
    public List<AttrAwardData> attrAwardData;
    public UILabel collectProgress;
    public Transform roleModelParObj;
    public GameObject showRulesBtn;
    public GameObject rulesPanel;
    public GameObject closeRulesPanelBtn;
    public GameObject KnownBtn;
}
