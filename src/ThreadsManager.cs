/*
 * Runs work items on background threads with a concurrency limit. CreateThread queues a job by
 * priority; the per-tick Update first delivers at most three finished results to their callbacks,
 * then starts queued jobs until the running count reaches MaxThreadCount. OneThread starts its
 * thread at construction and marks itself complete even when the work throws. The singleton is
 * created lazily and registers Update with ZLib.Tick on first use.
 */
using System;
using UnityEngine;
using System.Threading;
using System.Collections.Generic;

/**
 * 开辟线程
 * 因为是多线程, 所以执行function的时候, 会出现错误并crash
 */

public class ThreadsManager
{
		private const int MAX_CALLBACK_COUNT_PER_FRAME = 3;

		private static ThreadsManager inst = null;

		public static ThreadsManager GetInst ()
		{
				if (inst == null) {
						inst = new ThreadsManager ();
						inst.setMaxThreadCount ();
						ZLib.Tick.AddUpdate (inst.Update);
				}
				return inst;
		}

		private void setMaxThreadCount ()
		{
				int cpu = SystemInfo.processorCount;
				// Limit is the smaller of CPU count and memory in MB divided by 40; for example 8
				// cores and 4096 MB give min(8, 102) = 8.
				int v2 = SystemInfo.systemMemorySize / 4 / 10;
				if (cpu < v2) {
						MaxThreadCount = cpu;
				} else {
						MaxThreadCount = v2;
				}

				// 内存小于512MB的机器, 线程数x0.5
				if (SystemInfo.systemMemorySize < 512) {
						// With 300 MB and 4 cores the limit is min(4, 7) = 4, halved here to 2,
						// and never below 1.
						MaxThreadCount = (int)(MaxThreadCount * 0.5f);
						if (MaxThreadCount < 1) {
								MaxThreadCount = 1;
						}
				}
		}

		public delegate object ThreadProcess (object param);

		public class OneThread
		{
				private ThreadProcess process;
				private bool _isComplete = false;
				private object functionParam;
				private object result;
				private Action<object> callBack;

				public bool isComplete { get { return _isComplete; } }

				public OneThread (ThreadProcess process, object functionParam, Action<object> callBack)
				{
						this.process = process;
						this.functionParam = functionParam;
						this.callBack = callBack;

						Thread thread = new Thread (new ThreadStart (ThreadMethod));
						thread.Start ();
				}

				private void ThreadMethod ()
				{
						try {
								result = process (functionParam);
						} catch (Exception v) {		
								Debug.LogError (string.Format ("{0} : {1} : {2}", "ThreadsManager", v.ToString (), v.StackTrace));
								CatchCrash.onCatchLog (string.Format ("{0} : {1} : {2}", "ThreadsManager", v.ToString (), v.StackTrace));
						} finally {
								// Set in finally, so a failed job still completes and its callback
								// receives a null result.
								_isComplete = true;
						}
				}

				public object GetResult ()
				{
						return result;
				}

				public Action<object> GetCallBackMethod ()
				{
						return callBack;
				}
		}

		public class ThreadInfo
		{
				private ThreadProcess process;
				private object functionParam;
				private Action<object> callBack;
				/// <summary>
				/// Default priority is the largest int, so such jobs start after any with a smaller
				/// value.
				/// </summary>
				public int priority = Int32.MaxValue;

				public ThreadInfo ()
				{
				}

				public void SetThreadInfo (ThreadProcess process, object functionParam, Action<object> callBack, int priority)
				{
						this.process = process;
						this.functionParam = functionParam;
						this.callBack = callBack;
						this.priority = priority;
				}

				public void StartThread (List<OneThread> threadList)
				{
						OneThread v = new OneThread (process, functionParam, callBack);
						threadList.Add (v);
				}
		}

		private List<OneThread> threadList = new List<OneThread> ();
		private List<ThreadInfo> threadQueue = new List<ThreadInfo> ();
		private int MaxThreadCount = 1; // 线程数量

		public ThreadsManager ()
		{
		}

		public void CreateThread (ThreadProcess process, object functionParam, Action<object> callBack, int priority = Int32.MaxValue)
		{				
				// if no thead -> just call 
				if (MaxThreadCount <= 0) {
						// Runs synchronously on the caller's thread when no worker threads are
						// allowed.
						callBack (process (functionParam));
						return;
				}
				
				ThreadInfo info = new ThreadInfo ();
				info.SetThreadInfo (process, functionParam, callBack, priority);
				// The queue is kept in descending priority order; the new entry goes before the
				// first lower value, after equal ones. With [5,3,1], inserting 3 gives
				// [5,3,3new,1], so taking from the end starts 1, then 3new, then the older 3.
				int index = threadQueue.FindIndex ((ThreadInfo x) => {
						return x.priority < info.priority;
				});

				index = index == -1 ? threadQueue.Count : index;
				threadQueue.Insert (index, info);

		}

		public void Update ()
		{	
				int cbCount = 0;
				int i = 0;
				// i is not advanced after RemoveAt because the next entry shifts into slot i.
				while (i < threadList.Count && cbCount < MAX_CALLBACK_COUNT_PER_FRAME) {
						if (threadList [i].isComplete) {					

								object result = threadList [i].GetResult ();
								Action<object> callBack = threadList [i].GetCallBackMethod ();
								// Removed before the callback runs, so a callback that throws is
								// not invoked again next tick.
								threadList.RemoveAt (i);
								cbCount++;
								callBack (result);

						} else {			
								i++;
						}
				}

				// 创建线程
				int index = -1;
				// Runs after result delivery, so slots freed this tick are refilled at once.
				while (threadList.Count < MaxThreadCount && threadQueue.Count > 0) {
						index = threadQueue.Count - 1;
						ThreadInfo info = threadQueue [index];
						threadQueue.RemoveAt (index);	
						info.StartThread (threadList);
				}

		}
}
