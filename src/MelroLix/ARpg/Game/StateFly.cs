/*
 * Moves a pawn along a list of points at a fixed speed while it rides a flying mount. VEnterState
 * copies the points and speed, sets IsFly and puts on the mount. VTick advances the pawn by speed
 * times frame time, crossing as many points as that distance covers, and idles the pawn after the
 * last one. VStop clears IsFly and swaps the flying mount for the hero's own one or none, and
 * ResetPoolItem empties the fields for a pooled instance.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 飞行状态：骑上飞行坐骑，按给定速度依次飞过各点，到达后下坐骑待机。
    /// </summary>
    public class StateFly : StateBase
    {
        private const float CROSSFADE_TIME = 0.3f;

        /// <summary>
        /// m_nPointIndex is the next point still to reach; once it equals Count the flight is over.
        /// </summary>
        private List<Vector3> m_ltPoint = new List<Vector3>();
        private int m_nPointIndex;
        private float m_fFlySpeed;

        public StateFly()
        {
            eStateType = Pawn_State_Type.ePawnState_Fly;
        }

        /// <summary>
        /// The points are copied, so the sender may reuse its list.
        /// </summary>
        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            if (!base.VEnterState(stateDataPtr))
                return false;

            StateFlyData data = stateDataPtr as StateFlyData;
            // Cleared before the data check, so a refused entry leaves no old path for VTick to
            // follow.
            m_ltPoint.Clear();
            m_nPointIndex = 0;
            if (data == null || data.StateFlyEnterParams == null || data.StateFlyEnterParams.posiList == null)
            {
                return false;
            }
            m_ltPoint.AddRange(data.StateFlyEnterParams.posiList);
            m_fFlySpeed = data.StateFlyEnterParams.flySpeed;
            ControllerPawn.IsFly = true;
            if (ControllerPawn.PawnModule != null)
            {
                ControllerPawn.PawnModule.SetMountState(data.StateFlyEnterParams.flyMountID);
            }
            // The stand loop plays for the whole flight; VTick changes no animation.
            ControllerPawn.CrossFade(PawnAnimationName.ANI_STAND, WrapMode.Loop, CROSSFADE_TIME);
            return true;
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            Vector3 pos = ControllerPawn.Postion;
            // Example: speed 10 and a 0.1 s frame give a step of 1; with the next point 0.4 away
            // and the one after 2 further, the pawn reaches the first, then moves 0.6 toward the
            // second.
            float step = m_fFlySpeed * deltaTime;
            while (step > 0f && m_nPointIndex < m_ltPoint.Count)
            {
                Vector3 target = m_ltPoint[m_nPointIndex];
                float dist = Vector3.Distance(pos, target);
                // Leftover distance carries on to the next point, so short segments do not slow
                // the flight.
                if (dist <= step)
                {
                    pos = target;
                    step -= dist;
                    m_nPointIndex++;
                }
                else
                {
                    // Lerping by step / dist moves exactly step units along the segment.
                    pos = Vector3.Lerp(pos, target, step / dist);
                    step = 0f;
                }
            }
            ControllerPawn.Postion = pos;
            if (m_nPointIndex < m_ltPoint.Count)
            {
                if (ControllerPawn.ActorModule != null)
                {
                    // Faces the point still to reach each tick.
                    ControllerPawn.ActorModule.FaceTo(m_ltPoint[m_nPointIndex]);
                }
            }
            else
            {
                // After the last point the flight ends here, without waiting for another state.
                ControllerPawn.IsFly = false;
                ControllerPawn.Idle(true);
            }
        }

        /// <summary>
        /// Takes the flying mount off again; a riding hero gets its own mount back.
        /// </summary>
        public override void VStop()
        {
            base.VStop();
            ControllerPawn.IsFly = false;
            if (ControllerPawn.PawnModule != null)
            {
                HumanPawn hero = ControllerPawn as HumanPawn;
                // A hero in riding state gets AircraftAvatarId back as its mount; any other pawn
                // gets 0.
                int mountId = (hero != null && hero.HeroRidingState) ? ControllerPawn.Data.AircraftAvatarId : 0;
                ControllerPawn.PawnModule.SetMountState(mountId);
            }
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            m_ltPoint.Clear();
            m_nPointIndex = 0;
            m_fFlySpeed = 0f;
        }
    }
}
