using UnityEngine;

/// <summary>
/// One reward item slot of the field fight window.
/// </summary>
public class ItemInfoData : MonoBehaviour
{
}
