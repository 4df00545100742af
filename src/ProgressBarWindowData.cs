using UnityEngine;

/// <summary>
/// The bar of the progress window and its label.
/// </summary>
public class ProgressBarWindowData : Window
{
    public UISprite m_aBar;
    public UILabel m_aLabel;
}
