/*
 * Holds an item's icon, count label, click effect and red point objects.
 */
using UnityEngine;
public class itemFireSpriteData : MonoBehaviour
{
	public UISprite icon;
	public UILabel num;
	public GameObject OnClickEffect;
	public GameObject redPointTip;
}
