// Stand-in for NGUI: UIButtonScale, scales a button while it is pressed; the stand-in scales
// nothing, it is only turned on and off.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
}
