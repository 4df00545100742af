/*
 * Camera mode that shakes the child "mainCamera" of the transform found by SetMainCamera by
 * offsetting its local position along chosen axes. SetShakeInfo stores amplitude, duration, swing
 * count, axes and decay, captures the start position and disables pinch zoom. VTick then swings
 * the camera back and forth, shrinking the amplitude after every swing until the duration passes.
 * OnEndShake resets the timers, re-enables pinch zoom and queues an end-shake command. The last
 * constructed instance is kept for GetInst, and SetMainCamera must run before SetShakeInfo because
 * SetShakeInfo reads the static transform it sets.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Lib
{
    public class TCameraShake : TCameraModeBase
    {
        static TCameraShake instance;
        public TCameraShake(ILogicCameraInterface logicHost)
            : base(logicHost)
        {
            instance = this;
            CameraModeType = ECameraModeType.eCMType_Shake;
        }
        public static TCameraShake GetInst()
        {
            return instance;
        }
        Vector3 lastPosition;
        Quaternion lastRotation;
        bool startShake;
        public GameObject camera;

        float fMaxShake = 0.3f;
        float ShakeTimeKeep = 0.5f;
        float fShakeNum = 60;
        Vector3 cameraOreignPos = Vector3.zero;
        float t, t1;
        int direction = -1;
        float zhenFuY;
        bool X;
        bool Y;
        bool Z;
        int shuaijianxishu;

        float speedY;
        float tiemShake;
        float clampNum;
        public bool bShakeEnable = true;
        Vector3 camNowPos;
        int shakeNun; //震动的次数
        float fmaxShake1;
        static Transform mainCamera;

        public void SetMainCamera()
        {
            mainCamera = GameObject.Find("MainCamera").transform;
        }
        public void SetShakeInfo(float _maxShake, float _timeKeep, float _numShake, bool x, bool y, bool z, int shuaijian)
        {
            // Shaking is turned off when the settings' quake flag is set; VTick then ends the
            // shake on its next call.
            bShakeEnable = !SetWindowManager.GetInstance().Info.quake;
            fMaxShake = _maxShake;
            ShakeTimeKeep = _timeKeep;
            fShakeNum = _numShake;
            // Length of one swing. With the defaults 0.5 and 60, this is about 0.0083.
            tiemShake = ShakeTimeKeep / fShakeNum;
            X = x;
            Y = y;
            Z = z;
            shuaijianxishu = shuaijian;

            startShake = true;
            fmaxShake1 = fMaxShake;
            shakeNun = 0;
            t = 0;
            t1 = 0;
            camera = mainCamera.GetChildByName("mainCamera").gameObject;

            if (camera != null)
            {
                cameraOreignPos = camera.transform.localPosition;
                camNowPos = cameraOreignPos;
                PinchZoomCom pinch = camera.GetComponent<PinchZoomCom>();
                if (pinch != null)
                {
                    pinch.enabled = false;
                }
            }
            else
            {
                OnEndShake();
            }

        }
        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            // While shaking is disabled or a full-screen window is open, every tick ends the shake
            // and queues another end-shake command. startShake stays true, so the shake starts
            // over from zero time once the window closes.
            if (!bShakeEnable || UIWindowContorl.GetInstance().IsFullScreenOpened)
            {
                OnEndShake();
                return; 
            }
            if (startShake)
            {
                t += Time.deltaTime;
                t1 += Time.deltaTime;
                if (camera != null)
                {
                    // Zero means no origin has been captured yet. OnEndShake sets it back to zero,
                    // so the position is read again.
                    if (cameraOreignPos == Vector3.zero)
                    {
                        cameraOreignPos = camera.transform.localPosition;
                        camNowPos = cameraOreignPos;
                    }
                    clampNum = (float)Math.Cos(t / tiemShake);
                    // Example: with fmaxShake1 0.3 and t/tiemShake 0.5, cos is about 0.88, and
                    // times 6.28 gives about 5.5, which is clamped to 0.3. Within one swing cos
                    // stays above 0.54, so for amplitudes below about 3.4 the offset is the full
                    // current amplitude, with its sign set by direction.
                    zhenFuY = Mathf.Clamp(Mathf.Abs(clampNum) * 6.28f, 0, fmaxShake1) * direction;
                    if (clampNum < 0)
                    {
                        zhenFuY = -zhenFuY;
                    }
                    if (X)
                        camNowPos.x = cameraOreignPos.x + zhenFuY;
                    if (Y)
                        camNowPos.y = cameraOreignPos.y + zhenFuY;
                    if (Z)
                        camNowPos.z = cameraOreignPos.z + zhenFuY;
                    camera.transform.localPosition = camNowPos;
                    if (t / tiemShake >= 1)
                    {
                        if (t1 >= ShakeTimeKeep)
                        {
                            startShake = false;
                            shakeNun = 0;
                            fmaxShake1 = fMaxShake;
                            OnEndShake();
                        }
                        else
                        {
                            direction = -direction;
                            shakeNun++;
                            // Subtracting one swing length keeps the leftover time instead of
                            // dropping it.
                            t = t - tiemShake;
                            // Each swing flips direction and takes fMaxShake / fShakeNum *
                            // shuaijianxishu off the amplitude, floored at zero; with 0.3, 60 and
                            // 2 that is 0.01 per swing.
                            fmaxShake1 = Mathf.Max(0f, fmaxShake1 - fMaxShake / fShakeNum * shuaijianxishu);
                        }
                    }
                }
            }
        }
        void OnEndShake()
        {
            cameraOreignPos = Vector3.zero;
            t1 = 0;
            t = 0;
            if (camera != null)
            {
                PinchZoomCom pinch = camera.GetComponent<PinchZoomCom>();
                if (pinch != null)
                {
                    pinch.enabled = true;
                }
            }
            // The command comes from the creator registered for eCmdType_EndShake and is cast to
            // OnEndShake, so that creator must return that type; with no creator registered, null
            // is passed to VQueueCommand.
            MelroLix.ARpg.Game.OnEndShake cmd = (MelroLix.ARpg.Game.OnEndShake)TEngineFactory.CreateCommand(CommandType.eCmdType_EndShake);
            CommandManager.GetIns().VQueueCommand(cmd);
        }

    }
}
