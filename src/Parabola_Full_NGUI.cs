using System;
using UnityEngine;

/// <summary>
/// Throws a UI object on a parabola to end (moved by endPosX, endPosY in end's own space): after
/// delayTime milliseconds it flies in duration seconds, or with duration 0 at lerpSpeed parts of
/// the way per second, rising range times the distance at its highest. onEnd runs on arrival. It
/// plays when it starts, and again with Play.
/// </summary>
public class Parabola_Full_NGUI : MonoBehaviour
{
    public Transform end;
    public float endPosX;
    public float endPosY;
    public int delayTime;
    public float duration = 0.5f;
    public float lerpSpeed = 2f;
    public float range = 0.3f;
    public Action<Parabola_Full_NGUI> onEnd;

    private Vector3 startPosition;
    private float progress;
    private float delayLeft;
    private bool isPlaying;

    void Start()
    {
        Play();
    }

    public void Play()
    {
        startPosition = transform.position;
        progress = 0f;
        delayLeft = delayTime / 1000f;
        isPlaying = end != null;
    }

    /// <summary>
    /// Stops a throw and forgets its callback.
    /// </summary>
    public void Clear()
    {
        isPlaying = false;
        onEnd = null;
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        if (delayLeft > 0f)
        {
            delayLeft -= Time.deltaTime;
            return;
        }
        progress += duration > 0f ? Time.deltaTime / duration : Time.deltaTime * lerpSpeed;
        Vector3 endPosition = end.TransformPoint(new Vector3(endPosX, endPosY, 0f));
        if (progress >= 1f)
        {
            transform.position = endPosition;
            isPlaying = false;
            if (onEnd != null)
            {
                onEnd(this);
            }
            return;
        }
        Vector3 position = Vector3.Lerp(startPosition, endPosition, progress);
        position.y += range * Vector3.Distance(startPosition, endPosition) * 4f * progress * (1f - progress);
        transform.position = position;
    }
}
