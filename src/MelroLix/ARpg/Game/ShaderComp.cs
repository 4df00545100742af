/*
 * Makes a model flash bright when hit. IsBright(true) saves the color of each non-null material
 * under the body container, or under the given transform when there is no body container, in a
 * list that runs parallel to the materials. It then sets each of those colors to BRIGHT_COLOR.
 * IsBright(false) writes the saved colors back and empties both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 受击闪白：把身体模型各材质的颜色调亮，取消时还原原来的颜色。
    /// </summary>
    public class ShaderComp
    {
        private static readonly Color BRIGHT_COLOR = new Color(1.6f, 1.6f, 1.6f, 1f);

        private GORoot m_iGoRoot;
        private Transform m_iTrans;
        private List<Material> m_ltMaterial = new List<Material>();
        private List<Color> m_ltColor = new List<Color>();

        public ShaderComp(GORoot goRoot, Transform trans)
        {
            m_iGoRoot = goRoot;
            m_iTrans = trans;
        }

        public void IsBright(bool bright)
        {
            if (!bright)
            {
                for (int i = 0; i < m_ltMaterial.Count; i++)
                {
                    if (m_ltMaterial[i] != null)
                    {
                        m_ltMaterial[i].color = m_ltColor[i];
                    }
                }
                m_ltMaterial.Clear();
                m_ltColor.Clear();
                return;
            }
            // A flash is never stacked: a second pass would save BRIGHT_COLOR as the original
            // color, and restoring would leave the model bright.
            if (m_ltMaterial.Count > 0)
            {
                return;
            }
            Transform body = (m_iGoRoot != null && m_iGoRoot.bodyContainer != null) ? m_iGoRoot.bodyContainer.transform : m_iTrans;
            if (body == null)
            {
                return;
            }
            Renderer[] renderers = body.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                // Renderer.material returns this renderer's own material instance, so the color
                // change stays off shared materials.
                Material mat = renderers[i].material;
                if (mat != null)
                {
                    m_ltMaterial.Add(mat);
                    m_ltColor.Add(mat.color);
                    mat.color = BRIGHT_COLOR;
                }
            }
        }
    }
}
