using System;
using UnityEngine;

/// <summary>
/// An effect that flies on an arc from where it starts to target in flyTime seconds; onEnd runs
/// when it arrives.
/// </summary>
public class CurveFly : MonoBehaviour
{
    public Transform target;
    public float flyTime = 1f;
    public float height = 0.5f;
    public event Action<CurveFly> onEnd;

    private Vector3 startPosition;
    private float time;
    private bool isFlying;

    void Start()
    {
        startPosition = transform.position;
        time = 0f;
        isFlying = target != null;
    }

    void Update()
    {
        if (!isFlying)
        {
            return;
        }
        time += Time.deltaTime;
        float t = flyTime > 0f ? time / flyTime : 1f;
        if (t >= 1f)
        {
            transform.position = target.position;
            isFlying = false;
            if (onEnd != null)
            {
                onEnd(this);
            }
            return;
        }
        Vector3 position = Vector3.Lerp(startPosition, target.position, t);
        position.y += height * 4f * t * (1f - t);
        transform.position = position;
    }
}
