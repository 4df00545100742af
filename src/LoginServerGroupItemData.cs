using System.Collections;
using UnityEngine;

/// <summary>
/// A server group tab of the login window with its entry of the server list (groupName,
/// sreverList).
/// </summary>
public class LoginServerGroupItemData : MonoBehaviour
{
    public UILabel GroupName;
    public UISprite selectImg;
    public Hashtable ItemData;
}
