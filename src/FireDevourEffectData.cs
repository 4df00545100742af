/*
 * Holds a fire icon and adds FireDevourEffect by type name on Awake.
 */
using UnityEngine;
public class FireDevourEffectData : MonoBehaviour
{
	public UISprite fireIcon;
	private void Awake()
	{
		base.gameObject.AddComponent("FireDevourEffect");
	}
}
