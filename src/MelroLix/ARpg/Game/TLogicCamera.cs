/*
 * Owns the main camera module and a set of camera mode objects, exactly one of which is current
 * and drives the camera. VInit builds every mode and the module and starts in third-person mode.
 * The RelationPawn setter chooses a mode from the pawn's camera type, and command listeners and
 * story calls switch to the NPC talk, shake or story modes. VTick lets ordinary modes compute
 * position, collision and rotation, while story and shake modes only tick themselves and
 * StoryManager is ticked instead. Listeners are added and removed in matching pairs, and VRelease
 * removes them before destroying the camera module.
 */
namespace MelroLix.ARpg.Game
{
    using UnityEngine;
    using ARpg.Engine;
    using Lib;
    using Camera = UnityEngine.Camera;
    using GameInfo;

    public class TLogicCamera : TLogicBase, ILogicCameraInterface
    {
        /// <summary>
        /// Created in VInit only if still null, and destroyed and nulled by VRelease; members that
        /// read it directly require VInit to have run.
        /// </summary>
        private TCameraModule m_iCameraModule = null;
        /// <summary>
        /// The mode VTick drives; it stays null until VInit sets third-person mode.
        /// </summary>
        private TCameraModeBase m_iCurrentCameraMode = null;

        private TCameraMode3rd m_iCamera3rdMode = null;
        private TCameraModeFixed m_iCameraFixedMode = null;
        private TCameraModeFree m_iCameraFreeMode = null;
        private TCameraModeVehicle m_iCameraVehicleMode = null;
        private TCameraModeNPCTalk m_iCameraModeNPCTalk = null;

        private TCameraModeStory m_iCameraModeStory = null;
        

        /// <summary>
        /// It is assigned to CurrentCameraMode like the other modes, so TCameraShake is a
        /// TCameraModeBase.
        /// </summary>
        private TCameraShake m_iCameraShake = null;
        
        /// <summary>
        /// The pawn the camera follows; setting it also repositions the camera and picks the mode.
        /// </summary>
        private Pawn m_iRelationPawn = null;

        public TCameraModeBase CurrentCameraMode
        {
            get
            {
                return m_iCurrentCameraMode;
            }
            set
            {
                m_iCurrentCameraMode = value;
            }
        }

        public TCameraModule CameraModule
        {
            get { return m_iCameraModule; }
        }

        public Vector3 RelationPawnPos
        {
            get
            {
                // In NPC mode with an NPC selected, the focus is that NPC rather than the pawn,
                // and RelationPawn must then be a HumanPawn for the cast to succeed.
                if (RelationPawn != null)
                {
                    if(m_iCurrentCameraMode.CameraModeType==ECameraModeType.eCMType_NPC && ((HumanPawn)RelationPawn).SelectNpc!=null)
                        return ((HumanPawn)RelationPawn).SelectNpc.Postion;
                    return RelationPawn.Postion;
                }
 
                // Returns zero when no pawn is set.
                return Vector3.zero;
            }
        }

        public void SetStoryStartCameraPos(Vector3 pos,Vector3 rot)
        {
            CurrentCameraMode = m_iCameraModeStory;
            m_iCameraModeStory.SetCameraPos(pos, rot);
        }
        public void SetStoryCameraPath(Actor target,int yaw,int picth,int viewlen,int maxDic,int minDic,float speed,Vector3 dir)
        {
            // A speed of zero keeps the story mode's previous zoom rate.
            if (speed != 0)
            {
                m_iCameraModeStory.zoomRate = speed;
            }

            if (target == null)
            {
                // Without a target only the direction changes; yaw, pitch and distances keep their
                // earlier values.
                m_iCameraModeStory.SetCamearDir(dir);
            }
            else
            {
                m_iCameraModeStory.taget = target;

                m_iCameraModeStory.yaw = yaw;
                m_iCameraModeStory.picth = picth;
                m_iCameraModeStory.viewlen = viewlen;

                m_iCameraModeStory.maxDistance = maxDic;
                m_iCameraModeStory.minDistance = minDic;
                // The camera zooms in when the maximum distance is below the view length; maxDic 8
                // with viewlen 10 sets bZoomIn to true.
                if (maxDic < viewlen)
                {
                    m_iCameraModeStory.bZoomIn = true;
                }
                else
                {
                    m_iCameraModeStory.bZoomIn = false;
                }

           
                // This compares against the previous mode because story mode is set only at the
                // end. Coming from another mode resets TempYaw to 0, so yaw 30 then gives bZoomDir
                // true and yaw -30 gives false.
                if(m_iCameraModeStory !=CurrentCameraMode)
                {
                    m_iCameraModeStory.TempYaw = 0;
                }
                if (yaw > m_iCameraModeStory.TempYaw)
                {
                    m_iCameraModeStory.bZoomDir = true;
                }
                else
                {
                    m_iCameraModeStory.bZoomDir = false;
                }
         }

            // Story mode becomes current in both branches.
            CurrentCameraMode = m_iCameraModeStory;
        }

        public Vector3 CurrentPos
        {
            get { return m_iCameraModule.Position; }
            set {m_iCameraModule.Position = value; }
        }

        public Quaternion CurrentRotatin
        {
            get { return m_iCameraModule.Rotation; }
            set { m_iCameraModule.Rotation = value; }
        }

        public Pawn RelationPawn
        {
            get
            {
                return m_iRelationPawn;
            }

            set
            {
                m_iRelationPawn = value;

                // The pawn is stored first, then CurrentPos is transformed through its actor
                // module and the rotation eases 10% toward looking at the pawn. A null value
                // throws here because ActorModule is read.
                CurrentPos = RelationPawn.ActorModule.TransformPoint(CurrentPos);
                CurrentRotatin = TTools.QSlerp(CurrentRotatin, TTools.QLookRotation(RelationPawn.Postion - CurrentPos), 0.1f);

                // The pawn's camera type is written onto the outgoing mode before the switch; a
                // type missing from the switch keeps the current mode.
                CurrentCameraMode.Camera_type = m_iRelationPawn.CameraType;
                switch (m_iRelationPawn.CameraType)
                {
                    case ECamera_type.e_3rd:
                        CurrentCameraMode = m_iCamera3rdMode;
                        break;
                    case ECamera_type.e_Fixed:
                        CurrentCameraMode = m_iCameraFixedMode;
                        break;
                    case ECamera_type.e_freeCamera:
                        CurrentCameraMode = m_iCameraFreeMode;
                        break;
                    case ECamera_type.e_vehicle:
                        CurrentCameraMode = m_iCameraVehicleMode;
                        break;
                    case ECamera_type.e_story:
                        CurrentCameraMode = m_iCameraModeStory;
                        break;
                    case ECamera_type.e_shake:
                        CurrentCameraMode = m_iCameraShake;
                        break;
               }
         }
        }

        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();

            // Registers factories so shake commands can be created from their command type.
            TEngineFactory.RegisterCommand(
                CommandType.eCmdType_StartShake, 
                () => { return new OnStartShake(); }
            );

            TEngineFactory.RegisterCommand(
                CommandType.eCmdType_EndShake,
                () => { return new OnEndShake(); }
            );
        }

        public override void VInit()
        {
            base.VInit();

            // Every mode gets a reference to this object, and third-person is the starting mode.
            m_iCamera3rdMode = new TCameraMode3rd(this);
            m_iCameraFixedMode = new TCameraModeFixed(this);
            m_iCameraFreeMode = new TCameraModeFree(this);
            m_iCameraVehicleMode = new TCameraModeVehicle(this);
            m_iCameraModeNPCTalk = new TCameraModeNPCTalk(this);
            m_iCameraModeStory = new TCameraModeStory(this);
            m_iCameraShake = new TCameraShake(this);
            CurrentCameraMode = m_iCamera3rdMode;

            // An existing camera module is reused rather than created again.
            if (m_iCameraModule == null)
            {
                m_iCameraModule = new TCameraModule();
                m_iCameraModule.Create("MainCamera", "Main Camera");
            }
            // The story and shake singletons are bound to the main camera only after the module
            // exists.
            TCameraModeStory.GetInstance().SetMainCamera();
            TCameraShake.GetInst().SetMainCamera();
            // The starting pose uses Euler angles (45, 0, 0), placed 5 units up and 3 units back
            // from the origin.
            CurrentRotatin = TTools.QEuler(new Vector3(45f, 0f, 0f));
            CurrentPos = Vector3.up * 5.0f + Vector3.back * 3.0f;
        }
        //添加监听到观察者中去
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();  //CommandType.eCmdType_CameraZoom 缩放相机
            // Each listener here has a matching removal in VRemoveListenerToICommandManagerPtr, so
            // keep the two lists in step.
            CommandManager.GetIns().VAddListener(ZoomCamera, (int)CommandType.eCmdType_CameraZoom);
            CommandManager.GetIns().VAddListener(StartNpcTalk, (int)CommandType.eCmdType_StartTalkNpc);
            CommandManager.GetIns().VAddListener(EndNpcTalk, (int)CommandType.eCmdType_EndTalkNpc);

            CommandManager.GetIns().VAddListener(OnStartShake, (int)CommandType.eCmdType_StartShake);
            CommandManager.GetIns().VAddListener(OnEndShake, (int)CommandType.eCmdType_EndShake);

        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(ZoomCamera, (int)CommandType.eCmdType_CameraZoom);
            CommandManager.GetIns().VRemoveListener(StartNpcTalk, (int)CommandType.eCmdType_StartTalkNpc);
            CommandManager.GetIns().VRemoveListener(EndNpcTalk, (int)CommandType.eCmdType_EndTalkNpc);

            CommandManager.GetIns().VRemoveListener(OnStartShake, (int)CommandType.eCmdType_StartShake);
            CommandManager.GetIns().VRemoveListener(OnEndShake, (int)CommandType.eCmdType_EndShake);
        }
        private void StartNpcTalk(IEngineCommandDataPtr cmd)
        {
            // Talk mode is set even when no NPC is selected; the cast requires the followed pawn
            // to be a HumanPawn.
            CurrentCameraMode = m_iCameraModeNPCTalk;

            if (((HumanPawn)RelationPawn).SelectNpc!=null)
            {
                m_iCameraModeNPCTalk.RotateAngle = ((HumanPawn)RelationPawn).SelectNpc.RotateDegree;
                ActorsManager.Instance.ShowOrHideWithOutActor(false, ((HumanPawn)RelationPawn).SelectNpc);

                Transform mainCameraCom = EngineExpand.GetChildByName(TCameraModeStory.GetInstance().GetMainCamera(), "mainCamera", true);
                // Failures in the child lookup or its components are logged through CatchCrash
                // instead of propagating, so the mode switch and the show/hide call above still
                // take effect.
                try
                {
                    MainWindowManager.GetInstance().PlayerMoveToDirStop();
                    mainCameraCom.GetComponent<PinchZoomCom>().enabled = false;
                    // The child camera is reset to its parent's pose with a 50° field of view, and
                    // pinch zoom is turned off.
                    mainCameraCom.localPosition = Vector3.zero;
                    mainCameraCom.localRotation = Quaternion.identity;
                    mainCameraCom.GetComponent<Camera>().fieldOfView = 50;

                }
                catch(System.Exception e)
                {
                    CatchCrash.onCatchLog(string.Format("{0} : {1} : {2}", "TLogicCamera",e.ToString(), e.StackTrace));
                }
            }
         }
        private void EndNpcTalk(IEngineCommandDataPtr cmd)
        {
            CurrentCameraMode = m_iCamera3rdMode;

            if (((HumanPawn)RelationPawn).SelectNpc != null)
            {
                // Calls ShowOrHideWithOutActor with true, reversing the false call made in
                // StartNpcTalk, and re-enables pinch zoom; without a selected NPC, all actor
                // visibility is refreshed instead.
                ActorsManager.Instance.ShowOrHideWithOutActor(true, ((HumanPawn)RelationPawn).SelectNpc);

                Transform mainCameraCom = EngineExpand.GetChildByName(TCameraModeStory.GetInstance().GetMainCamera(), "mainCamera", true);
                try
                {
                    mainCameraCom.GetComponent<PinchZoomCom>().enabled = true;
                }
                catch (System.Exception e)
                {
                    CatchCrash.onCatchLog(string.Format("{0} : {1} : {2}", "TLogicCamera", e.ToString(), e.StackTrace));
                }
            }
            else
            {
             ActorsManager.Instance.ActorRefreshVisiable(true);
            }

        }
        void OnStartShake(IEngineCommandDataPtr cmd)
        {
            // A shake that arrives during a shake is ignored, so the first shake's settings stay
            // in effect.
            if (CurrentCameraMode == m_iCameraShake)
            {
                return;
            }
            CurrentCameraMode = m_iCameraShake;
            // The cast requires the command to be an OnStartShake.
            OnStartShake vCmd = (OnStartShake)cmd;
            m_iCameraShake.SetShakeInfo(vCmd.fMaxShake, vCmd.ShakeTimeKeep, vCmd.fShakeNum, vCmd.x, vCmd.y, vCmd.z, vCmd.shuaijianxishu);
        }

        void OnEndShake(IEngineCommandDataPtr cmd)
        {
            // Ending a shake always returns to third-person, whatever mode was active before the
            // shake.
            CurrentCameraMode = m_iCamera3rdMode;
        }

        public void SetInitCameraData()
        {
            if (CurrentCameraMode != null)
            {
                // Requires RelationPawn to be set, since its position is read.
                CurrentCameraMode.VInitCameraData(RelationPawn.Postion, 35f, 2.0f, 12.0f, -12.0f, 12.0f, -12.0f);
                CameraModule.SetCameraFov(35f);
            }
        }
        public override void VRelease()
        {
            base.VRelease();

            // Removes the command listeners, then destroys the module created in VInit and clears
            // the reference.
            VRemoveListenerToICommandManagerPtr();

            m_iCameraModule.Destory(true);
            m_iCameraModule = null;
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
         

            if (CurrentCameraMode != null)
            {
                CurrentCameraMode.VTick(deltaTime);
                // Ordinary modes compute the position, pull it back for collision against the
                // followed pawn, then compute rotation from the final position; story and shake
                // modes skip all of this.
                if (CurrentCameraMode != m_iCameraModeStory && CurrentCameraMode != m_iCameraShake)
                {
                    CurrentPos = CurrentCameraMode.VCalcCameraPosition(CurrentPos, deltaTime);

                    if (RelationPawn != null)
                    {
                        // The collision step is skipped when no pawn is followed.
                        CurrentPos = CurrentCameraMode.VCalcCollisionPos(CurrentPos, RelationPawn.Postion);
                    }
                    CurrentRotatin = CurrentCameraMode.VCalcCameraRotation(CurrentPos);
                }
                else
                {
                    StoryManager.GetInstance().VTick(deltaTime);
                }
            }
         }
        public void CloseCameraModeStory()
        {
            CurrentCameraMode = m_iCamera3rdMode;
        }

        public void SetNearClipPlane(float value)
        {
            // These setters do nothing before VInit or after VRelease, while the module is null.
            if (m_iCameraModule != null)
            {
                m_iCameraModule.NearClipPlane = value;
            }
        }

        public void SetFarClipPane(float value)
        {
            if (m_iCameraModule != null)
            {
                m_iCameraModule.FarClipPlane = value;
            }
        }

        public void SetCameraFov(float fovValue)
        {
            if(m_iCameraModule != null)
            {
                m_iCameraModule.SetCameraFov(fovValue);
            }
        }

        public void RotateCamera(IEngineCommandDataPtr cmd)
        {

        }

        public void ZoomCamera(IEngineCommandDataPtr cmd)
        {
            // Acts only on zoom commands while a mode is set; the cast to ZoomCommand relies on
            // this type check.
            if (cmd != null && (int)cmd.VGetCommandType() == (int)CommandType.eCmdType_CameraZoom && CurrentCameraMode != null)
            {
                CurrentCameraMode.VZoom(((ZoomCommand)cmd).fRate);
            }
            
        }

        public Vector3 TransformPoint(Vector3 vector3)
        {
            // Converts a point from the camera module's local space to world space.
            return m_iCameraModule.transform.TransformPoint(vector3);
        }

        public Vector3 ScreenToLandWorldPoint(Vector2 vector2)
        {
            return m_iCameraModule.VScreenToLandWorldPoint(vector2);
        }

        public void ScreenToSprite(Vector2 position,out int nId,out int eType)
        {
            m_iCameraModule.VScreenToSprite(position,out nId,out eType);
        }
    

    }
}
