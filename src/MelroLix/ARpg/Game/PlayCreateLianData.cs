using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The link (连) effect of the role window: it runs from a ring point to the clicked system
    /// icon in four stages, then reports the icon's system to the window (playEffectOver) so the
    /// system's panel opens.
    /// </summary>
    public class PlayCreateLianData : MonoBehaviour
    {
        private const float STAGE_TIME = 0.1f;

        public GameObject oneEffectobj;
        public GameObject twoEffectobj;
        public GameObject threeEffectobj;
        public GameObject fourEffectobj;
        public RoleInfoWindowData data;

        /// <summary>
        /// Plays the effect from startPoint to target.
        /// </summary>
        public void PlayEffectMovie(Transform startPoint, Transform target)
        {
            StopAllCoroutines();
            StartCoroutine(PlayStages(startPoint, target));
        }

        private System.Collections.IEnumerator PlayStages(Transform startPoint, Transform target)
        {
            GameObject[] stages = new GameObject[] { oneEffectobj, twoEffectobj, threeEffectobj, fourEffectobj };
            Vector3 from = startPoint != null ? startPoint.position : transform.position;
            Vector3 to = target != null ? target.position : from;
            for (int i = 0; i < stages.Length; i++)
            {
                if (stages[i] != null)
                {
                    stages[i].transform.position = Vector3.Lerp(from, to, (i + 1) / (float)stages.Length);
                    stages[i].SetActive(true);
                }
                yield return new WaitForSeconds(STAGE_TIME);
            }
            for (int i = 0; i < stages.Length; i++)
            {
                if (stages[i] != null)
                {
                    stages[i].SetActive(false);
                }
            }
            int type = -1;
            if (target != null && target.GetComponent<OnClickRoleBtnEvent>() != null)
            {
                type = target.GetComponent<OnClickRoleBtnEvent>().ButtonType;
            }
            if (data != null)
            {
                data.IsPlayIng = false;
                if (data.playEffectOver != null)
                {
                    data.playEffectOver(type);
                }
            }
        }
    }
}
