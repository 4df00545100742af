/*
 * Holds two GameObjects, a UITable, a UIDropStrip and a Transform reference; no logic.
 */
using UnityEngine;

public class StoreBackPackWindowData : MonoBehaviour 
{
	public GameObject lotOut;
	public GameObject outBtn;
	public UITable StoreTable;
	public	UIDropStrip	lotOutSpr;
	public	Transform	listCollider;
}
