/*
 * Plain mutable data holder with public fields defaulting to false, zero or null.
 */
using UnityEngine;

public class SkillMoveInfo  {
	public bool isPressing = false;
	public Vector3 gameObjPosition = Vector3.zero;
	public GameObject skillBtnObj = null;
	public float startPressTime = 0.0f;
}
