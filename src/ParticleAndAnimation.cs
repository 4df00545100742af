using UnityEngine;

/// <summary>
/// A node effect of the DouHun realm scene: its animations loop while it plays.
/// </summary>
public class ParticleAndAnimation : MonoBehaviour
{
    public void PlayLoop()
    {
        gameObject.SetActive(true);
        Animation[] animations = GetComponentsInChildren<Animation>();
        for (int i = 0; i < animations.Length; i++)
        {
            animations[i].wrapMode = WrapMode.Loop;
            animations[i].Play();
        }
    }

    public void Stop()
    {
        Animation[] animations = GetComponentsInChildren<Animation>();
        for (int i = 0; i < animations.Length; i++)
        {
            animations[i].Stop();
        }
        gameObject.SetActive(false);
    }
}
