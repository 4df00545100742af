using UnityEngine;

/// <summary>
/// Keeps an effect on a bone (ts): every frame it takes the bone's position and rotation.
/// </summary>
public class EffectBind : MonoBehaviour
{
    public Transform ts;

    void LateUpdate()
    {
        if (ts != null)
        {
            transform.position = ts.position;
            transform.rotation = ts.rotation;
        }
    }
}
