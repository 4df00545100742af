using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A part of an effect that shows only delayTime seconds after the effect starts.
    /// </summary>
    public class Delay : MonoBehaviour
    {
        public float delayTime;

        private float showTime;

        void OnEnable()
        {
            showTime = Time.time + delayTime;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(delayTime <= 0f);
            }
        }

        void Update()
        {
            if (showTime > 0f && Time.time >= showTime)
            {
                showTime = 0f;
                for (int i = 0; i < transform.childCount; i++)
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
    }
}
