/*
 * Declares YunBiaoMyCargoWindow as a UIWindow that adds no members of its own.
 */
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class YunBiaoMyCargoWindow : UIWindow
    {
    }
}
