using UnityEngine;

/// <summary>
/// The arrow button that opens the quick-switch panel.
/// </summary>
public class ShortCutArrowWindowData : Window
{
    public GameObject arrowBtn;
}
