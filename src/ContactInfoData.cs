/*
 * Holds the widget references for one contact entry, plus the role name last cached on it.
 */
using UnityEngine;

public class ContactInfoData : MonoBehaviour
{
    public UISprite bgSpt;
    public UISprite occSpt;
    public UILabel roleNameLbl;
    public UILabel roleLevelLbl;
    public GameObject keepInTouchFlags;
    
    public string cachedRoleName;
}
