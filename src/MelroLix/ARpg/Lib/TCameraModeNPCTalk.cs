/*
 * NPC-talk mode: places the camera at vOffect in a frame centred on the host's pawn and yawed
 * toward the local player, aims it 1.5 above that pawn, and skips collision by returning the
 * proposed position unchanged.
 */
using MelroLix.ARpg.Game;
using UnityEngine;

namespace MelroLix.ARpg.Lib
{
    public class TCameraModeNPCTalk : TCameraModeBase
    {
        public Vector3 vOffect = new Vector3(0,1.5f,5);
        public TCameraModeNPCTalk(
            ILogicCameraInterface logicHost)
            : base(logicHost)
        {
            CameraModeType = ECameraModeType.eCMType_NPC;
        }
        /// <summary>
        /// Yaw comes from the flattened pawn-to-player direction: player at (0,0,10) and pawn at
        /// the origin give yaw 0, putting the camera at (0,1.5,5), between them.
        /// </summary>
        public override Vector3 VCalcCameraPosition(Vector3 currPos, float deltaTime)
        {
            if (CameraHost != null)
            {
                Vector3 _CameraLookAtTarget = CameraHost.RelationPawnPos;
                Vector3 _SelfPlayerPos = ActorsManager.Instance.SelfPawn.Postion;
                Vector3 tmp = _SelfPlayerPos;
                tmp.y = _CameraLookAtTarget.y;
                Vector3 _dir = tmp - _CameraLookAtTarget;
                float _angle = Quaternion.LookRotation(_dir).eulerAngles.y;
                RotateAngle = _angle;
            }

            Quaternion _q = Quaternion.Euler(new Vector3(0, RotateAngle, 0));
            Matrix4x4 _LocalResult = Matrix4x4.TRS(CameraHost.RelationPawnPos, _q, Vector3.one);
            Vector3 _WorldResult1 = _LocalResult.MultiplyPoint(vOffect);

            return Vector3.Slerp(currPos, _WorldResult1, 1);
        }

        public override Quaternion VCalcCameraRotation(Vector3 currPos)
        {
            Vector3 _viewPoint = CameraHost.RelationPawnPos+new Vector3(0,1.0f,0);
            // This overwrites the height just added, so the look point is 1.5 above the pawn.
            _viewPoint.y = CameraHost.RelationPawnPos.y + 1.5f;

            return Quaternion.LookRotation(_viewPoint - currPos);
        }

        public override Vector3 VCalcCollisionPos(Vector3 selfPosition, Vector3 viewTargetPoint)
        {
            return selfPosition;
        }
    }
}
