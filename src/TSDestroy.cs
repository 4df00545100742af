using UnityEngine;

/// <summary>
/// Destroys its GameObject fTime seconds after it starts.
/// </summary>
public class TSDestroy : MonoBehaviour
{
    public float fTime;

    void Start()
    {
        Destroy(gameObject, fTime);
    }
}
