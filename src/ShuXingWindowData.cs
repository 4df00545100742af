/*
 * MonoBehaviour holding a single UITable reference set in the Inspector.
 */
using UnityEngine;

public class ShuXingWindowData : MonoBehaviour
{
	public UITable uiTable;
}
