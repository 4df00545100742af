using UnityEngine;

/// <summary>
/// Widgets of the guide: the container of the guide's parts, the screen lock under it, the arrow
/// that points at the target and where the guide's role model stands.
/// </summary>
public class YinDaoWindowData : Window
{
    public GameObject parentContainer;
    public UISprite lockScreen;
    public GameObject guideArrow;
    public GameObject guideRoleContainer;
}
