using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZLib
{
    /// <summary>
    /// Frame hub driven by Main: Update and LateUpdate are called once per frame from there.
    /// Update functions run every frame; timed callbacks run after a delay, once or repeatedly.
    /// </summary>
    public static class Tick
    {
        /// <summary>
        /// A timed callback: fires every interval seconds; count is how many times (0 = until
        /// removed).
        /// </summary>
        private class TimerItem
        {
            public Action callback;
            public float interval;
            public float nextTime;
            public uint count;
            public uint fired;
            public bool removed;
        }

        private static readonly List<Action> updateList = new List<Action>();
        private static readonly List<Action> lateUpdateList = new List<Action>();
        private static readonly List<TimerItem> timerList = new List<TimerItem>();

        public static void AddUpdate(Action func)
        {
            if (func != null && !updateList.Contains(func))
            {
                updateList.Add(func);
            }
        }

        public static void RemoveUpdate(Action func)
        {
            updateList.Remove(func);
        }

        public static void AddLateUpdate(Action func)
        {
            if (func != null && !lateUpdateList.Contains(func))
            {
                lateUpdateList.Add(func);
            }
        }

        public static void RemoveLateUpdate(Action func)
        {
            lateUpdateList.Remove(func);
        }

        /// <summary>
        /// Calls func every interval seconds, count times; 0 repeats until RemoveCallback.
        /// </summary>
        public static void AddCallback(Action func, float interval, uint count = 0)
        {
            if (func == null)
            {
                return;
            }
            TimerItem item = new TimerItem();
            item.callback = func;
            item.interval = interval;
            item.nextTime = Time.time + interval;
            item.count = count;
            timerList.Add(item);
        }

        /// <summary>
        /// Calls func once, delay seconds from now.
        /// </summary>
        public static void AddDelayCallback(float delay, Action func)
        {
            AddCallback(func, delay, 1);
        }

        public static void AddDelayCallback(Action func, float delay)
        {
            AddCallback(func, delay, 1);
        }

        /// <summary>
        /// Removes every timed callback (delayed or repeating) that is this function.
        /// </summary>
        public static void RemoveCallback(Action func)
        {
            for (int i = timerList.Count - 1; i >= 0; i--)
            {
                if (timerList[i].callback == func)
                {
                    timerList[i].removed = true;
                    timerList.RemoveAt(i);
                }
            }
        }

        public static void Update()
        {
            // Snapshots: callbacks may add or remove entries while they run.
            Action[] updates = updateList.ToArray();
            for (int i = 0; i < updates.Length; i++)
            {
                if (updateList.Contains(updates[i]))
                {
                    updates[i]();
                }
            }

            float now = Time.time;
            TimerItem[] timers = timerList.ToArray();
            for (int i = 0; i < timers.Length; i++)
            {
                TimerItem item = timers[i];
                if (item.removed || now < item.nextTime)
                {
                    continue;
                }
                item.fired++;
                if (item.count != 0 && item.fired >= item.count)
                {
                    item.removed = true;
                    timerList.Remove(item);
                }
                else
                {
                    item.nextTime += item.interval;
                    if (item.nextTime < now)
                    {
                        item.nextTime = now;
                    }
                }
                item.callback();
            }
        }

        public static void LateUpdate()
        {
            Action[] updates = lateUpdateList.ToArray();
            for (int i = 0; i < updates.Length; i++)
            {
                if (lateUpdateList.Contains(updates[i]))
                {
                    updates[i]();
                }
            }
        }
    }
}
