using UnityEngine;

/// <summary>
/// Widgets of the buff description popup.
/// </summary>
public class ShowBuffWindowData : Window
{
    public BoxCollider bCollider;
    public GameObject currentObj;
    public UILabel buffNameLbl;
    public UISprite buffIconSpt;
    public UILabel buffDesLbl;
}
