using UnityEngine;

/// <summary>
/// One property row of the title window: the property's icon, name and bonus.
/// </summary>
public class ChengHaoProperties : MonoBehaviour
{
    public UISprite icon;
    public UILabel propertiesName;
    public UILabel propertiesNum;
}
