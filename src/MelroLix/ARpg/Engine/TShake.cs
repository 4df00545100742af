using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Put on an effect prefab whose playing shakes the camera: fDelayTime seconds after the
    /// effect appears, a shake of fMaxShake strength, lasting ShakeTimeKeep seconds with
    /// fShakeNum swings.
    /// </summary>
    public class TShake : MonoBehaviour
    {
        public float fDelayTime = 0f;
        public float fMaxShake = 0.3f;
        public float ShakeTimeKeep = 0.5f;
        public float fShakeNum = 60;
    }
}
