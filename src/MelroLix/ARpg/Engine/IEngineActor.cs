/*
 * Declares how the logic side drives one visible scene object: its root and transform, placement
 * by position, degree and quaternion facing, layer, the resource it loads with a completion
 * callback, its show, hide, tick, release and destroy cycle, and music and sound playback. Nothing
 * here is implemented; each implementing type decides how these calls reach the scene.
 */
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 引擎对象接口：场景里一个可见对象（模型、特效、摄像机）的位置、朝向、资源与声音。
    /// 由 TActorModule 实现，逻辑层的 Actor 只通过它操作显示层。
    /// </summary>
    public interface IEngineActor
    {
        /// <summary>
        /// The node whose bodyctrl holds the loaded body, as RagdollComp.Init reads it when it
        /// looks for marked bones.
        /// </summary>
        GORoot goRoot { get; }

        Transform transform { get; }

        /// <summary>
        /// The component whose tUpdate tilts this object toward the ground normal below it.
        /// </summary>
        SpacialComp spacialComp { get; }

        Vector3 Position { get; set; }

        float RotateDegree { get; set; }

        Quaternion Rotation { get; set; }

        int Layer { get; set; }

        void SetLayer(int layer);

        string LoadResUrl { get; set; }

        bool AvatarShow { get; set; }

        void Create(string strName, SpiritInfo info);

        void SetName(string name);

        void SetLoadResCallBack(LoadResourceSucceed OnLoadResourceSucceed);

        void VLoadResource(string strSourcePath, bool bCharactor = true);

        void VRemoveResource();

        void VRelease();

        void VTick(float deltaTime);

        void VShow();

        void VHide();

        void Destory(bool immediately = true);

        void FaceTo(Vector3 aimPosi, bool needLerp = false);

        Vector3 forward();

        GameObject GetGameObject();

        Vector3 TransformPoint(Vector3 vPos);

        void SetLocalScale(Vector3 vScale);

        void ActivityShadow(bool show);

        void AddHumCom(string strPath);

        void DelHumCom(string strPath);

        void VAddMusicAndSoundListener();

        void VPlayMusic(string strPath, bool bLoop);

        void VPlaySound(string strPath, bool bLoop = false, int nIndex = -1);

        void VStopSound(string strPath, bool remove = false);

        void VRealeaseSound();
    }
}
