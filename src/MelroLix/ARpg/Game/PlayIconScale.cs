using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A system icon of the role window that pops when clicked: it grows and shrinks back.
    /// </summary>
    public class PlayIconScale : MonoBehaviour
    {
        private const float POP_SCALE = 1.3f;
        private const float POP_TIME = 0.15f;

        private Vector3 normalScale = Vector3.one;

        void Awake()
        {
            normalScale = transform.localScale;
        }

        public void PlayIconMovie()
        {
            StopAllCoroutines();
            StartCoroutine(Pop());
        }

        private System.Collections.IEnumerator Pop()
        {
            TweenScale.Begin(gameObject, POP_TIME, normalScale * POP_SCALE);
            yield return new WaitForSeconds(POP_TIME);
            TweenScale.Begin(gameObject, POP_TIME, normalScale);
        }
    }
}
