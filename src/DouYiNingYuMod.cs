using UnityEngine;

/// <summary>
/// One attribute gain of a condense on the wing window: the value added and its up arrow.
/// </summary>
public class DouYiNingYuMod : MonoBehaviour
{
    public UILabel addValue;
    public UISprite upArrow;
}
