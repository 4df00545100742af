using System;
using UnityEngine;

/// <summary>
/// Widgets of the defeat window.
/// </summary>
public class ShiBaiWindowData : Window
{
    [Serializable]
    public class ShiBaiButtons
    {
        public GameObject close_btn;
        public GameObject to_bianqiang_btn;
    }

    public ShiBaiButtons sb;
}
