/*
 * Moves its object clockwise around a width by height rectangle in local space, starting from
 * curPos, which is initially the origin. The path runs +x along the top, down the right edge, back
 * along the bottom and up the left edge. UpdatePos runs from a Tick callback while the component
 * is enabled and does nothing until start is true. Each call adds one speed vector; when a step
 * would leave the current edge, ChangeDir snaps to the next corner and turns. SetPos resizes the
 * rectangle.
 */
using ZLib;
using UnityEngine;

public class SurroundTask : MonoBehaviour
{
    public int width;
    public int height;
    public int speed = 10;
    public DirEnum curDir = DirEnum.none;
    public bool start = false;

    private Vector3 speedVector;

    private Vector3 leftSpeedVector;

    private Vector3 rightSpeedVector;

    private Vector3 upSpeedVector;

    private Vector3 downSpeedVector;

    private Vector3 curPos = Vector3.zero;

    private Vector3 curPos1 = Vector3.zero;

    private void Start()
    {
        // Speed vectors are built once here, so a later change to speed affects only the first
        // leg, which reads speed directly.
        leftSpeedVector = new Vector3(0, -speed, 0);
        downSpeedVector = new Vector3(-speed, 0, 0);
        rightSpeedVector = new Vector3(0, speed, 0);
        upSpeedVector = new Vector3(speed, 0, 0);
    }

    private void OnDestory()
    {
        Tick.RemoveCallback(UpdatePos);
    }

    private void OnEnable()
    {
        // Registers UpdatePos each time the component is enabled; OnDisable removes it, so the
        // pair stays balanced across toggles.
        Tick.AddCallback(UpdatePos, 0.04f, 0);
    }

    private void OnDisable()
    {
        Tick.RemoveCallback(UpdatePos);
    }

    /// <summary>
    /// Only the down and right states move the object, to the new right edge x or bottom edge y.
    /// When it already sits there the method returns, but width and height were updated first.
    /// </summary>
    public void SetPos(int xwidth, int yheight)
    {
        width = xwidth;
        height = yheight;
        switch (curDir)
        {
            case DirEnum.down:
                curPos1 = transform.localPosition;
                if (curPos1.x == xwidth)
                    return;
                curPos1.x = xwidth;

                transform.localPosition = curPos1;
                curPos = curPos1;
                break;
            case DirEnum.right:
                curPos1 = transform.localPosition;
                if (curPos1.y == -height)
                    return;
                curPos1.y = -height;

                transform.localPosition = curPos1;
                curPos = curPos1;
                break;
        }
    }

    private void ChangeDir()
    {
        // Each turn snaps to a corner and sets the next leg: left runs +x at y 0, down runs -y at
        // x width, right runs -x at y -height, up runs +y at x 0. Leaving none sets the speed but
        // keeps the current position.
        switch (curDir)
        {
            case DirEnum.none:
                curDir = DirEnum.left;
                speedVector = Vector3.right*speed;
                break;
            case DirEnum.left:
                curDir = DirEnum.down;
                speedVector = leftSpeedVector;
                curPos = Vector3.right*width;
                transform.localPosition = curPos;
                break;
            case DirEnum.down:
                curDir = DirEnum.right;
                speedVector = downSpeedVector;
                curPos = new Vector3(width, -height);
                transform.localPosition = curPos;
                break;
            case DirEnum.right:
                curDir = DirEnum.up;
                speedVector = rightSpeedVector;
                curPos = Vector3.down*height;
                transform.localPosition = curPos;
                break;
            case DirEnum.up:
                curDir = DirEnum.left;
                speedVector = upSpeedVector;
                curPos = Vector3.zero;
                transform.localPosition = curPos;
                break;
        }
    }

    private void UpdatePos()
    {
        if (!start)
            return;
        curPos = curPos + speedVector;
        switch (curDir)
        {
            case DirEnum.left:

                // With width 100 and speed 10, the object reaches x 100 on the tenth step. The
                // step to 110 fails this test, so that tick only snaps to (100, 0) and turns down.
                // A width of 95 stops at 90, then snaps to 95.
                if (curPos.x <= width)
                {
                    transform.localPosition = curPos;
                }
                else
                {
                    ChangeDir();
                }
                break;
            case DirEnum.down:
                if (curPos.y >= -height)
                {
                    transform.localPosition = curPos;
                }
                else
                {
                    ChangeDir();
                }
                break;
            case DirEnum.right:
                if (curPos.x >= 0)
                {
                    transform.localPosition = curPos;
                }
                else
                {
                    ChangeDir();
                }
                break;
            case DirEnum.up:
                if (curPos.y <= 0)
                {
                    transform.localPosition = curPos;
                }
                else
                {
                    ChangeDir();
                }
                break;
            case DirEnum.none:
                ChangeDir();
                break;
        }
    }

    public enum DirEnum
    {
        none,
        right,
        left,
        up,
        down,
    }
}
