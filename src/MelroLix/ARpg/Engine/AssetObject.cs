using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    public class AssetObject
    {
        /// <summary>
        /// The UI alpha material ("uiAlpha" in Resources), loaded once by LoadRESManager.
        /// </summary>
        public static Material defaultMat;
    }
}
