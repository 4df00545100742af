using UnityEngine;

/// <summary>
/// A check strip: a toggle drawn as a strip that drops its mark when checked.
/// </summary>
public class UIDropStrip : UIToggle
{
}
