using UnityEngine;

/// <summary>
/// Widgets of the new-system popup and the places its icon flies to.
/// </summary>
public class UnlockNewSystemPromptWindowData : Window
{
    public GameObject lockSceneObject;
    public GameObject background;
    public GameObject decorateBackground;
    public UISprite moduleIcon;
    public UILabel moduleName;
    public UILabel moduleDescription;
    public GameObject baoZhaEffParObj;
    public GameObject newSystemEffParObj;
    public Transform activateEventsIconLocation;
    public Transform playerPortraitLocation;
    public Transform claimRewardIconLocation;
    public Transform qiYuIconLocation;
    /// <summary>
    /// Seconds the popup stays before its icon flies off by itself.
    /// </summary>
    public float defaultShowSeconds = 3f;
    /// <summary>
    /// Seconds the icon's flight takes.
    /// </summary>
    public float iconFlySeconds = 1f;
}
