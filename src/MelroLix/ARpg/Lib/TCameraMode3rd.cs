/*
 * Third-person mode: the camera orbits the host's pawn at LocalPos, an offset between the low and
 * high positions chosen by ZoomDelta and turned RotateAngle degrees about the vertical axis, and
 * aims at a point VIEW_HIGH_PLUS above the pawn. VZoom and VRotateCamera change that state, the
 * two VCalc methods read it, and VFixToPawnRotation eases RotateAngle back to zero.
 */
using UnityEngine;


namespace MelroLix.ARpg.Lib
{
    public class TCameraMode3rd : TCameraModeBase
    {
        #region Constants
        public const float VIEW_HIGH_PLUS = 2.0f;
        //人物停下来时，相机差多少度(单位：度)转回到正对人物的朝向
        public const float PRE_ANGLE_FOR_3RDCAMERA_ROT = 10.0f;
        #endregion


        public TCameraMode3rd(
            ILogicCameraInterface logicHost)
            : base(logicHost)
        {
            CameraModeType = ECameraModeType.eCMType_3rd;
            RotateAngle = -135.0f;
        }


        public override void VInit()
        {
            base.VInit();
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
        }

        /// <summary>
        /// ZoomDelta moves opposite to zoomDelta and stays in [0,1]; e.g. 0.5 with zoomDelta 0.2
        /// becomes 0.3, placing LocalPos 30% of the way from the low to the high offset.
        /// </summary>
        public override void VZoom(float zoomDelta)
        {
            ZoomDelta -= zoomDelta;
            if (ZoomDelta > 1.0f)
            {
                ZoomDelta = 1.0f;
            }
            if (ZoomDelta < 0.0f)
            {
                ZoomDelta = 0.0f;
            }

            LocalPos = Vector3.Lerp(CameraLowLocalPos, CameraHighLocalPos, ZoomDelta);
        }

        public override void VRotateCamera(float angle)
        {
            RotateAngle += angle;
        }

        /// <summary>
        /// Casts from the raised view point toward the proposed position, no farther than the gap
        /// between them, and returns the first hit so the camera sits in front of an obstacle; with
        /// no hit the proposed position is kept.
        /// </summary>
        public override Vector3 VCalcCollisionPos(Vector3 selfPosition, Vector3 viewTargetPoint)
        {
            Vector3 viewPoint = viewTargetPoint;
            viewPoint.y = viewTargetPoint.y + VIEW_HIGH_PLUS;
            Vector3 _v;
            Ray tmpR = new Ray(viewPoint, selfPosition - viewPoint);

            RaycastHit hittest;
            float fDis = Vector3.Distance(selfPosition, viewPoint);
            bool bRes = Physics.Raycast(tmpR, out hittest, fDis, 11);//这些是对象的层
            if (bRes)
            {
                _v = hittest.point;
            }
            else
            {
                _v = selfPosition;
            }

            return _v;
        }

        /// <summary>
        /// LocalPos is yawed and moved to the pawn: LocalPos (0,5,-10) at angle 0 gives pawn +
        /// (0,5,-10), at 180 pawn + (0,5,10). A Slerp factor of 1 returns that point itself.
        /// </summary>
        public override Vector3 VCalcCameraPosition(Vector3 currPos, float deltaTime)
        {
            Quaternion _q = Quaternion.Euler(new Vector3(0, RotateAngle, 0));
            Matrix4x4 _LocalResult = Matrix4x4.TRS(CameraHost.RelationPawnPos, _q, Vector3.one);
            Vector3 _WorldResult3 = _LocalResult.MultiplyPoint(LocalPos);

            return Vector3.Slerp(currPos,_WorldResult3, 1);
        }

        public override Quaternion VCalcCameraRotation(Vector3 currPos)
        {
            Vector3 _viewPoint = CameraHost.RelationPawnPos;
            _viewPoint.y = CameraHost.RelationPawnPos.y + VIEW_HIGH_PLUS;

            return Quaternion.LookRotation(_viewPoint - currPos);
        }

        /// <summary>
        /// Each call scales RotateAngle by 1 - deltaTime/(|RotateAngle|/10), about 10 degrees per
        /// second toward zero: -135 with deltaTime 0.1 becomes -134. The zero test avoids dividing
        /// by zero.
        /// </summary>
        public override void VFixToPawnRotation(float deltaTime)
        {
            float _pouTime = Mathf.Abs(RotateAngle / PRE_ANGLE_FOR_3RDCAMERA_ROT);
            if (_pouTime <= 0.0f)
            {
                return;
            }
            RotateAngle = Lerp(0, RotateAngle, Mathf.Clamp01(deltaTime / _pouTime));
        }

        /// <summary>
        /// Argument order differs from Mathf.Lerp: Alpha 0 returns B and Alpha 1 returns A.
        /// </summary>
        private float Lerp(float A,float B,float Alpha)
        {
            return (Alpha * (A -B) +B);
        }
    }
}
