using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using GameServer;

namespace Game.Tests
{
	/// <summary>
	/// A job run as the README's commands make it: the game server stand-in with the login and world
	/// replies and the job's own script, and the Player, started as its own program, playing an
	/// input script from the start (the login, the role, the world, then the job's actions). Play
	/// gives what the input's dumps and wheres printed; Log is the server's log.
	/// </summary>
	internal sealed class JobRun : IDisposable
	{
		// The login reply with one role, entering the game with it, map 1001 at tile (20, 30),
		// the hero's health and mana, and the heartbeat's answer (NetLoginBack.Recevie10002, 10006,
		// 10008, 10022, 10010, 14000, 40302).
		internal const string World = "connect 6 int:1280\n"
			+ "114 10002 byte:0 str:player1 byte:0 str:auth str:sign int:1 str:0 int:1 int:0 str:player1 double:0 str:code1 byte:0\n"
			+ "114 10006 int:1 int:1001 byte:1 str:Hero short:10 byte:1 str:0,0,0 int:0 int:0 int:0 sbyte:0 long:0\n"
			+ "10007 10008 byte:1 int:0 int:1\n"
			+ "10007 10022 int:1001 byte:1 str:Hero short:10 short:5 byte:1 int:0 str:\"\" int:0 byte:0 short:0"
			+ " str:0,0,0 int:0 int:0 int:0 int:0 byte:0 byte:0\n"
			+ "10009 10010 byte:1 int:1001 short:20 short:30\n"
			+ "10011 14000 byte:1 int:1001 int:4 int:9 float:500 int:40 float:500 int:10 float:100 int:41 float:100\n"
			+ "40301 40302 long:1700000000000\n";

		// The player's way into the world (as stubs/Player/login.input): the account page, the
		// server, the role; the main window is there from frame 500 on.
		internal const string Login = "1 type LoginPage/nameInput player1\n1 type LoginPage/pawInput secret\n"
			+ "1 click LoginPage/submitBtn\n1 click EnterGamePage/EnterGameBtn\n1 click selectCharWindow/Window/enterBtn\n";

		private readonly StringWriter log = new StringWriter();
		private readonly GameServerHost server;
		private readonly string root;

		/// <summary>The server answers from the world replies and then from the job's script.</summary>
		internal JobRun(string script)
		{
			root = Path.Combine(Path.GetTempPath(), "job_" + Guid.NewGuid().ToString("N"));
			server = new GameServerHost(Script.Parse(World + script), root, 0, 0, log);
			server.Start();
			Write(root, "gameres/updateinfo.jsp", "{\"HOST_QA\":\"http://127.0.0.1:8080/res\",\"version_0\":\"1.0.0\","
				+ "\"version_HOST_QA\":\"1\",\"loginServer_0\":\"127.0.0.1:8080\",\"apkload_0\":\"\"}");
			Write(root, "res/resversion.txt", "base|System/AssetInfo.bytes|1|0\n");
			Write(root, "cgi-bin/status", "serverid,1|status,1|ip,127.0.0.1|port," + server.TcpPort + "|servername,Test");
			Write(root, "hosts.txt", "127.0.0.1:8080 127.0.0.1:" + server.HttpPort + "\n203.0.113.10:1458 127.0.0.1:" + server.HttpPort + "\n");
		}

		internal string Log
		{
			get
			{
				lock (log)
				{
					return log.ToString();
				}
			}
		}

		/// <summary>Plays the login and then the job's input for that many frames in all.</summary>
		internal string Play(string input, int frames)
		{
			return PlayFromStart(Login + input, frames);
		}

		/// <summary>
		/// Plays the input from the first frame, the login included, in a Player of its own (the
		/// program's statics are its own), and gives what its dumps and wheres printed.
		/// </summary>
		internal string PlayFromStart(string input, int frames)
		{
			Write(root, "play.input", input);
			ProcessStartInfo start = new ProcessStartInfo("dotnet");
			foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Player.dll"), "--input", Path.Combine(root, "play.input"),
				"--frames", frames.ToString(), "--hosts", Path.Combine(root, "hosts.txt"), "--data", Path.Combine(root, "persistent"),
				"--dumps", Path.Combine(root, "dumps.txt") })
			{
				start.ArgumentList.Add(arg);
			}
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using (Process player = Process.Start(start))
			{
				Task<string> error = player.StandardError.ReadToEndAsync();
				player.StandardOutput.ReadToEnd();
				player.WaitForExit();
				Errors = error.Result;
				return File.Exists(Path.Combine(root, "dumps.txt")) ? File.ReadAllText(Path.Combine(root, "dumps.txt")) : string.Empty;
			}
		}

		/// <summary>What the last Player wrote to standard error.</summary>
		internal string Errors { get; private set; }

		private static void Write(string root, string path, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
			File.WriteAllText(Path.Combine(root, path), text);
		}

		public void Dispose()
		{
			server.Dispose();
		}
	}
}
