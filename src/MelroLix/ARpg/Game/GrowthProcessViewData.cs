using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The growth process page of the other fire window.
    /// </summary>
    public class GrowthProcessViewData : MonoBehaviour
    {
    }
}
