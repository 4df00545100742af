/*
 * Numbers input kinds 0 to 5 and declares a camera interface exposing RelationPawnPos.
 */
using UnityEngine;

namespace MelroLix.ARpg.Lib
{
    public enum T_InputType
    {
        E_NoHave = 0,
        E_Touch_Begin = 1,
        E_Touch = 2,
        E_Drag = 3,
        E_Drag_End = 4,
        E_Zoom = 5
    }


    public interface ILogicCameraInterface
    {

        Vector3 RelationPawnPos { get; }
    }
}
