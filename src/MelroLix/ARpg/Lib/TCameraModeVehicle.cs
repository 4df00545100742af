/*
 * Camera mode with no overrides, relying on the base defaults throughout.
 */
using UnityEngine;

namespace MelroLix.ARpg.Lib
{
    public class TCameraModeVehicle : TCameraModeBase
    {
        public TCameraModeVehicle(
            ILogicCameraInterface logicHost) : base(logicHost)
        {
        }
    }
}
