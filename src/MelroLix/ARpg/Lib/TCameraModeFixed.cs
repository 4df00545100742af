/*
 * Camera mode with no overrides; it keeps every base default.
 */
using UnityEngine;

namespace MelroLix.ARpg.Lib
{
    public class TCameraModeFixed : TCameraModeBase
    {
        public TCameraModeFixed(
            ILogicCameraInterface logicHost) : base(logicHost)
        {
        }
    }
}
