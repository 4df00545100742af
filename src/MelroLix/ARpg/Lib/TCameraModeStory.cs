/*
 * Story-mode camera that moves the scene object named MainCamera itself instead of returning a
 * pose. With no target actor, VTick only turns the camera toward the angles from SetCamearDir.
 * With a target, it moves viewlen toward a zoom limit, moves TempYaw toward yaw, updates the shake
 * offset, lets Comp place the camera on an orbit around the target, and raises onViewChanged when
 * the pose changed. The camera Transform is static and shared, and SetMainCamera must run before
 * VTick does anything.
 */
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;
using UnityEngine;

namespace MelroLix.ARpg.Lib
{
    public class TCameraModeStory : TCameraModeBase
    {
        public int powtimes = 3;
        public MelroLix.ARpg.Game.Actor taget = null;
        /// <summary>
        /// Current distance to the target; VTick keeps it in [minDistance, maxDistance] while a
        /// target is set.
        /// </summary>
        public float viewlen = 40.0f;
        public float TaskviewLen = 10.0f;
        /// <summary>
        /// Speed factor for zoom and yaw, and also the blend factor in SetCamearDir.
        /// </summary>
        public float zoomRate = 2.0f;
        public float minDistance = 5.0f;
        public float maxDistance = 10.0f;
        public bool gamemode = true;
        public bool bLockYaw = true;
        public bool bLockPicth = true;
        public int picth_min = 3;
        public int picth_max = 90;
        /// <summary>
        /// Pitch in degrees, clamped to [picth_min, picth_max] by Comp; yaw is the value TempYaw
        /// moves toward.
        /// </summary>
        public float picth = 29.03f;
        public float yaw = 234.8f;
        public float fFollowSpeed = 2.0f;
        public float sensitivityX = 15.0f;
        public float sensitivityY = 15.0f;

        public float minShakeSpeed = 20;
        public float maxShakeSpeed = 20;
        public float minShake = 0.01f;
        public float maxShake = 0.025f;
        public float minShakeTimes = 6;
        public float maxShakeTimes = 10;

        public float fMoveSpeed = 100.0f;
        public float maxShakeDistance = 35.0f;
        public float normalHei = 1.5f;

        public bool shake = false;
        public float shakeSpeed = 2f;
        public float shakeTimes = 8;
        public float cShakePos = 0;
        private float cShake = 0;
        private float cShakeSpeed = 0;
        private float cShakeTimes = 0;

        public bool bZoomIn = true;
        public bool bZoomDir = true;
        public float targetHeight = 0f;
        public float TempYaw = 0f;
        public RotationAxes axes = RotationAxes.MouseXAndY;
        public Vector3 dir = Vector3.zero;
        Vector3 camearDir = Vector3.zero;

        public bool bShakeEnable = true;
        public bool useNPicth = true;

        public delegate void VoidDelegate();
        public VoidDelegate onViewChanged;
        private Vector3 lastPosition;
        private Quaternion lastRotation;

        /// <summary>
        /// Each constructor overwrites this, so GetInstance returns the most recently created mode.
        /// </summary>
        private static TCameraModeStory g_inst = null;
        public bool bUseDelay = false;
        public bool bPlayingAni = false;

        public TCameraModeStory(
            ILogicCameraInterface logicHost)
            : base(logicHost)
        {
            g_inst = this;
            CameraModeType = ECameraModeType.eCMType_Story;
        }
        public enum RotationAxes
        {
            MouseXAndY = 0,
            MouseX = 1,
            MouseY = 2
        }

        /// <summary>
        /// Static, so every instance drives the same Transform.
        /// </summary>
        private static Transform mainCamera = null;

        public void SetMainCamera()
        {
            // GameObject.Find matches by name and returns null when no active object is called
            // MainCamera, in which case reading transform throws.
            mainCamera = GameObject.Find("MainCamera").transform;
        }

        public Transform GetMainCamera()
        {
            return mainCamera;
        }

        public static TCameraModeStory GetInstance()
        {
            return g_inst;
        }

        public void SetCameraPos(Vector3 pos, Vector3 qu)
        {
            if (mainCamera != null)
            {
                mainCamera.localPosition = pos;
                mainCamera.localRotation = Quaternion.Euler(qu);
            }
        }

        public void SetShakeInfo(float _minShake, float _maxShake, float _minTimes, float _maxTimes,float _minSpeed, float _maxSpeed,float _fMaxDistance)
        {
            minShake = _minShake;
            maxShake = _maxShake;
            minShakeTimes = _minTimes;
            maxShakeTimes = _maxTimes;
            minShakeSpeed = _minSpeed;
            maxShakeSpeed = _maxSpeed;
            maxShakeDistance = _fMaxDistance;
        }

        /// <summary>
        /// Closer shakes are stronger: with maxShakeDistance 35, distance 7 gives 1 - 0.2 = 0.8, so
        /// amplitude 0.01 + 0.8 × 0.015 = 0.022 and a limit of 9.2, i.e. ten reversals, at the
        /// defaults; distances beyond 35 start no shake.
        /// </summary>
        public void StartShake(float distance)
        {
            float temp = distance / maxShakeDistance;
            if (temp > 1.0)
            {
                return;
            }
            temp = Mathf.Clamp(temp, 0, 1);
            temp = 1.0f - temp;
            cShakeSpeed = Mathf.Lerp(minShakeSpeed, maxShakeSpeed, temp);
            shakeTimes = Mathf.Lerp(minShakeTimes, maxShakeTimes, temp);
            cShakeTimes = 0f;
            cShakePos = Mathf.Lerp(minShake, maxShake, temp);
            shake = true;
        }

        /// <summary>
        /// cShake moves at cShakeSpeed per second of Time.deltaTime; when its size passes cShakePos
        /// the direction flips, a reversal is counted and cShake snaps to ±maxShake, and shaking
        /// stops once the count reaches shakeTimes. The offset ends in targetHeight, which Comp
        /// adds to the camera height.
        /// </summary>
        void HandleCameraShake()
        {
            if (!bShakeEnable)
                return;

            targetHeight = 0;
            if (shake)
            {
                cShake += cShakeSpeed * Time.deltaTime;
                if (Mathf.Abs(cShake) > cShakePos)
                {
                    cShakeSpeed *= -1;
                    cShakeTimes++;
                    if (cShakeTimes >= shakeTimes)
                        shake = false;

                    if (cShake > 0)
                        cShake = maxShake;
                    else
                        cShake = -maxShake;
                }

                targetHeight += cShake;
            }
        }

        /// <summary>
        /// More than 0.1 away from dir in Euler angles, the rotation is set to camearDir; closer,
        /// it snaps to dir.
        /// </summary>
        private void UpdateCamearDir()
        {
            Vector3 cd = mainCamera.rotation.eulerAngles;
            if (cd != dir)
            {
                if (Vector3.Distance(cd, dir) > 0.1f)
                    mainCamera.rotation = Quaternion.Euler(camearDir);
                else
                    mainCamera.rotation = Quaternion.Euler(dir);
            }
        }

        /// <summary>
        /// Clearing taget switches VTick to the direction path. Vector3.Lerp clamps its factor to
        /// 1, so with the default zoomRate of 2 camearDir equals dirs.
        /// </summary>
        public void SetCamearDir(Vector3 dirs)
        {
            taget = null;
            Vector3 cd = mainCamera.rotation.eulerAngles;
            dir = dirs;
            camearDir = Vector3.Lerp(cd, dirs, zoomRate);
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);

            if (mainCamera == null)
                return;

            if (taget == null)
            {
                UpdateCamearDir();
                return;
            }

            // Each tick moves viewlen by 2 × zoomRate × deltaTime, e.g. 0.4 at the defaults with
            // deltaTime 0.1, out or in by bZoomIn.
            if (bZoomIn == false)
            {
                viewlen += deltaTime*zoomRate * 2.0f;
                if (viewlen > maxDistance)
                    viewlen = maxDistance;
            }
            else
            {
                viewlen -= deltaTime*zoomRate*2.0f;
                if (viewlen < minDistance)
                    viewlen = minDistance;
            }

            // TempYaw rises by yaw × deltaTime / 5 × zoomRate, capped at yaw, or falls by that
            // step but is floored at yaw; at the defaults with deltaTime 0.1 the step is about
            // 9.39 degrees.
            if (bZoomDir)
            {
                TempYaw += yaw*deltaTime/5.0f*zoomRate;
                if (TempYaw > yaw)
                    TempYaw = yaw;
            }
            else
            {
                TempYaw -= yaw*deltaTime/5.0f*zoomRate;
                if (TempYaw < yaw)
                    TempYaw = yaw;
            }

            HandleCameraShake();
            Comp();

            // onViewChanged fires only on ticks where the pose differs from the last one recorded.
            if (lastPosition != mainCamera.position || lastRotation != mainCamera.rotation)
            {
                lastPosition = mainCamera.position;
                lastRotation = mainCamera.rotation;
                if (onViewChanged != null)
                {
                    onViewChanged();
                }
            }
        }

        /// <summary>
        /// Places the camera at once with bUseDelay cleared, then restores the flag.
        /// </summary>
        public void MoveToTag()
        {
            bool oriv = this.bUseDelay;
            this.bUseDelay = false;
            Comp();
            this.bUseDelay = oriv;
        }

        /// <summary>
        /// rate is 0 at minDistance and 1 at maxDistance, so the two must differ. Pitch blends from
        /// 0 at the near end to picth at the far end, while the extra height normalHei × (1 - rate)
        /// does the opposite; viewlen 7.5 between 5 and 10 gives rate 0.5, pitch about 14.5 and
        /// 0.75 extra height. The camera sits viewlen back along the rotated -Z from the target.
        /// </summary>
        public void Comp()
        {
            if (taget != null)
            {
                float viewl = 0f;

                viewl = viewlen - minDistance;
                float disDis = maxDistance - minDistance;
                float rate = viewl/disDis;

                picth = Mathf.Min(picth, picth_max);
                picth = Mathf.Max(picth, picth_min);

                Quaternion temp = Quaternion.identity;
                float Picth = Mathf.Lerp(picth, 0f, 1 - rate); 
                temp = Quaternion.Euler(Picth, TempYaw, 0);

                Vector3 offsetPosition = new Vector3();
                offsetPosition = temp*new Vector3(0, 0, -viewlen) + taget.Postion + new Vector3(0, targetHeight + normalHei*(1 - rate), 0);

                mainCamera.rotation = temp;
                mainCamera.position = offsetPosition;
            }
        }
    }
}
