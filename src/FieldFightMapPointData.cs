using UnityEngine;

/// <summary>
/// One stronghold point of the field fight map.
/// </summary>
public class FieldFightMapPointData : MonoBehaviour
{
}
