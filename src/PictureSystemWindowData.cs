using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the notice icons (friend requests, mail, full backpack) and the panels they open.
/// </summary>
public class PictureSystemWindowData : Window
{
    /// <summary>
    /// One notice icon and its count.
    /// </summary>
    [Serializable]
    public class TipIcon
    {
        public GameObject panel;
        public UILabel count;
    }

    [Serializable]
    public class TipIconList
    {
        public UITable table;
        public List<TipIcon> list;
    }

    /// <summary>
    /// The friend request panel.
    /// </summary>
    [Serializable]
    public class FriendInfo
    {
        public GameObject panel;
        public UITable table;
        public GameObject allAddBtn;
        public GameObject closeBtn;
    }

    /// <summary>
    /// The full backpack panel.
    /// </summary>
    [Serializable]
    public class BackPackFull
    {
        public GameObject panel;
        public GameObject openBackpackBtn;
        public GameObject duanliBtn;
        public GameObject shopBtn;
        public GameObject closeBtn;
    }

    public TipIconList tipIconList;
    public FriendInfo friendInfo;
    public BackPackFull backPackFull;
}
