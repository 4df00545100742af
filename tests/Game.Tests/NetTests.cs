using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Functions;
using GameServer;
using MelroLix.ARpg.Net;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The game connection: frames in through CTcpSocket, FuncManager and the TNetBack handlers
	/// to the commands the logic classes get, and requests out to the server.
	/// </summary>
	public class NetTests : IDisposable
	{
		// World boss reward (NetWorldBossBack.Recevie100209): one ranking entry, then the totals;
		// values whose bytes all differ, so any wrong byte order shows.
		private const string BossReward = "100209 sbyte:1 str:勇者 long:72623859790382856 short:258 sbyte:2 str:\"Iron Guild\""
			+ " sbyte:3 int:16909060 long:-2 long:5000000000 int:40 int:500 bool:1 bool:0 int:20 str:Boss int:7";

		private readonly List<CommandSys> received = new List<CommandSys>();

		/// <summary>
		/// Leaves the game's socket closed and without a handler, as before the test.
		/// </summary>
		public void Dispose()
		{
			CTcpSocket.GetInst().VDisconnect();
			CTcpSocket.GetInst().SetHandleMessage(null);
		}

		[Fact]
		public void ServerMessageComesOutAsItsCommand()
		{
			using (GameServerHost server = StartServer("connect " + BossReward))
			{
				Connect(server.TcpPort);
				Run(() => received.Count > 0);
			}

			Command_BossRewardInfo cmd = Assert.IsType<Command_BossRewardInfo>(Assert.Single(received));
			Assert.Equal(100209, cmd.cmd);
			RoleTotalAttackInfo entry = Assert.Single(cmd.rankingList);
			Assert.Equal("勇者", entry.roleName);
			Assert.Equal(72623859790382856L, entry.totalAttack);
			Assert.Equal(258, entry.level);
			Assert.Equal(2, entry.occupationId);
			Assert.Equal("Iron Guild", entry.corpName);
			Assert.Equal(3, cmd.medalType);
			Assert.Equal(16909060, cmd.rankReward);
			Assert.Equal(-2L, cmd.totalHurtValue);
			Assert.Equal(5000000000L, cmd.obtainExp);
			Assert.Equal(40, cmd.obtainDouQi);
			Assert.Equal(500, cmd.obtainGold);
			Assert.True(cmd.canClaimMultiplesReward);
			Assert.False(cmd.isFreeClaimMultiplesReward);
			Assert.Equal(20, cmd.claimMultiplesRewardCost);
			Assert.Equal("Boss", cmd.lastAttackBossRoleName);
			Assert.Equal(7, cmd.lastAttackBossRewardId);
		}

		[Fact]
		public void RequestArrivesWithItsIdAndPayload()
		{
			StringWriter log = new StringWriter();
			using (GameServerHost server = new GameServerHost(Script.Parse(string.Empty), null, 0, 0, log))
			{
				server.Start();
				Connect(server.TcpPort);
				RequestCommand req = new RequestCommand();
				req.add(21011);
				req.add((byte)1);
				req.add((short)258);
				req.add(" 勇者 ");
				req.add(72623859790382856L);
				Assert.Equal(21011, req.requestID);
				Assert.True(Net.VSendMessage(req));

				string expected = "tcp: recv 21011 [01 01 02 00 06 E5 8B 87 E8 80 85 01 02 03 04 05 06 07 08]";
				Stopwatch watch = Stopwatch.StartNew();
				while (!Logged(log).Contains(expected) && watch.ElapsedMilliseconds < 5000)
				{
					Thread.Sleep(10);
				}
				Assert.Contains(expected, Logged(log));
			}
		}

		[Fact]
		public void FramesSplitAcrossReadsOrSharingOneReadComeOutWhole()
		{
			// Unlike the other tests' frames, so that stale bytes in the socket's buffers can't
			// stand in for lost ones.
			byte[] reward = Script.Parse("connect " + BossReward.Replace("勇者", "Hero")).RepliesTo(Script.Connect)[0];
			byte[] all = reward.Concat(Tick(1280)).Concat(Tick(2560)).ToArray();
			// Cut inside the first header, inside the first body, and inside the third body.
			int[] cuts = { 3, 30, reward.Length + 14 + 12, all.Length };
			using (TcpListener listener = new TcpListener(IPAddress.Loopback, 0))
			{
				listener.Start();
				Connect(((IPEndPoint)listener.LocalEndpoint).Port);
				using (Socket server = listener.AcceptSocket())
				{
					server.NoDelay = true;
					int from = 0;
					foreach (int cut in cuts)
					{
						server.Send(all, from, cut - from, SocketFlags.None);
						from = cut;
						Thread.Sleep(50);
						Run(() => false, 100);
						if (cut < reward.Length)
						{
							Assert.Empty(received);
						}
					}
					Run(() => received.Count >= 3);
				}
			}

			Assert.Equal(new[] { 100209, 6, 6 }, received.Select(c => c.cmd));
			Command_BossRewardInfo first = (Command_BossRewardInfo)received[0];
			Assert.Equal("Hero", first.rankingList[0].roleName);
			Assert.Equal("Boss", first.lastAttackBossRoleName);
			// NetLoginBack.Recevie6: ~(ticks >> 7).
			Assert.Equal(new[] { "-11", "-21" }, received.Skip(1).Select(c => c.par));
		}

		[Fact]
		public void MessageWithoutHandlerIsSkippedAndTheNextOneStillArrives()
		{
			using (GameServerHost server = StartServer("connect 424242 int:6 str:\"not a handler\"\nconnect 6 int:1280"))
			{
				Connect(server.TcpPort);
				Run(() => received.Count > 0);
				Run(() => false, 200);
			}

			CommandSys cmd = Assert.Single(received);
			Assert.Equal(6, cmd.cmd);
			Assert.Equal("-11", cmd.par);
		}

		[Fact]
		public void ServerClosingTheConnectionEndsIt()
		{
			using (TcpListener listener = new TcpListener(IPAddress.Loopback, 0))
			{
				listener.Start();
				CTcpSocket net = Connect(((IPEndPoint)listener.LocalEndpoint).Port);
				using (Socket server = listener.AcceptSocket())
				{
					Run(() => false, 100);
					Assert.True(net.ConnectStatus);
					// A last message, then the server closes.
					server.Send(Tick(1280));
					server.Shutdown(SocketShutdown.Both);
				}
				Run(() => !net.ConnectStatus && received.Count > 0);

				Assert.False(net.ConnectStatus);
				Assert.False(Net.ConnectStatus);
				Assert.Equal("-11", Assert.Single(received).par);
				RequestCommand req = new RequestCommand();
				req.add(113);
				Assert.False(Net.VSendMessage(req));
			}
		}

		private static GameServerHost StartServer(string script)
		{
			GameServerHost server = new GameServerHost(Script.Parse(script), null, 0, 0, null);
			server.Start();
			return server;
		}

		private static byte[] Tick(int ticks)
		{
			return Frame.Build(6, new byte[] { (byte)(ticks >> 24), (byte)(ticks >> 16), (byte)(ticks >> 8), (byte)ticks });
		}

		private static string Logged(StringWriter log)
		{
			lock (log)
			{
				return log.ToString();
			}
		}

		/// <summary>
		/// Connects the game's socket to 127.0.0.1:port with the commands going to received, and
		/// nothing left from earlier tests in the queues.
		/// </summary>
		private CTcpSocket Connect(int port)
		{
			CTcpSocket net = CTcpSocket.GetInst();
			net.SetHandleConnected(null);
			net.SetHandleMessage(received.Add);
			while (NetWorkMessageResp.CmdlistCount() > 0)
			{
				NetWorkMessageResp.CmdlistDequeue();
			}
			while (FuncManager.receiveQueue.Count > 0)
			{
				FuncManager.receiveQueue.Dequeue();
			}
			Assert.True(net.VConnect("127.0.0.1", port));
			return net;
		}

		/// <summary>
		/// Frames of the game loop, as GameLogin and Main run them (the socket's VTick, then
		/// ZLib.Tick, which runs FuncManager's handlers), until done holds or the time is up.
		/// </summary>
		private static void Run(Func<bool> done, int milliseconds = 5000)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < milliseconds)
			{
				CTcpSocket.GetInst().VTick(2000);
				ZLib.Tick.Update();
				Thread.Sleep(5);
			}
		}
	}
}
