using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The social jobs run from the start as stubs/Player/social.input plays them: chat, friends,
	/// team, family and mail, through their own windows, against the server replies each test
	/// gives.
	/// </summary>
	public class SocialRunTests
	{
		// Rival (7001) in view when the scene is entered (NetMoveBack.Recevie11201 fields).
		private const string Rival = "11010 11201 int:7001 byte:1 str:Rival short:30 byte:1 str:\"\" str:0,0,0 int:0 int:0 int:0"
			+ " float:100 float:100 float:50 float:50 float:0 float:0 short:5 short:22 short:30 short:0"
			+ " byte:0 int:0 sbyte:0 byte:0 str:\"\" int:0 byte:0 byte:0 str:\"\" byte:0 short:0 byte:0 int:0 int:0"
			+ " int:0 byte:0 int:0 str:\"\"\n";

		// The friend list (21001): Rival online on line 1 with a gift to claim, Lily offline.
		private const string Friends = "21036 21001 byte:0 short:0 int:2 short:1 int:2"
			+ " int:7001 str:Rival byte:1 short:30 bool:1 bool:1 int:1 str:Village byte:0 byte:1"
			+ " int:7002 str:Lily byte:2 short:25 bool:1 bool:0 int:0 str:\"\" byte:0 byte:0\n";

		// A chat line (12005) on channel from Rival.
		private static string Line(string trigger, int channel, string text)
		{
			return trigger + " 12005 byte:" + channel + " int:7001 int:0 bool:1 str:[1线]Rival str:\"" + text
				+ "\" int:0 str:\"\" byte:0 byte:0 byte:0 byte:0\n";
		}

		[Fact]
		public void ChatWithAFriendAndOnTheWorldChannel()
		{
			using (JobRun run = new JobRun(Rival + Friends + Line("12006", 4, "Hi, hero") + Line("12004", 1, "Welcome")))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click 0_7001/展开/功能按钮/私聊\n"
					+ "1 type chatContent @Rival Hello there\n1 click bottom_6sendChatBtnObj\n"
					+ "560 click channelTabBtns/worldTab\n1 type chatContent\n1 click bottom_6sendChatBtnObj\n"
					+ "570 type chatContent Hello everyone\n1 click bottom_6sendChatBtnObj\n590 dump\n", 600);
				// 12006: "Rival", "Hello there"; 12004: world (1), "Hello everyone".
				Assert.Contains("tcp: recv 12006 [00 05 52 69 76 61 6C 00 0B 48 65 6C 6C 6F 20 74 68 65 72 65]", run.Log);
				Assert.Contains("tcp: recv 12004 [01 00 0E 48 65 6C 6C 6F 20 65 76 65 72 79 6F 6E 65]", run.Log);
				Assert.Contains("Label [请输入聊天内容]", dump);
				Assert.Contains("pos2PlayerNameLbl [[99e3ff]我[-]]", dump);
				Assert.Contains("mix [Hello everyone]", dump);
				Assert.Contains("mix [Welcome]", dump);
				Assert.Contains("Label [[[7fffb2]世[-]][99e3ff][1线]Rival[-]:Welcome]", dump);
			}
		}
	}
}
