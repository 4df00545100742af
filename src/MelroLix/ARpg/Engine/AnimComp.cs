using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Plays a body's animations. Besides playing and cross-fading clips it keeps the current
    /// clip, freezes it during a stiff action (hit stun), and runs spirals: for a set time every
    /// animation effect is started only once, and when the spiral ends the started effects are
    /// handed to OnSpiralOver.
    /// </summary>
    public class AnimComp : MonoBehaviour
    {
        public delegate void SpiralOverDelegate(List<string> ltEffects);

        public SpiralOverDelegate OnSpiralOver;

        /// <summary>
        /// Set once the body has been hidden and shown again after loading, so that clip timing
        /// starts afresh.
        /// </summary>
        public bool ForcedRefresh = false;

        public bool bSpiral = false;

        private Animation bodyAnimation;
        private string currAnimName;
        private float spiralEndTime;
        private readonly List<string> ltEffects = new List<string>();
        private bool inStiff = false;
        private float stiffSpeed = 1f;

        /// <summary>
        /// Takes a (new) body's Animation.
        /// </summary>
        public void DoInitAnimation(GameObject bodyctrl, Animation animation)
        {
            bodyAnimation = animation;
        }

        /// <summary>
        /// A component kept for a new body starts over.
        /// </summary>
        public void ReplayInit()
        {
            bodyAnimation = null;
            currAnimName = null;
            ForcedRefresh = false;
            bSpiral = false;
            ltEffects.Clear();
            inStiff = false;
        }

        private AnimationState GetState(string animName)
        {
            if (bodyAnimation == null || string.IsNullOrEmpty(animName))
            {
                return null;
            }
            return bodyAnimation[animName];
        }

        public bool HasClipInBody(string clipName)
        {
            return bodyAnimation != null && bodyAnimation.GetClip(clipName) != null;
        }

        /// <summary>
        /// Length of the clip in seconds; 0 when the body has no such clip.
        /// </summary>
        public float GetAnimLength(string animName)
        {
            AnimationState state = GetState(animName);
            return state != null ? state.length : 0f;
        }

        public string GetCurrAnimName()
        {
            return currAnimName;
        }

        /// <summary>
        /// How far the current clip has played, in seconds.
        /// </summary>
        public float GetCurrAnimPlayTime()
        {
            AnimationState state = GetState(currAnimName);
            return state != null ? state.time : 0f;
        }

        /// <summary>
        /// The body's attack clip: "attack", else the first clip whose name starts with "attack";
        /// null when it has none.
        /// </summary>
        public string GetDefaultAttackAnimName()
        {
            if (bodyAnimation == null)
            {
                return null;
            }
            if (HasClipInBody("attack"))
            {
                return "attack";
            }
            foreach (AnimationState state in bodyAnimation)
            {
                if (state.name.StartsWith("attack"))
                {
                    return state.name;
                }
            }
            return null;
        }

        /// <summary>
        /// Fades into the clip. startTime is where it starts (seconds); a layer or weight below 0
        /// keeps the clip's own.
        /// </summary>
        public void CrossFade(string animName, WrapMode mode, float durTime, float playSpeed, float startTime, int layer, float weight)
        {
            AnimationState state = GetState(animName);
            if (state == null)
            {
                return;
            }
            state.wrapMode = mode;
            state.speed = inStiff ? 0f : playSpeed;
            stiffSpeed = playSpeed;
            if (layer >= 0)
            {
                state.layer = layer;
            }
            if (weight >= 0f)
            {
                state.weight = weight;
            }
            if (currAnimName != animName)
            {
                state.time = startTime;
            }
            bodyAnimation.CrossFade(animName, durTime);
            currAnimName = animName;
        }

        /// <summary>
        /// Plays the clip from startTime (seconds), cutting any other.
        /// </summary>
        public void PlayOnce(string animName, float playSpeed, WrapMode mode, float startTime)
        {
            AnimationState state = GetState(animName);
            if (state == null)
            {
                return;
            }
            state.wrapMode = mode;
            state.speed = inStiff ? 0f : playSpeed;
            stiffSpeed = playSpeed;
            state.time = startTime;
            bodyAnimation.Stop();
            bodyAnimation.Play(animName);
            currAnimName = animName;
        }

        /// <summary>
        /// Plays the clip once and holds its last frame (death).
        /// </summary>
        public void StopAtEnd(string animName)
        {
            PlayOnce(animName, 1f, WrapMode.ClampForever, 0f);
        }

        /// <summary>
        /// After parts of the body changed: the current clip is played again from where it was,
        /// so the new parts move with it.
        /// </summary>
        public void ChangeAvatarOK(bool replay, float fadeTime)
        {
            if (!replay || string.IsNullOrEmpty(currAnimName))
            {
                return;
            }
            AnimationState state = GetState(currAnimName);
            if (state == null)
            {
                return;
            }
            float time = state.time;
            bodyAnimation.CrossFade(currAnimName, fadeTime);
            state.time = time;
        }

        /// <summary>
        /// Stops every clip and rewinds it.
        /// </summary>
        public void ResetAllAnim()
        {
            if (bodyAnimation == null)
            {
                return;
            }
            bodyAnimation.Stop();
            foreach (AnimationState state in bodyAnimation)
            {
                state.time = 0f;
                state.speed = 1f;
            }
            currAnimName = null;
            inStiff = false;
        }

        public void SetAllAnimationEnable(bool enable)
        {
            if (bodyAnimation != null)
            {
                bodyAnimation.enabled = enable;
            }
        }

        /// <summary>
        /// Hit stun: the current clip stands still.
        /// </summary>
        public void OnStartStiffAction()
        {
            AnimationState state = GetState(currAnimName);
            inStiff = true;
            if (state != null)
            {
                stiffSpeed = state.speed;
                state.speed = 0f;
            }
        }

        /// <summary>
        /// The stun is over: the clip goes on from aniPlayTime seconds.
        /// </summary>
        public void OnEndStiffAction(float aniPlayTime)
        {
            inStiff = false;
            AnimationState state = GetState(currAnimName);
            if (state != null)
            {
                state.speed = stiffSpeed;
                state.time = aniPlayTime;
            }
        }

        public void StartSpiral(float fTime)
        {
            bSpiral = true;
            spiralEndTime = Time.time + fTime;
            ltEffects.Clear();
        }

        public bool HasLtEffect(string effect)
        {
            return ltEffects.Contains(effect);
        }

        public void AddLtEffect(string effect)
        {
            ltEffects.Add(effect);
        }

        private void Update()
        {
            if (bSpiral && Time.time >= spiralEndTime)
            {
                bSpiral = false;
                List<string> effects = new List<string>(ltEffects);
                ltEffects.Clear();
                if (OnSpiralOver != null)
                {
                    OnSpiralOver(effects);
                }
            }
        }
    }
}
