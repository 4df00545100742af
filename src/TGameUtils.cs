using UnityEngine;

/// <summary>
/// Ground-plane helpers of the game: distances and tiles on x and z, height left out.
/// </summary>
public class TGameUtils
{
    public static float GetXOZDistance(Vector3 a, Vector3 b)
    {
        float dx = a.x - b.x;
        float dz = a.z - b.z;
        return (float)System.Math.Sqrt(dx * dx + dz * dz);
    }

    /// <summary>
    /// Whether two positions are on the same tile.
    /// </summary>
    public static bool IsGridPositionEqual(Vector3 a, Vector3 b)
    {
        return Mathf.FloorToInt(a.x) == Mathf.FloorToInt(b.x) && Mathf.FloorToInt(a.z) == Mathf.FloorToInt(b.z);
    }
}
