using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The "more" family from the start, as stubs/Player/more.input plays it: bounties,
	/// the escort, adventures, titles, XuanJi, the maps and the other windows; then the rules they
	/// rest on.
	/// </summary>
	public class MoreRunTests
	{
		// The hero at level 34 and the day's activities: the bounties and XuanJi.
		private const string Level = "10011 14000 byte:1 int:1001 int:1 int:35 float:34\n"
			+ "28001 28002 int:2 int:14 int:2 int:2 int:10 int:106 int:2 int:0 int:3 int:0\n";

		// Mo (4 stars) and Lin (2 stars) to raise; raising Mo lights the fifth star and records it,
		// raising Lin is refused by the server's tip 65076.
		private const string Bounties = Level
			+ "10011 65048 int:2 int:2002 str:Mo int:32 byte:4 int:2001 str:Lin int:30 byte:2\n"
			+ "10011 65049 int:1 int:0\n"
			+ "65040/00000007D2 65051 int:1 byte:1 int:303 byte:1 byte:1 int:2002 str:Mo int:32 str:Caravan byte:0\n"
			+ "65040/00000007D2 65050 byte:1 int:2002 str:Mo int:32 byte:5\n"
			+ "65040/00000007D1 12013 byte:1 byte:0 int:65076 int:0 str:\"\"\n";

		// Post 1's goods: two unsealed slots and one sealed for noble level 2.
		private const string Post = " 10033 int:1 str:Post int:2001 int:1 int:0 int:16000 byte:1 int:100"
			+ " int:3 int:0 int:100101 byte:0 int:0 int:0 int:300 int:1 int:16000 byte:1 int:0 int:0 int:100 int:2 int:0 byte:0 int:2 int:50 int:0"
			+ " int:1 int:16001 byte:1 int:120 int:520 int:120 int:0 int:0 int:0 int:0 int:0 int:0 int:3 int:0"
			+ " int:5 int:0 int:1000 int:2000 int:3000 int:4000 byte:0\n";

		// A running escort; asked for, it has events and is paused at post 1; transport (answered
		// with the post, as a start is) completes it with a reward; after the reward the next run
		// is paused at post 1.
		private const string Escort = Level
			+ "10011 10031 int:1 int:2001 int:2001 byte:4 byte:2 byte:0 int:60 byte:1 byte:3 byte:2 byte:0 byte:0\n"
			+ "10046 10047 int:1 byte:1 str:Xiao str:m byte:1 str:one str:\"\"\n"
			+ "10046 10031 int:1 int:2001 int:2001 byte:3 byte:2 byte:0 int:60 byte:0 byte:3 byte:2 byte:0 byte:0\n"
			+ "10032" + Post
			+ "10040 10041 byte:1 int:0\n"
			+ "10038 10039 byte:1 int:2001\n"
			+ "10038" + Post
			+ "10038 10031 int:1 int:2001 int:2001 byte:5 byte:1 byte:0 int:600 byte:1 byte:3 byte:2 byte:0"
			+ " byte:1 int:5000 int:0 int:0 int:2000 int:1 int:16000 int:2\n"
			+ "10044 10045 byte:1 int:0\n"
			+ "10044 10031 int:1 int:2001 int:2001 byte:3 byte:1 byte:0 int:0 byte:0 byte:3 byte:2 byte:0 byte:0\n";

		// The escort's reward: experience, diamonds, DouQi and gold, no items.
		private const string Reward = " byte:1 int:5000 int:30 int:800 int:2000 int:0\n";

		// The titles 1 (worn) and 2 got; wearing 2 is confirmed.
		private const string Titles = "10011 50000 int:1 int:2 int:1 bool:1 float:0 int:0 int:2 bool:0 float:0 int:0\n"
			+ "50002 50004 int:2 int:1 int:2 bool:1 float:0 int:0\n";

		// XuanJi's shop and two dungeons with today's three runs used.
		private const string XuanJi = Level
			+ "69147 69148 int:1 int:16000 int:5 int:20\n"
			+ "69149 69150 long:3600 int:2 int:9001 str:A int:0 int:3 int:1000 int:1 int:16000 int:2"
			+ " int:9002 str:B int:0 int:5 int:3000 int:1 int:16001 int:2 int:3 int:3 int:0 int:0 int:0 int:0 int:50 int:20\n";

		private static string[] Dumps(string output)
		{
			return output.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
		}

		[Fact]
		public void BountyCellOpensTheStarsAFullRowLosesItsButtonAndTheServerRefusesTheNext()
		{
			using (JobRun run = new JobRun(Bounties))
			{
				string[] dumps = Dumps(run.Play("300 click mainUIFunctionButtons/BTN_HUODONG\n330 click wd_14\n340 dump starList\n"
					+ "341 click starList/i/btn\n350 click starList/i/btn\n360 dump\n", 380));
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("name [Mo  LV32]", dumps[0]);
				Assert.Contains("name [Lin  LV30]", dumps[0]);
				// Mo's row: five stars lit, the full mark for the button; the record of the raise.
				Assert.Contains("            full\n          i\n            name [Lin  LV30]", dumps[1]);
				Assert.Contains("desc [[3cadd2]Caravan\\n你给Mo的任务提高了1星]", dumps[1]);
				Assert.Contains("Label [由于感谢次数不足无法提升对方任务星级]", dumps[1]);
				Assert.Contains("tcp: recv 65040 [00 00 00 07 D2]", run.Log);
				Assert.Contains("tcp: recv 65040 [00 00 00 07 D1]", run.Log);
			}
		}

		[Fact]
		public void EscortOpensThePostRefusesTheSealedSlotInsuresTransportsAndTakesTheReward()
		{
			using (JobRun run = new JobRun(Escort))
			{
				string[] dumps = Dumps(run.Play("300 click mainUIFunctionButtons/BTN_YUNBIAO\n330 dump huoZhanUI\n"
					+ "331 click cargoList/2\n332 click cargoList/0/Background\n333 click refreshCargoBtn\n340 dump itemText\n"
					+ "341 click cancelBtn\n342 click myCargoBtn\n350 click buyInsureBtn\n351 click dialogBuyInsureUI/currentUIObj/leftBtn\n"
					+ "360 dump insureFlagObj\n361 click yunBiaoEventBtn\n380 click transCargoBtn\n390 dump rewardTable\n"
					+ "391 click getRewardBtn\n400 dump\n440 click m_aClose\n450 dump Joystick(Clone)\n", 460));
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("huoZhanTitleLbl [Post]", dumps[0]);
				Assert.Contains("JieFengVipLevel [VIP等级-大-2]", dumps[0]);
				Assert.Contains("diamondCountLbl [[b0f5ff]免费]", dumps[0]);
				// The sealed slot wants noble 2; one lock makes the refresh cost more than the hero has.
				Assert.Contains("Label [VIP等级不够，不能解封！]", dumps[1]);
				Assert.Contains("itemText [您拥有的晶钻不足，是否前往充值？]", dumps[1]);
				Assert.DoesNotContain("tcp: recv 10034", run.Log);
				Assert.Contains("insureFlagObj", dumps[2]);
				Assert.DoesNotContain("buyInsureBtn", dumps[2]);
				Assert.Contains("countLbl [X2]", dumps[3]);
				Assert.Contains("UI/YunbiaoEventWindow", dumps[3]);
				// The next run's post closes the event log and opens in its place; closed, the
				// joystick is back.
				Assert.DoesNotContain("YunbiaoRewardWindow", dumps[4]);
				Assert.DoesNotContain("UI/YunbiaoEventWindow", dumps[4]);
				Assert.Contains("UI/YunbiaoWindow", dumps[4]);
				Assert.Contains("Joystick(Clone)", dumps[5]);
				Assert.Contains("tcp: recv 10032 [00 00 00 01]", run.Log);
				Assert.Contains("tcp: recv 10040 []", run.Log);
				Assert.Contains("tcp: recv 10038 []", run.Log);
				Assert.Contains("tcp: recv 10044 []", run.Log);
			}
		}

		[Fact]
		public void EscortRewardWithDouQiAndDiamondsShowsInMyCargoAndTheRewardWindow()
		{
			// Paused at post 1 at world entry (the post opens by itself); the post's goods expect
			// the reward, and transport completes the escort with it.
			using (JobRun run = new JobRun(Level
				+ "10011 10031 int:1 int:2001 int:2001 byte:3 byte:2 byte:0 int:60 byte:1 byte:3 byte:2 byte:0 byte:0\n"
				+ "10032" + Post.Replace(" byte:0\n", Reward) + "10038 10039 byte:1 int:2001\n" + "10038" + Post
				+ "10038 10031 int:1 int:2001 int:2001 byte:5 byte:1 byte:0 int:600 byte:1 byte:3 byte:2 byte:0" + Reward))
			{
				string[] dumps = Dumps(run.Play("300 click myCargoBtn\n320 dump expectRewardTable\n321 click transCargoBtn\n340 dump rewardTable\n", 350));
				Assert.DoesNotContain("Exception", run.Errors);
				// DouQi (10997) and diamonds (10995 in my cargo, 10998 in the reward window).
				Assert.Contains("10997\n              iconSpt\n              countLbl [800]", dumps[0]);
				Assert.Contains("10995\n              iconSpt\n              countLbl [30]", dumps[0]);
				Assert.Contains("10998\n          iconSpt\n          bindingSpt\n          countLbl [30]", dumps[1]);
				Assert.Contains("10997\n          iconSpt\n          countLbl [800]", dumps[1]);
			}
		}

		[Fact]
		public void AdventureButtonOpensTheLampPageWhoseBackButtonClosesTheFrame()
		{
			using (JobRun run = new JobRun(string.Empty))
			{
				string[] dumps = Dumps(run.Play("300 click mainUIFunctionButtons/BTN_QIYU\n320 click SDSmBtn\n321 dump SDSm\n"
					+ "322 click SDCloseSmBtn/close\n360 click breakBtn\n370 dump\n", 390));
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("UI/QiyuWindow\n      pages\n        shenDeng\n          SDdayNum\n          SDhasJingZuan\n          SDtime\n          SDts\n          SDSmBtn\n          SDSm\n", dumps[0]);
				Assert.DoesNotContain("SDplayBtn", dumps[0]);
				Assert.DoesNotContain("UI/QiyuWindow", dumps[1]);
				Assert.DoesNotContain("UI/2DbgcommonWindow", dumps[1]);
				Assert.Contains("UI/N_MainWindow1", dumps[1]);
			}
		}

		[Fact]
		public void LampCountsFromTheServerFillTheLampPageAndShowTheLampAndItsTenTimesButton()
		{
			// The lamp's counts as the adventure button's click is reported (record 109): free 1
			// of 3 and paid 0 of 5 used, one for 10, the next free one in 90 s, ten for 100.
			using (JobRun run = new JobRun("10060/0000006D 69124 int:0 int:1 int:5 int:3 int:10 int:90000 int:100\n"))
			{
				string[] dumps = Dumps(run.Play("300 click mainUIFunctionButtons/BTN_QIYU\n320 dump pages\n", 330));
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("shenDeng\n          SDplayBtn\n          SDdayNum [今日招财：1/8]\n          SDhasJingZuan [10]\n", dumps[0]);
				Assert.Contains("SDtime [00:01:30后免费]", dumps[0]);
				Assert.Contains("tenTimesBtnParObj\n            100\n              tenTimesConsumeLbl [100]", dumps[0]);
			}
		}

		[Fact]
		public void RoleWindowsTitleIconOpensTheTitlesAndTheWornTitleShowsOverTheHero()
		{
			using (JobRun run = new JobRun(Titles))
			{
				string[] dumps = Dumps(run.Play("300 click mainUIFunctionButtons/BTN_ROLE\n310 tapon richang/button\n310 click MovieRightBtn\n"
					+ "330 dump chengHaoTable\n331 click chengHaoTable/03_斗者_2\n332 click useChengHaoObj\n340 click chengHaoTable/11_大斗师_3\n"
					+ "341 dump rightPropertiesObj\n370 click m_aClose\n380 dump lbl_name\n", 400));
				Assert.DoesNotContain("Exception", run.Errors);
				// Got titles first, the worn one chosen; the locked one last.
				Assert.Contains("chengHaoTable\n        04_初出茅庐_1\n", dumps[0]);
				Assert.Contains("11_大斗师_3\n          label [大斗师]\n          backGround [苍穹变-称号界面-称号底框-橙色]\n          lockIcon", dumps[0]);
				Assert.Contains("启用称号 [[b0f5ff]已启用]", dumps[0]);
				Assert.Contains("tcp: recv 50002 [00 00 00 02 01]", run.Log);
				// 斗者 worn; the locked title offers no button.
				Assert.Contains("curTitleLabel [斗者]", dumps[1]);
				Assert.DoesNotContain("useChengHaoObj", dumps[1]);
				Assert.Contains("2lbl_chenghao [[4096ff]斗者]", dumps[2]);
			}
		}

		[Fact]
		public void XuanJiFromTheInstancePageShowsTheNoblePanelWithNoRunLeftAndBuysInItsShop()
		{
			using (JobRun run = new JobRun(XuanJi))
			{
				string[] dumps = Dumps(run.Play("300 click mainUIFunctionButtons/BTN_HUODONG\n330 click rightArrowObjs\n"
					+ "331 click rightArrowObjs\n332 click in_106\n350 click instTemplateObjs/inst1/1_9002\n351 click enterInstBtn\n"
					+ "352 dump vipLevelUpPanel\n353 click exchangeBtn\n354 click shopTable/0/0\n355 click okBtn\n360 dump\n", 380));
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("todayTimeNumLabel [[3cadd2]今日通关次数    3/3]", dumps[0]);
				Assert.Contains("vipLevelUpMsg [[b0f5ff]贵族[ffdc73]2[b0f5ff]可增加副本每日通关次数上限[ffdc73]2[b0f5ff]次]", dumps[0]);
				Assert.Contains("nameLbl [[6cd950]小还丹]", dumps[1]);
				Assert.DoesNotContain("tcp: recv 24000", run.Log);
				Assert.Contains("tcp: recv 69149 [00]", run.Log);
				Assert.Contains("tcp: recv 69151 [00 00 3E 80 00 00 00 05]", run.Log);
			}
		}

		[Fact]
		public void XuanJiShopBuysTheShownGoodsAfterTheServerSendsANewList()
		{
			// After the purchase the server sends another shop (小回灵丹 in place of 小还丹); the
			// shop shown is not rebuilt, so its button buys 小还丹 again.
			using (JobRun run = new JobRun(XuanJi + "69151 69148 int:1 int:16001 int:5 int:20\n"))
			{
				run.Play("300 click mainUIFunctionButtons/BTN_HUODONG\n330 click rightArrowObjs\n331 click rightArrowObjs\n"
					+ "332 click in_106\n353 click exchangeBtn\n354 click shopTable/0/0\n355 click okBtn\n"
					+ "370 click shopTable/0/0\n371 click okBtn\n", 390);
				Assert.Equal(2, Regex.Matches(run.Log, "tcp: recv 69151 \\[00 00 3E 80 00 00 00 05\\]").Count);
				Assert.DoesNotContain("tcp: recv 69151 [00 00 3E 81", run.Log);
			}
		}

		[Fact]
		public void SmallMapOpensTheMapWhoseTapWalksTheHeroAndWhoseWorldMapRefusesAMapWithoutNpcs()
		{
			using (JobRun run = new JobRun(string.Empty))
			{
				string[] dumps = Dumps(run.Play("300 click smallMapPlane\n320 dump mapObj\n321 tap 700 360\n322 click mapObj\n"
					+ "323 tap 515 175\n324 click mapObj\n330 click worldMapBtn\n350 click map1002\n360 dump\n", 380));
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("map_1001(Clone)\n            hero\n", dumps[0]);
				// Tile (20, 30) to the tapped tile (30, 30), the only move (the world leaves taps
				// over a full-screen window alone); the blocked corner is refused.
				Assert.Contains("tcp: recv 11105 [02 00 14 00 1E 00 1E 00 1E", run.Log);
				Assert.Equal(1, run.Log.Split("tcp: recv 11105").Length - 1);
				Assert.Contains("Label [该位置无法到达]", dumps[1]);
				Assert.Contains("mapName [新手村]", dumps[1]);
				Assert.Contains("Label [暂未开放！]", dumps[1]);
			}
		}

		[Fact]
		public void WorldMapTransferWithoutCharmsOffersTheCharmsPriceAndSendsTheAutoPurchase()
		{
			// The transfer charm (item 72) priced at 10 diamonds; the bag holds none.
			using (JobRun run = new JobRun("10011 110010 int:1 int:72 int:10\n"))
			{
				string[] dumps = Dumps(run.Play("300 click smallMapPlane\n320 click worldMapBtn\n340 click map1001\n"
					+ "341 click npcListTable/1002\n342 click transBtn\n343 dump itemText\n344 click okBtn\n", 350));
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("itemText [您没有足够的传送符，是否花费10晶钻直接传送？]", dumps[0]);
				Assert.DoesNotContain("dialogObj", dumps[0]);
				// Map 1001, the smith's tile (24, 30), 1: buy the charm.
				Assert.Contains("tcp: recv 11008 [03 E9 00 18 00 1E 01]", run.Log);
			}
		}

		[Fact]
		public void FloatingTextBackKeyAndNoticeIconEachShowWhereTheCodeOpensThem()
		{
			using (JobRun run = new JobRun(Level + "10011 16001 int:0\n11105/05 14000 byte:1 int:1001 int:1 int:40 float:450\n"))
			{
				string[] dumps = Dumps(run.Play("250 joystick Joystick(Clone) 1 0 10\n255 dump offsetTran\n"
					+ "300 key Escape\n310 dump confirmButton\n311 click cancelButton\n"
					+ "312 click RedAndBlue/5\n320 dump itemText\n", 340));
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("offsetTran\n        40AddBlood [[ff2929]-50]", dumps[0]);
				dumps = new[] { dumps[1], dumps[2] };
				Assert.Contains("UI/AndroidBackWindow", dumps[0]);
				Assert.DoesNotContain("UI/AndroidBackWindow", dumps[1]);
				Assert.Contains("itemText [您的补给已不足，是否前往随身商店进行补给?]", dumps[1]);
			}
		}

		[Fact]
		public void FriendRequestsOfTheNoticeIconsAreAcceptedOneByOneIgnoredAndAcceptedAll()
		{
			// Ann, Bob and Cid add the hero after his move, Ann twice.
			string request = "11105/05 21030 int:{0} str:{1} byte:1 short:30 bool:0 bool:1 int:1 str:Town byte:0 byte:0\n";
			using (JobRun run = new JobRun(string.Format(request, 7101, "Ann") + string.Format(request, 7102, "Bob")
				+ string.Format(request, 7103, "Cid") + string.Format(request, 7101, "Ann")))
			{
				string[] dumps = Dumps(run.Play("250 joystick Joystick(Clone) 1 0 10\n300 dump tipIconList\n301 click Friend/0\n302 dump friendInfo\n"
					+ "303 click 0_7101/按钮/添加按钮\n304 click 1_7102/按钮/忽略按钮\n305 dump friendInfo\n306 click allAddBtn\n307 dump friendInfo\n", 320));
				Assert.DoesNotContain("Exception", run.Errors);
				// One request per player: Ann's second is not counted.
				Assert.Contains("Friend\n              0\n                count [3]", dumps[0]);
				Assert.Contains("好友名 [Ann]", dumps[1]);
				Assert.Contains("好友名 [Cid]", dumps[1]);
				Assert.DoesNotContain("好友名 [Ann]", dumps[2]);
				Assert.DoesNotContain("好友名 [Bob]", dumps[2]);
				Assert.Contains("2_7103", dumps[2]);
				Assert.DoesNotContain("2_7103", dumps[3]);
				// The open requests turn the joystick off; hiding them turns it on again.
				Assert.DoesNotContain("Joystick(Clone)", dumps[1]);
				Assert.Contains("Joystick(Clone)", dumps[3]);
				// Ann and Cid accepted; Bob ignored sends nothing.
				Assert.Contains("tcp: recv 21002 [01 00 00 1B BD]\ntcp: recv 21002 [01 00 00 1B BF]", run.Log);
				Assert.DoesNotContain("recv 21002 [01 00 00 1B BE]", run.Log);
			}
		}

		[Fact]
		public void ServerClosingAtTheHeartbeatShowsTheReconnectNoticeUntilTheServerGreetsAgain()
		{
			// The server closes the connection at the heartbeat (the empty payload prefix).
			using (JobRun run = new JobRun("40301/ close\n"))
			{
				string[] dumps = Dumps(run.Play("1000 dump \"UI/ReconnectWindow\"\n1150 dump messageAreaInfoList\n", 1200));
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("UI/ReconnectWindow", dumps[0]);
				Assert.DoesNotContain("UI/ReconnectWindow", dumps[1]);
				Assert.Contains("Label [服务器连接成功]", dumps[1]);
				// The client logs in again with its reconnect flag and re-enters the world.
				Assert.Contains("tcp: recv 40301 []\ntcp: closed by the server", run.Log);
				Assert.Contains("76 6D 01", run.Log);
				Assert.Equal(2, run.Log.Split("tcp: recv 10009 []").Length - 1);
			}
		}
	}
}
