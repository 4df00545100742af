/*
 * Shared state and default hooks for camera modes: the logic host, a low and a high local offset
 * with the current one between them, a yaw angle, a zoom fraction, a field of view and mode tags.
 * Subclasses override the VCalc methods to place and aim the camera; the base versions return
 * fixed values, so a mode that overrides none supplies no placement of its own.
 */
using UnityEngine;


namespace MelroLix.ARpg.Lib
{
    #region 相机模式基类

    public class TCameraModeBase
    {
        private ECameraModeType m_eCameraModeType;
        protected ECamera_type m_eCamera_type;

        private Vector3 m_vCameraLowLocalPosition;
        private Vector3 m_vCameraHighLocalPosition;
        /// <summary>
        /// 当前相对父级坐标系的位置
        /// </summary>
        Vector3 m_vCameraCurrentLocalPos;
        /// <summary>
        /// Default 30 until VInitCameraData or the CameraFov setter replaces it.
        /// </summary>
        protected float m_fCameraFov = 30;
        /// <summary>
        /// Yaw in degrees about the vertical axis, read by the modes' position math.
        /// </summary>
        private float m_fRotateAngle;
        /// <summary>
        /// Zoom fraction that the third-person mode keeps in [0,1].
        /// </summary>
        private float m_fZoomDelta;
        /// <summary>
        /// Set once by the constructor with no setter; the modes read RelationPawnPos from it.
        /// </summary>
        private ILogicCameraInterface m_iCameraHost;
        //决定镜头是否需要正对人物背面
        private bool m_bFixedToPawnRot;

        public TCameraModeBase(ILogicCameraInterface logicHost)
        {
            m_iCameraHost = logicHost;
        }

        #region Properties
        public ECameraModeType CameraModeType
        {
            set { m_eCameraModeType = value; }
            get { return m_eCameraModeType; }
        }
        /// <summary>
        /// Gets or sets the type of the Camera.
        /// </summary>
        /// <value>The type of the camera.</value>
        public ECamera_type Camera_type
        {
            get { return m_eCamera_type; }
            set { m_eCamera_type = value; }
        }

        public float CameraFov
        {
            get { return m_fCameraFov; }
            set { m_fCameraFov = value; }
        }

        public Vector3 CameraLowLocalPos
        {
            set { m_vCameraLowLocalPosition = value; }
            get { return m_vCameraLowLocalPosition; }
        }

        public Vector3 CameraHighLocalPos
        {
            set { m_vCameraHighLocalPosition = value; }
            get { return m_vCameraHighLocalPosition; }
        }

        protected Vector3 LocalPos
        {
            set { m_vCameraCurrentLocalPos = value; }
            get { return m_vCameraCurrentLocalPos; }
        }

        public float RotateAngle
        {
            set { m_fRotateAngle = value; }
            get { return m_fRotateAngle; }
        }

        protected float ZoomDelta
        {
            set { m_fZoomDelta = value; }
            get { return m_fZoomDelta; }
        }

        protected ILogicCameraInterface CameraHost
        {
            get { return m_iCameraHost; }
        }

        #endregion
        #region Virtual Function

        public virtual void VInit()
        {
        }

        public virtual void VTick(float deltaTime)
        {
        }

        public virtual void VZoom(float zoomDelta)
        {
        }

        public virtual void VRotateCamera(float angle)
        {
        }

        /// <summary>
        /// 和碰撞检测相关联的方法
        /// </summary>
        public virtual Vector3 VCalcCollisionPos(Vector3 selfPosition, Vector3 viewTargetPoint)
        {
            // Returns the zero vector, as does VCalcCameraPosition below.
            return Vector3.zero;
        }

        //位置更新:考虑转向问题
        public virtual Vector3 VCalcCameraPosition(Vector3 currPos, float deltaTime)
        {
            return Vector3.zero;
        }

        public virtual Quaternion VCalcCameraRotation(Vector3 currPos)
        {
            return Quaternion.Euler(Vector3.forward);
        }

        public bool FixedToPawnRot
        {
            get { return m_bFixedToPawnRot; }
            set { m_bFixedToPawnRot = value; }
        }

        public virtual void VFixToPawnRotation(float deltaTime)
        {

        }

        #endregion
        #region Public Function

        /// <summary>
        /// Offsets are built as (0, height, length), so fHeightMin 2 and fLengthMin -5 give
        /// (0,2,-5). The current offset starts at the low one whatever fZoomDelta is, until a VZoom
        /// override recomputes it.
        /// </summary>
        public virtual void VInitCameraData(Vector3 vPos, float fFov, float fZoomDelta, float fHeightMin, float fLengthMin,
                                            float fHeightMax, float fLengthMax)
        {
            CameraFov = fFov;
            ZoomDelta = fZoomDelta;
            m_vCameraLowLocalPosition = new Vector3(0.0f, fHeightMin, fLengthMin);
            m_vCameraHighLocalPosition = new Vector3(0.0f, fHeightMax, fLengthMax);

            m_vCameraCurrentLocalPos = m_vCameraLowLocalPosition;
        }

        #endregion

    }

    #endregion//!Class: 相机模式基类
}
