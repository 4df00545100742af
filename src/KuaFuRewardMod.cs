/*
 * Reward row component: icon, title, description and button, plus a state label and a background
 * sprite.
 */
using UnityEngine;

public class KuaFuRewardMod :MonoBehaviour
{
    public GameObject itemObj;
    public UISprite icon;
    public UISprite vecIcon;
    public UILabel title;
    public UILabel desc;
    public GameObject btnObj;
    public UILabel stateLbl;
    public UISprite bgSpt;
}
