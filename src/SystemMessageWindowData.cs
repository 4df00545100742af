using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets and settings of the system notice window: the screen areas messages appear in, the
/// message template and the scrolling top banner.
/// </summary>
public class SystemMessageWindowData : Window
{
    /// <summary>
    /// One shown message.
    /// </summary>
    public class MessageInfo
    {
        public GameObject messageObj;
        public UILabel label;
        public UISprite background;
        public bool mustDelte;
        /// <summary>
        /// Time.realtimeSinceStartup when shown; -1 keeps the message.
        /// </summary>
        public float startTime;
    }

    /// <summary>
    /// A screen area (by message position) and how its messages show and fade.
    /// </summary>
    [Serializable]
    public class MessageAreaInfo
    {
        public int pos;
        public Transform container;
        public Color messageColor = Color.white;
        /// <summary>
        /// Room around the label inside the message background.
        /// </summary>
        public Vector2 messageBoder = new Vector2(20f, 10f);
        public int maxCount = 3;
        public float showTime = 2f;
        public float alphaTime = 1f;
        public bool canShow = true;
        public List<MessageInfo> messageList = new List<MessageInfo>();
    }

    /// <summary>
    /// The top banner and the countdown number template.
    /// </summary>
    [Serializable]
    public class TopAInfo
    {
        public GameObject bgObj;
        public UILabel text;
        public GameObject numUIMixTemplateObj;
    }

    public List<MessageAreaInfo> messageAreaInfoList;
    public GameObject messageItem;
    public TopAInfo topA;
}
