using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GameServer;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using UnityEngine.StandIn;

namespace Game.Tests
{
	/// <summary>
	/// A job run as the README's commands make it, inside the test: the game server stand-in with
	/// the login and world replies and the job's own script, the Player's first scene, and an input
	/// script played from the start (the login, the role, the world, then the job's actions).
	/// Play gives what the input's dumps and wheres printed; Log is the server's log.
	/// </summary>
	internal sealed class JobRun : IDisposable
	{
		// The login reply with one role, entering the game with it, map 1001 at tile (20, 30),
		// and the hero's health and mana (NetLoginBack.Recevie10002, 10006, 10008, 10022, 10010,
		// 14000).
		internal const string World = "connect 6 int:1280\n"
			+ "114 10002 byte:0 str:player1 byte:0 str:auth str:sign int:1 str:0 int:1 int:0 str:player1 double:0 str:code1 byte:0\n"
			+ "114 10006 int:1 int:1001 byte:1 str:Hero short:10 byte:1 str:0,0,0 int:0 int:0 int:0 sbyte:0 long:0\n"
			+ "10007 10008 byte:1 int:0 int:1\n"
			+ "10007 10022 int:1001 byte:1 str:Hero short:10 short:5 byte:1 int:0 str:\"\" int:0 byte:0 short:0"
			+ " str:0,0,0 int:0 int:0 int:0 int:0 byte:0 byte:0\n"
			+ "10009 10010 byte:1 int:1001 short:20 short:30\n"
			+ "10011 14000 byte:1 int:1001 int:4 int:9 float:500 int:40 float:500 int:10 float:100 int:41 float:100\n";

		// The player's way into the world (as stubs/Player/login.input): the account page, the
		// server, the role; the main window is there from frame 500 on.
		internal const string Login = "1 type LoginPage/nameInput player1\n1 type LoginPage/pawInput secret\n"
			+ "1 click LoginPage/submitBtn\n1 click EnterGamePage/EnterGameBtn\n1 click selectCharWindow/Window/enterBtn\n";

		private readonly StringWriter log = new StringWriter();
		private readonly GameServerHost server;

		/// <summary>The server answers from the world replies and then from the job's script.</summary>
		internal JobRun(string script)
		{
			string root = Path.Combine(Path.GetTempPath(), "job_" + Guid.NewGuid().ToString("N"));
			server = new GameServerHost(Script.Parse(World + script), root, 0, 0, log);
			server.Start();
			Write(root, "gameres/updateinfo.jsp", "{\"HOST_QA\":\"http://127.0.0.1:8080/res\",\"version_0\":\"1.0.0\","
				+ "\"version_HOST_QA\":\"1\",\"loginServer_0\":\"127.0.0.1:8080\",\"apkload_0\":\"\"}");
			Write(root, "res/resversion.txt", "base|System/AssetInfo.bytes|1|0\n");
			Write(root, "cgi-bin/status", "serverid,1|status,1|ip,127.0.0.1|port," + server.TcpPort + "|servername,Test");
			Player.Program.LoadHosts("127.0.0.1:8080 127.0.0.1:" + server.HttpPort + "\n203.0.113.10:1458 127.0.0.1:" + server.HttpPort);
			UIWindowContorl.GetInstance().UnLoadAllWindow();
			CTcpSocket.GetInst().CloseConnect();
			Runtime.PersistentDataPath = Path.Combine(root, "persistent");
			DropGameModeListeners();
			Player.Program.StartScene();
		}

		/// <summary>
		/// An earlier run's game mode, released, still listens on the static command manager and
		/// would take the next start's scene entry (and fail on its stage gone); the next start's
		/// mode listens anew.
		/// </summary>
		internal static void DropGameModeListeners()
		{
			Dictionary<int, List<IEngineCommandManager.CommandListenerDeleagate>> listeners =
				(Dictionary<int, List<IEngineCommandManager.CommandListenerDeleagate>>)typeof(CommandManager)
				.GetField("listeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CommandManager.GetIns());
			foreach (List<IEngineCommandManager.CommandListenerDeleagate> list in listeners.Values)
			{
				list.RemoveAll(d => d.Target is GameMode);
			}
		}

		internal string Log
		{
			get { return log.ToString(); }
		}

		/// <summary>Plays the login and then the job's input for that many frames in all.</summary>
		internal string Play(string input, int frames)
		{
			StringWriter output = new StringWriter();
			Player.Program.Run(frames, Login + input, output);
			return output.ToString();
		}

		private static void Write(string root, string path, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
			File.WriteAllText(Path.Combine(root, path), text);
		}

		public void Dispose()
		{
			HostTable.Load();
			if (TGameState.GetInst().GameThread != null)
			{
				TGameState.GetInst().GameThread.VRelease();
			}
			// The line the world reply entered (10008) is left, as a start before any world has it.
			ServerLineManager.GetInstance().serverLine = 0;
			CTcpSocket.GetInst().CloseConnect();
			server.Dispose();
		}
	}
}
