using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Marks a fire item of the devour view that a click picks.
    /// </summary>
    public class ItemFireScript : MonoBehaviour
    {
    }
}
