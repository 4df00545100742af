using UnityEngine;

/// <summary>
/// Turns a model preview (target) round when the player drags across this control, and runs
/// onClickEvent when it is clicked.
/// </summary>
public class DragPhotoContorl : MonoBehaviour
{
    private const float ROTATE_SPEED = 0.5f;

    public Transform target;
    public System.Action onClickEvent;

    void OnDrag(Vector2 delta)
    {
        if (target != null)
        {
            target.Rotate(0f, -delta.x * ROTATE_SPEED, 0f);
        }
    }

    void OnClick()
    {
        if (onClickEvent != null)
        {
            onClickEvent();
        }
    }
}
