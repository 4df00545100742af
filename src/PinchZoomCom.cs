using UnityEngine;

/// <summary>
/// 双指缩放（编辑器里用鼠标滚轮）：挂在主摄像机上，按 zoomMethod 改摄像机的视野角，
/// 或让摄像机沿自身前方前后移动。缩放量限制在 minZoomAmount 与 maxZoomAmount 之间。
/// </summary>
public class PinchZoomCom : MonoBehaviour
{
    public enum ZoomMethod
    {
        Position,
        FOV,
    }

    public ZoomMethod zoomMethod = ZoomMethod.Position;
    /// <summary>
    /// Zoom change per pixel of finger spread; one wheel notch counts as 10 pixels.
    /// </summary>
    public float zoomSpeed = 0.05f;
    public float minZoomAmount = 0f;
    public float maxZoomAmount = 60f;

    private Camera m_iCamera;
    private float m_fLastDistance = -1f;
    private float m_fZoomAmount;
    private Vector3 m_vStartLocalPos;

    void Start()
    {
        m_iCamera = GetComponent<Camera>();
        m_vStartLocalPos = transform.localPosition;
        m_fZoomAmount = minZoomAmount;
    }

    void Update()
    {
        if (Input.touchCount == 2)
        {
            float distance = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
            if (m_fLastDistance >= 0f)
            {
                Zoom(distance - m_fLastDistance);
            }
            m_fLastDistance = distance;
            return;
        }
        m_fLastDistance = -1f;

        float wheel = Input.GetAxis("Mouse ScrollWheel");
        if (wheel != 0f)
        {
            Zoom(wheel * 100f);
        }
    }

    /// <summary>
    /// Spreading the fingers (positive delta) zooms in: a narrower view, or the camera moves
    /// forward.
    /// </summary>
    private void Zoom(float delta)
    {
        if (zoomMethod == ZoomMethod.FOV)
        {
            if (m_iCamera == null)
            {
                return;
            }
            m_iCamera.fieldOfView = Mathf.Clamp(m_iCamera.fieldOfView - delta * zoomSpeed, minZoomAmount, maxZoomAmount);
        }
        else
        {
            m_fZoomAmount = Mathf.Clamp(m_fZoomAmount + delta * zoomSpeed, minZoomAmount, maxZoomAmount);
            transform.localPosition = m_vStartLocalPos + Vector3.forward * m_fZoomAmount;
        }
    }
}
