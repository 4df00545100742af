using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A guiding arrow of the scene that bobs up and down where it stands.
    /// </summary>
    public class MoveJianTou : MonoBehaviour
    {
        private const float HEIGHT = 0.3f;
        private const float SPEED = 3f;

        private Vector3 startPosition;

        void Start()
        {
            startPosition = transform.localPosition;
        }

        void Update()
        {
            transform.localPosition = startPosition + new Vector3(0f, Mathf.Sin(Time.time * SPEED) * HEIGHT, 0f);
        }
    }
}
