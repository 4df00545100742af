using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camera of the DouHun realm scene: MoveAlong carries it through a row of points at speed,
/// fading the given objects from their start to their end alpha on the way, and onEndMove runs
/// when it arrives. The camera keeps its offset to the first point.
/// </summary>
public class CameraPath : MonoBehaviour
{
    /// <summary>
    /// An object faded while the camera moves.
    /// </summary>
    public class AlphaObj
    {
        public GameObject obj;
        public float startAlpha;
        public float endAlpha;
    }

    public delegate void OnEndMove();

    public OnEndMove onEndMove;
    public float speed = 10f;

    private List<Vector3> points = new List<Vector3>();
    private List<AlphaObj> alphaObjs = new List<AlphaObj>();
    private int pointIndex;
    private float totalLength;
    private float movedLength;
    private bool isMoving;
    private Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.position;
    }

    /// <summary>
    /// Starts a move through the points (the first is where the camera's path starts). Returns
    /// false when there is nowhere to go.
    /// </summary>
    public bool MoveAlong(List<Vector3> path, List<AlphaObj> fadeObjs)
    {
        if (path == null || path.Count < 2)
        {
            return false;
        }
        Vector3 offset = transform.position - path[0];
        points.Clear();
        totalLength = 0f;
        for (int i = 0; i < path.Count; i++)
        {
            points.Add(path[i] + offset);
            if (i > 0)
            {
                totalLength += Vector3.Distance(path[i - 1], path[i]);
            }
        }
        alphaObjs = fadeObjs != null ? fadeObjs : new List<AlphaObj>();
        pointIndex = 1;
        movedLength = 0f;
        isMoving = true;
        SetAlpha(0f);
        return true;
    }

    /// <summary>
    /// Stops a move and puts the camera back where it stood first.
    /// </summary>
    public void ResetPosition()
    {
        isMoving = false;
        transform.position = startPosition;
    }

    void Update()
    {
        if (!isMoving)
        {
            return;
        }
        float step = speed * Time.deltaTime;
        while (step > 0f && pointIndex < points.Count)
        {
            Vector3 target = points[pointIndex];
            float distance = Vector3.Distance(transform.position, target);
            if (distance <= step)
            {
                transform.position = target;
                step -= distance;
                movedLength += distance;
                pointIndex++;
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, target, step / distance);
                movedLength += step;
                step = 0f;
            }
        }
        SetAlpha(totalLength > 0f ? movedLength / totalLength : 1f);
        if (pointIndex >= points.Count)
        {
            isMoving = false;
            SetAlpha(1f);
            if (onEndMove != null)
            {
                onEndMove();
            }
        }
    }

    private void SetAlpha(float progress)
    {
        for (int i = 0; i < alphaObjs.Count; i++)
        {
            AlphaObj ao = alphaObjs[i];
            if (ao.obj == null)
            {
                continue;
            }
            float alpha = Mathf.Lerp(ao.startAlpha, ao.endAlpha, progress);
            Renderer[] renderers = ao.obj.GetComponentsInChildren<Renderer>();
            for (int j = 0; j < renderers.Length; j++)
            {
                Color color = renderers[j].material.color;
                color.a = alpha;
                renderers[j].material.color = color;
            }
        }
    }
}
