using System;
using UnityEngine;

/// <summary>
/// Flies its GameObject from where it stands up to top along half a parabola in duration seconds,
/// then calls onEnd.
/// </summary>
public class Parabola_Half : MonoBehaviour
{
    public float duration = 1f;
    public Transform top;                       //终点
    public Action<Parabola_Half, int> onEnd;    //结束回调(自己，附加值)
    public int addValue;

    private Vector3 startPos;
    private float time;
    private bool ended;

    void Start()
    {
        startPos = transform.position;
    }

    void Update()
    {
        if (ended || top == null)
        {
            return;
        }
        time += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(time / duration) : 1f;
        Vector3 end = top.position;
        // x and z move evenly, y rises fast at first and eases into the top.
        Vector3 pos = Vector3.Lerp(startPos, end, t);
        pos.y = Mathf.Lerp(startPos.y, end.y, 1f - (1f - t) * (1f - t));
        transform.position = pos;
        if (t >= 1f)
        {
            ended = true;
            if (onEnd != null)
            {
                onEnd(this, addValue);
            }
        }
    }
}
