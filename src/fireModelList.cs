using UnityEngine;

/// <summary>
/// The fire models of the other fire window.
/// </summary>
public class fireModelList : MonoBehaviour
{
}
