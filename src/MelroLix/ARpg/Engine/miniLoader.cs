using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// The small loading indicator of the start screen.
    /// </summary>
    public class miniLoader : MonoBehaviour
    {
    }
}
