using UnityEngine;

/// <summary>
/// Sound settings kept on a window object (the sound id, volume, pitch and loop) for the window
/// to play.
/// </summary>
public class PlaySoundCopy : MonoBehaviour
{
    public int Id;
    public float Volume = 1f;
    public float Pitch = 1f;
    public bool loop;
}
