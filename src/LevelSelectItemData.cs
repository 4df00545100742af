/*
 * References for one level row: stars parent, name, two background states and a button.
 */
using UnityEngine;
public class LevelSelectItemData : MonoBehaviour
{
	public Transform StarsParent;
	public UILabel LevelName;
	public GameObject SelectedBG;
	public GameObject UnSelectedBG;
	public GameObject LevelBtn;
}
