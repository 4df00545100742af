using UnityEngine;

/// <summary>
/// A GameObject kept by GOPool for reuse.
/// </summary>
public class PoolItem
{
    public GameObject gb;
}
