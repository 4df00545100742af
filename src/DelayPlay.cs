using System;
using UnityEngine;

/// <summary>
/// An effect that plays for playTime seconds and then runs onEndPlay.
/// </summary>
public class DelayPlay : MonoBehaviour
{
    public float playTime = 1f;
    public Action onEndPlay;

    private float endTime;

    void OnEnable()
    {
        endTime = Time.time + playTime;
    }

    void Update()
    {
        if (endTime > 0f && Time.time >= endTime)
        {
            endTime = 0f;
            if (onEndPlay != null)
            {
                onEndPlay();
            }
        }
    }
}
