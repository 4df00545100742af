using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Tilts an actor to the slope it stands on: each update its up axis turns toward the normal
    /// of the ground below, keeping its facing.
    /// </summary>
    public class SpacialComp
    {
        /// <summary>
        /// Share of the remaining turn made per update.
        /// </summary>
        private const float TURN_RATE = 0.2f;

        private readonly Transform trans;

        public SpacialComp(Transform trans)
        {
            this.trans = trans;
        }

        public void tUpdate()
        {
            if (trans == null)
            {
                return;
            }
            Vector3 pos = trans.position;
            Ray ray = new Ray();
            ray.origin = new Vector3(pos.x, pos.y + 2f, pos.z);
            ray.direction = Vector3.down;
            RaycastHit hit;
            if (!Physics.Raycast(ray, out hit, 10f, 1 << (int)EngineLayer.Terrain))
            {
                return;
            }
            Quaternion facing = Quaternion.Euler(0f, trans.eulerAngles.y, 0f);
            Quaternion target = Quaternion.FromToRotation(Vector3.up, hit.normal) * facing;
            trans.rotation = Quaternion.Slerp(trans.rotation, target, TURN_RATE);
        }
    }
}
