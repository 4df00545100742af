using System;
using UnityEngine;

/// <summary>
/// Turns a panel about z by dragging, between two layouts: 0 at 0 degrees and 1 at 179 degrees.
/// OnDrag and OnPress come from NGUI on this object or are forwarded by the buttons on the panel.
/// On release the panel settles on the nearer layout; a change of layout is announced through
/// MoveStart (which may call Reset to refuse it) and confirmed through MoveFinished. With circular
/// set, a drag turns that ring instead.
/// </summary>
public class UIDragScrollCircular : MonoBehaviour
{
    /// <summary>
    /// A ring turned by a drag handler; currrentAngle is its angle in degrees.
    /// </summary>
    public class Circular : MonoBehaviour
    {
        public float currrentAngle;

        public void StartMove(float angle)
        {
            currrentAngle += angle;
            transform.localRotation = Quaternion.Euler(0f, 0f, currrentAngle);
        }
    }

    public const float TemplateAngle = 179f;

    /// <summary>
    /// Degrees turned per pixel dragged.
    /// </summary>
    public float dragScale = 0.5f;
    public Circular circular;
    public byte curTemplate;
    public float curAngle;
    /// <summary>
    /// Time.time of the last change of layout.
    /// </summary>
    public float oldTime;
    public Action<byte> MoveStart;
    public Action<byte> MoveFinished;

    private bool refused;

    public void OnDrag(Vector2 delta)
    {
        if (circular != null)
        {
            circular.StartMove(delta.x * dragScale);
            return;
        }
        curAngle = Mathf.Clamp(curAngle + delta.x * dragScale, 0f, TemplateAngle);
        transform.localRotation = Quaternion.Euler(0f, 0f, curAngle);
    }

    public void OnPress(bool pressed)
    {
        if (pressed || circular != null)
        {
            return;
        }
        byte target = (byte)(curAngle > TemplateAngle / 2f ? 1 : 0);
        if (target != curTemplate)
        {
            refused = false;
            if (MoveStart != null)
            {
                MoveStart(target);
            }
            if (refused)
            {
                return;
            }
            curTemplate = target;
            oldTime = Time.time;
            SetAngle();
            if (MoveFinished != null)
            {
                MoveFinished(target);
            }
            return;
        }
        SetAngle();
    }

    /// <summary>
    /// Turns the panel back to the current layout, refusing a change MoveStart announced.
    /// </summary>
    public void Reset()
    {
        refused = true;
        SetAngle();
    }

    private void SetAngle()
    {
        curAngle = curTemplate == 1 ? TemplateAngle : 0f;
        transform.localRotation = Quaternion.Euler(0f, 0f, curAngle);
    }
}
