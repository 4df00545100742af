/*
 * Loads an EasyJoystick prefab as an asset bundle, parents it under the main window's AObj, and
 * sizes and places it over a marker sprite when one exists. While enabled, it listens to
 * EasyJoystick's static events. A move turns the stick axis into a rotation and direction for the
 * player, a move end stops the player, and a touch up returns the stick to its home. initVector
 * holds that home position and is applied again on every reset or release. stick is fetched on
 * demand from m_aObj.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Engine;

public class Joystick : MonoBehaviour
{
    public GameObject m_aObj;
    private EasyJoystick stick = null;
    public float ratio = 1f;
    /// <summary>
    /// Home offset of the stick, with y measured down from the top of the screen; it is replaced by
    /// the marker position once the prefab loads.
    /// </summary>
    private Vector2 initVector = new Vector2(-36, 36);
    private float maxPadding = 120f;
    private float maxZoneSize = 1000f;
    private float maxTouchSize = 700f;
    /// <summary>
    /// Reference resolution used to scale the marker sprite's height to screen pixels.
    /// </summary>
    private float baseWidth = 854;
    private float baseHeight = 640;

    public string SHADOW_PATH = "ArtRes\\Other\\Joystick\\Joystick";
    // Use this for initialization
    void Start()
    {
        // The load does not block; LoadResObjOk receives the prefab when it is ready.
        ResourceLoad.Load(SHADOW_PATH, LoadResObjOk, (AssetNode.OnLoadProgress)null, (object)null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, 2, true);
    }

    /// <summary>
    /// Does nothing until the prefab has loaded and m_aObj is set.
    /// </summary>
    private void ResetPosition()
    {
        if (m_aObj != null)
        {
            if (stick == null)
            {
                stick = m_aObj.GetComponent<EasyJoystick>();
            }
            if (stick != null)
            {
                stick.JoystickPositionOffset = initVector;
                stick.replay();
            }
        }
    }

    void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        // The callback can arrive after this component is destroyed, and Unity's overloaded ==
        // then reports this as null.
        if (this == null || obj == null)
        {
            return;
        }
        if (MainWindowManager.GetInstance().AObj == null)
        {
            return;
        }

        m_aObj = GameObject.Instantiate(obj) as GameObject;
        m_aObj.SetParent(MainWindowManager.GetInstance().AObj);
        m_aObj.SetActive(MainWindowManager.GetInstance().JoystickActive);
        if (m_aObj != null)
        {
            if (stick == null)
            {
                stick = m_aObj.GetComponent<EasyJoystick>();
            }
            if (stick != null)
            {
                stick.JoyAnchor = EasyJoystick.JoystickAnchor.UpperLeft;
                Vector3 tempPos = Vector3.zero;
                float tempTouchSize = stick.TouchSize;
                MainWindowData mainData = MainWindowManager.GetInstance().GetWindowData();
                if (mainData != null && mainData.storyMovieLoadEffectParent != null)
                {
                    Transform tempTrans = mainData.storyMovieLoadEffectParent.Find("摇杆碰撞/Offset/Sprite");
                    Transform tempParent = transform.parent;
                    tempPos = tempParent.GetComponent<Camera>().WorldToScreenPoint(tempTrans.transform.position);
                    // Half the sprite height is scaled by the shorter screen side over the base
                    // size, then 5 is added. For example, a height of 100 on a 1280x720 screen
                    // gives 50*720/640+5 = 61.25, and a ZoneRadius of 116.375.
                    tempTouchSize = tempTrans.GetComponent<UISprite>().height / 2;
                    if (Screen.width > Screen.height)
                    {
                        tempTouchSize *= ((float)Screen.height / baseHeight);
                    }
                    else
                    {
                        tempTouchSize *= ((float)Screen.width / baseWidth);
                    }
                    tempTouchSize = tempTouchSize + 5;
                    stick.TouchSize = tempTouchSize;
                    stick.ZoneRadius = stick.TouchSize * 1.9f;
                    Vector2 tempInitVec = initVector;
                    tempInitVec.x = tempPos.x;
                    // Screen points count y up from the bottom, while the upper-left anchored
                    // offset counts down, so y is flipped.
                    tempInitVec.y = Screen.height - tempPos.y;
                    initVector = tempInitVec;
                }
            }
            // Without a marker, the default (-36,36) home is applied.
            stick.JoystickPositionOffset = initVector;
            stick.replay();
        }
    }

    void OnEnable()
    {
        ResetPosition();
        // These are static events, so each handler must be removed in OnDisable and OnDestroy.
        EasyJoystick.On_JoystickMove += On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
        EasyJoystick.On_JoystickTouchStart += On_TouchStart;
        EasyJoystick.On_JoystickTouchUp += On_TouchUp;

        ResetStick();
    }

    void OnDisable()
    {
        ResetPosition();
        ResetStick();
        EasyJoystick.On_JoystickMove -= On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
        EasyJoystick.On_JoystickTouchStart -= On_TouchStart;
        EasyJoystick.On_JoystickTouchUp -= On_TouchUp;
    }

    void OnDestroy()
    {
        ResetPosition();
        ResetStick();
        EasyJoystick.On_JoystickMove -= On_JoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
        EasyJoystick.On_JoystickTouchStart -= On_TouchStart;
        EasyJoystick.On_JoystickTouchUp -= On_TouchUp;
    }

    void On_TouchStart(MovingJoystick move)
    {
        // The stick is fully opaque while touched; On_TouchUp sets it back to half alpha.
        move.joystick.touchColor = new Color(1f, 1f, 1f, 1f);
    }
    void ResetStick()
    {
        if (m_aObj != null)
        {
            if (stick == null)
            {
                stick = m_aObj.GetComponent<EasyJoystick>();
            }
            if (stick != null)
            {
                stick.replay();
            }
        }
    }
    void On_TouchUp(MovingJoystick move)
    {
        move.joystick.touchColor = new Color(1f, 1f, 1f, 0.5f);

        // Returns the stick to its home and enables it again after On_JoystickMove switched it
        // off.
        move.joystick.JoystickPositionOffset = initVector;
        move.joystick.enable = true;

        ResetStick();
    }


    /// <summary>
    /// Moves the stick toward the finger when the finger leaves ZoneRadius*ratio. With a radius of
    /// 100, ratio 1 and a distance of 150, the factor is 0.5, so the offset shifts by 50 times each
    /// axis. y is negated because the offset counts downward.
    /// </summary>
    void CorrectPosition(MovingJoystick move)
    {
        float x, y, userInitX;
        float userInitY = 0;
        userInitX = EasyTouch.GetFingerPos(move.joystick.name).x;
        userInitY = VirtualScreen.height - EasyTouch.GetFingerPos(move.joystick.name).y;
        x = move.joystick.JoystickPositionOffset.x;
        y = move.joystick.JoystickPositionOffset.y;

        float tempDistance = Vector2.Distance(new Vector2(userInitX, userInitY), new Vector2(x, y));

        if (tempDistance > move.joystick.ZoneRadius * ratio)
        {
            Vector2 tempVector2 = Vector2.zero;
            tempVector2.x = (tempDistance / (ratio * move.joystick.ZoneRadius) - 1) * move.joystick.JoystickAxis.x * move.joystick.ZoneRadius;
            tempVector2.y = -(tempDistance / (ratio * move.joystick.ZoneRadius) - 1) * move.joystick.JoystickAxis.y * move.joystick.ZoneRadius;

            Vector2 tempJoyStickPos = move.joystick.JoystickPositionOffset;
            tempJoyStickPos = tempJoyStickPos + tempVector2;

            move.joystick.JoystickPositionOffset = tempJoyStickPos;
        }
    }

    void On_JoystickMoveEnd(MovingJoystick move)
    {
        MainWindowManager.GetInstance().PlayerMoveToDirStop();
    }

    void On_JoystickMove(MovingJoystick move)
    {
        // Once the stick is past the left half of the screen minus its radius, the player stops
        // and the stick is disabled until touch up or SetEasyJoystickEnable.
        if (move.joystick.JoystickPositionOffset.x > (VirtualScreen.width / 2f - move.joystick.ZoneRadius))
        {
            MainWindowManager.GetInstance().PlayerMoveToDirStop();
            move.joystick.enable = false;
        }
        else
        {
            move.joystick.showTouch = true;
            CorrectPosition(move);
            float x = move.joystickAxis.x;
            float y = move.joystickAxis.y;
            // A zero axis is skipped because LookRotation needs a nonzero direction.
            if (y != 0 || x != 0)
            {
                // Stick y maps to world z, so pushing up moves the player along +z.
                Vector3 tempDir = new Vector3(x, 0, y);
                Quaternion tempRota = Quaternion.LookRotation(tempDir);
                MainWindowManager.GetInstance().PlayerMoveContorl(tempRota, tempDir);
            }
        }
    }

    /// <summary>
    /// Enables the stick again after the half-screen cutoff; returns early before the prefab has
    /// loaded.
    /// </summary>
    public void SetEasyJoystickEnable()
    {
        if (this == null || base.transform == null || m_aObj == null)
        {
            return;
        }
        if (stick == null)
        {
            stick = m_aObj.GetComponent<EasyJoystick>();
        }
        if (stick != null)
        {
            stick.enable = true;
        }
    }
}
