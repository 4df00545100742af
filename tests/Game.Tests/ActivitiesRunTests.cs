using System.IO;
using System.Text.RegularExpressions;
using GameServer;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The activities family run from the start (as stubs/Player/activities.input does): the daily
	/// activities, the rewards, an instance, the 3v3 and the world boss, each through its window,
	/// and the rules those paths rest on.
	/// </summary>
	public class ActivitiesRunTests
	{
		// The hero at level 40 (14000, key 35) with the reward button and the turn-table instance
		// open (19107).
		private const string Hero = "10011 14000 byte:1 int:1001 int:1 int:35 float:40\n"
			+ "10011 19107 byte:1 byte:1 byte:1 byte:0 byte:1 byte:0 byte:1 byte:1 byte:1 byte:0 byte:0 byte:0\n";

		// The day's activities (28002): the bounty 3 of 10, the turn-table instance 1 of 2.
		private const string Activities = "28001 28002 int:2 int:14 int:2 int:3 int:10 int:11 int:2 int:1 int:2 int:0\n";

		[Fact]
		public void ActivityWindowShowsTheDaysCountsAndRefusesAnInstanceAboveTheLevel()
		{
			using (JobRun run = new JobRun(Hero + Activities))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_HUODONG\n540 click in_17\n560 dump\n", 600);
				Assert.Contains("tcp: recv 28001", run.Log);
				Assert.Contains("tiemNum [[3/10]]", dump);
				Assert.Contains("tiemNum [[1/2]]", dump);
				Assert.Contains("Label [60级开启]", dump);
			}
		}

		[Fact]
		public void LimitedCellsShowTheirNextOpeningAndTheWorldBossCellOpensTheBoss()
		{
			// The login's server time (10002) is 00:00: the world boss's first slot is ahead, the
			// 3v3's only slot ends past midnight (21:30-24:30). The world boss cell opens the boss's
			// window, whose return opens the activity window again (28001 once more).
			using (JobRun run = new JobRun(Hero + Activities))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_HUODONG\n540 click rightArrowObjs\n541 dump\n"
					+ "545 click la_16\n560 dump\n565 click returnButton\n590 dump\n", 600);
				Assert.Contains("tiemNum [[12:00]]", dump);
				Assert.Contains("tiemNum [[21:30]]", dump);
				Assert.Contains("UI/WorldBossWindow", dump);
				Assert.Equal(2, Regex.Matches(run.Log, "tcp: recv 28001").Count);
			}
		}

		[Fact]
		public void LevelGiftIsTakenAtItsLevelAndTheOneAboveWaits()
		{
			// Level 30 can be received, level 50 is above the hero's 40 (66003).
			string script = Hero + "10011 66003 int:2 int:30 byte:0 byte:1 byte:1 int:16000 int:5 bool:0"
				+ " int:50 byte:0 byte:1 byte:1 int:16001 int:10 bool:1\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_JIANGLI\n510 click LevelPack/selfObjs\n"
					+ "530 click 30/30\n540 dump\n", 560);
				Assert.Contains("tcp: recv 66002 [02 00 00 00 1E]", run.Log);
				Assert.Contains("levelLbl [[9369aa]30级可领取]", dump);
				Assert.Contains("已领取状态", dump);
				Assert.Contains("cantAcceptBtn", dump);
			}
		}

		[Fact]
		public void LevelGiftClosedByATapOnTheLockScreenGivesTheJoystickBack()
		{
			// The level gift window opens a lock screen behind it, whose tap closes the window; the
			// joystick then walks the hero again (11105).
			string script = Hero + "10011 66003 int:1 int:30 byte:0 byte:1 byte:1 int:16000 int:5 bool:0\n";
			using (JobRun run = new JobRun(script))
			{
				run.Play("500 click mainUIFunctionButtons/BTN_JIANGLI\n510 click LevelPack/selfObjs\n"
					+ "530 click lockSceneObject\n540 joystick Joystick(Clone) 1 0 10\n", 570);
				Assert.Contains("tcp: recv 11105", run.Log);
			}
		}

		[Fact]
		public void OnlineGiftOpensTheItemsWindowWhoseOkTakesIt()
		{
			// The online gift (66001) can be received after a second: the hub's online gift sends
			// 66002 (type 0) and shows its items; the OK takes it (type 1).
			using (JobRun run = new JobRun(Hero + "10011 66001 short:1 int:2 int:16000 int:2 int:0 int:16001 int:3 int:0\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_JIANGLI\n510 click OnlinePack/selfObjs\n"
					+ "550 dump\n555 click OkBtn\n", 570);
				Assert.Contains("tcp: recv 66002 [00]", run.Log);
				Assert.Matches(@"item1\s+itemIcon\s+itemNum \[2\][\s\S]*item2\s+itemIcon\s+itemNum \[3\]", dump);
				Assert.Contains("tcp: recv 66002 [01]", run.Log);
			}
		}

		[Fact]
		public void GiftCodeIsRefusedEmptyAndSentOnce()
		{
			using (JobRun run = new JobRun(Hero + "90005 12013 byte:1 byte:0 int:0 int:1 str:\"\" str:OK\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_JIANGLI\n510 click exchangePack/selfObjs\n"
					+ "520 click okButton\n521 type cdkText CODE1\n522 click okButton\n523 click okButton\n540 dump\n", 560);
				Assert.Contains("tcp: recv 90005 [00 05 43 4F 44 45 31]", run.Log);
				Assert.Contains("Label [无效的兑换码]", dump);
				Assert.Contains("Label [OK]", dump);
				Assert.Contains("Label [操作频繁]", dump);
			}
		}

		[Fact]
		public void SevenDayGiftPreviewsTheDaysMountAndReceivesIt()
		{
			// Day 1 received, day 2 to receive with the mount preview of model 0 (66005), whose tap
			// plays its walk, day 7 not yet; the claim of day 2 is answered by 66005 with day 2
			// received, which takes off its star.
			string days = " int:1 int:0 int:1 str:0 int:1 int:16000 int:1 int:0 int:2 {0} int:2 str:0 int:1 int:16001 int:3 int:0"
				+ " int:7 int:2 int:1 str:0 int:1 int:16002 int:5 int:0\n";
			string script = Hero + "10011 66005 int:1 int:2 int:3" + string.Format(days, "int:1")
				+ "66002/0202 66005 int:0 int:2 int:3" + string.Format(days, "int:0");
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_JIANGLI\n510 click SevenDayPack/selfObjs\n"
					+ "530 tapon hud\n531 dump\n535 click recevieObj\n545 click toggleListObjs/7\n550 dump\n", 560);
				Assert.Matches(@"mountModelPos\s+player\(Clone\)\s+bodyctrl \[walk\]", dump);
				Assert.Contains("tcp: recv 66002 [02 02]", run.Log);
				Assert.Matches(@"day2\s+hookObj\s+day3", dump);
				Assert.Contains("itemNum [5]", dump);
			}
		}

		[Fact]
		public void InstanceDiscussionListsTheCommentsAndTheInstanceIsEntered()
		{
			string script = Hero + Activities
				+ "24081 24082 short:1 short:1 int:1 str:c1 int:2002 str:Lily bool:1 bool:0 str:Hello int:12\n"
				+ "24000 24027 int:4 bool:1\n24000 10010 byte:0 int:2001 short:20 short:30\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_HUODONG\n530 click in_11\n550 click 1简单\n"
					+ "555 click instanceDicussBtn\n570 click sendMsgBtnObj\n572 click c1\n575 dump\n580 click closeBtnObj\n"
					+ "585 click instanceEnterBtn\n", 700);
				Assert.Contains("tcp: recv 24081 [00 00 00 04 00 01]", run.Log);
				Assert.Contains("contentLbl [Hello]", dump);
				Assert.Contains("Label [评论内容不能为空！]", dump);
				// The like raises the comment's count and is sent (instance 4, comment c1).
				Assert.Contains("Label [13]", dump);
				Assert.Contains("tcp: recv 24079 [00 00 00 04 00 02 63 31]", run.Log);
				Assert.Contains("tcp: recv 24000 [00 00 00 04 00]", run.Log);
			}
		}

		[Fact]
		public void MainWindowKeepsItsDataOverTheSceneChange()
		{
			// The scene change cleans every window; the main window keeps its data, so on the
			// turn-table instance's map its level shows and the small map is hidden for the turn
			// table.
			string script = Hero + Activities + "24000 24027 int:4 bool:1\n24000 10010 byte:0 int:2001 short:20 short:30\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_HUODONG\n530 click in_11\n550 click 1简单\n"
					+ "560 click instanceEnterBtn\n700 dump\n", 720);
				Assert.Contains("myLevelLbl [[99e3ff]40]", dump);
				Assert.DoesNotContain("smallMapObj", dump);
			}
		}

		[Fact]
		public void TurnTableSpinEndsTheRunWithItsSettlementAndTheExitLeaves()
		{
			// The turn table waits for the instance (24032); its spin gets the settlement (24029),
			// whose close opens the exit window; the exit leaves for map 1001 (24003).
			string script = Hero + Activities + "10011 24032 int:3 int:1001\n"
				+ "24000 24027 int:4 bool:1\n24000 10010 byte:0 int:2001 short:20 short:30\n"
				+ "24033 24029 int:4 long:185 int:52000 int:8600 int:0 byte:3 int:1200 int:300 int:50 bool:1"
				+ " long:150 int:60000 int:9900 str:Lily bool:0 int:0 bool:0 int:0 int:3 int:16000 int:3 int:16001 int:1 int:16002 int:2\n"
				+ "24003 10010 byte:0 int:1001 short:20 short:30\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_HUODONG\n530 click in_11\n550 click 1简单\n"
					+ "560 click instanceEnterBtn\n660 dump\n665 click startTurnBtn\n800 dump\n805 click closeBtnObj\n"
					+ "810 click exitInstBtn\n815 click okBtn\n", 900);
				Assert.Contains("remainNum [3]", dump);
				Assert.Contains("tcp: recv 24033 []", run.Log);
				Assert.Contains("passLevelTimeLbl [[3cadd2]通关时间：[b0f5ff]00:03:05]", dump);
				Assert.Contains("oneSGradeSprite", dump);
				Assert.Matches(@"16002\s+equipIconSpt\s+equipQualitySpt\s+countLbl \[2\]", dump);
				Assert.Contains("tcp: recv 24003 []", run.Log);
				Assert.Contains("tcp: sent 10010 for 24003", run.Log);
				// Map 1001 is entered again: the scene's entry is reported a third time.
				Assert.Equal(3, Regex.Matches(run.Log, "tcp: recv 11010").Count);
			}
		}

		[Fact]
		public void CrossServerMatchShowsTheFiguresAndAsksToEnter()
		{
			string script = Hero + "130006 130007 int:1200 int:3 int:2000 int:5 int:2 int:860 int:300 int:2 int:3 int:5 int:12"
				+ " int:0 int:0 int:0 int:0 int:5 int:1 int:50\n"
				+ "130001 130002 sbyte:0 sbyte:0 sbyte:2\n130001 130004 sbyte:1 int:0\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_3V3\n520 click teamMatchObj\n521 click personalMatchObj\n"
					+ "530 dump\n", 550);
				Assert.Contains("weekIntegral [[b0f5ff]本周积分：860]", dump);
				Assert.Contains("Label [不在队伍中…………]", dump);
				Assert.Contains("tcp: recv 130001 [00 00 00]", run.Log);
				Assert.Contains("title [跨服战场]", dump);
			}
		}

		// The 3v3's battle server (a second stand-in): the fight's countdown and kills when the hero
		// is in (16070, 130014), the end of the fight when he moves (130005).
		private const string Battle = "10011 16070 int:10\n"
			+ "10011 130014 int:2 int:0 int:1001 int:1 int:0 byte:1 bool:1 int:1 int:3001 int:0 int:1 byte:1 bool:1"
			+ " int:1 int:0 int:1001 int:3001 int:0\n"
			+ "11105 130005 bool:1 int:2 int:1001 str:Hero int:0 int:1 int:0 bool:0 bool:1"
			+ " int:3001 str:Moon int:1 int:0 int:1 bool:0 bool:0 int:30 int:20 int:15\n";

		/// <summary>
		/// The battle server on a free port below 32768: the client reads its port as a short
		/// (NetKuaFuBack.Recevie130002).
		/// </summary>
		private static GameServerHost StartBattleServer(StringWriter log)
		{
			System.Random random = new System.Random();
			while (true)
			{
				GameServerHost battle = new GameServerHost(Script.Parse(JobRun.World + Battle), null, random.Next(20000, 32768), 0, log);
				try
				{
					battle.Start();
					return battle;
				}
				catch (System.Net.Sockets.SocketException)
				{
				}
			}
		}

		/// <summary>Plays the input against a game server whose match names the battle server.</summary>
		private static string PlayWithBattleServer(string input, int frames, out string gameLog, out string battleLog)
		{
			StringWriter log = new StringWriter();
			using (GameServerHost battle = StartBattleServer(log))
			{
				string script = Hero + "130001/000000 130002 sbyte:0 sbyte:0 sbyte:1 int:77 str:127.0.0.1 short:" + battle.TcpPort
					+ "\n130001/000000 130004 sbyte:1 int:0\n";
				using (JobRun run = new JobRun(script))
				{
					string dump = run.Play("500 click mainUIFunctionButtons/BTN_3V3\n520 click personalMatchObj\n530 click okBtn\n"
						+ input, frames);
					gameLog = run.Log;
					lock (log)
					{
						battleLog = log.ToString();
					}
					return dump;
				}
			}
		}

		[Fact]
		public void CrossServerFightRunsOnTheBattleServerAndEndsWithItsResult()
		{
			string gameLog, battleLog;
			string dump = PlayWithBattleServer("700 click show_dead_icon\n701 dump\n710 joystick Joystick(Clone) 1 0 10\n"
				+ "780 dump\n790 click leavelBtn\n990 dump\n", 1000, out gameLog, out battleLog);
			Assert.Contains("tcp: recv 130003 [01]", gameLog);
			Assert.Matches("recv 10007 \\[[0-9A-F ]*73 65 63 72 65 74 01 ", battleLog);
			Assert.Contains("descriptionLabel [3V3战斗即将开始：]", dump);
			Assert.Contains("my_head_count [n-战力数字-1]", dump);
			Assert.Contains("tcp: sent 130005 for 11105", battleLog);
			Assert.Contains("integral [[b0f5ff]积分30]", dump);
			Assert.Contains("name [[00ffff]Hero[7fffb2]击杀1[ff4242]死亡0]", dump);
			// Leaving the result logs in to the game server again.
			Assert.Equal(2, Regex.Matches(gameLog, "tcp: recv 10007 ").Count);
		}

		[Fact]
		public void LeavingTheFightEarlyAsksFirstAndCancelsTheMatch()
		{
			string gameLog, battleLog;
			string dump = PlayWithBattleServer("700 click exit_btn\n705 dump\n710 click okBtn\n900 dump\n", 920,
				out gameLog, out battleLog);
			Assert.Contains("itemText [是否退出3V3竞技场]", dump);
			Assert.DoesNotContain("recv 11105", battleLog);
			Assert.Equal(2, Regex.Matches(gameLog, "tcp: recv 10007 ").Count);
			Assert.Contains("tcp: recv 130001 [00 00 01]", gameLog);
		}

		[Fact]
		public void WorldBossIsEnteredAndShowsTheLivingBoss()
		{
			string script = Hero + "10007 100200 sbyte:1 long:600000 byte:2 bool:1 bool:0\n"
				+ "100201 10010 byte:0 int:46 short:20 short:30\n100201 100200 sbyte:2 long:0 byte:2 bool:1 bool:0\n"
				+ "100201 100202 long:1200000 int:5001\n100201 100203 long:12345 long:5000 int:100 int:50\n"
				+ "100206 100205 sbyte:5 str:Lily long:300 str:Hero long:200 str:Moon long:90 str:Star long:80 str:Sun long:70\n";
			using (JobRun run = new JobRun(script))
			{
				// The switch asks for the near ranks (100206), answered with the top five.
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_WORLDBOSS\n520 dump\n525 click openWorldBossButton\n"
					+ "640 dump\n645 click playerDataOrRankListSwitchComponent\n655 dump\n", 660);
				Assert.Contains("openTime2 [[ff4242]18:00-18:30]", dump);
				Assert.Contains("tcp: recv 100201", run.Log);
				Assert.Contains("worldBossNameLabel [炎魔]", dump);
				Assert.Contains("totalAttackLabel [12345]", dump);
				Assert.Contains("剩余时间", dump);
				Assert.Contains("playerNameLabel [[3cadd2]Sun]", dump);
			}
		}

		[Fact]
		public void WorldBossNearRanksMarkTheHerosOwnRow()
		{
			// The near ranks (100207) hold the hero, whose name is longer than three characters.
			string script = Hero + "10007 100200 sbyte:1 long:600000 byte:2 bool:1 bool:0\n"
				+ "100201 10010 byte:0 int:46 short:20 short:30\n100201 100200 sbyte:2 long:0 byte:2 bool:1 bool:0\n"
				+ "100206 100207 sbyte:2 str:Moon long:300 str:Hero long:200\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_WORLDBOSS\n525 click openWorldBossButton\n"
					+ "645 click playerDataOrRankListSwitchComponent\n655 dump\n", 660);
				Assert.Contains("playerNameLabel [[3cadd2]Moo...]", dump);
				Assert.Contains("playerNameLabel [[b0f5ff]Hero]", dump);
			}
		}

		[Fact]
		public void QiumoPassOffersItsBoxWhichOpensOnceAndRefusesThePriceAboveTheDiamonds()
		{
			// In the QiuMoXuJing instance (map 51) the hero's move clears the pass: the box costs 100
			// of the hero's 150 diamonds (24090, 16012); opening it (24091) gives 3 small healing
			// pills (24092), leaves 50 diamonds and prices the next box at 200, which the client
			// refuses without asking; the exit asks for the next pass (24087).
			string script = Hero + "28001 28002 int:1 int:13 int:2 int:0 int:1 int:0\n"
				+ "24000 24027 int:51 bool:1\n24000 10010 byte:0 int:51 short:20 short:30\n"
				+ "10011 16012 int:150 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0\n11105/05 24090 int:100\n"
				+ "24091 24092 int:1 int:16000 int:3\n24091 16012 int:50 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0\n"
				+ "24091 24090 int:200\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_HUODONG\n530 click in_13\n550 click 1简单\n"
					+ "560 click instanceEnterBtn\n670 joystick Joystick(Clone) 1 0 10\n690 dump \"UI/YansuBaoxiangWindow\"\n"
					+ "695 click btn_box\n715 dump\n750 click btn_box\n755 dump\n760 click exit_next\n", 780);
				Assert.Contains("request_price [[b0f5ff]100]", dump);
				Assert.Contains("name_award [获得[6cd950]小还丹[b0f5ff]*3]", dump);
				Assert.Contains("itemNum [[b0f5ff]3]", dump);
				Assert.Contains("request_price [[b0f5ff]200]", dump);
				Assert.Contains("name_award [[6cd950]晶钻不足，请充值]", dump);
				Assert.Single(Regex.Matches(run.Log, "tcp: recv 24091 \\[\\]"));
				Assert.Contains("tcp: recv 24087 []", run.Log);
			}
		}

		[Fact]
		public void QiumoBoxOfTwoRewardsLandsBothAndTheNextClickDrawsOnce()
		{
			// The box gives two rewards (24092): both icons fly off and go; 300 diamonds are left for
			// the next box at 200, and one click on it draws once (24091).
			string script = Hero + "28001 28002 int:1 int:13 int:2 int:0 int:1 int:0\n"
				+ "24000 24027 int:51 bool:1\n24000 10010 byte:0 int:51 short:20 short:30\n"
				+ "10011 16012 int:500 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0\n11105/05 24090 int:100\n"
				+ "24091 24092 int:2 int:16000 int:3 int:16001 int:1\n24091 16012 int:300 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0\n"
				+ "24091 24090 int:200\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_HUODONG\n530 click in_13\n550 click 1简单\n"
					+ "560 click instanceEnterBtn\n670 joystick Joystick(Clone) 1 0 10\n695 click btn_box\n745 dump \"UI/YansuBaoxiangWindow\"\n"
					+ "750 click btn_box\n", 770);
				Assert.Contains("request_price [[b0f5ff]200]", dump);
				Assert.DoesNotContain("box_all_reward(Clone)", dump);
				Assert.Equal(2, Regex.Matches(run.Log, "tcp: recv 24091 \\[\\]").Count);
			}
		}
	}
}
