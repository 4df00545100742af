/*
 * Plays the growth systems from the start against a scripted server and checks the client's
 * requests and its widgets. Each JobRun takes server lines of the form "request[/payload hex]
 * reply typed-fields…", and replies whenever a request with that payload arrives; lines keyed on
 * 10011 feed world entry. Play runs a script of frame-stamped clicks, taps, presses and dumps up
 * to its last-frame argument and returns the dumps' text. Tests assert on run.Log ("tcp: recv" for
 * what the client sent, "tcp: sent" for the stub's replies) and on labels in the dumps. Where a
 * test takes several dumps, it splits their text at ResVerMagager and reads the pieces in the
 * order the dumps were taken.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The growth jobs played from the start: the role window (BTN_ROLE) picks a system
	/// icon by the ray its ring casts through the pointer, and the system's window opens from the
	/// server's replies; the ring opens from the main window's ring button.
	/// </summary>
	public class GrowthRunTests
	{
		// The systems open (19107: ring, soul fight, beauties, fire).
		private const string Open = "10011 19107 byte:0 byte:0 byte:1 byte:1 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:1 byte:1\n";

		// The role window from the main window, then the icon under the pointer by the left ring.
		private static string Icon(string name)
		{
			// The tap and the MovieLeftBtn click share frame 510 and run in the order written, so
			// the ring's ray is cast from the tapped icon in that same frame.
			return "500 click mainUIFunctionButtons/BTN_ROLE\n510 tapon " + name + "/button\n510 click MovieLeftBtn\n";
		}

		/// <summary>
		/// Counts literal occurrences of part in text.
		/// </summary>
		private static int Count(string text, string part)
		{
			// Escaping is needed because log parts such as "[01]" would otherwise be read as regex
			// character classes, and "tcp: recv 18001 [01]" would never match itself.
			return Regex.Matches(text, Regex.Escape(part)).Count;
		}

		/// <summary>
		/// Open sends no 67000, so the hero has no mount data; mountBtn is clicked before the role
		/// window's mount icon.
		/// </summary>
		[Fact]
		public void MountIconIsLockedAndTheMountButtonAsksNothingWithoutMountData()
		{
			using (JobRun run = new JobRun(Open))
			{
				// The 530 dump covers only MidInfo/RoleName, yet the toast label is found in it,
				// so the lock message is still showing then.
				string dump = run.Play("500 click mountBtn\n" + Icon("zuoqi") + "530 dump MidInfo/RoleName\n", 540);
				Assert.Contains("Label [坐骑功能未开启]", dump);
				Assert.Contains("RoleName [Hero 10级]", dump);
				Assert.Contains("tcp: recv 10060 [00 00 00 7A FF FF FF FF]", run.Log);
				// The locked icon opens no window, so the wing window's name must not appear
				// either.
				Assert.DoesNotContain("DouyiWindow", dump);
			}
		}

		// The mount's data at world entry (67000: mount 1, model 6101, power 120) and its looks
		// (67006: mounts 1 and 2); the ids are the ones NetMountBack chose.
		private const string Mount = "10011 67000 int:1 int:6101 int:0 int:0 int:0 int:0 int:0 int:6 int:13 int:10 int:1 int:5 int:2 int:5 int:9 int:20 int:10 int:10 int:300 int:120\n"
			+ "10011 67006 int:2 int:1 int:2 int:0\n";

		// The mount window from the role window's mount icon.
		private const string MountWindow = "500 click mainUIFunctionButtons/BTN_ROLE\n510 tapon zuoqi/button\n510 click MovieLeftBtn\n560 dump mountName\n";

		/// <summary>
		/// Replies 67002 carry the ride state the client asked for: 01 to mount, 02 to get off.
		/// </summary>
		[Fact]
		public void MountDataLetsTheMainButtonRideAndGetOff()
		{
			string script = Mount + "67001/01 67002 int:1001 int:6101 byte:1\n67001/02 67002 int:1001 int:6101 byte:2\n";
			using (JobRun run = new JobRun(script))
			{
				// The first press alone must send 67001 with 01 and put a Mount node under the
				// hero's Sprite.
				string riding = run.Play("500 click mountBtn\n540 dump Sprite\n", 545);
				Assert.Contains("tcp: recv 67001 [01]", run.Log);
				Assert.Contains("mountDownLbl", riding);
				Assert.Contains("\n    Mount\n", riding);
				// The second Play presses the button twice, and the second press asks to get off
				// (02); the Mount node is gone and the label turns back to mountUpLbl.
				string off = run.Play("500 click mountBtn\n540 click mountBtn\n580 dump Sprite\n", 585);
				Assert.Contains("tcp: recv 67001 [02]", run.Log);
				Assert.Contains("mountUpLbl", off);
				Assert.DoesNotContain("\n    Mount\n", off);
			}
		}

		/// <summary>
		/// Culture answers 67004 plus a refreshed 67000 that keeps mount 1. The advance answer
		/// switches to mount 2, model 6102, so the shown name changes from 青鬃马 to 赤焰驹.
		/// </summary>
		[Fact]
		public void MountCultureTurnsToAdvanceAndTheAdvanceShowsTheNextMount()
		{
			string script = Mount + "67003/00 67004 byte:0 int:1 int:0 int:0\n"
				+ "67003/00 67000 int:1 int:6101 int:0 int:1 int:1 int:1 int:1 int:1 int:300 int:140\n"
				+ "67003/01 67004 byte:1 int:2 int:2 int:0\n"
				+ "67003/01 67000 int:2 int:6102 int:0 int:0 int:0 int:0 int:0 int:1 int:300 int:240\n";
			using (JobRun run = new JobRun(script))
			{
				// Pressing with argument 2 holds each button long enough for one request, so one
				// 67003 with kind 00 and one with kind 01 are expected.
				string dump = run.Play(MountWindow + "565 press cultureButton 2\n600 dump blessLabel\n605 press advanceButton 2\n620 dump mountName\n", 625);
				Assert.Contains("mountName [青鬃马]", dump);
				Assert.Contains("tcp: recv 67003 [00 00]", run.Log);
				Assert.Contains("blessLabel [0/100]", dump);
				Assert.Contains("tcp: recv 67003 [01 00]", run.Log);
				Assert.Contains("blessBaoJiNumMix [2]", dump);
				Assert.Contains("mountName [赤焰驹]", dump);
			}
		}

		/// <summary>
		/// Mount carries no diamonds, so auto-buy plus culture must stop at the "not enough
		/// diamonds" dialog without sending 67003.
		/// </summary>
		[Fact]
		public void MountAutoBuyWithTooFewDiamondsSendsNothing()
		{
			using (JobRun run = new JobRun(Mount))
			{
				string dump = run.Play(MountWindow + "565 click AutoBuyItemButton\n570 press cultureButton 2\n580 dump cancelBtn\n", 585);
				Assert.Contains("title [晶钻不足]", dump);
				Assert.DoesNotContain("tcp: recv 67003", run.Log);
			}
		}

		[Fact]
		public void MountAdvanceWithoutSuccessKeepsTheBlessing()
		{
			// The replacement turns four zeros of the first 67000 line into ones, giving the mount
			// the state from which the advance button is pressed.
			string script = Mount.Replace("int:0 int:0 int:0 int:0 int:0 int:6", "int:0 int:1 int:1 int:1 int:1 int:6")
				+ "67003/01 67004 byte:1 int:1 int:0 int:20\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play(MountWindow + "565 press advanceButton 2\n580 dump blessLabel\n", 585);
				Assert.Contains("blessLabel [20/100]", dump);
				Assert.Contains("mountName [青鬃马]", dump);
			}
		}

		/// <summary>
		/// From the look panel the right arrow moves to mount 2 of 67006's list, and the change
		/// button asks for that id: 67005 with 00 00 00 02.
		/// </summary>
		[Fact]
		public void MountLookChangeAsksForTheMountTheArrowChose()
		{
			using (JobRun run = new JobRun(Mount))
			{
				string dump = run.Play(MountWindow + "565 click mountHuanhuaButton\n580 click mountShowRight\n600 click huanhuButton\n610 dump mountHuanHua\n", 615);
				Assert.Contains("          02\n", dump);
				Assert.Contains("tcp: recv 67005 [00 00 00 02]", run.Log);
			}
		}

		/// <summary>
		/// 18002 at world entry sets the wing's first stage; the 18001 reply raises it, so the
		/// dumped name goes from 一阶 to 二阶.
		/// </summary>
		[Fact]
		public void WingTrainingSendsOnceAndRaisesTheStar()
		{
			string script = Open
				+ "10011 18002 int:1 int:1 int:1 int:0 str:0,0,0,0,0,0 str:1:2,2:1,3:3,4:0,5:0,6:0\n"
				+ "10011 18004 int:1 int:0 int:0 int:0 int:0 int:0\n"
				+ "18001 18002 int:1 int:1 int:1 int:1 str:0,0,0,0,0,0 str:1:1,2:0,3:0,4:0,5:0,6:0\n";
			using (JobRun run = new JobRun(script))
			{
				// xiuLianBtn is clicked twice in frame 565, yet the log must hold exactly one
				// 18001 [01].
				string dump = run.Play(Icon("douyi") + "560 dump dyName\n565 click xiuLianBtn\n565 click xiuLianBtn\n880 dump dyName\n", 890);
				Assert.Contains("dyName [青羽-一阶]", dump);
				Assert.Contains("sixNum3 [[6cd950]脉络[3/3]]", dump);
				Assert.Equal(1, Count(run.Log, "tcp: recv 18001 [01]"));
				Assert.Contains("dyName [青羽-二阶]", dump);
				Assert.Contains("sixNum1 [[ffffff]能量[1/4]]", dump);
			}
		}

		/// <summary>
		/// Choosing the douqi tab changes the training kind to 00, and no request with kind 01 may
		/// go out.
		/// </summary>
		[Fact]
		public void WingDouqiKindTrainingIsSentAsKindZero()
		{
			string script = Open
				+ "10011 18002 int:1 int:1 int:1 int:0 str:0,0,0,0,0,0 str:1:2,2:1,3:3,4:0,5:0,6:0\n"
				+ "10011 18004 int:1 int:0 int:0 int:0 int:0 int:0\n";
			using (JobRun run = new JobRun(script))
			{
				run.Play(Icon("douyi") + "560 click xiuLianType/douqi\n565 click xiuLianBtn\n580 dump dyName\n", 585);
				Assert.Contains("tcp: recv 18001 [00]", run.Log);
				Assert.DoesNotContain("tcp: recv 18001 [01]", run.Log);
			}
		}

		/// <summary>
		/// With no pill in the bag the count reads 0 of 1 in red, and checking auto-buy shows
		/// 110010's price of 5 diamonds.
		/// </summary>
		[Fact]
		public void WingPillShortfallShowsItsPriceWithAutoBuyUnchecked()
		{
			// 110010: pill 700100 at 5 diamonds; the wing lacks one.
			string script = Open
				+ "10011 18002 int:1 int:1 int:1 int:0 str:0,0,0,0,0,0 str:1:2,2:1,3:3,4:0,5:0,6:0\n"
				+ "10011 18004 int:1 int:0 int:0 int:0 int:0 int:0\n"
				+ "10011 110010 int:1 int:700100 int:5\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play(Icon("douyi") + "560 click autoBuyXiuLian\n565 dump useYaoJingZuan\n", 570);
				Assert.Contains("useYaonNum [[ff0000]0[-]/1]", dump);
				Assert.Contains("useYaoJingZuan [5]", dump);
			}
		}

		/// <summary>
		/// 18007/18008 lists looks 1 and 2. 18006 answers the 18005 request with model 6302, moving
		/// the wear mark from 青羽 to 紫羽.
		/// </summary>
		[Fact]
		public void WingLooksAreListedAndTheChosenOneIsWorn()
		{
			// The worn wing is 青羽's look (model 6301); the looks are wing makes 1 and 2.
			string script = Open
				+ "10011 18002 int:1 int:1 int:1 int:0 str:0,0,0,0,0,0 str:1:2,2:1,3:3,4:0,5:0,6:0\n"
				+ "10011 18004 int:1 int:0 int:0 int:0 int:6301 int:0\n"
				+ "18007 18008 int:2 int:1 int:2 int:2 long:0 long:0\n18005 18006 int:1 int:6302 int:2\n";
			using (JobRun run = new JobRun(script))
			{
				// The panel is dumped before and after clicking row 2 of huanHuaTable, and the two
				// dumps are compared through the split below.
				string dump = run.Play(Icon("douyi") + "560 click toHuanHuaBtn\n575 dump huanHuaPanel\n580 click huanHuaTable/2\n590 dump huanHuaPanel\n", 595);
				string[] dumps = dump.Split("ResVerMagager");
				Assert.Matches(@"\n +1\n +name \[青羽\]\n +wear\n +2\n +name \[紫羽\]\n", dumps[0]);
				Assert.Contains("tcp: recv 18005 [02]", run.Log);
				Assert.Matches(@"\n +1\n +name \[青羽\]\n +2\n +name \[紫羽\]\n +wear\n", dumps[1]);
				Assert.Contains("dyName [紫羽]", dumps[1]);
			}
		}

		/// <summary>
		/// 69101 at world entry lists the beauties. The 69100 answer marks the first one got with
		/// closeness 1, after which a head tap plays her "tou" clip.
		/// </summary>
		[Fact]
		public void BeautyIsGotAndHerModelReactsToATouchOnHerHead()
		{
			string script = Open
				+ "10011 69101 int:2 int:1 int:0 int:0 int:0 int:2 int:1 int:2 int:50 int:0 int:0 int:1 int:0 int:2\n"
				+ "69100 69101 int:1 int:1 int:1 int:1 int:0 int:0 int:0 int:1 int:0 int:2\n";
			using (JobRun run = new JobRun(script))
			{
				// The model's clip is read from bodyctrl: "stand" in an earlier dump, "tou" after
				// the 640 tap on toubu.
				string dump = run.Play(Icon("liandan") + "560 dump bName\n565 click huoQuBtn\n600 dump yiHuoQuQMPanel/qinMiLv\n640 tapon bodyctrl/toubu\n650 dump bName\n", 655);
				string[] dumps = dump.Split("ResVerMagager");
				Assert.Contains("shiYongXinWuNum [[ff4242]红颜一的信物[0/1]]", dump);
				Assert.Contains("tcp: recv 69100 [00 00 00 01]", run.Log);
				Assert.Contains("qinMiLv [1]", dump);
				Assert.Contains("hongyan(Clone)", dump);
				Assert.Contains("bodyctrl [stand]", dumps[1]);
				Assert.Contains("bodyctrl [tou]", dumps[2]);
			}
		}

		/// <summary>
		/// Without the 69100 answer the beauty is never got, so the head tap must leave the model
		/// standing.
		/// </summary>
		[Fact]
		public void BeautyTouchBeforeSheIsGotPlaysNothing()
		{
			string script = Open + "10011 69101 int:2 int:1 int:0 int:0 int:0 int:2 int:1 int:2 int:50 int:0 int:0 int:1 int:0 int:2\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play(Icon("liandan") + "560 tapon bodyctrl/toubu\n600 dump bName\n", 610);
				Assert.Contains("bodyctrl [stand]", dump);
				Assert.DoesNotContain("bodyctrl [tou]", dump);
			}
		}

		/// <summary>
		/// Selecting row [1] of allBTable shows 红颜二. A chest tap plays "jujue" at this star level,
		/// while a head tap still plays "tou".
		/// </summary>
		[Fact]
		public void SecondBeautyRefusesAChestTouchAtOneStarAndTakesAHeadTouch()
		{
			string script = Open + "10011 69101 int:2 int:1 int:0 int:0 int:0 int:2 int:1 int:2 int:50 int:0 int:0 int:1 int:0 int:2\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play(Icon("liandan") + "560 click allBTable/0[1]\n570 dump bName\n575 tapon bodyctrl/xiong\n577 dump bodyctrl\n"
					+ "580 tapon bodyctrl/toubu\n582 dump bodyctrl\n", 585);
				string[] dumps = dump.Split("ResVerMagager");
				Assert.Contains("bName [红颜二]", dumps[0]);
				Assert.Contains("bodyctrl [jujue]", dumps[1]);
				Assert.Contains("bodyctrl [tou]", dumps[2]);
			}
		}

		/// <summary>
		/// 69003 is answered with a 14000 that sets item 45 to 0. The practice cost then shows 60
		/// in red, and the second press gives the shortage toast instead of a request.
		/// </summary>
		[Fact]
		public void SoulPracticeSpendsTheDouqiAndThenStopsForWantOfIt()
		{
			string script = Open
				+ "10011 14000 byte:1 int:1001 int:2 int:45 float:100 int:46 float:1000\n"
				+ "69001 69002 int:10000 int:10001 int:1 bool:0 bool:0\n"
				+ "69003 69004 int:0\n69003 14000 byte:1 int:1001 int:1 int:45 float:0\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play(Icon("douhun") + "560 click openPracticePanelButton\n650 dump nodeName\n655 click practiceButton\n"
					+ "800 dump nodeName\n805 click practiceButton\n820 dump douqiUnenoughTip\n", 825);
				Assert.Contains("nodeNeedDouQi [斗气消耗  50]", dump);
				// Exactly one 69003 proves the second press is refused on the client.
				Assert.Equal(1, Count(run.Log, "tcp: recv 69003 []"));
				Assert.Contains("nodeNeedDouQi [斗气消耗  [ff3333]60]", dump);
				Assert.Contains("Label [斗气不足]", dump);
			}
		}

		/// <summary>
		/// Breach due with rate 5000 maps to the difficulty text 比较容易 in colour 298cac.
		/// </summary>
		[Fact]
		public void SoulBreachShowsTheRealmsSuccessRateAsItsDifficulty()
		{
			// Realm 10000's last level done and the breach due (69002): its rate 5000 is 50%.
			string script = Open + "10011 14000 byte:1 int:1001 int:2 int:45 float:100 int:46 float:1000\n"
				+ "69001 69002 int:10000 int:10002 int:2 bool:0 bool:1\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play(Icon("douhun") + "560 click openPracticePanelButton\n650 dump realmDifficulty\n", 655);
				Assert.Contains("realmDifficulty [[298cac][比较容易]]", dump);
			}
		}

		/// <summary>
		/// Only the ring window's path and its 3D model are checked; no server data for the ring is
		/// given.
		/// </summary>
		[Fact]
		public void RingOpensFromTheMainWindowRingButton()
		{
			using (JobRun run = new JobRun(Open))
			{
				string dump = run.Play("500 click najieBtnObj\n530 dump remainLotteryNum\n", 535);
				Assert.Contains("UI/NajieWindow", dump);
				Assert.Contains("3dModel", dump);
			}
		}

		/// <summary>
		/// 71010 and 71002 answer 71001; 71009 and 71002 with count 0 answer 71008. After that
		/// reply the second OneKeyDevour click must send nothing, so the log holds a single 71008
		/// [05].
		/// </summary>
		[Fact]
		public void FireOneKeyDevourEmptiesTheBackpackAndIsNotSentAgain()
		{
			string script = Open + "10011 71021 int:1 int:0\n71001 71010\n71001 71002 int:2\n71008 71009\n71008 71002 int:0\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play(Icon("yihuo") + "560 click PhagocyticEntrance\n570 dump fireBackPack\n575 click OneKeyDevour\n"
					+ "600 click OneKeyDevour\n610 dump fireBackPack\n", 615);
				Assert.Contains("tcp: recv 71001 [01 00]", run.Log);
				Assert.Equal(1, Count(run.Log, "tcp: recv 71008 [05]"));
				// The backpack's slots are rows 0 and 1 below it, then none.
				MatchCollection packs = Regex.Matches(dump, @"fireBackPack\r?\n( +)(\S+)");
				// The first line under fireBackPack must be slot row 0, and the last match must
				// fall on the scroll itself.
				Assert.Equal("0", packs[0].Groups[2].Value);
				Assert.Equal("backPackScroll", packs[packs.Count - 1].Groups[2].Value);
			}
		}

		// The hero at level 45 (the carried shop's storage button asks for it), two level-20 pieces
		// (cells 101, 102), a level-30 blade (103) and pills (104), the backpack tidied as it opens.
		private const string MoHeBag = "10011 14000 byte:1 int:1001 int:1 int:35 float:45\n10011 16007 int:40\n"
			+ "10011 16001 int:4 str:m1 int:100103 short:101 int:1 bool:0 int:0 int:100 int:100 bool:1 bool:1 int:1 int:1 float:40 int:0"
			+ " str:m2 int:100104 short:102 int:1 bool:0 int:0 int:100 int:100 bool:1 bool:1 int:1 int:2 float:20 int:0"
			+ " str:m3 int:100105 short:103 int:1 bool:0 int:0 int:100 int:100 bool:1 bool:1 int:1 int:1 float:60 int:0"
			+ " str:m4 int:16000 short:104 int:5 bool:1 int:0 int:0 int:0\n"
			+ "16017 16011 byte:0 int:4 str:m1 short:101 int:1 bool:0 str:m2 short:102 int:1 bool:0 str:m3 short:103 int:1 bool:0"
			+ " str:m4 short:104 int:5 bool:0\n";

		// The role window's backpack icon, the backpack's shop button, the carried shop's storage
		// button (the MoHe window) and its one-key button.
		private const string MoHeBox = "500 click mainUIFunctionButtons/BTN_ROLE\n540 tapon beibao/button\n541 click MovieRightBtn\n"
			+ "600 click backpackButtons/shopBtn\n670 click storageBtn\n700 click oneKeySelectBtnObj\n";

		// Then the level-30 blade's tip placing it.
		private const string MoHeOpen = MoHeBox + "720 tapon itemTable/103\n721 click drag\n745 click upBtn\n755 dump messageAreaInfoList\n";

		/// <summary>
		/// 16084 answers the compound with byte 2, turning the result panel into the fragment view
		/// while the one-key button stays.
		/// </summary>
		[Fact]
		public void MoHeTakesTheLowestLevelPiecesRefusesAnotherLevelAndCompounds()
		{
			using (JobRun run = new JobRun(Open + MoHeBag + "16083 16084 byte:2 int:1\n"))
			{
				string dump = run.Play(MoHeOpen + "760 click compoundBtnObj\n785 dump \"UI/DuanluWindow\"\n", 790);
				Assert.Contains("Label [相同等级的装备才能合成!]", dump);
				// The request names two pieces, cells 0x66 then 0x65 (102 and 101), both level 20;
				// the level-30 blade at 103 is refused with the same-level toast.
				Assert.Contains("tcp: recv 16083 [00 00 00 02 00 66 00 02 6D 32 00 65 00 02 6D 31]", run.Log);
				string result = dump.Split("ResVerMagager")[1];
				Assert.Contains("7_suipian", result);
				Assert.Contains("oneKeySelectBtnObj", result);
			}
		}

		/// <summary>
		/// Two blue level-20 pieces are placed, each costing 2000, so the label shows 2 × 2000 =
		/// 4000.
		/// </summary>
		[Fact]
		public void MoHeCostIsTheGradesCostOfThePlacedPieces()
		{
			// 110011: grade 3 (the blue level-20 pieces) costs 2000 of item 46.
			using (JobRun run = new JobRun(Open + MoHeBag + "10011 110011 int:1 int:3 int:1 int:46 int:2000\n"))
			{
				string dump = run.Play(MoHeBox + "705 dump fourPosList\n", 710);
				Assert.Contains("consumeGoldCoinsLbl [[b0f5ff]4000]", dump);
			}
		}

		/// <summary>
		/// Byte 0 in 16084 leaves the compound button showing, with neither the fragment nor the
		/// one-key button.
		/// </summary>
		[Fact]
		public void MoHeInvalidAnswerKeepsThePiecesInTheBox()
		{
			using (JobRun run = new JobRun(Open + MoHeBag + "16083 16084 byte:0 int:0\n"))
			{
				string dump = run.Play(MoHeOpen + "760 click compoundBtnObj\n785 dump \"UI/DuanluWindow\"\n", 790);
				string result = dump.Split("ResVerMagager")[1];
				Assert.Contains("tcp: recv 16083", run.Log);
				Assert.Contains("compoundBtnObj", result);
				Assert.DoesNotContain("oneKeySelectBtnObj", result);
				Assert.DoesNotContain("7_suipian", result);
			}
		}

		// The ring (ids chosen in NetNaJieBack): the bag's forty cells, then 72002 answering the data
		// request 72001 with the given draws left: credits 7, the cells 16000 and 100103, no
		// achievements, the countdown with its reward ready (two marks, 16000 x2); the draw stops
		// on cell 2, its reward leaves no draw, the countdown reward fills one mark.
		private static string Ring(int draws)
		{
			// Each Ring(draws) script runs the whole ring flow: data request, draw, reward claim
			// and countdown claim. Only the draws byte changes between tests.
			return Open + "10011 16007 int:40\n"
				+ "72001 72002 byte:7 byte:" + draws + " int:2 int:16000 int:100103 int:0 bool:1 bool:1 int:2 long:600000 int:1 byte:1 int:16000 int:2 bool:1\n"
				+ "72003 72004 int:1\n72005 72006 byte:12 byte:0 int:2 int:16000 int:10002\n"
				+ "72007 72008 bool:1 bool:0 int:1 long:600000 int:1 byte:1 int:16000 int:2 bool:1\n";
		}

		[Fact]
		public void RingShowsItsDataAndTheCountdownReward()
		{
			using (JobRun run = new JobRun(Ring(1)))
			{
				string dump = run.Play("500 click najieBtnObj\n530 dump\n", 535);
				Assert.Equal(1, Count(run.Log, "tcp: recv 72001 []"));
				Assert.Contains("remainLotteryNum [x5]", dump);
				Assert.Contains("lotteryTemplateObj(Clone)", dump);
				Assert.Contains("timeRewardBtnObj", dump);
				// The marks follow the count (two) as the ring opens.
				Assert.Matches(@"cell1\n +Foreground\n", dump);
			}
		}

		/// <summary>
		/// The replacement slots two achievement records between the cell ids and the countdown
		/// fields of 72002.
		/// </summary>
		[Fact]
		public void RingListsItsAchievements()
		{
			// 72002 with two achievements (achievement.txt): 1 open (progress 0/1, vitality 10), 2 done.
			string script = Ring(1).Replace("int:100103 int:0 ", "int:100103 int:2 int:1 bool:0 int:1 str:0/1 byte:10 int:2 bool:1 int:1 str:1/1 byte:5 ");
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click najieBtnObj\n530 dump\n", 535);
				Assert.Contains("targetLbl [[b0f5ff]修炼斗翼 [b0f5ff]0/1]", dump);
				Assert.Contains("startCountLbl [[3cadd2]2]", dump);
				Assert.Matches(@"90002 \n(.*\n)*? +targetLbl \[\[869dbf\]获得红颜 \[869dbf\]1/1\]\n(.*\n)*? +finishTipSpr\n", dump);
				Assert.DoesNotContain("Exception", run.Errors);
			}
		}

		[Fact]
		public void RingDrawStopsOnTheServersCellAndAsksItsReward()
		{
			using (JobRun run = new JobRun(Ring(1)))
			{
				string dump = run.Play("500 click najieBtnObj\n530 click lotteryBtnObj\n700 dump\n", 705);
				Assert.Contains("tcp: recv 72003 []", run.Log);
				Assert.Contains("tcp: recv 72005 []", run.Log);
				// Cutting between rewardList and starRow keeps only the cell widgets. The
				// selection mark must then appear after reward2 and not before it, matching the
				// server's stop on cell 2.
				string cells = dump.Split("rewardList")[1].Split("starRow")[0];
				Assert.DoesNotContain("selectedSpt", cells.Split("reward2")[0]);
				Assert.Contains("selectedSpt", cells.Split("reward2")[1]);
				Assert.Contains("bodyctrl [xianjiang]", dump);
			}
		}

		[Fact]
		public void RingCountdownRewardIsTakenAndItsDialogCloses()
		{
			using (JobRun run = new JobRun(Ring(1)))
			{
				string dump = run.Play("500 click najieBtnObj\n530 click timeRewardBtnObj\n540 dump\n", 545);
				Assert.Contains("tcp: recv 72007 []", run.Log);
				Assert.DoesNotContain("timeRewardBtnObj", dump);
				Assert.Contains("Foreground", dump);
			}
		}

		[Fact]
		public void RingWonItemIsRevealedAfterTheGiveClipAndTheLotteryRefreshes()
		{
			using (JobRun run = new JobRun(Ring(1)))
			{
				// The winning panel is dumped after the give clip ends at 730. Clicking winningObj
				// refreshes the lottery, which then shows x2 draws with its button back.
				string dump = run.Play("500 click najieBtnObj\n530 click lotteryBtnObj\n730 dump lotteryObj\n735 click winningObj\n750 dump lotteryObj\n", 755);
				string[] dumps = dump.Split("ResVerMagager");
				Assert.Matches(@"\n +winningObj\n +najie_zhongjiang_da\n", dumps[0]);
				Assert.Contains("remainLotteryNum [x2]", dumps[1]);
				Assert.Contains("lotteryBtnObj", dumps[1]);
			}
		}

		/// <summary>
		/// With zero draws the ring reads x1 and the star shortage toast appears; no 72003 may be
		/// sent.
		/// </summary>
		[Fact]
		public void RingDrawWithoutDrawsLeftIsRefused()
		{
			using (JobRun run = new JobRun(Ring(0)))
			{
				string dump = run.Play("500 click najieBtnObj\n530 click lotteryBtnObj\n535 dump\n", 540);
				Assert.Contains("remainLotteryNum [x1]", dump);
				Assert.Contains("Label [星星数量不足，快去获取星星吧！]", dump);
				Assert.DoesNotContain("tcp: recv 72003", run.Log);
			}
		}
	}
}
