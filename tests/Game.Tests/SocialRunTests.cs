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
				// Rival, in view, says it in a bubble over him.
				Assert.Contains("Say_7001\n            Background [paopao-6]\n              Label [[99e3ff]Welcome]", dump);
				Assert.DoesNotContain("Exception", run.Errors);
			}
		}

		[Fact]
		public void PrivateVoiceButtonNamesTheTargetAfterTheAtSign()
		{
			using (JobRun run = new JobRun(Rival + Friends))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click 0_7001/展开/功能按钮/私聊\n"
					+ "1 type chatContent hi @Rival\n1 click bottom_5openAudioBtnObj\n560 dump voiceSpeakBtnLbl\n", 570);
				Assert.Contains("voiceSpeakBtnLbl [按下说话@Rival]", dump);
			}
		}

		[Fact]
		public void APrivateLineWithTextBeforeTheNameGoesToTheNamedFriend()
		{
			using (JobRun run = new JobRun(Rival + Friends))
			{
				run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click 0_7001/展开/功能按钮/私聊\n"
					+ "1 type chatContent Hi @Rival Hello there\n1 click bottom_6sendChatBtnObj\n", 540);
				Assert.DoesNotContain("Exception", run.Errors);
				// 12006 goes to "Rival", the name after '@', not to "R".
				Assert.Contains("tcp: recv 12006 [00 05 52 69 76 61 6C ", run.Log);
			}
		}

		[Fact]
		public void AReportedChatLineGoesOutWithItsOwnSenderAndText()
		{
			using (JobRun run = new JobRun(Rival + Friends + Line("12004", 1, "Welcome")))
			{
				run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click 0_7001/展开/功能按钮/私聊\n"
					+ "1 click channelTabBtns/worldTab\n1 type chatContent Hello everyone\n1 click bottom_6sendChatBtnObj\n"
					+ "540 click chatListParentObj/101\n1 click rePortBtnObj_Rival_7001\n", 560);
				Assert.DoesNotContain("Exception", run.Errors);
				// Rival's line (row 101, after the hero's): its text, his id (7001) and name.
				Assert.Contains("tcp: recv 110220 [00 07 57 65 6C 63 6F 6D 65 00 00 1B 59 00 05 52 69 76 61 6C]", run.Log);
			}
		}

		[Fact]
		public void AnItemLinkInChatShowsTheItemsNameAndOpensItsTip()
		{
			// The bag (16001): 5 of item 16000 in cell 101, its id u1.
			using (JobRun run = new JobRun(Friends + "11010 16001 int:1 str:u1 int:16000 short:101 int:5 bool:0 int:0 int:0 int:0\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click 0_7001/展开/功能按钮/私聊\n"
					+ "1 click channelTabBtns/worldTab\n1 click bottom_3bagOpenBtnObj\n550 click itemParentTable/itemTemplate(Clone)\n"
					+ "1 click bottom_6sendChatBtnObj\n570 dump Child_0_0#u1\n1 click Child_0_0#u1\n1 dump itemTipsData\n", 600);
				Assert.DoesNotContain("Exception", run.Errors);
				string[] dumps = dump.Split("UI Root\n");
				// The line's link part names the item; a click on it opens the item's tip.
				Assert.Contains("Child_0_0#u1 [[6cd950][6cd950][u]小还丹[/u][-]]", dumps[1]);
				Assert.DoesNotContain("{小还丹}", dumps[1]);
				Assert.Contains("itemName [[6cd950]小还丹]", dumps[2]);
			}
		}

		[Fact]
		public void AFamilyRecruitLinkInChatAsksToJoinThatFamily()
		{
			// Tigers (502) recruit on the world channel, in the text the family window's recruit
			// button makes.
			using (JobRun run = new JobRun(Friends + Line("11010", 1, "[7fffb2]Tigers[-]正在招募成员，欢迎加入{@点击加入@}e@zhaomu6cd950_502")))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click 0_7001/展开/功能按钮/私聊\n"
					+ "1 click channelTabBtns/worldTab\n1 dump mix/Child_0_1\n1 click mix/Child_0_1\n560 dump\n", 570);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("Child_0_0 [[7fffb2]Tigers[-]正在招募成员，欢迎加入]\n", dump);
				Assert.Contains("Child_0_1 [[6cd950][u][6cd950]点击加入[/u][-]]", dump);
				Assert.Contains("tcp: recv 32003 [00 00 01 F6]", run.Log);
			}
		}

		[Fact]
		public void FriendListGiftsDeleteAndAdd()
		{
			using (JobRun run = new JobRun(Friends + "21039 21040\n21006 21007 byte:0 int:7002\n"
				+ "21011 21012 int:1 int:7004 str:Mia byte:2 short:18 int:1\n"
				+ "21024 21005 int:7004 str:Mia byte:2 short:18 bool:1 bool:1 int:1 str:Village byte:0 byte:0\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n"
					+ "520 click 0_7001/未展开/操作按钮/2赠送斗气按钮\n1 click 0_7001/未展开/操作按钮/2赠送斗气按钮\n"
					+ "1 click 0_7001/未展开/操作按钮/1领取斗气按钮\n1 click 1_7002/展开/功能按钮/删除好友\n530 dump\n"
					+ "530 click toggleList/2\n550 click 7004/点击邀请按钮\n560 click toggleList/0\n580 dump\n", 590);
				Assert.DoesNotContain("Exception", run.Errors);
				string[] dumps = dump.Split("UI Root\n");
				// The rows: Rival online on line 1, Lily offline; the second gift is refused; Lily's row
				// goes; Mia, added from the add-friend tab, is a friend.
				Assert.Contains("线路 [1线]", dumps[1]);
				Assert.Contains("Label [已赠送，无法再次赠送]", dumps[1]);
				Assert.Contains("Label [领取斗气成功]", dumps[1]);
				Assert.DoesNotContain("玩家名 [Lily]", dumps[1]);
				Assert.Contains("玩家名 [Mia]", dumps[2]);
				// 21037 and 21039 for Rival (7001), 21006 for Lily (7002), 21024 for Mia (7004).
				Assert.Contains("tcp: recv 21037 [00 00 1B 59]", run.Log);
				Assert.Contains("tcp: recv 21039 [00 00 1B 59]", run.Log);
				Assert.Contains("tcp: recv 21006 [00 00 00 1B 5A]", run.Log);
				Assert.Contains("tcp: recv 21011 [00 00 00]", run.Log);
				Assert.Contains("tcp: recv 21024 [00 00 00 1B 5C]", run.Log);
			}
		}

		[Fact]
		public void AFriendRemovedByTheServerLeavesTheList()
		{
			// Lily's removal (21007) comes with the list: her row goes.
			using (JobRun run = new JobRun(Friends + "21036 21007 byte:0 int:7002\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n530 dump\n", 540);
				Assert.Contains("玩家名 [Rival]", dump);
				Assert.DoesNotContain("玩家名 [Lily]", dump);
			}
		}

		// A team member (NetTeamBack.Recevie68003) at full health on map 1001.
		private static string Member(string trigger, int id, string name, int level, bool leader)
		{
			return trigger + " 68003 int:" + id + " byte:1 int:0 str:" + name + " short:" + level + " byte:1 byte:1 byte:"
				+ (leader ? 1 : 0) + " int:1001 short:20 short:30 float:100 float:100 float:50 float:50 str:\"\" str:0,0,0 int:0 int:0\n";
		}

		[Fact]
		public void TeamFromAnInviteThenLeftForAnInvitation()
		{
			using (JobRun run = new JobRun(Friends + Member("68002", 1001, "Hero", 10, true) + Member("68002", 7001, "Rival", 30, false)
				+ "68008 68004 int:1001\n68008 68005 byte:1 int:7004 str:Mia short:18\n"
				+ Member("68006", 7004, "Mia", 18, true) + Member("68006", 1001, "Hero", 10, false)))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click 0_7001/展开/功能按钮/邀请入队\n"
					+ "540 click m_aClose\n550 click mainUIFunctionButtons/BTN_CREATE_TEAM\n570 dump teamMemberArr\n590 click m_aClose\n"
					+ "600 click mainUIFunctionButtons/BTN_LEAVE_TEAM\n610 dump okBtn\n610 click okBtn\n"
					+ "630 click mainUIFunctionButtons/BTN_TEAM\n640 dump teamMberList\n", 650);
				Assert.DoesNotContain("Exception", run.Errors);
				string[] dumps = dump.Split("UI Root\n");
				// The team window lists the leader first; leaving brings Mia's invitation, and OK puts
				// the hero in her team, whose row the main window shows.
				Assert.Contains("Label [[ffdc73]Hero Lv.10]", dumps[1]);
				Assert.Contains("Label [[b0f5ff]Rival Lv.30]", dumps[1]);
				Assert.Contains("itemText [玩家Mia邀请你加入队伍，是否同意？]", dumps[2]);
				Assert.Contains("name [[b0f5ff]Mia]", dumps[3]);
				Assert.DoesNotContain("name [[b0f5ff]Rival]", dumps[3]);
				Assert.Contains("tcp: recv 68002 [00 00 1B 59]", run.Log);
				Assert.Contains("tcp: recv 68008 []", run.Log);
				Assert.Contains("tcp: recv 68006 [01 00 00 1B 5C]", run.Log);
			}
		}

		[Fact]
		public void FamilyJoinedFromTheListThenItsPagesAndBoss()
		{
			// The list (32016), the application granted (32058, 32002: member of 501), the family
			// (32011: three members, the hero with 150 contribution) and its boss (150000, 150002).
			using (JobRun run = new JobRun("32015 32016 short:1 short:1 int:0 int:1 int:501 str:Dragons str:Ace int:2 int:15 int:90000 bool:0\n"
				+ "32003 32058 byte:1 int:501\n32003 32002 int:1001 byte:4 int:501 str:Dragons str:12345 str:678 int:2\n"
				+ "32010 32011 int:501 str:Dragons str:Ace int:2 int:2 int:90000 str:12345 str:678 str:Hi int:5000 int:8000 int:0 bool:0 long:0"
				+ " int:2 int:2001 str:Ace int:40 int:1 byte:1 int:50000 int:900 int:3000 bool:1"
				+ " int:1001 str:Hero int:10 int:1 byte:4 int:5000 int:150 int:150 bool:1"
				+ " int:0 int:0 int:1 int:3 long:0 int:0 int:5 int:0 int:5 int:20\n"
				+ "32010 150000 long:3600000 int:1 int:1 byte:1 int:50 str:\"\" str:Ape int:0 int:2 int:80000\n"
				+ "32010 150002 byte:1 int:1 long:600000\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click arrowBtn\n1 click jiazu/selfObj\n"
					+ "1 dump hideObj/501\n1 click openCreateJiaZuBtnObj\n1 click createJiaZuBtnObj\n1 click hideObj/501\n"
					+ "1 dump welcomeWordLbl\n1 click welcomeBtnObj\n1 click yiShiTingBtnObj\n1 click rqBtn\n"
					+ "1 dump rqBtn\n1 click activityTable/2\n1 dump bossListContainer/0\n", 700);
				Assert.DoesNotContain("Exception", run.Errors);
				string[] dumps = dump.Split("UI Root\n");
				// The list row (members of a level 2 family: 15 of 40); an empty name is refused; the
				// welcome names the family; the council hall refuses a gold donation without gold;
				// the boss list shows the unlocked boss.
				Assert.Contains("memberCountLbl [[b0f5ff]15/40]", dumps[1]);
				Assert.Contains("Label [请为自己的家族起个名字！]", dumps[2]);
				Assert.Contains("welcomeWordLbl [欢迎加入Dragons]", dumps[2]);
				Assert.Contains("Label [捐赠失败，金币不足！]", dumps[3]);
				Assert.Contains("name [Ape]", dumps[4]);
				Assert.Contains("tcp: recv 32015 [00 00 00 01]", run.Log);
				Assert.Contains("tcp: recv 32003 [00 00 01 F5]", run.Log);
				Assert.Contains("tcp: recv 32010 [00 00 01 F5]", run.Log);
			}
		}

		[Fact]
		public void FamilyMemberRowsSwitchButtonPagesAndACloseHidesEveryDialog()
		{
			// The hero leads Dragons (32002 when the scene is entered; 32011: the hero and Rival, a
			// member).
			using (JobRun run = new JobRun("11010 32002 int:1001 byte:1 int:501 str:Dragons str:1 str:2 int:2\n"
				+ "32010 32011 int:501 str:Dragons str:Hero int:2 int:2 int:90000 str:1 str:2 str:Hi int:5000 int:8000 int:0 bool:0 long:0"
				+ " int:2 int:1001 str:Hero int:10 int:1 byte:1 int:5000 int:150 int:150 bool:1"
				+ " int:7001 str:Rival int:30 int:1 byte:4 int:35000 int:400 int:800 bool:1"
				+ " int:0 int:0 int:1 int:3 long:0 int:0 int:5 int:0 int:5 int:20\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click arrowBtn\n1 click jiazu/selfObj\n"
					+ "1 click memberBtnObj\n1 click memberParentTable/10002\n1 click 4_7001_Rival\n1 dump 5_7001_Rival\n"
					+ "1 click 9_7001_Rival\n1 dump 0_7001_Rival\n1 click jiaZuMemberUI/currentUIObj/closeBtnObj\n1 dump jiaZuMainUI\n", 600);
				Assert.DoesNotContain("Exception", run.Errors);
				string[] dumps = dump.Split("UI Root\n");
				// Back shows the second page (upgrade, downgrade, transfer, remove, back to the first);
				// closeFunc the first again; the close button hides the dialogs' container.
				Assert.Contains("hideObj\n                  功能按钮2\n                    5_7001_Rival\n", dumps[1]);
				Assert.Contains("hideObj\n                  功能按钮1\n                    btnArea1Table\n                    0_7001_Rival\n", dumps[2]);
				Assert.DoesNotContain("功能按钮2", dumps[2]);
				Assert.Contains("jiaZuMainUI", dumps[3]);
				Assert.DoesNotContain("dialogObj", dumps[3]);
			}
		}

		// The hero leads Dragons (32002 when the scene is entered); my family (32011): the hero
		// alone with 150 contribution, the first skill (group 1, skill 1) at level 1.
		private const string Leader = "11010 32002 int:1001 byte:1 int:501 str:Dragons str:1 str:2 int:2\n"
			+ "32010 32011 int:501 str:Dragons str:Hero int:2 int:1 int:90000 str:1 str:2 str:Hi int:5000 int:8000 int:0 bool:0 long:0"
			+ " int:1 int:1001 str:Hero int:10 int:1 byte:1 int:5000 int:150 int:150 bool:1"
			+ " int:1 int:1 int:1 int:1 int:0 int:1 int:3 long:0 int:0 int:5 int:0 int:5 int:20\n";

		[Fact]
		public void AFamilySkillLearnedShowsItsNewLevel()
		{
			// 32061 answers 32060: skill 2 of group 1 at level 1.
			using (JobRun run = new JobRun(Leader + "32060 32061 int:2 int:1 int:1\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click arrowBtn\n1 click jiazu/selfObj\n"
					+ "1 click douJiGeBtnObj\n520 click skillTable/2001\n1 click upgardeBtn\n540 dump skillUI\n", 550);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("tcp: recv 32060 [00 00 00 02]", run.Log);
				Assert.Contains("2001\n              iconSpt [家族界面-基础技能书]\n              nameLbl [[4096ff]家族斗气]\n              levelLbl [[3cadd2]LV.1]", dump);
				Assert.Contains("levelAndLimitLbl [[b0f5ff]当前等级 1/1]", dump);
			}
		}

		[Fact]
		public void AFamilyLeaderStartsABossFromItsPlate()
		{
			// The boss unlocked (150000) and its event not started (150002); 150003 starts it:
			// opened (150002: 1, boss 1, 10 min).
			using (JobRun run = new JobRun(Leader + "32010 150000 long:3600000 int:1 int:1 byte:1 int:50 str:\"\" str:Ape int:0 int:2 int:80000\n"
				+ "32010 150002 byte:0 int:0 long:0\n150003 150002 byte:1 int:1 long:600000\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click arrowBtn\n1 click jiazu/selfObj\n"
					+ "1 click yiShiTingBtnObj\n1 click activityTable/2\n1 dump bossListContainer/0/1\n1 click bossListContainer/0/1\n"
					+ "1 dump jiaZuBossEnterPanel/panelContainer/startButton\n", 560);
				Assert.DoesNotContain("Exception", run.Errors);
				string[] dumps = dump.Split("UI Root\n");
				// The plate's start button (named by the boss id) asks for boss 1; the opened event
				// hides it and shows the event's own start button.
				string plateButton = "firstKillBossJiaZu [[ffdc73]暂无首杀家族]\n              1\n";
				Assert.Contains(plateButton, dumps[1]);
				Assert.DoesNotContain("startButton", dumps[1]);
				Assert.Contains("tcp: recv 150003 [00 00 00 01]", run.Log);
				Assert.Contains("startButton", dumps[2]);
				Assert.DoesNotContain(plateButton, dumps[2]);
			}
		}

		[Fact]
		public void AFamilyTaskRefreshWithoutTokensAsksTheTokensPriceAndOkBuys()
		{
			// The family token's price (110010: goods 700210 at 15 diamonds) with the login; the
			// task page (32029: one task). The bag holds no token.
			using (JobRun run = new JobRun(Leader + "10011 110010 int:1 int:700210 int:15\n"
				+ "32036 32029 long:3600000 int:0 int:1 int:30001 int:0\n"))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click arrowBtn\n1 click jiazu/selfObj\n"
					+ "1 click jiaZuTaskBtnObj\n1 click taskMainObj/refresh/refreshBtnObj\n1 dump \"UI/CommonconfirmWindow\"\n"
					+ "1 click \"UI/CommonconfirmWindow\"/okBtn\n", 560);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("refreshBtnDesLbl [[b0f5ff]刷新(0)]", dump);
				Assert.Contains("itemText [家族令牌不足，是否花费15晶钻购买并刷新？]", dump);
				// OK refreshes with auto-purchase.
				Assert.Contains("tcp: recv 32024 [01]", run.Log);
			}
		}

		[Fact]
		public void MailToAFriendOpensTheWritePage()
		{
			using (JobRun run = new JobRun(Friends))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click 0_7001/展开/功能按钮/私信\n"
					+ "1 dump writeListUI/currentUIObj\n", 560);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("receiverNameInput [Rival]", dump);
			}
		}

		// The mails when the map is entered (NetMailBack.Recevie80010): Rival's gift (1, unread, 5 of
		// item 16000 and 2 of 16001) and Lily's note (2, read).
		private const string Mails = "10009 80010 int:2 int:1 str:Rival str:Gift str:\"Take these\" bool:0 bool:0 int:2 int:16000 int:5 int:16001 int:2"
			+ " int:2 str:Lily str:Hello str:Bye bool:1 bool:0 int:0\n";

		[Fact]
		public void MailListFromTheNoticeIconThenReadAndItsGoodsTaken()
		{
			using (JobRun run = new JobRun(Mails + "80003 80012 int:1 bool:1 bool:0\n80004 80012 int:1 bool:1 bool:1\n"))
			{
				string dump = run.Play("500 click Email/1\n530 dump mailListUI\n530 click mailParentTable/1\n540 dump readMailUI\n"
					+ "540 click getAccessoryBtnObj\n550 dump readMailUI\n", 560);
				Assert.DoesNotContain("Exception", run.Errors);
				string[] dumps = dump.Split("UI Root\n");
				// The rows: Rival's with its goods mark, Lily's read; the mail read shows its goods,
				// which go once taken.
				Assert.Contains("1\n              mailNameLbl [Gift]\n              senderNameLbl [Rival]\n              accessoryFlag\n", dumps[1]);
				Assert.Contains("2\n              mailNameLbl [Hello]\n              senderNameLbl [Lily]\n              isReadSpt\n", dumps[1]);
				Assert.Contains("mailContentLbl [Take these]", dumps[2]);
				Assert.Contains("countLbl [5]", dumps[2]);
				Assert.Contains("getAccessoryBtnObj", dumps[2]);
				Assert.DoesNotContain("countLbl [5]", dumps[3]);
				Assert.DoesNotContain("getAccessoryBtnObj", dumps[3]);
				Assert.Contains("tcp: recv 80003 [00 00 00 01]", run.Log);
				Assert.Contains("tcp: recv 80004 [00 00 00 01]", run.Log);
			}
		}

		[Fact]
		public void MailReplySentAndAnEmptyReceiverRefused()
		{
			using (JobRun run = new JobRun(Mails + "80003 80012 int:1 bool:1 bool:0\n80000 80014\n80000/0000 12013 byte:1 byte:0 int:80005 int:0 str:\"\"\n"))
			{
				string dump = run.Play("500 click Email/1\n530 click mailParentTable/1\n540 click replyBtnObj\n1 type mailContentInput Thanks\n"
					+ "1 click sendBtnObj\n550 dump mailListUI\n550 click writeListUI/tabBtnObj\n1 click sendBtnObj\n560 dump\n", 570);
				Assert.DoesNotContain("Exception", run.Errors);
				string[] dumps = dump.Split("UI Root\n");
				// Sent to Rival (0 gold, no goods), the list shows again with his mail read; without a
				// receiver the server's tip shows.
				Assert.Contains("tcp: recv 80000 [00 05 52 69 76 61 6C 00 00 00 00 00 00 06 54 68 61 6E 6B 73]", run.Log);
				Assert.Contains("senderNameLbl [Rival]\n              isReadSpt\n", dumps[1]);
				Assert.Contains("tcp: recv 80000 [00 00 00 00 00 00", run.Log);
				Assert.Contains("Label [收件人名字不能为空]", dumps[2]);
			}
		}

		[Fact]
		public void MailDeletedFromItsPageAndFromTheListSelection()
		{
			// Each delete is answered by the mails left (80010) and 80011.
			using (JobRun run = new JobRun(Mails + "80002/0100000001 80010 int:1 int:2 str:Lily str:Hello str:Bye bool:1 bool:0 int:0\n"
				+ "80002/0100000001 80011\n80002/0100000002 80010 int:0\n80002/0100000002 80011\n"))
			{
				string dump = run.Play("500 click Email/1\n530 click mailParentTable/1\n1 click readMailUI/currentUIObj/deleteBtnObj\n"
					+ "540 dump mailListUI\n540 click selectBtnObj\n1 click mailListUI/currentUIObj/deleteBtnObj\n550 dump mailListUI\n", 560);
				Assert.DoesNotContain("Exception", run.Errors);
				string[] dumps = dump.Split("UI Root\n");
				Assert.DoesNotContain("mailNameLbl [Gift]", dumps[1]);
				Assert.Contains("mailNameLbl [Hello]", dumps[1]);
				Assert.DoesNotContain("mailNameLbl [Hello]", dumps[2]);
				Assert.Contains("noMailTipObj", dumps[2]);
				Assert.Contains("tcp: recv 80002 [01 00 00 00 01]", run.Log);
				Assert.Contains("tcp: recv 80002 [01 00 00 00 02]", run.Log);
			}
		}

		[Fact]
		public void MainWindowKeepsItsLastFourChatLines()
		{
			// Five lines when the scene is entered, then the hero's own line: the main window shows
			// the last four, and a line still shows after the oldest ones went.
			string lines = "";
			for (int i = 1; i <= 5; i++)
			{
				lines += Line("11010", 1, "line" + i);
			}
			using (JobRun run = new JobRun(Friends + lines))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_FRIEND\n1 click 0_7001/展开/功能按钮/私聊\n"
					+ "1 click channelTabBtns/worldTab\n1 type chatContent mine\n1 click bottom_6sendChatBtnObj\n"
					+ "1 click offsetObj/closeBtn\n1 dump chatTable\n", 560);
				Assert.DoesNotContain("Exception", run.Errors);
				string table = dump.Substring(dump.IndexOf("chatTable"), dump.IndexOf("chatSpeechWorldBtn") - dump.IndexOf("chatTable"));
				Assert.Equal(4, table.Split("Label [").Length - 1);
				Assert.DoesNotContain("line2", table);
				Assert.Contains("Rival[-]:line5]", table);
				Assert.Contains("Hero[-]:mine]", table);
			}
		}
	}
}
