// The items jobs run from the start through their windows: the backpack with the item
// tip, equipment, the role and the skills, each played as stubs/Player/items.input plays it,
// against the world replies and the test's own script.
using System;
using MelroLix.ARpg.Game;
using Xunit;

namespace Game.Tests
{
	public class ItemsRunTests
	{
		// The role window, then the backpack icon picked on its right ring, then its backpack tab.
		private const string OpenBackPack = "500 click mainUIFunctionButtons/BTN_ROLE\n520 tapon beibao/button\n521 click MovieRightBtn\n"
			+ "560 click beiBaoTab\n";

		// Forty cells open, a tidy request (16017) answered as done (16011 type 1), the bronze sword
		// (attack 20, strengthened to 3) worn in slot 1.
		private const string Bag = "10011 16007 int:40\n16017 16011 byte:1\n"
			+ "10011 16008 int:1 str:w1 int:100101 short:1 int:1 bool:1 int:3 int:100 int:90 bool:1 bool:1 int:1 int:1 float:20 int:0\n";

		// The equipment parts open (19107: strengthen and refine; the next two always).
		private const string Parts = "10011 19107 byte:1 byte:1 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0 byte:0\n";

		// The last dump, from where it shows the window named.
		private static string Last(string dumps, string window)
		{
			string last = dumps.Substring(dumps.LastIndexOf("\nMain\n", StringComparison.Ordinal) + 1);
			int at = last.IndexOf(window, StringComparison.Ordinal);
			Assert.True(at >= 0, window + " not in the last dump");
			return last.Substring(at);
		}

		[Fact]
		public void BackPackTidiesAsItOpensUsesAnItemFromItsTipAndALockedCellOpensCells()
		{
			using (JobRun run = new JobRun(Bag + "10011 16001 int:1 str:u1 int:16002 short:101 int:2 bool:0 int:0 int:0 int:0\n"
				+ "16010 16005 short:101 int:1\n16014 16015 byte:0\n"))
			{
				string dumps = run.Play(OpenBackPack + "600 tapon itemTable/101\n601 click drag\n610 dump\n611 click useNormalBtn\n"
					+ "630 tapon itemTable/143\n631 click drag\n650 dump\n", 700);
				Assert.Contains("itemName [[6cd950]经验符]", dumps);
				Assert.Contains("Label [[b0f5ff]使用]", dumps);
				Assert.Contains("tcp: recv 16017 [00 00 00 00]", run.Log);
				Assert.Contains("tcp: recv 16010 [00 65 00 00 00 01]", run.Log);
				Assert.Contains("tcp: recv 16014 [00 00 00 8F]", run.Log);
				string cells = Last(dumps, "UI/BeibaofenliWindow");
				Assert.Contains("101\n          itemIcon\n          itemNum [1]", cells);
				// 141 to 143 opened (their count shows, empty); 144 stays locked.
				Assert.Contains("143\n          itemNum\n", cells);
				Assert.Contains("144\n          isOpenActive\n", cells);
				Assert.DoesNotContain("Exception", run.Errors);
			}
		}

		[Fact]
		public void AnEmptyCellClickedAfterAnItemClearsTheItemsSelection()
		{
			// The pill in cell 101 is picked (its single-selection frame shows), then the empty cell 102.
			using (JobRun run = new JobRun(Bag + "10011 16001 int:1 str:u1 int:16002 short:101 int:2 bool:0 int:0 int:0 int:0\n"))
			{
				string dumps = run.Play(OpenBackPack + "600 tapon itemTable/101\n601 click drag\n610 dump itemTable\n"
					+ "620 tapon itemTable/102\n621 click drag\n630 dump itemTable\n", 640);
				int second = dumps.LastIndexOf("itemTable\n", StringComparison.Ordinal);
				Assert.Contains("101\n          itemIcon\n          itemNum [2]\n          isOpenActive\n          selected2\n", dumps.Substring(0, second));
				Assert.Contains("101\n          itemIcon\n          itemNum [2]\n          isOpenActive\n        102\n", dumps.Substring(second));
			}
		}

		[Fact]
		public void BatchUseStaysWithinTheCountHeld()
		{
			using (JobRun run = new JobRun(Bag + "10011 16001 int:1 str:u3 int:16000 short:101 int:5 bool:1 int:0 int:0 int:0\n"))
			{
				string dumps = run.Play(OpenBackPack + "600 tapon itemTable/101\n601 click drag\n610 click useNormalBtn\n"
					+ "630 click MaxButton\n631 click plusButton\n632 dump\n633 click minusButton\n634 click useButton\n650 dump\n", 680);
				Assert.Contains("needCostItemCount [5/5]", dumps);
				Assert.Contains("tcp: recv 16010 [00 65 00 00 00 04]", run.Log);
			}
		}

		[Fact]
		public void ClosedBatchUseAndTipWindowsLeaveTheirManagersWindowLists()
		{
			// In this process, as UiTests opens windows: each manager loads its view, lists the new
			// window and, closed, takes it off again (a window left on the list is ticked on and kept).
			UiTests.StartUi();
			foreach (BaseUIWindowManager manager in new BaseUIWindowManager[] { BatchUseWindowManager.GetInstance(),
				EquipTipsWindowManager.GetInstance(), ItemTipWindowManager.GetInstance() })
			{
				manager.Open();
				UiTests.Frames(2);
				Assert.True(manager.LoadOver);
				Assert.Single(manager.OpenWindowList);
				manager.Close();
				Assert.Empty(manager.OpenWindowList);
			}
			UIWindowContorl.GetInstance().UnLoadAllWindow();
		}

		[Fact]
		public void EquipmentIsWornFromItsTipAndStrengthenedInTheEquipmentWindow()
		{
			// The steel sword in cell 101 goes on (the server swaps it with the bronze one), its tip
			// in the weapon slot opens the equipment window on it, and the one strengthen stone
			// pays for a strengthen the server reports as a success; the soul strengthen, with no
			// soul stone, is refused.
			using (JobRun run = new JobRun(Bag + Parts
				+ "10011 16001 int:2 str:u2 int:100102 short:101 int:1 bool:0 int:0 int:100 int:100 bool:1 bool:1 int:1 int:1 float:35 int:0"
				+ " str:u5 int:700015 short:102 int:1 bool:1 int:0 int:0 int:0\n"
				+ "16003/00650001 16004 short:101 short:1 str:u2 int:1 short:1 short:101 str:w1 int:1\n"
				+ "16016 16006 short:102\n16016 16025 short:1 byte:0 byte:1 int:1 int:1 float:8\n"))
			{
				string dumps = run.Play(OpenBackPack + "600 tapon itemTable/101\n601 click drag\n610 dump\n611 click replaceBtn\n"
					+ "630 click equipItemList/weapon\n640 click equipTipsData/1\n670 click soulIntensifyObj/intensifyBtnObj\n"
					+ "671 click commonIntensifyObj/intensifyBtnObj\n690 dump\n", 720);
				Assert.Contains("itemName [[6cd950]精钢剑]", dumps);
				Assert.Contains("state [[ffdc73]身上装备]", dumps);
				Assert.Contains("tcp: recv 16003 [00 65 00 01]", run.Log);
				Assert.Contains("tcp: recv 16016 [00 01 00 02 75 32 00 00]", run.Log);
				Assert.Equal(2, run.Log.Split("tcp: recv 16016").Length);
				string window = Last(dumps, "UI/ZhuangbeiWindow");
				Assert.Contains("equipIntensifyLevelLbl [强化等级+1]", window);
				Assert.Contains("2强化后数值 [[6cd950][强化+8]]", window);
				Assert.Contains("remainAndConsumeStoneCountLbl [[FF4242]0[-]/1]", window);
				Assert.Contains("Label [物品不足！]", dumps);
			}
		}

		[Fact]
		public void EquipmentInsetTabStaysClosedWithFourPartStates()
		{
			// 19107 gives four part states; the inset tab is the fifth and is refused.
			using (JobRun run = new JobRun(Bag + Parts))
			{
				string dumps = run.Play(OpenBackPack + "600 click equipItemList/weapon\n610 click equipTipsData/1\n640 click insetTab\n650 dump\n", 680);
				Assert.Contains("Label [功能暂未开启]", dumps);
				string window = Last(dumps, "UI/ZhuangbeiWindow");
				Assert.Contains("equipIntensifyLevelLbl [强化等级+3]", window);
			}
		}

		[Fact]
		public void NotStrengthenableEquipmentsTipShowsItsDisabledStrengthenButtonAndReplaceWearsIt()
		{
			// The frost sword in cell 101 can't be strengthened (16001's flag 0): its tip shows the
			// disabled strengthen button, and 替换 asks to wear it.
			using (JobRun run = new JobRun(Bag + "10011 16001 int:1 str:u8 int:100114 short:101 int:1 bool:1 int:0 int:100 int:100"
				+ " bool:0 bool:0 int:1 int:1 float:50 int:0\n"))
			{
				string dumps = run.Play(OpenBackPack + "600 tapon itemTable/101\n601 click drag\n610 dump\n611 click replaceBtn\n", 630);
				Assert.Contains("upDisableBtn\n            Label [[b0f5ff]提升]", dumps);
				Assert.Contains("tcp: recv 16003 [00 65 00 01]", run.Log);
				Assert.DoesNotContain("Exception", run.Errors);
			}
		}

		// The equipment window on the worn bronze sword, then its inheritance tab with the two swords
		// of table grade 15 and more: the black iron sword (108, strengthened to 2, refine attack 3) and
		// the frost sword (109), listed frost first; the black iron sword is the source, the frost
		// sword the target.
		private const string Inherit = Bag + Parts + "10011 16001 int:2 str:u7 int:100113 short:108 int:1 bool:1 int:2 int:100 int:100 bool:1 bool:1"
			+ " int:1 int:1 float:40 int:1 int:1 float:3 float:12 str:u8 int:100114 short:109 int:1 bool:1 int:0 int:100 int:100 bool:1 bool:1"
			+ " int:1 int:1 float:50 int:0\n";
		private const string InheritInput = OpenBackPack + "600 click equipItemList/weapon\n610 click equipTipsData/1\n640 click inheritTab\n"
			+ "650 click equipBarParentObj/10001\n660 click equipBarParentObj/10000\n670 dump\n671 click chuangChengBtnObj\n690 dump\n";

		[Fact]
		public void EquipmentInheritancePassesTheSourcesStrengthenToTheTarget()
		{
			// With 20000 gold the cost of 11000 (grade 2 x 15 x 100, strengthen 2 x 1500, 5000) is
			// paid; the server's answer empties the panel.
			using (JobRun run = new JobRun(Inherit + "10011 16012 int:0 int:20000 int:0 int:0 int:0 int:0 int:0 int:0 int:0\n"
				+ "16073 16025 short:109 byte:12 byte:1 int:0\n"))
			{
				string dumps = run.Play(InheritInput, 720);
				Assert.Contains("firstEquipNameLbl [[ffffff]玄铁剑]", dumps);
				Assert.Contains("secondEquipNameLbl [[4096ff]寒霜剑]", dumps);
				Assert.Contains("equipAdditionLbl [[6cd950][强化+2]]", dumps);
				Assert.Contains("consumeGoldCoinsLbl [11000]", dumps);
				Assert.Contains("tcp: recv 16073 [00 6C 00 02 75 37 00 6D 00 02 75 38]", run.Log);
				Assert.Contains("firstEquipNameLbl [选择原装备]", Last(dumps, "UI/ZhuangbeiWindow"));
				Assert.DoesNotContain("Exception", run.Errors);
			}
		}

		[Fact]
		public void EquipmentInheritanceIsRefusedWithTooLittleGold()
		{
			// The login's 25 gold is short of the 11000: the cost shows red and nothing is sent.
			using (JobRun run = new JobRun(Inherit))
			{
				string dumps = run.Play(InheritInput, 720);
				Assert.Contains("consumeGoldCoinsLbl [[ff4242]11000]", dumps);
				Assert.Contains("Label [金币不足！]", dumps);
				Assert.DoesNotContain("tcp: recv 16073", run.Log);
			}
		}

		[Fact]
		public void NewEquipmentPromptOffersTheMainTasksWeaponAsTheMainWindowOpens()
		{
			// Main-line task 9903 under way and the wooden sword (10002, occupation 1's weapon) held.
			using (JobRun run = new JobRun("10011 16001 int:1 str:u9 int:10002 short:110 int:1 bool:1 int:0 int:100 int:100 bool:0 bool:0"
				+ " int:1 int:1 float:10 int:0\n65002 65006 int:1 int:9903 sbyte:1 byte:8\n"))
			{
				string dumps = run.Play("500 dump\n", 520);
				Assert.Contains("UI/NewEquipWindow", dumps);
				Assert.Contains("tcp: recv 65002 []", run.Log);
			}
		}

		[Fact]
		public void RoleWindowShowsTheHeroAndItsModelWhichADragTurns()
		{
			using (JobRun run = new JobRun(string.Empty))
			{
				string dumps = run.Play("500 click mainUIFunctionButtons/BTN_ROLE\n519 where Model/playerPhoto\n520 drag MidInfo/PhotoCtrl 120 0 6\n"
					+ "530 where Model/playerPhoto\n540 dump\n", 560);
				Assert.Contains("RoleName [Hero 10级]", dumps);
				Assert.Contains("Model\n          playerPhoto\n            player(Clone)", dumps);
				Assert.Contains("turned (-0, 180, 0)\nModel/playerPhoto at (-160000, -32000, 50) turned (-0, 120, 0)", dumps);
				Assert.DoesNotContain("Exception", run.Errors);
			}
		}

		[Fact]
		public void RoleWindowShowsTheModelOfAHeroInArmourWhosePartFailsToLoad()
		{
			// The hero wears dress 5, whose part (主角_armor_05) is not among the resources.
			using (JobRun run = new JobRun("10007 10022 int:1001 byte:1 str:Hero short:10 short:5 byte:1 int:0 str:\"\" int:0 byte:0 short:0"
				+ " str:0,5,0 int:0 int:0 int:0 int:0 byte:0 byte:0\n"))
			{
				string dumps = run.Play("500 click mainUIFunctionButtons/BTN_ROLE\n540 dump\n", 560);
				Assert.Contains("Model\n          playerPhoto\n            player(Clone)", dumps);
			}
		}

		[Fact]
		public void BackPackAttributePageShowsTheHerosAttributes()
		{
			// Combat power 1234, attack 88 and the soul beast's fighting points (220) 7, which are
			// not the hero's attack.
			using (JobRun run = new JobRun(Bag + "10011 14000 byte:1 int:1001 int:3 int:56 float:1234 int:1 float:88 int:220 float:7\n"))
			{
				string dumps = run.Play(OpenBackPack + "600 click shuXingTab\n610 dump\n", 630);
				Assert.Contains("Label [[3cadd2]战力  [b0f5ff]1234]", dumps);
				Assert.Contains("Label [[3cadd2]等级  [b0f5ff]10]", dumps);
				Assert.Contains("Label [[3cadd2]攻击  [b0f5ff]88]", dumps);
			}
		}

		// The skill list: the normal attack and 1101 to 1104, the first layout 1101, 1102, 1103
		// and an empty fourth slot, the second layout 1103 only.
		private const string Skills = "10011 17002 int:5 int:1100 byte:1 int:1 sbyte:0 int:1101 byte:1 int:3 sbyte:1"
			+ " int:1102 byte:1 int:2 sbyte:2 int:1103 byte:1 int:1 sbyte:3 int:1104 byte:1 int:1 sbyte:4"
			+ " int:1101 int:1102 int:1103 int:0 int:1103 int:0 int:0 int:0 sbyte:0\n";

		[Fact]
		public void SkillPutOnASlotReachesTheMainWindowsSkillBar()
		{
			using (JobRun run = new JobRun(Skills + "17018/00 17004 byte:3 byte:1 int:1104 sbyte:0 sbyte:4\n"))
			{
				string dumps = run.Play("500 click mainUIFunctionButtons/BTN_21\n520 click skillofPanel/0/1101\n521 click skillofPanel/3/1104\n"
					+ "522 click SkillTemplate1/slot3/3\n540 dump\n541 click m_aClose\n560 dump\n", 580);
				Assert.Contains("tcp: recv 17018 [00 00 00 00 00 00 00 04 50 04 00]", run.Log);
				Assert.Contains("Label [此技能不可设置]", dumps);
				Assert.Contains("slot3\n            3\n              Icon", dumps);
				Assert.Contains("Skill4\n              icon", Last(dumps, "UI/N_MainWindow1"));
			}
		}

		[Fact]
		public void SkillLayoutSwitchedByADragIsTheOneInUseOnceTheServerConfirms()
		{
			// The second layout, confirmed, is the one the window opens on again; a switch back at
			// once is refused. The main window's bar, turned to Skill5-8, fires the second layout's
			// 1103 from Skill5.
			using (JobRun run = new JobRun(Skills + "17018/01 17004 byte:4 byte:1 sbyte:1\n"))
			{
				string dumps = run.Play("500 click mainUIFunctionButtons/BTN_21\n520 drag SkillTemplate1/slot0/0 400 0 10\n"
					+ "540 drag SkillTemplate1/slot0/0 -400 0 10\n560 click m_aClose\n561 where showType3/DragScroll\n562 click skillButtons/Skill5\n"
					+ "570 click mainUIFunctionButtons/BTN_21\n600 dump\n", 620);
				Assert.Contains("tcp: recv 17018 [01 01]", run.Log);
				Assert.Contains("showType3/DragScroll at (0, 0, 0) turned (-0, 0, 179)", dumps);
				Assert.Contains("tcp: recv 17006 [00 00 04 31 30 30 31 00 00 04 4F", run.Log);
				Assert.DoesNotContain("tcp: recv 17018 [01 00]", run.Log);
				Assert.Contains("TemplateText [[7fffb2]方案二]", Last(dumps, "UI/N_SkillWindow"));
				Assert.Contains("Label [技能切换过于频繁]", dumps);
			}
		}
	}
}
