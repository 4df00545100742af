// The items jobs (issue 17) run from the start through their windows: the backpack with the item
// tip, equipment, the role and the skills, each played as stubs/Player/items.input plays it,
// against the world replies and the test's own script.
using System;
using MelroLix.ARpg.Game;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	public class ItemsRunTests
	{
		// The role window, then the backpack icon picked on its right ring.
		private const string OpenBackPack = "500 click mainUIFunctionButtons/BTN_ROLE\n520 tapon beibao/button\n521 click MovieRightBtn\n"
			+ "560 click beiBaoTab\n";

		// Forty cells open, a tidy request (16017) answered as done (16011 type 1), the bronze sword
		// worn in slot 1.
		private const string Bag = "10011 16007 int:40\n16017 16011 byte:1\n"
			+ "10011 16008 int:1 str:w1 int:100101 short:1 int:1 bool:1 int:3 int:100 int:90 bool:1 bool:1 int:1 int:1 float:20 int:0\n";

		[Fact]
		public void BackPackCellTipUsesAnItemAndALockedCellOpensCells()
		{
			using (JobRun run = new JobRun(Bag + "10011 16001 int:1 str:u1 int:16002 short:101 int:2 bool:0 int:0 int:0 int:0\n"
				+ "16010 16005 short:101 int:1\n16014 16015 byte:0\n"))
			{
				// The backpack is tidied as it opens when it was last closed five seconds ago or more.
				NBackPackWindowManager.GetInstance().ShowTime = -5f;
				string dump = run.Play(OpenBackPack + "600 tapon itemTable/101\n601 click drag\n610 dump\n611 click useNormalBtn\n"
					+ "630 tapon itemTable/143\n631 click drag\n650 dump\n", 700);
				Assert.Contains("itemName [[6cd950]经验符]", dump);
				Assert.Contains("Label [[b0f5ff]使用]", dump);
				Assert.Contains("tcp: recv 16017 [00 00 00 00]", run.Log);
				Assert.Contains("tcp: recv 16010 [00 65 00 00 00 01]", run.Log);
				Assert.Contains("tcp: recv 16014 [00 00 00 8F]", run.Log);
				string last = dump.Substring(dump.LastIndexOf("UI/BeibaofenliWindow", StringComparison.Ordinal));
				Assert.Contains("101\n          itemIcon\n          itemNum [1]", last);
				Assert.Equal(43, NBackPackWindowManager.GetInstance().openBackPackCount);
			}
		}

		[Fact]
		public void BatchUseStaysWithinTheCountHeld()
		{
			using (JobRun run = new JobRun(Bag + "10011 16001 int:1 str:u3 int:16000 short:101 int:5 bool:1 int:0 int:0 int:0\n"))
			{
				string dump = run.Play(OpenBackPack + "600 tapon itemTable/101\n601 click drag\n610 click useNormalBtn\n"
					+ "630 click MaxButton\n631 click plusButton\n632 dump\n633 click minusButton\n634 click useButton\n650 dump\n", 680);
				Assert.Contains("needCostItemCount [5/5]", dump);
				Assert.Contains("tcp: recv 16010 [00 65 00 00 00 04]", run.Log);
			}
		}

		[Fact]
		public void EquipmentIsWornFromItsTipAndStrengthenedInTheEquipmentWindow()
		{
			// The steel sword in cell 101 goes on (the server swaps it with the bronze one), its tip
			// in the weapon slot opens the equipment window on it, and a strengthen stone in 102
			// pays for a strengthen the server reports as a success.
			using (JobRun run = new JobRun(Bag + "10011 19107 byte:1 byte:1 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0\n"
				+ "10011 16001 int:2 str:u2 int:100102 short:101 int:1 bool:0 int:0 int:100 int:100 bool:1 bool:1 int:1 int:1 float:35 int:0"
				+ " str:u5 int:700015 short:102 int:1 bool:1 int:0 int:0 int:0\n"
				+ "16003 16004 short:101 short:1 str:u2 int:1 short:1 short:101 str:w1 int:1\n"
				+ "16016 16025 short:1 byte:0 byte:1 int:1 int:1 float:8\n"))
			{
				string dump = run.Play(OpenBackPack + "600 tapon itemTable/101\n601 click drag\n610 dump\n611 click replaceBtn\n"
					+ "630 click equipItemList/weapon\n640 click equipTipsData/1\n670 click soulIntensifyObj/intensifyBtnObj\n"
					+ "671 click commonIntensifyObj/intensifyBtnObj\n690 dump\n", 720);
				Assert.Contains("itemName [[6cd950]精钢剑]", dump);
				Assert.Contains("state [[ffdc73]身上装备]", dump);
				Assert.Contains("tcp: recv 16003 [00 65 00 01]", run.Log);
				Assert.Contains("tcp: recv 16016 [00 01 00 02 75 32 00 00]", run.Log);
				Assert.Equal(2, run.Log.Split("tcp: recv 16016").Length);
				Assert.Contains("equipIntensifyLevelLbl [强化等级+1]", dump);
				Assert.Contains("2强化后数值 [[6cd950][强化+8]]", dump);
			}
		}

		[Fact]
		public void EquipmentInsetTabStaysClosedWithFourPartStates()
		{
			// 19107 gives four part states; the inset tab is the fifth and is refused.
			using (JobRun run = new JobRun(Bag + "10011 19107 byte:1 byte:1 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0\n"))
			{
				run.Play(OpenBackPack + "600 click equipItemList/weapon\n610 click equipTipsData/1\n640 click insetTab\n", 660);
				Assert.Equal(TAB_TITLE.INTENSIFY, EquipWindowManager.currentTabTitle);
				Assert.Contains("功能暂未开启", SystemMessages());
			}
		}

		[Fact]
		public void RoleWindowModelTurnsByADrag()
		{
			using (JobRun run = new JobRun(string.Empty))
			{
				// The model faces the viewer (turned 180 degrees); a drag of 120 pixels turns it by
				// 60 more.
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_ROLE\n520 drag MidInfo/PhotoCtrl 120 0 6\n540 dump\n", 560);
				Assert.Contains("RoleName [Hero 10级]", dump);
				Assert.Equal(120f, GameObject.Find("MidInfo/Model/playerPhoto").transform.eulerAngles.y, 1);
			}
		}

		[Fact]
		public void BackPackAttributePageShowsTheHerosAttributes()
		{
			using (JobRun run = new JobRun(Bag + "10011 14000 byte:1 int:1001 int:1 int:56 float:1234\n"))
			{
				string dump = run.Play(OpenBackPack + "600 click shuXingTab\n610 dump\n611 click m_aClose\n", 630);
				Assert.Contains("Label [[3cadd2]战力  [b0f5ff]1234]", dump);
				Assert.Contains("Label [[3cadd2]等级  [b0f5ff]10]", dump);
			}
		}

		// The skill list: the normal attack and 1101 to 1104, the first layout 1101, 1102, 1103
		// and an empty fourth slot, the second layout 1101 only.
		private const string Skills = "10011 17002 int:5 int:1100 byte:1 int:1 sbyte:0 int:1101 byte:1 int:3 sbyte:1"
			+ " int:1102 byte:1 int:2 sbyte:2 int:1103 byte:1 int:1 sbyte:3 int:1104 byte:1 int:1 sbyte:4"
			+ " int:1101 int:1102 int:1103 int:0 int:1101 int:0 int:0 int:0 sbyte:0\n";

		[Fact]
		public void SkillPutOnASlotReachesTheMainWindowsSkillBar()
		{
			using (JobRun run = new JobRun(Skills + "17018 17004 byte:3 byte:1 int:1104 sbyte:0 sbyte:4\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_21\n520 click skillofPanel/0/1101\n521 click skillofPanel/3/1104\n"
					+ "522 click SkillTemplate1/slot3/3\n540 click m_aClose\n560 dump\n", 580);
				Assert.Contains("tcp: recv 17018 [00 00 00 00 00 00 00 04 50 04 00]", run.Log);
				Assert.Equal(1104, SkillWindowManager.GetInstance().SkillData.SkillTemplate1[3]);
				Assert.Contains("Skill4\n              cdSpt", dump);
				Assert.Contains("此技能不可设置", SystemMessages());
			}
		}

		[Fact]
		public void SkillLayoutSwitchedByADragIsTheOneInUseOnceTheServerConfirms()
		{
			using (JobRun run = new JobRun(Skills + "17018 17004 byte:4 byte:1 sbyte:1\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_21\n520 drag SkillTemplate1/slot0/0 400 0 10\n540 dump\n"
					+ "541 click m_aClose\n560 where showType3/DragScroll\n", 580);
				Assert.Contains("tcp: recv 17018 [01 01]", run.Log);
				Assert.Contains("TemplateText [[7fffb2]方案二]", dump);
				Assert.Equal(1, SkillWindowManager.GetInstance().SkillData.curActTemplate);
				Assert.Equal(179f, GameObject.Find("showType3/DragScroll").transform.localEulerAngles.z, 1);
			}
		}

		/// <summary>
		/// The texts of the system messages shown (the window hides behind full-screen windows).
		/// </summary>
		private static string SystemMessages()
		{
			string texts = string.Empty;
			foreach (GameObject go in Runtime.AllGameObjects())
			{
				UILabel label = go.GetComponent<UILabel>();
				if (label != null && go.transform.parent != null && go.transform.parent.name.EndsWith("_MessgaeItem"))
				{
					texts += label.text + "\n";
				}
			}
			return texts;
		}
	}
}
