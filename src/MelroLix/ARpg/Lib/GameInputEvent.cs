/*
 * Turns raw touch lists and scroll-wheel deltas into touch, drag and zoom commands queued on
 * CommandManager. For one finger, Began queues a touch begin and Moved queues a drag. Ended queues
 * a tap if the last event was a touch begin, or a drag end if it was a drag. For two fingers, the
 * first call records the starting finger distance and later calls queue zoom rates. m_eLastEvent,
 * the last touch position and the two-finger distance fields carry this state between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Lib
{
    public class GameInputEvent
    {
        T_InputType m_eLastEvent;
        Vector2 m_vLastTouchPostion;

        static GameInputEvent g_ins;

        public const float ZOOM_SCREEN_WIDTH = 640.0f;

        public const float ZOOM_SCREEN_HEIGHT = 960.0f;
        bool m_bBeginDBDrag;
        /// <summary>
        /// -1 means no two-finger gesture is in progress. Both fields are set together by
        /// StartDFDraging.
        /// </summary>
        float m_fDFBeginDistance = -1.0f;
        float m_fDFLastDistance = -1.0f;

        /// <summary>
        /// The finger distance must change by at least this many pixels from its start before the
        /// first zoom is sent.
        /// </summary>
        public static float ZOOM_MIN_VALID_DISTANCE = 120.0f;


        Vector2 m_v2InputLastMousePos = Vector2.zero;

        /// <summary>
        /// The first access creates the instance and runs VInit.
        /// </summary>
        public static GameInputEvent Instance
        {
            get
            {
                if (g_ins == null)
                {
                    g_ins = new GameInputEvent();
                    g_ins.VInit();
                }
                return g_ins;
            }
        }

        public void VInit()
        {
            VRegisterCommand();
        }

        protected void VRegisterCommand()
        {
        }
        protected void VRemoveCommandRegister()
        {

        }

        protected void VAddListenerToICommandManagerPtr()
        {
        }

        protected void VRemoveListenerToICommandManagerPtr()
        {
        }

        public void OnTouch(List<TSTouch> ltTouch)
        {
            if (ltTouch.Count == 1)
            {
                if (ltTouch[0].phase == TouchPhase.Began)
                {
                    CreateTouchEvent(T_InputType.E_Touch_Begin, ltTouch[0].position);
                }

                if (ltTouch[0].phase == TouchPhase.Moved)
                {
                    // Only touch events update m_v2InputLastMousePos, so the drag vector is
                    // measured from the last touch event, normally the Began point, and not from
                    // the previous drag.
                    CreateDragEvent(T_InputType.E_Drag, ltTouch[0].position, (ltTouch[0].position - m_v2InputLastMousePos));
                }

                //手指离开，结束操作
                if (ltTouch[0].phase == TouchPhase.Ended)
                {
                    if (m_eLastEvent == T_InputType.E_Touch_Begin) //单点行为
                    {
                        CreateTouchEvent(T_InputType.E_Touch, ltTouch[0].position);
                    }

                    if (m_eLastEvent == T_InputType.E_Drag) //拖动行为
                    {
                        CreateTouchEvent(T_InputType.E_Drag_End, ltTouch[0].position);
                    }

                }
            }
            else if (ltTouch.Count == 2)
            {
                // The first frame with two fingers only records the starting distance and queues
                // nothing.
                if (!m_bBeginDBDrag)
                {
                    StartDFDraging(ltTouch[0], ltTouch[1]);
                    return;
                }
                else
                {
                    OnMouseDrag_Double(ltTouch[0], ltTouch[1]);
                }
            }
        }

        void CreateTouchEvent(T_InputType eType, Vector2 aTouchPosition)
        {
            m_v2InputLastMousePos = aTouchPosition;
            m_eLastEvent = eType;

            TouchCommand _cmd = new TouchCommand();

            _cmd.eType = eType;
            _cmd.m_vScenePos = aTouchPosition;

            CommandManager.GetIns().VQueueCommand(_cmd);
        }

        public bool OnScrollWhell(Vector2 vDelta)
        {
            // Scrolling maps to a zoom rate of -y/30. For example, y = 60 gives a rate of -2.
            CreateZoomEvent(T_InputType.E_Zoom, -vDelta.y / 30.0f);
            return true;
        }

        void OnMouseDrag_Single(Vector2 vPosition, Vector2 vDelta)
        {
            CreateDragEvent(T_InputType.E_Drag, vPosition, vDelta);
        }

        void OnMouseDrag_Double(TSTouch touch1, TSTouch touch2)
        {
            float fCurDistance = Vector2.Distance(touch1.position, touch2.position);
            if ((touch1.phase != TouchPhase.Ended) && (touch2.phase != TouchPhase.Ended))
            {
                // A dead zone applies until the first zoom. For example, with a start distance of
                // 200, a current distance of 260 is ignored, while 330 sends (330-200)/640 ≈
                // 0.203. After that the two distances differ, so every later change is sent.
                if ((m_fDFBeginDistance == m_fDFLastDistance)
                    && (Math.Abs(fCurDistance - m_fDFBeginDistance) < ZOOM_MIN_VALID_DISTANCE))
                    return;
                m_fDFLastDistance = fCurDistance;

                float fRate = (fCurDistance - m_fDFBeginDistance) / ZOOM_SCREEN_WIDTH;
                CreateZoomEvent(T_InputType.E_Zoom, fRate);
            }
            else
            {
                // If either finger has ended, the two-finger state is reset so the next pair
                // starts afresh.
                ClearDFDraging();
            }
        }

        void CreateDragEvent(T_InputType eType, Vector2 vCurPos, Vector2 vDragVector)
        {
            m_eLastEvent = eType;

            DragCommand _cmd = new DragCommand();
            _cmd.m_vScenePos = vCurPos;
            _cmd.m_vDragVector = vDragVector;

            CommandManager.GetIns().VQueueCommand(_cmd);
        }

        void CreateZoomEvent(T_InputType eType, float fRate)
        {
            m_eLastEvent = eType;

            ZoomCommand _cmd = new ZoomCommand();
            _cmd.fRate = fRate;

            CommandManager.GetIns().VQueueCommand(_cmd);
        }

        void ClearDFDraging()
        {
            m_fDFBeginDistance = -1.0f;
            m_fDFLastDistance = -1.0f;
            m_eLastEvent = T_InputType.E_NoHave;
            m_bBeginDBDrag = false;
        }

        void StartDFDraging(TSTouch touch1, TSTouch touch2)
        {
            m_bBeginDBDrag = true;
            m_fDFBeginDistance = Vector2.Distance(touch1.position, touch2.position);
            m_fDFLastDistance = m_fDFBeginDistance;
            // E_NoHave means a later single-finger Ended queues neither a tap nor a drag end.
            m_eLastEvent = T_InputType.E_NoHave;
        }
    }

}
