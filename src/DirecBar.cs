/*
 * Drives an on-screen drag knob that starts hidden. A drag moves the knob within MaxValue of its
 * origin and sends its offset to the main window as a move direction. Releasing the knob snaps it
 * back to the origin and stops the move.
 */
using UnityEngine;

public class DirecBar : MonoBehaviour
{
    protected Transform mTrans;
    protected Collider mCollider;
    protected UIRoot mRoot;
    /// <summary>
    /// OnDrag only acts on the touch saved here when a drag starts, so no touch matches before the
    /// first drag.
    /// </summary>
    protected int mTouchID = int.MinValue;
    protected float mPressTime = 0f;
    public Transform Target;
    private MainWindow window;
    public float MaxValue = 70;

    void Start()
    {
        gameObject.SetActive(false);
        mTrans = transform;
        mCollider = collider;
        window = MainWindowManager.GetInstance().GetWindow();
    }

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            mPressTime = RealTime.time;
        }
        else
        {
            mTrans.localPosition = Vector3.zero;
            window.PlayerMoveDirStop();
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!enabled || mTouchID != UICamera.currentTouchID) return;
        OnDragDropMove((Vector3)delta);
    }

    protected virtual void OnDragDropMove(Vector3 delta)
    {
        // The delta is applied whole or not at all: a knob at (30,40) sits 50 from the origin,
        // which is under 70, so it moves, but a delta that would take it past 70 is dropped.
        float tempVal = Mathf.Abs(Vector3.Distance(mTrans.localPosition + delta, Vector3.zero));
        if (tempVal < MaxValue)
        {
            mTrans.localPosition += delta;
        }
        // Screen x and y become world x and z, so (30,40) sends (30,0,40); the direction is sent
        // even when the delta was dropped.
        Vector3 dir = new Vector3(mTrans.localPosition.x, 0, mTrans.localPosition.y);
        window.playerMoveEvent(dir);
    }

    void OnDragStart()
    {
        OnDragDropStart();
    }

    protected virtual void OnDragDropStart()
    {
        mTouchID = UICamera.currentTouchID;

        Vector3 v = mTrans.localPosition;
        v.z = 0;
        mTrans.localPosition = v;

        TweenPosition tp = GetComponent<TweenPosition>();
        if (tp != null) tp.enabled = false;

        SpringPosition sp = GetComponent<SpringPosition>();
        if (sp != null) sp.enabled = false;

        NGUITools.MarkParentAsChanged(gameObject);
    }
}
