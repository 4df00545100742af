using UnityEngine;

namespace MelroLix.ARpg.Lib
{
    /// <summary>
    /// One finger on the screen as GameInputEvent.OnTouch takes it: its phase and screen
    /// position.
    /// </summary>
    public class TSTouch
    {
        public TouchPhase phase;
        public Vector2 position;
    }
}
