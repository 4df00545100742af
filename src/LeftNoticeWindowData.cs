/*
 * Window for left-side notices, holding one group each for achievements, new items and new
 * equipment. The three group classes are top-level serializable classes, each with a root notice
 * object, a background and its own content widgets.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeftNoticeWindowData : Window
{
    public AchievementsNoticeData achievementObjData;
    public newItemNoticeData itemObjData;
    public newEquipData equipObjData;
}


[System.Serializable]
public class AchievementsNoticeData
{
    public GameObject achievementNoticeObj;
    public GameObject achievementBackground;
    public UILabel achievementName;
    public UISprite finishedIcon;
    public List<GameObject> starList;
}

[System.Serializable]
public class newItemNoticeData
{
    /// <summary>
    /// Plain int stored and serialized with the group; it is 0 unless set.
    /// </summary>
    public int cacheItemPos;
    public GameObject itemNoticeObj;
    public GameObject itemBackground;
    public UISprite itemIcon;
    public UILabel itemName;
    public UILabel itemDescription;
}

[System.Serializable]
public class newEquipData
{
    public int cacheEquipPos;
    public GameObject equipNoticeObj;
    public GameObject equipBackground;
    public UISprite equipIcon;
    public UILabel equipName;
    public UISprite zhanLiArrow;
    public UILabel addedZhanLi;
}
