using UnityEngine;

/// <summary>
/// Widgets of the rolling combat power display.
/// </summary>
public class ZhanLiScrollWindowData : Window
{
    public UIMix zhanLiUIMix;
    public Transform arrowParObj;
    public GameObject upArrow;
    public GameObject dowArrow;
    public GameObject zhanLiEffParObj;
    /// <summary>
    /// The window counting on this display; set by its manager.
    /// </summary>
    [System.NonSerialized]
    public ZhanLiScrollWindow scrollWindow;

    /// <summary>
    /// One step of the count, run repeatedly through InvokeRepeating.
    /// </summary>
    private void OnDelSetCurrZhanLi()
    {
        if (scrollWindow != null)
        {
            scrollWindow.SetCurrZhanLi();
        }
    }
}
