using UnityEngine;

/// <summary>
/// An effect bound to a body in a story movie; Play starts its animations.
/// </summary>
public class BindBody : MonoBehaviour
{
    public void Play()
    {
        Animation[] animations = GetComponentsInChildren<Animation>();
        for (int i = 0; i < animations.Length; i++)
        {
            animations[i].Play();
        }
    }
}
