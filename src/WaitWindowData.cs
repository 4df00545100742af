using UnityEngine;

/// <summary>
/// Widgets of the wait overlay: the spinner, the input blocker and the object carrying the login
/// sound settings (PlaySoundCopy).
/// </summary>
public class WaitWindowData : Window
{
    public GameObject waitAnim;
    public GameObject colliderObjs;
    public GameObject SoundPlayCache;
}
