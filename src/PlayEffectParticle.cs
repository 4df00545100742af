using UnityEngine;

/// <summary>
/// An effect that can be played again: PlayParticle restarts it by showing it anew.
/// </summary>
public class PlayEffectParticle : MonoBehaviour
{
    public void PlayParticle()
    {
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
