using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The world family played from the start as stubs/Player/world.input plays it: what
	/// the server puts in view, the joystick, the map window's walk round a wall and a tap on the
	/// ground, picking and killing a target with a skill, and the battle mode that gets the hero
	/// killed; then the rules these rest on.
	/// </summary>
	public class WorldRunTests
	{
		// The hero's move speed 125 (5 tiles a second), experience 450 and battle power 1234
		// (14000); the skills: the normal attack 111 and its chain, 102 and the big skill 310 on
		// the buttons (17002).
		private const string Hero = "10011 14000 byte:1 int:1001 int:3 int:13 float:125 int:36 long:450 int:56 float:1234\n"
			+ "11010 17002 int:5 int:111 byte:1 int:1 sbyte:0 int:112 byte:1 int:1 sbyte:-1 int:113 byte:1 int:1 sbyte:-1"
			+ " int:102 byte:1 int:1 sbyte:1 int:310 byte:1 int:1 sbyte:2 int:102 int:310 int:0 int:0 int:0 int:0 int:0 int:0 sbyte:0\n";

		// A player of that id and name comes into view at tile (x, y) (11201).
		private static string Player(int id, string name, int x, int y)
		{
			return "11010 11201 int:" + id + " byte:1 str:" + name + " short:30 byte:1 str:\"\" str:0,0,0 int:0 int:0 int:0"
				+ " float:1000 float:1000 float:50 float:50 float:0 float:0 short:125 short:" + x + " short:" + y
				+ " short:0 byte:0 int:0 sbyte:0 byte:0 str:\"\" int:0 byte:0 byte:0 str:\"\" byte:0 short:0 byte:0 int:0"
				+ " int:0 int:0 byte:0 int:0 str:\"\"\n";
		}

		// The wolf 9001 (monster table 3000, 200 health, level 5) comes into view at tile (x, y) (11203).
		private static string Wolf(int x, int y)
		{
			return "11010 11203 int:9001 int:3000 float:200 float:200 float:0 float:0 float:0 float:0 short:50 byte:0"
				+ " bool:0 short:" + x + " short:" + y + " int:0 int:0 byte:0 short:0 short:5 byte:0 byte:0 str:\"\"\n";
		}

		// The payloads of the requests of that id the server received, in order.
		private static string[] Requests(JobRun run, int id)
		{
			MatchCollection found = Regex.Matches(run.Log, "tcp: recv " + id + " \\[([^\\]]*)\\]");
			string[] payloads = new string[found.Count];
			for (int i = 0; i < found.Count; i++)
			{
				payloads[i] = found[i].Groups[1].Value;
			}
			return payloads;
		}

		[Fact]
		public void EnteringTheWorldShowsTheHeroAndWhatTheServerPutsInView()
		{
			// VIP 3 (110001), Rival, the village head 2001 (11202), the wolf, 50 gold (11205) and a
			// shield on the hero (17005).
			using (JobRun run = new JobRun(Hero + "11010 110001 short:3 int:100 byte:0\n" + Player(7001, "Rival", 18, 30)
				+ "11010 11202 int:8001 int:2001 short:23 short:22\n" + Wolf(28, 19)
				+ "11010 11205 int:9501 int:0 int:50 int:1001 short:26 short:30\n"
				+ "11010 17005 int:1001 int:1001 long:60000 long:60000 short:1 int:1\n"))
			{
				string dump = run.Play("500 dump showType1/myLevelLbl\n", 520);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("myExpPercentLbl [[6cd950]45%]", dump);
				Assert.Contains("myBattlePowerMix [1234]", dump);
				Assert.Contains("myVipLevelSprite [3]", dump);
				Assert.Contains("          buffBtn0\n", dump);
				Assert.Contains("            Skill1\n              icon\n            Skill2\n              icon\n            Skill3\n", dump);
				Assert.Contains("Health_8001_npc\n            Tabel\n              1lbl_name [村长]", dump);
				Assert.Contains("  Sprite_Player : 7001\n", dump);
				Assert.Contains("  Sprite_Npc : 8001\n    monster(Clone)\n", dump);
				Assert.Contains("  Sprite_Mon : 9001\n    monster(Clone)\n      bodyctrl\n        bone_hud\n  Sprite_SimpleActor : 9501\n", dump);
			}
		}

		[Fact]
		public void APlayersOutfitChangeWithoutAWingIsApplied()
		{
			// Rival in view puts on an outfit of the wooden sword (10002) and no wing (14007, type 1)
			// while the hero walks.
			using (JobRun run = new JobRun(Hero + Player(7001, "Rival", 18, 30)
				+ "11105 14007 byte:1 int:7001 int:0 byte:0 str:10002 str:\"\"\n"))
			{
				string dump = run.Play("500 joystick Joystick(Clone) 1 0 10\n530 dump Sprite/Sprite_Player : 7001\n", 540);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("Sprite_Player : 7001", dump);
			}
		}

		[Fact]
		public void TheJoystickWalksTheHeroAndItsReleaseStopsHim()
		{
			// The hero's move has Passer walk two tiles north (11106); his stop has Passer leave (11220).
			using (JobRun run = new JobRun(Hero + Player(7002, "Passer", 16, 26)
				+ "11105 11106 byte:0 int:7002 byte:2 short:16 short:26 short:16 short:24\n11111 11220 byte:0 int:7002\n"))
			{
				string output = run.Play("500 joystick Joystick(Clone) 1 0 30\n525 where Sprite/Sprite_Player : 7002\n"
					+ "540 where Sprite/Sprite_Hero : 1001\n560 dump\n", 570);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("Sprite/Sprite_Player : 7002 at (16.5, 0, 24.5)", output);
				Assert.Contains("Sprite/Sprite_Hero : 1001 at (25.5, 0, 30.5)", output);
				Assert.DoesNotContain("Sprite_Player : 7002\n", output.Substring(output.IndexOf("\nSprite\n")));
				// One move to the east from (20.5, 30.5), then the stop at tile (25, 30).
				string[] moves = Requests(run, 11105);
				Assert.Single(moves);
				Assert.StartsWith("05 41 A4 00 00 41 F4 00 00 3F 80 00 00 00 00 00 00", moves[0]);
				Assert.Equal(new[] { "00 19 00 1E 02" }, Requests(run, 11111));
			}
		}

		[Fact]
		public void AMapPointAndATapOnTheGroundWalkTheHero()
		{
			// East of the start, the village head's point on the map lies past the wall at row 28
			// (1001_Block.txt).
			using (JobRun run = new JobRun(Hero + "11010 11202 int:8001 int:2001 short:23 short:22\n"))
			{
				string output = run.Play("500 joystick Joystick(Clone) 1 0 30\n545 click smallMapObj/smallMapPlane\n"
					+ "560 dump map_1001(Clone)/NPC_23_22_\n565 click map_1001(Clone)/NPC_23_22_\n600 click closeBtnObj\n"
					+ "645 where Sprite/Sprite_Hero : 1001\n660 tap 449 256\n705 where Sprite/Sprite_Hero : 1001\n", 710);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Matches("NPC_23_22_\n +pointPosSpt \\[地图-功能图标-NPC点\\]\n +bgSprite\n +nameLbl \\[村长\\]", output);
				Assert.Contains("Sprite/Sprite_Hero : 1001 at (23.5, 0, 22.5)", output);
				Assert.Contains("Sprite/Sprite_Hero : 1001 at (25.5, 0, 20.5)", output);
				// The path of 10 steps from tile (25, 30) by (28, 28), then a line from (23, 22)
				// to (25, 20).
				string[] moves = Requests(run, 11105);
				Assert.Equal(3, moves.Length);
				Assert.StartsWith("01 00 19 00 1E 0A 43 35 56 66 66 ", moves[1]);
				Assert.StartsWith("02 00 17 00 16 00 19 00 14 ", moves[2]);
			}
		}

		[Fact]
		public void TappingTheWolfAndUsingASkillKillsIt()
		{
			// Skill 102's use (17006) succeeds (17007), cools down 5 s (16013) and takes the wolf's
			// health to 0 (17001) and its life (11012); the hero reaches level 20 (14000).
			using (JobRun run = new JobRun(Hero + Wolf(23, 30)
				+ "17006 17007 byte:1 int:102 byte:0 int:1001 int:9001 short:22 short:30\n"
				+ "17006 16013 byte:0 int:102 int:5000 int:0 int:0 bool:0\n"
				+ "17006 17001 int:1001 int:102 int:1 int:1 int:1 byte:0 byte:1 byte:0 float:200 byte:0 byte:2 int:9001 int:1 int:40 float:0\n"
				+ "17006 11012 int:9001 byte:0 short:23 short:30\n"
				+ "17006 14000 byte:1 int:1001 int:1 int:35 float:20\n"))
			{
				string output = run.Play("500 tap 481 150\n505 dump targetEnemyObj\n510 click skillButtons/Skill1\n560 click skillButtons/Skill1\n"
					+ "565 dump skillButtons/Skill1\n", 570);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("targetEnemyNameAndLevelLbl [野狼 LV.5]", output);
				string after = output.Substring(output.LastIndexOf("UI/WaitWindow"));
				Assert.Contains("myLevelLbl [[99e3ff]20]", after);
				Assert.Contains("Label [技能冷却中]", after);
				Assert.Contains("            Skill1\n              icon\n              cdSpt\n              cdLbl [4]\n", after);
				Assert.Contains("      levelUpEffObj\n        shengji(Clone)\n", after);
				// The hero (1001) uses skill 102 on the wolf (type 2, "9001") at its tile (23, 30),
				// once: the second click came during the cooldown.
				string[] uses = Requests(run, 17006);
				Assert.Single(uses);
				Assert.StartsWith("00 00 04 31 30 30 31 00 00 00 66 00 17 00 1E 02 00 04 39 30 30 31 ", uses[0]);
			}
		}

		[Fact]
		public void TheKillModeWaitsForLevel20AndAutoFightToStopAndThenRivalKillsTheHero()
		{
			// The kill mode (11030) has Rival hit the hero to 0 health (17007, 17001), who dies
			// (11012) with the revive window's data (14010). At level 20 (14000) the mode can change.
			using (JobRun run = new JobRun(Hero + Player(7001, "Rival", 18, 30)
				+ "11030 17007 byte:1 int:101 byte:0 int:7001 int:1001 short:18 short:30\n"
				+ "11030 17001 int:7001 int:101 int:2 int:1 int:1 byte:0 byte:1 byte:1 float:500 byte:0 byte:0 int:1001 int:1 int:40 float:0\n"
				+ "11030 11012 int:1001 byte:0 short:20 short:30\n11030 14010 str:Rival int:16000 int:1 sbyte:2 int:30\n"
				+ "15013 14000 byte:1 int:1001 int:1 int:35 float:20\n"))
			{
				// Level 10: the button says so. Auto-fight on (15013, which brings level 20): the kill
				// mode is refused. Auto-fight off, the kill mode.
				string output = run.Play("500 click mainUIFunctionButtons/BTN_HANGUP\n505 dump\n510 click battleModeParentObj/battleModeOnHookBtnObj\n"
					+ "520 click mainUIFunctionButtons/BTN_HANGUP\n525 click battleModeParentObj/battleModeKillBtnObj\n530 dump\n"
					+ "535 click battleModeParentObj/battleModeOnHookBtnObj\n540 click battleModeParentObj/battleModeKillBtnObj\n580 dump\n", 590);
				Assert.DoesNotContain("Exception", run.Errors);
				string[] dumps = output.Split(new[] { "\nMain\n" }, System.StringSplitOptions.None);
				Assert.Contains("Label [阁下尚未修炼到20级，还是不要挑起战端为好]", dumps[0]);
				Assert.Contains("Label [当前处于挂机状态，不能切换PK模式！]", dumps[1]);
				Assert.Contains("    UI/PvpHurtWindow\n", dumps[2]);
				Assert.Contains("    UI/FuhuoWindow\n", dumps[2]);
				Assert.DoesNotContain("UI/N_MainWindow1", dumps[2]);
				Assert.Equal(new[] { "01", "00" }, Requests(run, 15013));
				Assert.Equal(new[] { "02" }, Requests(run, 11030));
			}
		}

		[Fact]
		public void ASkillOnAPlayerFromTheSafeTileIsRefused()
		{
			// The hero at tile (1, 1), beside map 1001's safe tile (0, 1) (1001_Rect.txt), Rival at
			// (2, 1); skill 101 (it needs no target) on the first button.
			using (JobRun run = new JobRun("10009/ 10010 byte:1 int:1001 short:1 short:1\n"
				+ "10011 14000 byte:1 int:1001 int:1 int:13 float:125\n"
				+ "11010 17002 int:1 int:101 byte:1 int:1 sbyte:1 int:101 int:0 int:0 int:0 int:0 int:0 int:0 int:0 sbyte:0\n"
				+ Player(7001, "Rival", 2, 1)))
			{
				// Rival chosen, the hero steps onto the safe tile and uses the skill (17037).
				string output = run.Play("500 click mainUIFunctionButtons/BTN_AIMENEMY\n505 joystick Joystick(Clone) -1 0 6\n"
					+ "525 click skillButtons/Skill1\n530 dump targetEnemyObj\n", 540);
				Assert.Contains("targetEnemyNameAndLevelLbl [Rival LV.30]", output);
				Assert.Contains("Label [目标无法被攻击]", output);
				Assert.Empty(Requests(run, 17006));
			}
		}

		[Fact]
		public void ATapOnASpritePicksItAndMovesNoOne()
		{
			// The wolf stands on the ground: the tap's ray meets its box first.
			using (JobRun run = new JobRun(Hero + Wolf(23, 30)))
			{
				string output = run.Play("500 tap 481 150\n540 where Sprite/Sprite_Hero : 1001\n545 dump targetEnemyObj\n", 550);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("Sprite/Sprite_Hero : 1001 at (20.5, 0, 30.5)", output);
				Assert.Contains("targetEnemyNameAndLevelLbl [野狼 LV.5]", output);
				Assert.Empty(Requests(run, 11105));
			}
		}
	}
}
