using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Receives the animation events of a body (Unity calls the methods named in the clips) and
    /// passes them to the actor: start an effect, end an effect, play a sound. The argument is
    /// the event's string.
    /// </summary>
    public class AnimNotifyComponent : MonoBehaviour
    {
        public delegate void AnimNotifyEvent(string strAgs);

        public AnimNotifyEvent OnPlayEffectEvent;
        public AnimNotifyEvent OnEndPlayEffectEvent;
        public AnimNotifyEvent OnPlaySoundEvent;

        public void PlayEffect(string strAgs)
        {
            if (OnPlayEffectEvent != null)
            {
                OnPlayEffectEvent(strAgs);
            }
        }

        public void EndPlayEffect(string strAgs)
        {
            if (OnEndPlayEffectEvent != null)
            {
                OnEndPlayEffectEvent(strAgs);
            }
        }

        public void PlaySound(string strAgs)
        {
            if (OnPlaySoundEvent != null)
            {
                OnPlaySoundEvent(strAgs);
            }
        }
    }
}
