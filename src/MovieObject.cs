using UnityEngine;

/// <summary>
/// A place in a story movie that a prefab is loaded into; path is the prefab.
/// </summary>
public class MovieObject : MonoBehaviour
{
    public string path;
}
