/*
 * Wraps one Unity Camera for the engine layer: Create builds a named root GameObject, hangs a
 * child object carrying a configured Camera under it, and stores that Camera in m_iCamera, which
 * the other members read. Most members check m_iCamera or transform first and return a fallback
 * (zero vector, -1, 0 or false) when Create has not succeeded. The ray helpers turn a screen point
 * into a ray from the camera and test it against layer masks to find ground points or sprites. The
 * look-at helpers turn the root and each direct child toward a world point. GetFront,
 * VEnableCamera and VLookAtSlerp use the camera or transform without a check, so Create must have
 * succeeded first.
 */
using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 基础摄像机模型类
    /// </summary>
    public class TCameraModule : TActorModule, IEngineActor, IEngineCamera
    {
        #region StatePure

        /// <summary>
        /// Assigned only by Create; while it is null the checked members return their fallback
        /// values instead of touching a camera.
        /// </summary>
        private Camera m_iCamera;
        
        #endregion
        #region Ctor

        public TCameraModule()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// 相机欧拉角
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                // transform is set by Create, so before that the angles read as zero and the
                // setter below does nothing.
                if (transform != null)
                {
                    return transform.eulerAngles;
                }
                else
                {
                    return new Vector3(0.0f, 0.0f, 0.0f);
                }
            }
            set
            {
                if (transform != null)
                {
                    transform.eulerAngles = value;
                }
            }
        }

        #endregion

        #region IEngineCamera Members

        /// <summary>
        /// Returns true only when the root, the child and its Camera all exist; on the failure
        /// paths it destroys what it made and returns false. The child takes the root's pose, so
        /// moving or turning the root carries the camera.
        /// </summary>
        public bool Create(string name, string sourcePath)
        {
            SpriteMoudle = new GameObject(name);
            if (null == SpriteMoudle)
            {
                return false;
            }

            // The root's transform must be stored before the child is posed, because the next
            // steps copy its position and angles.
            transform = SpriteMoudle.transform;
            // Create MainCamera
            GameObject objMainCamera = new GameObject("mainCamera");
            if (objMainCamera == null)
            {
                //Destroy
                Object.Destroy(SpriteMoudle);
                return false;
            }
            // set object to ctrl data object
            if (objMainCamera.GetType() == typeof(GameObject))
            {
                GameObject objPicked = objMainCamera as GameObject;
                objPicked.transform.position = transform.position;
                objPicked.transform.eulerAngles = transform.eulerAngles;
                // The child already has the root's world pose and parenting keeps world pose, so
                // its local offset and rotation end up at zero.
                objPicked.transform.parent = transform;

                //Add component camera
                GameObject objCamera = objMainCamera as GameObject;
                m_iCamera = objCamera.AddComponent<Camera>();
                if (null == m_iCamera)
                {
                    m_iCamera = objCamera.GetComponentInChildren<Camera>();
                    if (null == m_iCamera)
                    {
                        //Destroy
                        Object.Destroy(SpriteMoudle);
                        Object.Destroy(objCamera);
                        return false;
                    }
                }

                m_iCamera.cullingMask = 506468372;
                // 避免有多个AudioListener
                var audioListener = m_iCamera.gameObject.GetComponent<AudioListener>();
                if (null != audioListener)
                {
                    Object.Destroy(audioListener);
                }

                // Tagging it MainCamera makes Unity's Camera.main return it while it is enabled.
                m_iCamera.tag = "MainCamera";
                m_iCamera.useOcclusionCulling = true;
                m_iCamera.farClipPlane = 999.0f;
                m_iCamera.nearClipPlane = 0.3f;
                m_iCamera.fieldOfView = 35.0f;
                // Unity reads one cull distance per layer, 32 in all; a zero entry means the far
                // clip plane of 999 applies, so only the seven layers set below are culled past 30
                // units.
                float[] distances = new float[32];
                distances[11] = 30.0f;
                distances[25] = 30.0f;
                distances[26] = 30.0f;
                distances[21] = 30.0f;
                distances[20] = 30.0f;
                distances[28] = 30.0f;
                distances[27] = 30.0f;
                m_iCamera.layerCullDistances = distances;

                return true;
            }

            return false;
        }

        public void SetCameraFov(float fovValue)
        {
            if (null != m_iCamera)
            {
                m_iCamera.fieldOfView = fovValue;
            }
        }

        public void VTranslate(Vector3 translation, Space relativeTo)
        {
            if (transform != null)
            {
                transform.Translate(translation, relativeTo);
            }
        }

        // 把物体坐标转换为屏幕坐标
        public Vector3 VWorldToScreenPoint(Vector3 position)
        {
            // Unity returns x and y in pixels and z as the world distance in front of the camera;
            // with no camera the result is the zero vector.
            if(m_iCamera != null)
            {
                return m_iCamera.WorldToScreenPoint(position);
            }

            return Vector3.zero;
        }

        /// <summary>
        /// Gives the unit horizontal direction from _curpos toward the view centre at far-clip
        /// distance. Example: a camera at the origin facing +Z with far 999 gives (0,0,999); from
        /// _curpos (0,0,0), flattened and normalized, that is (0,0,1). A zero-length flattened
        /// vector normalizes to zero.
        /// </summary>
        public Vector3 GetFront(Vector3 _curpos)
        {           
            Vector3 _vWorldPos = m_iCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, m_iCamera.farClipPlane));

            Vector3 _vLastVec = _vWorldPos - _curpos;
            _vLastVec.y = 0f;
            return _vLastVec.normalized;
        }

        /// <summary>
        /// iLayer is a layer index turned into a one-bit mask, so 5 becomes 32 and only that layer
        /// is tested; returns true when the ray hits anything there within the far clip distance.
        /// </summary>
        public bool VRayIsHitOneLayer(Vector2 vScreenPos, int iLayer)
        {
            if(m_iCamera == null)
            {
                return false;
            }

            RaycastHit objHitResult = new RaycastHit();
            Ray objRay = m_iCamera.ScreenPointToRay(vScreenPos);
            int mask = (1 << iLayer);
            Physics.Raycast(objRay, out objHitResult,
                   m_iCamera.farClipPlane, mask);

            // The Raycast result is not read; a default RaycastHit has no transform, so a null
            // transform here means nothing was hit.
            if (objHitResult.transform != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first hit point within the mask below, the zero vector when there is no
        /// camera, and (100001, 0, 100001) when nothing is hit, so callers must test for that value
        /// to tell a miss from a real point.
        /// </summary>
        public Vector3 VScreenToLandWorldPoint(Vector2 vScreenPos)
        {
            if(null == m_iCamera)
            {
                return new Vector3(0.0f, 0.0f, 0.0f);
            }

            RaycastHit objHitResult = new RaycastHit();
            Ray objRay = m_iCamera.ScreenPointToRay(vScreenPos);
            int mask = 4096;
            Physics.Raycast(objRay, out objHitResult,
                m_iCamera.farClipPlane, mask);

            if (null != objHitResult.transform)
            {
                return objHitResult.point;
            }
            else
            {

                return new Vector3(100001.0f, 0.0f, 100001.0f);
            }
        }

        /// <summary>
        /// nId 0 and eType -1 are written first and stay so when there is no camera, no hit or no
        /// SpriteProperties; otherwise they take the component's ID and its eType cast to int.
        /// </summary>
        public void VScreenToSprite(Vector2 position, out int nId, out int eType)
        {
            nId = 0;
            eType = -1;
            if (m_iCamera == null)
            {
                return;
            }

            RaycastHit objHitResult;
            Ray objRay = m_iCamera.ScreenPointToRay(position);
            int mask = 503316480;

            if (Physics.Raycast(objRay, out objHitResult,
                   m_iCamera.farClipPlane, mask))
            {
                if (objHitResult.transform != null)
                {
                    GameObject obj = null;
                    // When the hit collider has a grandparent the search starts there, otherwise
                    // at the collider's own object; GetComponentInChildren also checks the
                    // starting object itself.
                    if (objHitResult.transform.parent != null && objHitResult.transform.parent.parent != null)
                    {
                        obj = objHitResult.transform.parent.parent.gameObject;
                    }
                    else
                    {
                        obj = objHitResult.transform.gameObject;
                    }
                    SpriteProperties ret = obj.GetComponentInChildren<SpriteProperties>();
                    if (ret == null)
                    {
                        return;
                    }
                    nId = ret.ID;
                    eType = (int) (ret.eType);
                    return;
                }
            }
            return;
        }

        // 使用判断相机可用
        public void VEnableCamera(bool beAble)
        {
            // Switches the Camera component and its GameObject together; m_iCamera is used
            // unchecked, so calling this before Create throws.
            m_iCamera.enabled = beAble;
            m_iCamera.gameObject.SetActive(beAble);
        }

        // 相机属性
        public int CullingMask
        {
            // -1 is the no-camera answer here and in the clip-plane getters; FieldOfView returns 0
            // instead.
            get { return (m_iCamera != null) ? (m_iCamera.cullingMask) : (-1); }
            set { if (m_iCamera != null) m_iCamera.cullingMask = value; }
        }

        public float NearClipPlane
        {
            get { return (m_iCamera != null) ? (m_iCamera.nearClipPlane) : (-1.0f); }
            set { if (m_iCamera != null) m_iCamera.nearClipPlane = value; }
        }
        public float FarClipPlane
        {
            get { return (m_iCamera != null) ? (m_iCamera.farClipPlane) : (-1.0f); }
            set { if (m_iCamera != null) m_iCamera.farClipPlane = value; }
        }
        public void VSetBackGoundColor(Color color)
        {
            if (m_iCamera != null)
            {
                m_iCamera.backgroundColor = color;
            }
        }

        /// <summary>
        /// Returns false for every input, as does VIsHitPortBounds below.
        /// </summary>
        public bool VIsHitSpriteBounds(Vector2 vPos,  IEnginePawn iSprite)
        {
            return false;
        }

        public bool VIsHitPortBounds(Vector2 vPos, IEnginePawn iSprite, int nIndex)
        {
            return false;
        }
        public float FieldOfView
        {
            get { return (m_iCamera != null) ? (m_iCamera.fieldOfView) : (0.0f); }
            set { if (m_iCamera != null) m_iCamera.fieldOfView = value; }
        }

        public Camera VGetCamera()
        {
            return m_iCamera;
        }
        // 播放镜头动画
        public bool VPlayCameraAnimation(string AnimationName)
        {
            // Needs a camera and a non-empty name; also returns false when the camera object has
            // no Animation component or one is already playing, so a running clip is never
            // interrupted.
            if (null != m_iCamera && string.Empty != AnimationName && AnimationName != null)
            {
                Animation comp = m_iCamera.GetComponent<Animation>();
                if (null == comp || comp.isPlaying)
                {
                    return false;
                }
                return comp.Play(AnimationName);
            }
            return false;
        }

        public void VOnFlash()
        {
        }

        /// <summary>
        /// 相机第一人称控制器瞄准
        /// </summary>
        public void VLookAtFirstPerson(float dInterval,Vector3 vWorldPos)
        {
            // Replacing the target height with Position.y keeps the look direction level at that
            // height, so the root turns only about the vertical axis.
            Vector3 targetPoint = vWorldPos;
            targetPoint.y = Position.y;

            if (transform != null)
            {
                transform.LookAt(targetPoint);

                for (int i = 0; i < transform.childCount; i++)
                {
                    Transform curChildTf = transform.GetChild(i);

                    if (curChildTf!=null)
                    {
                        curChildTf.LookAt(targetPoint);
                    }
                }
            }
        }

        /// <summary>
        /// 相机球形线性插值
        /// </summary>
        /// <param name="dInterval">比例</param>
        public void VLookAtSlerp(float dInterval,Vector3 vWorldPos)
        {
            Vector3 startV = transform.InverseTransformDirection(transform.forward);
            Vector3 endV = transform.InverseTransformDirection(Vector3.Normalize(vWorldPos - transform.position));

            Vector3 slerpV = Vector3.Slerp(startV, endV, dInterval);

            if (null != transform)
            {
                Vector3 worldDir = transform.TransformDirection(slerpV);
                transform.LookAt(transform.position + worldDir);
             
                for (int i = 0; i < transform.childCount; i++)
                {
                    Transform curChildTf = transform.GetChild(i);
                    if (null != curChildTf)
                    {
                        curChildTf.LookAt(curChildTf.position + worldDir);
                    }
                }
            }
        }
        #endregion
    }
}
