using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Knock-away death of a monster whose body has bones marked with RigiConfig: at death the
    /// marked bones fly off away from the killer, the farther the stronger the killing skill's
    /// dynamics.
    /// </summary>
    public class RagdollComp : MonoBehaviour
    {
        /// <summary>
        /// Marks a bone of the body that flies off at a knock-away death.
        /// </summary>
        public class RigiConfig : MonoBehaviour
        {
        }

        /// <summary>
        /// Flight without a skill row, and per unit of a skill's levelDynamics (as the fake
        /// knock-back: 300000 gives 3).
        /// </summary>
        private const float DEFAULT_DISTANCE = 4f;
        private const float DISTANCE_PER_DYNAMICS = 0.00001f;
        private const float FLY_TIME = 1f;

        private Transform[] bones = new Transform[0];

        /// <summary>
        /// Finds the marked bones of the body.
        /// </summary>
        public void Init(GORoot goRoot)
        {
            bones = new Transform[0];
            if (goRoot == null || goRoot.bodyctrl == null)
            {
                return;
            }
            RigiConfig[] configs = goRoot.bodyctrl.GetComponentsInChildren<RigiConfig>();
            bones = new Transform[configs.Length];
            for (int i = 0; i < configs.Length; i++)
            {
                bones[i] = configs[i].transform;
            }
        }

        public void StartDeath(int killerId, int killerSkillId)
        {
            Vector3 direction = -transform.forward;
            Actor killer = ActorsManager.Instance.GetActorById(killerId);
            if (killer != null)
            {
                Vector3 away = transform.position - killer.Postion;
                away.y = 0f;
                if (away != Vector3.zero)
                {
                    direction = away.normalized;
                }
            }
            direction.y = 0.5f;

            float distance = DEFAULT_DISTANCE;
            Table_SkillContent skill = TableManager.GetSkillContent(killerSkillId);
            if (skill != null)
            {
                distance = skill.levelDynamics * DISTANCE_PER_DYNAMICS;
            }

            for (int i = 0; i < bones.Length; i++)
            {
                if (bones[i] != null)
                {
                    Vector3 target = bones[i].position + direction * distance;
                    iTween.MoveTo(bones[i].gameObject, iTween.Hash("position", target, "time", FLY_TIME, "easeType", iTween.EaseType.easeOutExpo));
                }
            }
        }
    }
}
