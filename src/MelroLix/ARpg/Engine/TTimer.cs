namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Countdown driven by the caller: Update adds the elapsed time, isReady is true once the set
    /// time has been reached. A new timer is ready until Reset starts a countdown.
    /// </summary>
    public class TTimer
    {
        private float time;
        public float curtime;

        public TTimer()
        {
        }

        public TTimer(float time)
        {
            this.time = time;
            this.curtime = time;
        }

        public void SetTime(float time)
        {
            this.time = time;
        }

        /// <summary>
        /// Starts the countdown from zero.
        /// </summary>
        public void Reset()
        {
            curtime = 0f;
        }

        public void Update(float deltaTime)
        {
            if (curtime < time)
            {
                curtime += deltaTime;
                if (curtime > time)
                {
                    curtime = time;
                }
            }
        }

        public bool isReady()
        {
            return curtime >= time;
        }

        /// <summary>
        /// Share of the time elapsed, 0 to 1; a zero-length timer counts as done.
        /// </summary>
        public float GetPercent()
        {
            if (time <= 0f)
            {
                return 1f;
            }
            return curtime / time;
        }

        public void ResetPoolItem()
        {
            time = 0f;
            curtime = 0f;
        }
    }
}
