/*
 * Runs named callbacks after a delay, once or repeatedly, and is driven by ticking the shared
 * Instance. Invoke and InvokeRepeating add an entry keyed by its string, or reuse the entry
 * already under that key and restart its timer, so each key has one pending entry. On every VTick,
 * each entry whose timer is done fires its callback with the stored object and is then either
 * restarted with its repeat interval or removed. CancelInvoke removes one key or every entry, and
 * IsInvoking reports whether anything, or a given key, is still pending.
 */
using System;
using System.Collections.Generic;

using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// 延时回调
    /// </summary>
    public class TDelayInvok : TBaseClass
    {
        private static TDelayInvok g_inst = null;
        public static TDelayInvok Instance
        {
            get
            {
                if (g_inst == null)
                {
                    g_inst = new TDelayInvok();
                }
                return g_inst;
            }
        }
        DelayList<DelayInfo> delayList = new DelayList<DelayInfo>();
        /// <summary>
        /// Set only while VTick runs a callback, so that Invoke can tell the entry being fired has
        /// been rescheduled from inside its own callback.
        /// </summary>
        private DelayInfo firingInfo = null;
        private bool firingRestarted = false;
        public TDelayInvok()
        { }
        public void Invoke(string str, DelayInfo.CallBack callBack, float delayTime, object obj = null)
        {
            DelayInfo delayInfo = delayList.GetItemBystr(str);
            if (delayInfo != null)
            {
                //更新
                delayInfo.callBack = callBack;
                delayInfo.timer.Start(delayTime);
                delayInfo.obj = obj;
                if (delayInfo == firingInfo)
                {
                    // Marks the firing entry as rescheduled, so VTick does not remove it after its
                    // callback returns.
                    firingRestarted = true;
                }
            }
            else
            {
                //新加
                delayInfo = new DelayInfo();
                delayInfo.str = str;
                delayInfo.callBack = callBack;
                delayInfo.timer.Start(delayTime);
                delayInfo.obj = obj;
                delayList.Add(delayInfo);               
            }
        }
        public void InvokeRepeating(string str, DelayInfo.CallBack callBack, float delayTime, float repeatingTime, object obj = null)
        {
            DelayInfo delayInfo = delayList.GetItemBystr(str);
            if (delayInfo != null)
            {
                //更新
                delayInfo.callBack = callBack;
                delayInfo.timer.Start(delayTime);
                delayInfo.repeatingTime = repeatingTime;
                delayInfo.obj = obj;
            }
            else
            {
                //新加
                delayInfo = new DelayInfo();
                delayInfo.str = str;
                delayInfo.callBack = callBack;
                delayInfo.timer.Start(delayTime);
                delayInfo.repeatingTime = repeatingTime;
                delayInfo.obj = obj;
                delayList.Add(delayInfo);                
            }
        }
        public void CancelInvoke()
        {
            delayList.Clear();
        }
        public void CancelInvoke(string str)
        {
            int index = delayList.GetItemIndexById(str);
            if (index != -1)
            {
                delayList.RemoveAt(index);
            }
        }
        public bool IsInvoking()
        {
            return delayList.Count > 0;
        }
        public bool IsInvoking(string str)
        {
            return delayList.GetItemIndexById(str) >= 0;
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            // Walking backwards lets the current entry be removed without skipping the next one;
            // the bounds check covers callbacks that cancel or clear entries during the loop.
            for (int i = delayList.Count - 1; i >= 0; i--)
            {
                if (i >= delayList.Count)
                {
                    continue;
                }
                DelayInfo delayInfo = delayList[i] as DelayInfo;
                if (delayInfo.timer.IsOK())
                {
                    firingInfo = delayInfo;
                    firingRestarted = false;
                    if (delayInfo.callBack != null)
                    {
                        try
                        {
                            // The callback can set cancelCallBack to stop further repeats. An
                            // exception it throws is logged, and the entry is still rescheduled or
                            // removed below.
                            delayInfo.callBack(delayInfo.obj,ref delayInfo.cancelCallBack);
                        }
                        catch (System.Exception ex)
                        {
                            CatchCrash.onCatchLog(string.Format("{0} : {1}", ex.ToString(), "TDelayInvok"));
                        }
                        if (delayInfo.cancelCallBack)
                        {
                            delayInfo.repeatingTime = 0;
                        }
                    }                    
                    firingInfo = null;
                    // Example: InvokeRepeating with delayTime 1 and repeatingTime 0.5 fires once
                    // the timer started with 1 is done, then restarts the timer with 0.5 after
                    // each firing until cancelled.
                    if (delayInfo.repeatingTime > 0)
                    {
                        delayInfo.timer.Start(delayInfo.repeatingTime);
                    }
                    else if (!firingRestarted)
                    {
                        delayList.Remove(delayInfo);
                    }
                }
            }
        }

    }

    public class DelayInfo
    {
        /// <summary>
        /// cancelCallBack is passed by ref so the callback can end a repeating entry.
        /// </summary>
        public delegate void CallBack(object obj,ref bool cancelCallBack);

        public string str;
        public CallBack callBack;
        public float repeatingTime;
        public SafeTimer timer = new SafeTimer();
        public object obj;
        public bool cancelCallBack;
    }

    public class DelayList<T> : SimpleList<T> where T : DelayInfo
    {
        public T GetItemBystr(string id)
        {
            // Matches by string value equality and returns the first entry with that key; Invoke
            // and InvokeRepeating reuse an existing entry rather than adding another.
            int index = list.FindIndex(x => x.str == id);
            if (index != -1)
            {
                return list[index];
            }
            return null;
        }

        public int GetItemIndexById(string id)
        {
            // Returns -1 when no entry has the key.
            int index = list.FindIndex(x => x.str == id);
            return index;
        }
    }
}
