/*
 * Holds the same arguments as IEnginePawn.CrossFade, so a cross-fade asked for early can later be
 * played with identical settings.
 */
using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// An animation request kept until the body has loaded.
    /// </summary>
    public class PlayAnimParameter
    {
        public string animName;
        public WrapMode mode;
        public float durTime;
        public float playSpeed;
        /// <summary>
        /// A layer or weight below 0 keeps the clip's own in AnimComp.CrossFade.
        /// </summary>
        public int layer;
        public float weight;

        public PlayAnimParameter(string animName, WrapMode mode, float durTime, float playSpeed, int layer, float weight)
        {
            this.animName = animName;
            this.mode = mode;
            this.durTime = durTime;
            this.playSpeed = playSpeed;
            this.layer = layer;
            this.weight = weight;
        }
    }
}
