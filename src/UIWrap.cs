using UnityEngine;

/// <summary>
/// A background that wraps its content: each frame the widget on this object takes the size of
/// the widgets under target, plus padding on each side.
/// </summary>
public class UIWrap : MonoBehaviour
{
    public Transform target;
    public Vector2 padding = Vector2.zero;
    private UIWidget widget;

    private void Awake()
    {
        widget = GetComponent<UIWidget>();
    }

    private void LateUpdate()
    {
        if (widget == null || target == null)
        {
            return;
        }
        Vector3 size = NGUIMath.CalculateRelativeWidgetBounds(target).size;
        widget.SetDimensions(Mathf.RoundToInt(size.x + padding.x * 2f), Mathf.RoundToInt(size.y + padding.y * 2f));
    }
}
