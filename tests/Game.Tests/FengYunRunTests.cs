using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The ranking fight's result, as stubs/Player/shops.input plays it from frame
	/// 3600: a lost fight's defeat window and the way back, a won fight's win sequence.
	/// </summary>
	public class FengYunRunTests
	{
		// Level 30 (14000), the ranking fight open (19107), the daily window listing it (28002); its
		// state (11213): rank 12, 3 challenges, Top (occupation 1, rank 11) and Second (occupation 2,
		// rank 13). The challenge of rank 11 enters the arena (24027, 10010: map 20 at 24,30), where
		// the hero's move is lost (11215: 1); leaving (11217) returns to map 1001. The challenge of
		// rank 13 enters at 26,30, where the move is won (11215: 2) and returns to map 1001.
		private const string Fight = "10011 14000 byte:1 int:1001 int:1 int:35 float:30\n"
			+ "10011 19107 byte:1 byte:1 byte:1 byte:0 byte:1 byte:0 byte:1 byte:1 byte:0 byte:0 byte:0 byte:0\n"
			+ "28001 28002 int:1 int:21 int:2 int:1 int:5 int:0\n"
			+ "11212 11213 int:12 int:3 bool:0 bool:0 int:300 int:2 int:450 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0"
			+ " int:2 int:2001 str:Top byte:1 int:11 int:5000 int:0 int:0 int:0 int:0 int:0 int:0"
			+ " int:2002 str:Second byte:2 int:13 int:4000 int:0 int:0 int:0 int:0 int:0 int:0"
			+ " int:0 int:1 int:1 float:40 float:60\n"
			+ "11211/0000000B 24027 int:20 bool:1\n11211/0000000B 10010 byte:0 int:20 short:24 short:30\n"
			+ "11105/0541C4000041F40000 11215 byte:1\n"
			+ "11217 24027 int:20 bool:0\n11217 10010 byte:0 int:1001 short:20 short:30\n"
			+ "11211/0000000D 24027 int:20 bool:1\n11211/0000000D 10010 byte:0 int:20 short:26 short:30\n"
			+ "11105/0541D4000041F40000 11215 byte:2\n11105/0541D4000041F40000 24027 int:20 bool:0\n"
			+ "11105/0541D4000041F40000 10010 byte:0 int:1001 short:20 short:30\n";

		private const string OpenFengYun = "500 click mainUIFunctionButtons/BTN_HUODONG\n520 click wholeDayActivitiesObjs/wd_21\n";

		[Fact]
		public void LostFightOpensTheDefeatWindowWhoseButtonLeavesBackToTheRankingFight()
		{
			using (JobRun run = new JobRun(Fight))
			{
				string dump = run.Play(OpenFengYun + "550 click \"UI/FengyunWindow\"/11\n620 joystick Joystick(Clone) 1 0 10\n"
					+ "660 dump \"UI/ShibaiWindow\"\n670 click \"UI/ShibaiWindow\"/sb/to_bianqiang_btn\n750 dump \"UI/FengyunWindow\"\n", 760);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("tcp: recv 11211 [00 00 00 0B]", run.Log);
				Assert.Contains("tcp: sent 11215 for 11105", run.Log);
				Assert.Contains("to_bianqiang_btn", dumps[0]);
				Assert.DoesNotContain("UI/FengyunWindow", dumps[0]);
				// The become-stronger button leaves too (11217); back on map 1001 the ranking fight
				// opens by itself, drawn anew (11212 again), its first challenger chosen.
				Assert.Contains("tcp: recv 11217 []", run.Log);
				Assert.Equal(2, Regex.Matches(run.Log, @"recv 11212 \[00\]").Count);
				Assert.DoesNotContain("UI/ShibaiWindow", dumps[1]);
				Assert.Contains("myRankLbl [[b0f5ff]我的排名：12]", dumps[1]);
				Assert.Contains("defencerBattleCapacityUIMix [5000]", dumps[1]);
			}
		}

		[Fact]
		public void WonFightReopensTheRankingFightOnTheBeatenRankThenRefreshesIt()
		{
			using (JobRun run = new JobRun(Fight))
			{
				string dump = run.Play(OpenFengYun + "550 click playerListParentObj/1013\n560 click \"UI/FengyunWindow\"/13\n"
					+ "630 joystick Joystick(Clone) 1 0 10\n690 dump \"UI/FengyunWindow\"\n800 dump \"UI/FengyunWindow\"\n", 810);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("tcp: recv 11211 [00 00 00 0D]", run.Log);
				Assert.DoesNotContain("recv 11217", run.Log);
				// No defeat window; the beaten one's rank and power, his model beside the hero's.
				Assert.DoesNotContain("UI/ShibaiWindow", dumps[0]);
				Assert.Contains("myRankLbl [我的排名：13]", dumps[0]);
				Assert.Contains("defencerBattleCapacityUIMix [4000]", dumps[0]);
				Assert.Matches(@"defencerMountParentObj\n +Sprite_Player : 99998", dumps[0]);
				// The win sequence ends by asking for the state again: the server's rank 12.
				Assert.Equal(3, Regex.Matches(run.Log, @"recv 11212 \[00\]").Count);
				Assert.Contains("myRankLbl [[b0f5ff]我的排名：12]", dumps[1]);
			}
		}
	}
}
