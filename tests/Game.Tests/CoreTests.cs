using System;
using System.Collections.Generic;
using System.Threading;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using ZLib;

namespace Game.Tests
{
	public class CoreTests
	{
		/// <summary>
		/// Runs frames 1..n as Main (ZLib.Tick.Update) and GameThread (TDelayInvok) do, calling
		/// each(frame) after each; 1/30 s a frame from time 0.
		/// </summary>
		private static void RunFrames(int n, Action<int> each)
		{
			for (int frame = 1; frame <= n; frame++)
			{
				Runtime.Frame();
				Tick.Update();
				TDelayInvok.Instance.VTick(Time.deltaTime);
				each(frame);
			}
		}

		private class Recorder
		{
			public readonly List<int> frames = new List<int>();
			public int frame = 1;

			public void Fired()
			{
				frames.Add(frame);
			}
		}

		[Fact]
		public void TickFiresDelayedRepeatedAndRemovedCallbacksOnTheirFrames()
		{
			Runtime.Reset();
			Recorder once = new Recorder(), restarted = new Recorder(), removed = new Recorder(), thrice = new Recorder(), self = new Recorder(), update = new Recorder();
			Action selfRemoving = null;
			selfRemoving = () => { self.Fired(); if (self.frames.Count == 3) Tick.RemoveCallback(selfRemoving); };
			Action updateOnce = null;
			updateOnce = () => { update.Fired(); Tick.RemoveUpdate(updateOnce); };
			// Frame times: 0.033, 0.067, 0.1, 0.133, 0.167...
			Tick.AddDelayCallback(0.05f, once.Fired);
			Tick.AddDelayCallback(restarted.Fired, 0.05f);
			Tick.AddDelayCallback(0.05f, removed.Fired);
			Tick.AddCallback(thrice.Fired, 0.04f, 3u);
			Tick.AddCallback(selfRemoving, 0.04f);
			Tick.AddUpdate(updateOnce);
			RunFrames(12, frame =>
			{
				foreach (Recorder r in new[] { once, restarted, removed, thrice, self, update })
				{
					r.frame = frame + 1;
				}
				if (frame == 1)
				{
					// As LoginWindow and KuaFuWindow do: removed through a new delegate of the
					// same method, and a delay restarted from now.
					Tick.RemoveCallback(new Action(removed.Fired));
					Tick.RemoveCallback(restarted.Fired);
					Tick.AddDelayCallback(restarted.Fired, 0.08f);
				}
			});
			Tick.RemoveCallback(selfRemoving);
			Tick.RemoveCallback(thrice.Fired);

			Assert.Equal(new[] { 2 }, once.frames);
			Assert.Equal(new[] { 4 }, restarted.frames);
			Assert.Empty(removed.frames);
			Assert.Equal(new[] { 2, 3, 4 }, thrice.frames);
			Assert.Equal(new[] { 2, 3, 4 }, self.frames);
			Assert.Equal(new[] { 1 }, update.frames);
		}

		[Fact]
		public void DelayInvokeFiresOncePerKeyAndRepeatsUntilCancelled()
		{
			Runtime.Reset();
			List<int> fired = new List<int>();
			List<object> args = new List<object>();
			int frameNow = 1;
			int repeats = 0;
			TDelayInvok.Instance.Invoke("coretab.once", (object obj, ref bool cancel) => { fired.Add(frameNow); args.Add(obj); }, 0.05f, "a");
			TDelayInvok.Instance.Invoke("coretab.cancelled", (object obj, ref bool cancel) => fired.Add(-1), 0.05f);
			// Repeats every 0.05 s until the callback asks to stop on its third call.
			TDelayInvok.Instance.InvokeRepeating("coretab.repeat", (object obj, ref bool cancel) => { repeats++; cancel = repeats == 3; }, 0f, 0.05f);
			RunFrames(15, frame =>
			{
				frameNow = frame + 1;
				if (frame == 1)
				{
					// The same key again replaces the callback's argument and restarts the delay.
					TDelayInvok.Instance.Invoke("coretab.once", (object obj, ref bool cancel) => { fired.Add(frameNow); args.Add(obj); }, 0.08f, "b");
					TDelayInvok.Instance.CancelInvoke("coretab.cancelled");
				}
			});
			Assert.Equal(new[] { 4 }, fired);
			Assert.Equal(new object[] { "b" }, args);
			Assert.Equal(3, repeats);
			Assert.False(TDelayInvok.Instance.IsInvoking("coretab.repeat"));
			Assert.False(TDelayInvok.Instance.IsInvoking("coretab.once"));
		}

		[Fact]
		public void SafeQueueKeepsOrderBetweenThreads()
		{
			// As the socket thread fills FuncManager's receive queue while the main thread empties it.
			SafeQueue<int> queue = new SafeQueue<int>();
			Thread producer = new Thread(() =>
			{
				for (int i = 1; i <= 100000; i++)
				{
					queue.Enqueue(i);
				}
			});
			producer.Start();
			List<int> got = new List<int>();
			while (producer.IsAlive || queue.Count > 0)
			{
				while (queue.Count > 0)
				{
					got.Add(queue.Dequeue());
				}
			}
			Assert.Equal(100000, got.Count);
			for (int i = 0; i < got.Count; i++)
			{
				Assert.Equal(i + 1, got[i]);
			}
			Assert.Equal(0, queue.Dequeue());
		}

		[Fact]
		public void StringUtilGivesTheTranslationOrTheTextAsWritten()
		{
			// The code text table (resource type E_INTERNATIONAL_TEXT_IN_CODE): id, code text,
			// translation.
			StringUtil.Init("id\ttext\tlang\r\n990001\t测试：背包已满\tTest: bag full\r\n990002\t测试：积分{0}\tTest: score {0}\r\n");
			Assert.Equal("Test: bag full", StringUtil.GetText("测试：背包已满"));
			Assert.Equal("Test: score 12", StringUtil.GetText("测试：积分{0}", 12));
			// Texts not in the table are shown as written, their arguments filled in.
			Assert.Equal("连接服务器失败", StringUtil.GetText("连接服务器失败"));
			Assert.Equal("[b0f5ff]荣誉7", StringUtil.GetText("[b0f5ff]荣誉{0}", "7"));
			Assert.Equal("[3cadd2][购买次数：1/5]", StringUtil.GetText("[3cadd2][购买次数：{0}/{1}]", 1, 5));
		}

		[Fact]
		public void CommandManagerDeliversACommandToTheListenersOfItsType()
		{
			// GameMode registers this creator; HumanPawn creates and queues the command.
			TEngineFactory.RegisterCommand(CommandType.eCmdType_AutoFindRoad, delegate () { return new AutoFindRoad(); });
			CommandManager manager = CommandManager.GetIns();
			List<string> got = new List<string>();
			IEngineCommandManager.CommandListenerDeleagate first = cmd =>
			{
				AutoFindRoad road = (AutoFindRoad)cmd;
				got.Add("first " + road.idontknow);
				if (road.idontknow)
				{
					// A listener may queue another command while the tick delivers.
					manager.VQueueCommand(TEngineFactory.CreateCommand(CommandType.eCmdType_AutoFindRoad));
				}
			};
			IEngineCommandManager.CommandListenerDeleagate second = cmd => got.Add("second " + ((AutoFindRoad)cmd).idontknow);
			IEngineCommandManager.CommandListenerDeleagate other = cmd => got.Add("other");
			try
			{
				Assert.True(manager.VAddListener(first, (int)CommandType.eCmdType_AutoFindRoad));
				Assert.False(manager.VAddListener(first, (int)CommandType.eCmdType_AutoFindRoad));
				manager.VAddListener(second, (int)CommandType.eCmdType_AutoFindRoad);
				manager.VAddListener(other, (int)CommandType.eCmdType_ChangeLine);

				AutoFindRoad command = (AutoFindRoad)TEngineFactory.CreateCommand(CommandType.eCmdType_AutoFindRoad);
				command.idontknow = true;
				manager.VQueueCommand(command);
				Assert.Empty(got);
				// GameThread ticks the manager every frame.
				manager.VTick(2000);
				Assert.Equal(new[] { "first True", "second True", "first False", "second False" }, got);

				got.Clear();
				manager.VRemoveListener(first, (int)CommandType.eCmdType_AutoFindRoad);
				manager.VQueueCommand(command);
				manager.VTick(2000);
				Assert.Equal(new[] { "second True" }, got);
			}
			finally
			{
				manager.VRemoveListener(first, (int)CommandType.eCmdType_AutoFindRoad);
				manager.VRemoveListener(second, (int)CommandType.eCmdType_AutoFindRoad);
				manager.VRemoveListener(other, (int)CommandType.eCmdType_ChangeLine);
			}
		}

		[Fact]
		public void ThreadsManagerCallsBackOnTheMainThreadThreeAFrame()
		{
			// The table reader's way: work on a thread, its result handed back in Main's
			// ZLib.Tick.Update, even when the work threw.
			int mainThread = Thread.CurrentThread.ManagedThreadId;
			List<object> results = new List<object>();
			List<int> perFrame = new List<int>();
			for (int i = 0; i < 5; i++)
			{
				int n = i;
				ThreadsManager.GetInst().CreateThread(p => { if (n == 4) throw new InvalidOperationException("bad table"); return n; }, null, r =>
				{
					Assert.Equal(mainThread, Thread.CurrentThread.ManagedThreadId);
					results.Add(r);
				}, 0);
			}
			Assert.Empty(results);
			for (int frame = 0; frame < 200 && results.Count < 5; frame++)
			{
				int before = results.Count;
				Tick.Update();
				perFrame.Add(results.Count - before);
				Thread.Sleep(5);
			}
			Assert.Equal(5, results.Count);
			Assert.Contains(null, results);
			Assert.All(perFrame, n => Assert.True(n <= 3));
		}
	}
}
