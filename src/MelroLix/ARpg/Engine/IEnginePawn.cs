/*
 * Extends the scene object contract with a character's body: clip playback and cross-fades, hit
 * stun, spirals, death, avatar, mount, wing and fire changes, effects at mount points, and the
 * head bar. Callbacks for animation events carry the event's string.
 */
using System;
using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 引擎角色接口：在 IEngineActor 之上加动画、特效、换装、坐骑翅膀与头顶血条，由 TPawnModule 实现。
    /// </summary>
    public interface IEnginePawn : IEngineActor
    {
        HeadBarComp HeadBar { get; }

        void SetAniEventCallBack(Action<string> OnPlayEffectCallBack, Action<string> OnPlaySoundCallBack);

        /// <summary>
        /// Layer and weight default to -1; in AnimComp.CrossFade a value below 0 keeps the clip's
        /// own layer or weight.
        /// </summary>
        void CrossFade(string animName, WrapMode mode = WrapMode.Loop, float durTime = 0.3f, float playSpeed = 1, int layer = -1, float weight = -1);

        void PlayOnce(string animName, float playSpeed = 1.0f, WrapMode mode = WrapMode.Once);

        void StopAtEnd(string animName);

        float GetAnimLength(string animName);

        bool HasClipInBody(string clipName);

        void ResetAllAnim();

        void StartSpiral(float fTime);

        void StartDeath(int killerId, int killerSkillId);

        void OnStartStiffAction();

        /// <summary>
        /// aniPlayTime is the clip time in seconds to resume from once the stun ends, as
        /// AnimComp.OnEndStiffAction applies it.
        /// </summary>
        void OnEndStiffAction(float aniPlayTime);

        void ChangeAvatarOK();

        void ChangeFire(int fireId);

        void ChangeWing(int wingId);

        void SetMountState(int mountId);

        void RemoveMountWingFireAll();

        void VPlayEffect(int nEffectID, IEngineActor iActor);

        void VPlayEffect(string strEffectPath, int nMountPointType);

        void VRemoveEffect(int nEffectID);

        void VRemoveAllEffect();
    }
}
