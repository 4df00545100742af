using UnityEngine;

/// <summary>
/// The item list of the item window.
/// </summary>
public class WuPinWindowData : Window
{
    public UITable itemList;
}
