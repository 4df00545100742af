using UnityEngine;

/// <summary>
/// Widgets of the screen lock: the full-screen blocker, its skip button and the loading and
/// login waiting texts.
/// </summary>
public class LockSceneWindowData : Window
{
    public GameObject lockSceneObject;
    public GameObject jumpBtn;
    public UILabel loadTxt;
    public GameObject loginWaitTips;
}
