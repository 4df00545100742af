// Stand-in for NGUI: UISlider, a bar filled to value (0..1).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float value;
}
