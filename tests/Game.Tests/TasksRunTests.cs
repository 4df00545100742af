// The tasks family run from the start: the task list and the tracker, NPC dialogs with
// gathering, the photo task and the task talk, the loop task's rounds, and the prompts and guides
// tasks lead to; each through the player's input, the views and the server's replies.
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	public class TasksRunTests
	{
		// The hero's move speed (key 13: 125, five tiles a second) and the systems opened (none).
		private const string Common = "65002 14000 byte:1 int:1001 int:1 int:13 float:125\n"
			+ "10007 19107 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0\n";

		// The village head 1101 at (20, 30), the smith 1102 at (24, 30) and the herb 3001 at (20, 30).
		private const string Npcs = "65002 11202 int:5101 int:1101 short:20 short:30\n"
			+ "65002 11202 int:5102 int:1102 short:24 short:30\n"
			+ "65002 11207 int:5201 int:3001 short:20 short:30 byte:0\n";

		private static int Count(string text, string what)
		{
			return Regex.Matches(text, Regex.Escape(what)).Count;
		}

		[Fact]
		public void TaskListTabsAndTrackerWalk()
		{
			// Main line 2001 gathering one herb of three, photo task 2005 to accept; transport charms
			// (72) in the bag.
			using (JobRun run = new JobRun(Common
				+ "65002 65006 int:2 int:2001 sbyte:1 byte:2 int:1 int:3001 int:1 int:3001 int:2005 sbyte:0 byte:8\n"
				+ "10011 16001 int:1 str:u72 int:72 short:110 int:3 bool:1 int:0 int:0 int:0\n"))
			{
				string output = run.Play("500 dump armyAndTaskParentObj\n510 click taskAreaObj/taskOpenBtnObj\n511 click breakBtn\n"
					+ "530 dump m_arrTag\n540 click m_arrTag/tag1\n550 dump m_arrTag\n560 click m_arrTag/tag0\n570 click 2001/按钮/2001[1]\n"
					+ "610 click mainTaskArea/2001\n650 where Sprite/Sprite_Hero : 1001\n", 660);

				Assert.Contains("2001 [[主][6cd950][采集草药]\\n[99e3ff][ffffff]采集 [ffcc33]草药[ffffff](1/3)]", output);
				// The back button pressed at once leaves the task window open on tab 0 ...
				Assert.Contains("Label [采集[6cd950]草药[-][1/3]]", output);
				// ... tab 1 holds the task to accept.
				Assert.Contains("Label完成状态 [[7a7a7a][可接取]]", output);
				// The teleport button, with a charm in the bag, teleports to the herb's map and tile.
				Assert.Contains("tcp: recv 11008 [03 E9 00 14 00 1E 01]", run.Log);
				// The tracker walks to the herb's side.
				Assert.Contains("tcp: recv 11105 [02 00 14 00 1E 00 15 00 1F", run.Log);
				Assert.Contains("at (21.5, 0, 31.5)", output);
			}
		}

		[Fact]
		public void TeleportWithoutACharmOffersToBuyOne()
		{
			// Main line 2001, no charm in the bag; the charm's price (goods 72 at 10 diamonds, 110010).
			using (JobRun run = new JobRun(Common
				+ "65002 65006 int:1 int:2001 sbyte:1 byte:2 int:1 int:3001 int:1 int:3001\n"
				+ "10011 110010 int:1 int:72 int:10\n"))
			{
				string output = run.Play("500 click taskAreaObj/taskOpenBtnObj\n520 click 2001/按钮/2001[1]\n"
					+ "530 dump \"UI/CommonconfirmWindow\"\n535 click okBtn\n", 540);

				// The prompt asks for the price; its OK teleports as a held charm does.
				Assert.Contains("itemText [是否花费[ffdc73]10个晶钻[-]购买1个传送符?]", output);
				Assert.Contains("tcp: recv 11008 [03 E9 00 14 00 1E 01]", run.Log);
			}
		}

		[Fact]
		public void NpcDialogGatheringPhotoTalkAndHandIn()
		{
			using (JobRun run = new JobRun(Common + Npcs
				+ "65002 65006 int:4 int:2001 sbyte:1 byte:2 int:1 int:3001 int:1 int:3001 int:2002 sbyte:1 byte:5 int:0"
				+ " int:2004 sbyte:-1 byte:3 int:1 int:16000 int:1 int:2005 sbyte:0 byte:8\n"
				+ "65017 65018 int:5201 int:1001 byte:1\n"
				+ "65017 65012 int:2001 sbyte:1 byte:2 int:1 int:3001 int:2 int:3001\n"
				+ "65001 65005 byte:1 int:2005 byte:1 int:0\n65001 65012 int:2005 sbyte:2 byte:8\n65001 51000 byte:0\n"
				+ "65008 65005 byte:2 int:2004 byte:1 int:0\n"
				+ "65011 65012 int:2002 sbyte:2 byte:5 int:1 int:1102\n"
				+ "65003 65005 byte:3 int:2002 byte:1 int:0\n"))
			{
				string output = run.Play("500 click mainTaskArea/2001\n530 dump m_aBar\n540 click mainUIFunctionButtons/BTN_NPCTALKBTN\n"
					+ "560 dump m_aNpcTalk\n570 click m_aAccpetBtn\n590 dump photoObjsPos\n700 click taskAreaObj/taskOpenBtnObj\n"
					+ "720 click 2002/按钮/2002\n760 dump m_aNpcTalkLabel\n770 click m_aClickBtn\n780 click m_aClickBtn\n"
					+ "800 dump m_aGetBtn\n810 click m_aGetBtn\n810 click m_aGetBtn\n850 dump\n", 860);

				// Gathering the herb: the bar, the count, and no second gathering from the progress.
				Assert.Equal(1, Count(run.Log, "tcp: recv 65017 [00 00 07 D1 00 00 14 51]"));
				Assert.Contains("m_aLabel [采集中...]", output);
				Assert.Contains("草药[ffffff](2/3)", output);
				// The head's dialog offers the photo task; accepting opens the photo window, which
				// sends the accept.
				Assert.Contains("m_aAccpetLabel [接受任务]", output);
				Assert.Contains("UI/JingxiangWindow", output);
				Assert.Contains("tcp: recv 65001 [00 00 07 D5]", run.Log);
				// At the smith the failed task is given up before his talk opens.
				Assert.Contains("tcp: recv 65008 [00 00 07 D4]", run.Log);
				Assert.Contains("m_aNpcTalkLabel [村长让你来的？]", output);
				Assert.Contains("tcp: recv 65011 [00 00 07 D2 00 00 04 4E]", run.Log);
				// Two clicks on hand in send one request.
				Assert.Contains("m_aGetLabel [提交任务]", output);
				Assert.Equal(1, Count(run.Log, "tcp: recv 65003 [00 00 07 D2]"));
			}
		}

		[Fact]
		public void TheGatheringsEndLetsTheGoButtonWalk()
		{
			// The gathering of the herb starts, counts and ends (65018 with 1, then 0).
			using (JobRun run = new JobRun(Common + Npcs
				+ "65002 65006 int:2 int:2001 sbyte:1 byte:2 int:1 int:3001 int:1 int:3001 int:2002 sbyte:1 byte:5 int:0\n"
				+ "65017 65018 int:5201 int:1001 byte:1\n"
				+ "65017 65012 int:2001 sbyte:1 byte:2 int:1 int:3001 int:2 int:3001\n"
				+ "65017 65018 int:5201 int:1001 byte:0\n"))
			{
				run.Play("500 click mainTaskArea/2001\n660 click taskAreaObj/taskOpenBtnObj\n680 click 2002/按钮/2002\n", 700);

				// Once the gathering is over, the go button of 2002 walks from the herb to the smith
				// without a talk first.
				Assert.Contains("tcp: recv 65017 [00 00 07 D1 00 00 14 51]", run.Log);
				Assert.Contains("tcp: recv 11105 [02 00 15 00 1F 00 19 00 1F", run.Log);
			}
		}

		[Fact]
		public void AFailedMainLineTaskIsTrackedAsFailed()
		{
			// The main line 2001 has failed (-1).
			using (JobRun run = new JobRun(Common
				+ "65002 65006 int:1 int:2001 sbyte:-1 byte:2 int:1 int:3001 int:1 int:3001\n"))
			{
				string output = run.Play("500 dump armyAndTaskParentObj\n", 510);

				// The tracker takes the failed task's line (接取), not its goal.
				Assert.Contains("2001 [[主][6cd950][采集草药]\\n[99e3ff]接取 ", output);
				Assert.DoesNotContain("草药[ffffff](1/3)", output);
			}
		}

		[Fact]
		public void TheSmithStandsNamedAndATapPicksHim()
		{
			using (JobRun run = new JobRun(Common + Npcs))
			{
				string output = run.Play("500 tapon Sprite_Npc : 5102/npc1102(Clone)/bodyctrl/bone_hud\n505 dump targetEnemyObj\n", 510);

				Assert.Contains("Health_5102_npc\n            Tabel\n              1lbl_name [铁匠]", output);
				Assert.Contains("targetEnemyNameAndLevelLbl [铁匠 LV.0]", output);
			}
		}

		[Fact]
		public void AModuleTheServerOpensShowsItsDescription()
		{
			// The mount (module 6) opens on entering the scene (19108).
			using (JobRun run = new JobRun(Common + "11010 19108 int:6\n"))
			{
				string output = run.Play("1 dump moduleDescription\n", 520);

				Assert.Contains("moduleName [[3cadd2]坐骑]", output);
				Assert.Contains("moduleDescription [[b0f5ff]骑乘坐骑，提升速度]", output);
			}
		}

		[Fact]
		public void LoopTaskRoundRewardAndNextRound()
		{
			// Round 2002 talked through, to hand in to the smith, beside the main line 2001.
			using (JobRun run = new JobRun(Common + Npcs
				+ "65002 65006 int:2 int:2001 sbyte:1 byte:2 int:1 int:3001 int:1 int:3001 int:2002 sbyte:2 byte:5 int:1 int:1102\n"
				+ "65003 65005 byte:3 int:2002 byte:1 int:0\n"
				+ "65003 65104 int:1 int:1 int:10 int:1 int:16000 int:2 str:猎户已平安回家\n"
				+ "65003 16030 int:0 int:16001 int:101 str:u16001 int:0\n"
				+ "65101 65102 int:2 bool:0 int:1 int:10 int:1 int:16000 int:20 bool:1 int:2 int:16001 int:100101 str:戌时 int:0\n"
				+ "65103 65010 int:1 int:2006\n65103 65005 byte:1 int:2006 byte:1 int:0\n65103 65106\n"))
			{
				string output = run.Play("500 click taskAreaObj/taskOpenBtnObj\n520 click 2002/按钮/2002\n560 click m_aGetBtn\n"
					+ "580 dump titleLbl\n582 dump itemObjData/101\n584 click itemObjData/101\n590 click nextCaseBtn\n610 dump letterNameLbl\n620 click unAcceptRewardBtn\n"
					+ "630 click startCheckBtn\n670 dump armyAndTaskParentObj\n", 680);

				Assert.Contains("titleLbl [[b0f5ff]失踪的猎户(1/10)]", output);
				// The hand-in tells of the item it gave in the left notice; tapped, it goes.
				Assert.Contains("itemName [", output);
				Assert.DoesNotContain("UI/ZuocetishiWindow", output.Substring(output.IndexOf("letterNameLbl")));
				Assert.Contains("tcp: recv 65101 []", run.Log);
				Assert.Contains("letterNameLbl [铁匠的来信]", output);
				Assert.Contains("bigRewardScheduleLbl [1/20]", output);
				// The big reward can't be claimed yet: nothing asks for it.
				Assert.DoesNotContain("tcp: recv 65105", run.Log);
				Assert.Contains("tcp: recv 65103 []", run.Log);
				Assert.Contains("2006 [[侦][6cd950][回报村长]]", output);
			}
		}

		[Fact]
		public void LoopTaskRewardSkipsAnEmptySlot()
		{
			// The reward told on entering: an empty slot (item 0), then 2 red drugs.
			using (JobRun run = new JobRun(Common + "65002 65104 int:1 int:1 int:10 int:2 int:0 int:0 int:16000 int:2 str:已结案\n"))
			{
				string output = run.Play("500 dump caseRewardTbl\n", 510);
				Assert.Matches(@"caseRewardTbl\n\s+1\n\s+itemIcon\n\s+itemNum \[2\]\n\s+nextCaseBtn", output);
			}
		}

		[Fact]
		public void HandInLeadsToPromptAndGuide()
		{
			// 10116 done, to hand in to the smith, beside the main line 2001 (the task area's buttons
			// wait for a main line task).
			using (JobRun run = new JobRun(Common + Npcs
				+ "65002 65006 int:2 int:2001 sbyte:1 byte:2 int:1 int:3001 int:1 int:3001 int:10116 sbyte:2 byte:8\n"))
			{
				string output = run.Play("510 click taskAreaObj/taskOpenBtnObj\n"
					+ "530 click 10116/按钮/10116\n570 click m_aGetBtn\n590 dump moduleName\n730 dump guideArrow\n"
					+ "740 click mainUIFunctionButtons/BTN_ROLE\n760 dump\n", 800);

				// The hand-in shows the prompt instead of sending a request, then the guide.
				Assert.Contains("moduleName [[3cadd2]装备强化]", output);
				Assert.Contains("moduleDescription [[b0f5ff]强化装备，提升战力]", output);
				Assert.DoesNotContain("tcp: recv 65003", run.Log);
				Assert.Contains("npc6064(Clone)", output);
				// Tapping its target opens the role window, where the guide goes on to the equipment.
				string last = output.Substring(output.LastIndexOf("poolManager"));
				Assert.Contains("UI/N_JueseWindow", last);
				Assert.Contains("guideArrow", last);
			}
		}

		[Fact]
		public void LoopTaskWindowStagesFollowTheCase()
		{
			// A reward told on entering opens the loop window for an accepted case with two steps,
			// the first done: the cover shows; its tap opens the file with a row per step and the
			// closing row; back returns to the cover.
			using (JobRun run = new JobRun(Common
				+ "65002 65104 int:1 int:1 int:10 int:0 str:已结案\n"
				+ "65101 65102 int:1 bool:1 int:1 int:10 int:0 int:20 bool:1 int:2 int:16000 int:16001 str:戌时"
				+ " int:2 int:2002 bool:0 int:2006 bool:1\n"))
			{
				string output = run.Play("500 click nextCaseBtn\n520 dump curCaseTitleLbl\n530 click selfCollider\n540 dump caseProgressTbl\n"
					+ "580 click breakBtn\n590 dump curCaseTitleLbl\n", 600);

				Assert.Contains("curCaseTitleLbl [[b0f5ff]当前案件：[u]失踪的猎户[/u]]", output);
				// 2002 done, 2006 under way, then the closing row.
				Assert.Contains("completeLbl [[3cadd2]向铁匠打听猎户的下落]", output);
				Assert.Contains("unCompleteLbl [[b0f5ff]把消息带回给村长]", output);
				Assert.Contains("需要继续调查", output);
				Assert.True(output.LastIndexOf("curCaseTitleLbl") > output.LastIndexOf("caseProgressTbl"));
			}
		}
	}
}
