using UnityEngine;

/// <summary>
/// Widgets of the scrolling message list.
/// </summary>
public class ScrollMessageWindowData : Window
{
    public UITable messageTable;
    public UILabel flyMsgLabel;
}
