using System.Collections;
using UnityEngine;

/// <summary>
/// A server of the login window's server list with its entry (name, status, info).
/// </summary>
public class LoginServerItemData : MonoBehaviour
{
    public UILabel GroupName;
    public Hashtable ItemData;
}
