using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Wall-clock timer (real time, not scaled game time). IsOK is true once the interval has
    /// passed since the last Start or Reset; a new timer is OK at once (a throttle lets the first
    /// request through, DiaNpcWindowManager); a stopped timer is never OK.
    /// </summary>
    public class SafeTimer
    {
        private float interval;
        private float startTime;
        private bool running;
        private bool forcedOK;

        public SafeTimer()
        {
            running = true;
        }

        public SafeTimer(float interval, bool start)
        {
            this.interval = interval;
            if (start)
            {
                Reset();
            }
        }

        public bool IsRunning
        {
            get { return running; }
        }

        /// <summary>
        /// Sets a new interval and starts counting from now.
        /// </summary>
        public void Start(float interval)
        {
            this.interval = interval;
            Reset();
        }

        /// <summary>
        /// Starts counting the current interval again from now.
        /// </summary>
        public void Reset()
        {
            startTime = Time.realtimeSinceStartup;
            running = true;
            forcedOK = false;
        }

        public void Stop()
        {
            running = false;
            forcedOK = false;
        }

        /// <summary>
        /// Makes the timer OK at once, as if its interval had passed.
        /// </summary>
        public void SetTimeOK()
        {
            running = true;
            forcedOK = true;
        }

        public bool IsOK()
        {
            if (!running)
            {
                return false;
            }
            return forcedOK || Time.realtimeSinceStartup - startTime >= interval;
        }

        public void ResetPoolItem()
        {
            interval = 0f;
            startTime = 0f;
            running = false;
            forcedOK = false;
        }
    }
}
