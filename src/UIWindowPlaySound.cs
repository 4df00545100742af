using UnityEngine;
using MelroLix.ARpg.Game;

/// <summary>
/// Plays a sound of the sound table (id) for a window: when the object starts, or when it is
/// clicked while enabled. LoadSound plays it at once.
/// </summary>
public class UIWindowPlaySound : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnStart,
    }

    public int id;
    public float volume = 1f;
    public float pitch = 1f;
    public bool loop;
    public Trigger trigger = Trigger.OnClick;

    private void Start()
    {
        if (trigger == Trigger.OnStart)
        {
            LoadSound();
        }
    }

    private void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            LoadSound();
        }
    }

    public void LoadSound()
    {
        SoundManager.Play(id, WindowSoundSource.MainWindow, !loop);
    }
}
