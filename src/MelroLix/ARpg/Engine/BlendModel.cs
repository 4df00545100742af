using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Fades the own hero's model when the camera comes close to it, so it does not fill the
    /// view: fully visible from FADE_DISTANCE away, minAlpha at the model itself.
    /// </summary>
    public class BlendModel : MonoBehaviour
    {
        private const float FADE_DISTANCE = 3f;

        public bool bBlendModel = false;
        public float minAlpha = 0f;

        private float currAlpha = 1f;

        private void LateUpdate()
        {
            Camera cam = Camera.main;
            if (!bBlendModel || cam == null)
            {
                return;
            }
            float dis = Vector3.Distance(cam.transform.position, transform.position);
            float alpha = Mathf.Lerp(minAlpha, 1f, dis / FADE_DISTANCE);
            if (Mathf.Approximately(alpha, currAlpha))
            {
                return;
            }
            currAlpha = alpha;
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                Material material = renderers[i].material;
                if (material != null)
                {
                    Color color = material.color;
                    color.a = alpha;
                    material.color = color;
                }
            }
        }
    }
}
