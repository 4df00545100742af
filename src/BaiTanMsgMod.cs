/*
 * Holds three UILabel references, named name, time and msg; no logic.
 */
using UnityEngine;

public class BaiTanMsgMod : MonoBehaviour {
	public UILabel name;
	public UILabel time;
	public UILabel msg;
}
