using UnityEngine;

/// <summary>
/// An instance button of the NPC dialog: the instance it enters.
/// </summary>
public class NpcInInstanceData : MonoBehaviour
{
    public int instanceID;
}
