// Stand-in for NGUI: SpringPosition, springs its GameObject to a target position; the stand-in
// moves nothing, it is only turned off.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
}
