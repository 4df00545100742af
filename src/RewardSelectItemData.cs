/*
 * One reward row: id, description, three button state objects and a reward list.
 */
using System.Collections.Generic;
using UnityEngine;
public class RewardSelectItemData : MonoBehaviour
{
	public int RewardID;
	public UILabel RewardDescription;
	public GameObject GetBtn;
	public GameObject GotBtnState;
	public GameObject CanNotGetBtn;
	public List<GameObject> RwardList;
}
