using System;
using System.IO;
using GameServer;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The start through the Player: Main's stages against the game server stand-in (config.txt,
	/// the update info, the resource list, the asset info, GameThread up to GameLogin), the login
	/// window, the login exchange up to the create-and-select window, and entering the world from it.
	/// </summary>
	public class StartTests : IDisposable
	{
		// Login reply and a role list of two (NetLoginBack.Recevie10002, Recevie10006).
		private const string Login = "connect 6 int:1280\n"
			+ "114 10002 byte:0 str:player1 byte:0 str:auth str:sign int:1 str:0 int:2 int:0 str:player1 double:0 str:code1 byte:0\n"
			+ "114 10006 int:2 int:1001 byte:1 str:Hero short:10 byte:1 str:0,0,0 int:0 int:0 int:0 sbyte:0 long:0"
			+ " int:1002 byte:3 str:Mage short:25 byte:3 str:0,0,0 int:0 int:0 int:0 sbyte:0 long:0\n";

		// The server's refusal: tip 10039000 (TipMessage.DengLu_Please_Input_UserName) and the
		// account reply without a role list.
		private const string Refusal = "connect 6 int:1280\n"
			+ "114 12013 byte:1 byte:0 int:10039000 int:0 str:\"\"\n"
			+ "114 10002 byte:0 str:\"\" byte:0 str:\"\" str:\"\" int:1 str:0 int:0 int:0 str:\"\" double:0 str:\"\" byte:0\n";

		// Entering the game (10007): entered on line 1 (10008) with the hero's data (10022: role
		// 1001 "Hero", level 10); the scene request (10009) gets map 1001 at tile (20, 30) (10010)
		// and the player data request (10011) the hero's health and mana (14000).
		private const string World = Login
			+ "10007 10008 byte:1 int:0 int:1\n"
			+ "10007 10022 int:1001 byte:1 str:Hero short:10 short:5 byte:1 int:0 str:\"\" int:0 byte:0 short:0"
			+ " str:0,0,0 int:0 int:0 int:0 int:0 byte:0 byte:0\n"
			+ "10009 10010 byte:1 int:1001 short:20 short:30\n"
			+ "10011 14000 byte:1 int:1001 int:4 int:9 float:500 int:40 float:500 int:10 float:100 int:41 float:100\n";

		// A new player's login: the account reply without roles (NetLoginBack.Recevie10002, Recevie10006).
		private const string NewPlayer = "connect 6 int:1280\n"
			+ "114 10002 byte:0 str:newbie byte:0 str:auth str:sign int:1 str:0 int:0 int:0 str:newbie double:0 str:code2 byte:0\n"
			+ "114 10006 int:0\n";

		private readonly StringWriter log = new StringWriter();
		private GameServerHost server;

		/// <summary>
		/// The server stand-in with the HTTP files the start reads, the config's address and the
		/// record URL pointed at it, the previous test's windows and connection gone, and the
		/// Player's first scene.
		/// </summary>
		private void Start(string script)
		{
			string root = Path.Combine(Path.GetTempPath(), "start_" + Guid.NewGuid().ToString("N"));
			server = new GameServerHost(Script.Parse(script), root, 0, 0, log);
			server.Start();
			Write(root, "gameres/updateinfo.jsp", "{\"HOST_QA\":\"http://127.0.0.1:8080/res\",\"version_0\":\"1.0.0\","
				+ "\"version_HOST_QA\":\"1\",\"loginServer_0\":\"127.0.0.1:8080\",\"apkload_0\":\"\"}");
			Write(root, "res/resversion.txt", "base|System/AssetInfo.bytes|1|0\n");
			Write(root, "cgi-bin/status", "serverid,1|status,1|ip,127.0.0.1|port," + server.TcpPort + "|servername,Test");
			Player.Program.LoadHosts("127.0.0.1:8080 127.0.0.1:" + server.HttpPort + "\n203.0.113.10:1458 127.0.0.1:" + server.HttpPort);

			UIWindowContorl.GetInstance().UnLoadAllWindow();
			CTcpSocket.GetInst().CloseConnect();
			Runtime.PersistentDataPath = Path.Combine(root, "persistent");
			Player.Program.StartScene();
		}

		private static void Write(string root, string path, string text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, path)));
			File.WriteAllText(Path.Combine(root, path), text);
		}

		/// <summary>Runs the Player's frames until the GameObject is there (at most 600).</summary>
		private static void RunUntil(string path)
		{
			for (int i = 0; i < 600 && GameObject.Find(path) == null; i++)
			{
				Player.Program.Run(1, string.Empty, TextWriter.Null);
			}
			Assert.True(GameObject.Find(path) != null, path + " never showed:\n" + Runtime.Dump());
		}

		/// <summary>The account page filled in and submitted, then the server entered.</summary>
		private static void Enter(string account)
		{
			RunUntil("LoginPage/submitBtn");
			Player.Program.Run(1, "0 type LoginPage/nameInput " + account + "\n0 type LoginPage/pawInput secret\n0 click LoginPage/submitBtn", TextWriter.Null);
			RunUntil("EnterGamePage/EnterGameBtn");
			Player.Program.Run(1, "0 click EnterGamePage/EnterGameBtn", TextWriter.Null);
		}

		public void Dispose()
		{
			HostTable.Load();
			// The game this test started ends the way the game thread ends: its stage is released.
			if (TGameState.GetInst().GameThread != null)
			{
				TGameState.GetInst().GameThread.VRelease();
			}
			CTcpSocket.GetInst().CloseConnect();
			if (server != null)
			{
				server.Dispose();
			}
		}

		[Fact]
		public void StartOpensTheLoginWindow()
		{
			Start(string.Empty);
			RunUntil("LoginPage/submitBtn");

			Assert.Equal("1.0.0", FileUnZipManager.GetIns().verNum);
			Assert.Equal("http://127.0.0.1:8080/res", ResVerMagager.HOST);
			Assert.Equal("http://127.0.0.1:8080/", ConstantConfig.SERVER_STATUS_URL);
			Assert.True(ResVerMagager.instance.isCom);
			Assert.True(ResourceLoad.GetIns().AssetInfoLoadOver());
			Assert.True(LoginWindowManager.GetInstance().LoadOver);
			string http = log.ToString();
			Assert.Contains("http: GET /gameres/updateinfo.jsp 200", http);
			Assert.Contains("http: GET /res/resversion.txt 200", http);
			// The record URL's fixed address came here through the host table.
			Assert.Contains("http: POST /MyService.asmx/WriteUserMsg 404", http);

			string dump = Runtime.Dump();
			Assert.Contains("    UI/EnterWindow\n      LoginPage\n        nameInput\n        pawInput\n        submitBtn\n", dump);
			Assert.DoesNotContain("SelectServerPage", dump);
			Assert.DoesNotContain("EnterGamePage", dump);
		}

		[Fact]
		public void LoginAgainstTheServerShowsTheRoles()
		{
			Start(Login);
			Enter("player1");
			Assert.Contains("EnterServerName [Test]", Runtime.Dump());
			Assert.Contains("UserLoginAccount [player1]", Runtime.Dump());
			RunUntil("SelectedWindowRoleBtns/Slot2/ToggleBtn/NameAndLevel");

			// 114: account, password, server 1 from the status answer.
			Assert.Contains("tcp: recv 114 [00 07 70 6C 61 79 65 72 31 00 06 73 65 63 72 65 74 00 00 00 01 ", log.ToString());
			Assert.Equal("player1", ConstantConfig.STR_PLAYER_NAME);
			Assert.Equal(2, CreateAndSelectWindowManager.GetInstance().RoleList.Count);
			Assert.False(LoginWindowManager.GetInstance().IsOpen);
			string dump = Runtime.Dump();
			Assert.DoesNotContain("EnterWindow", dump);
			Assert.Contains("NameAndLevel [Hero Lv.10]", dump);
			Assert.Contains("NameAndLevel [Mage Lv.25]", dump);
			Assert.Contains("NormalJobSprite [job3_normal]", dump);
		}

		[Fact]
		public void TheSelectedRoleEntersTheWorldAndTheMainWindowShowsTheHero()
		{
			Start(World);
			Enter("player1");
			RunUntil("selectCharWindow/Window/enterBtn");
			Player.Program.Run(1, "0 click selectCharWindow/Window/enterBtn", TextWriter.Null);
			Assert.True(LoadingWindowManager.GetInst().IsOpen);
			RunUntil("showType1/myLevelLbl");
			for (int i = 0; i < 600 && LoadingWindowManager.GetInst().IsOpen; i++)
			{
				Player.Program.Run(1, string.Empty, TextWriter.Null);
			}

			// 10007: no account id, role 1001, account, password, then the line (the last one a
			// game entered on), no token and the clock.
			Assert.Contains("tcp: recv 10007 [00 00 00 00 03 E9 00 07 70 6C 61 79 65 72 31 00 06 73 65 63 72 65 74 ", log.ToString());
			Assert.Contains("tcp: recv 10009 []", log.ToString());
			Assert.Contains("tcp: recv 10011 []", log.ToString());
			Assert.Equal(1001, TableManager.curMap.mID);
			Assert.Equal("Hero", ActorsManager.Instance.SelfPawn.Data.Name);
			Assert.Equal(1001, ActorsManager.Instance.SelfPawn.ActorId);
			Assert.False(LoadingWindowManager.GetInst().IsOpen);
			Assert.False(CreateAndSelectWindowManager.GetInstance().IsOpen);
			string dump = Runtime.Dump();
			Assert.DoesNotContain("SelectCharactersWindow", dump);
			Assert.Contains("myLevelLbl [[99e3ff]10]", dump);
			Assert.Contains("myBloodLbl [500/500]", dump);
		}

		[Fact]
		public void LoginRemembersTheAccountButNotThePassword()
		{
			Start(Login);
			Enter("player1");
			RunUntil("SelectedWindowRoleBtns/Slot2/ToggleBtn/NameAndLevel");

			// The password went to the server; the device keeps only the account.
			Assert.Contains("tcp: recv 114 [00 07 70 6C 61 79 65 72 31 00 06 73 65 63 72 65 74 ", log.ToString());
			Assert.Equal("player1", PlayerPrefs.GetString("playerName"));
			Assert.DoesNotContain("secret", File.ReadAllText(Path.Combine(Runtime.PersistentDataPath, "PlayerPrefs.txt")));
		}

		[Fact]
		public void ConnectionDroppedOnTheCreateWindowLeadsBackToTheLoginWindow()
		{
			Start(NewPlayer + "10015 close\n");
			Enter("newbie");
			RunUntil("createWindow/Window/NameInputCtrl");
			Player.Program.Run(1, "0 click CreateWindowRoleBtns/Role4/ToggleBtn\n0 type createWindow/Window/NameInputCtrl Newbie\n"
				+ "0 click createWindow/Window/ConfirmCreateBtn", TextWriter.Null);
			RunUntil("LoginPage/submitBtn");

			// The server dropped the connection instead of answering the create request (10015).
			Assert.Contains("tcp: recv 10015 [00 06 4E 65 77 62 69 65 04 00]\ntcp: closed by the server", log.ToString());
			Assert.False(CreateAndSelectWindowManager.GetInstance().IsOpen);
			Assert.True(LoginWindowManager.GetInstance().IsOpen);
			string dump = Runtime.Dump();
			Assert.DoesNotContain("SelectCharactersWindow", dump);
			Assert.Contains("nameInput [newbie]", dump);
		}

		[Fact]
		public void EmptyAccountIsRefusedWithTheServersTip()
		{
			Start(Refusal);
			Enter(string.Empty);
			RunUntil("LoginPage/submitBtn");
			Player.Program.Run(5, string.Empty, TextWriter.Null);

			// 114 went out with an empty account; the tip shows and the account page is back.
			Assert.Contains("tcp: recv 114 [00 00 00 06 73 65 63 72 65 74 ", log.ToString());
			string dump = Runtime.Dump();
			Assert.Contains("请输入账号", dump);
			Assert.DoesNotContain("EnterGamePage", dump);
			Assert.DoesNotContain("SelectCharactersWindow", dump);
			Assert.True(LoginWindowManager.GetInstance().IsOpen);
		}
	}
}
