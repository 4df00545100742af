using System;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shops family (issue 21) from the start, as stubs/Player/shops.input plays it: the ranking
	/// window, the top-up and VIP windows; then the rules they rest on.
	/// </summary>
	public class ShopsRunTests
	{
		// 26001: the level ranking (class 1) in two pages, own rank 5: Top (rank 1, role 2001), then
		// the hero's own row (rank 5, role 1001) on the last page; the fighting ranking (class 3) in
		// one page, the hero first.
		private const string Ranking = "26000/0101 26001 byte:1 int:0 short:5 short:0 short:1 short:2 int:0 int:0 int:0 int:1"
			+ " int:1 int:2001 str:Top int:80 int:0 byte:1\n"
			+ "26000/0102 26001 byte:1 int:0 short:5 short:0 short:2 short:2 int:0 int:0 int:0 int:1"
			+ " int:5 int:1001 str:Hero int:10 int:0 byte:1\n"
			+ "26000/03 26001 byte:3 int:0 short:1 short:0 short:1 short:1 int:0 int:0 int:0 int:2"
			+ " int:1 int:1001 str:Hero int:5200 int:0 byte:1 int:2 int:2001 str:Top int:4800 int:0 byte:1\n";

		// Level 30 (14000), the ranking fight open (19107), the daily window listing it (28002); its state (11213): rank
		// 12, 3 challenges, challenger Top (role 2001, rank 11) and attack 40/60; its ranking (class
		// 21); its honour shop's normal page (slot 1: 5 of item 16000 for 50 honour) and a purchase.
		private const string FengYun = "10011 14000 byte:1 int:1001 int:1 int:35 float:30\n"
			+ "10011 19107 byte:1 byte:1 byte:1 byte:0 byte:1 byte:0 byte:1 byte:1 byte:0 byte:0 byte:0 byte:0\n"
			+ "28001 28002 int:1 int:21 int:2 int:1 int:5 int:0\n"
			+ "11212 11213 int:12 int:3 bool:0 bool:0 int:300 int:2 int:450 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0"
			+ " int:1 int:2001 str:Top byte:1 int:11 int:5000 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:1 int:1 float:40 float:60\n"
			+ "26000/15 26001 byte:21 int:0 short:12 short:0 short:1 short:1 int:0 int:0 int:0 int:1 int:11 int:2001 str:Top int:5000 int:0 byte:1\n"
			+ "100499 100500 byte:1 int:120 byte:1 str:21:00 int:20 int:1 int:1 int:16000 int:5 int:50 byte:3 bool:1\n"
			+ "100501 100502 byte:1 short:1 int:16000 int:70\n";

		// 110001 with the hero's attributes: VIP 1 with 60 experience, 3 levels, level 1's gift bought
		// or not; 66054: goods 1 and 2 not bought yet.
		private static string Vip(bool giftBought)
		{
			return "10011 110001 short:1 int:60 byte:3 bool:1 bool:" + (giftBought ? "1" : "0") + " bool:0 bool:0 bool:0 bool:0\n"
				+ "10011 66054 str:1,2\n";
		}

		[Fact]
		public void RankingWindowShowsTheListsByTypeItsPagesTheOwnRowAndAsksForAPlayer()
		{
			using (JobRun run = new JobRun(Ranking))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_PHB\n"
					+ "520 click moreBtnParentObj/moreBtnObj\n540 dump rankingItemUItable\n"
					+ "550 click childTabObjList/0_101\n570 dump rankingItemUItable\n"
					+ "580 click rankingItemUItable/1001/childObj\n590 click 1001/childOpenObj/2001\n", 620);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				// Both pages of the level ranking, the own row marked; the last page hides "more".
				Assert.Contains("playerNameLbl [Top]", dumps[0]);
				Assert.Contains("rankingIdLbl [[ffdc73]5]", dumps[0]);
				Assert.Contains("rankingValueTitleNameLbl [[b0f5ff]级别]", dumps[0]);
				Assert.Contains("myRankingLbl [[3cadd2]我的排名  5]", dumps[0]);
				Assert.DoesNotContain("moreBtnObj", dumps[0]);
				// The fighting ranking replaces the rows with its own.
				Assert.Contains("rankingValueTitleNameLbl [[b0f5ff]战力]", dumps[1]);
				Assert.Contains("valueLbl [[ffdc73]5200]", dumps[1]);
				Assert.DoesNotContain("valueLbl [80]", dumps[1]);
				// Another player's row: the details button asks for role 2001.
				Assert.Contains("tcp: recv 26000 [01 01]", run.Log);
				Assert.Contains("tcp: recv 26000 [01 02]", run.Log);
				Assert.Contains("tcp: recv 26000 [03 01]", run.Log);
				Assert.Contains("tcp: recv 25005 [00 00 07 D1 00 00 00 00]", run.Log);
			}
		}

		[Fact]
		public void RankingFightShowsItsStateItsRankingAndItsHonourShopSellsASlot()
		{
			using (JobRun run = new JobRun(FengYun))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_HUODONG\n520 click wholeDayActivitiesObjs/wd_21\n"
					+ "550 dump playerListParentObj\n560 click fengYunBangBtnObj\n580 dump rankingItemUItable\n590 click goBackBtnObj\n"
					+ "610 click fengYunShopEntrance\n630 click goodsContainer/1/buy/redeemBtnObj\n650 dump goodsContainer\n", 670);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.Contains("myRankLbl [[b0f5ff]我的排名：12]", dumps[0]);
				Assert.Contains("challengeNumLbl [[b0f5ff]挑战次数：3/10 ]", dumps[0]);
				Assert.Contains("attackLbl [[b0f5ff]攻击 40/60]", dumps[0]);
				Assert.Contains("playerNameLbl [[3cadd2]Top]", dumps[0]);
				// Its ranking in the ranking window's FengYun tab, the hero not in it.
				Assert.Contains("tcp: recv 26000 [15 01]", run.Log);
				Assert.Contains("nameLbl [[6cd950]FengYun]", dumps[1]);
				Assert.Contains("myRankingLbl [[3cadd2]我的排名  12]", dumps[1]);
				// The shop's slot 1 (item 16000's name from the table) bought: redeemed, honour 70.
				Assert.Contains("tcp: recv 100499 [01]", run.Log);
				Assert.Contains("tcp: recv 100501 [01 00 01 00 00 3E 80]", run.Log);
				Assert.Contains("nameLbl [[6cd950]小还丹]", dumps[2]);
				Assert.Contains("redeemedObj", dumps[2]);
				Assert.Contains("honourPoint [70]", dumps[2]);
			}
		}

		[Fact]
		public void TopUpLeadsToTheDiamondGoodsWhosePurchaseStaysUnpaidAndToTheVipLevels()
		{
			using (JobRun run = new JobRun(Vip(false)))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_CHONGZHI\n520 click debarkData/B_button\n"
					+ "530 click debarkPanel/debarkGetButton\n560 dump diamondGoodsTable\n"
					+ "570 click diamondGoodsTable/1\n600 dump vipExpPanel\n610 click vipToggleButton\n630 dump vipPanel\n", 650);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				// The goods of gameparams chargeData, the first-purchase bonus of goods 2 not bought yet.
				Assert.Contains("diamondCountLabel [[ffdc73]980晶钻]", dumps[0]);
				Assert.Contains("priceLabel [VND 30]", dumps[0]);
				Assert.Contains("presentDiamondCountLabel [[ffdc73]300晶钻]", dumps[0]);
				// Goods 2, the default platform, one; nothing paid, nothing granted.
				Assert.Contains("tcp: recv 33005 [00 00 00 02 00 00 00 00 00 00 00 01]", run.Log);
				Assert.Contains("vipExpPercent [60/100]", dumps[1]);
				// VIP 1 of 3: its privileges and gift from the VIP table, its price and buy button.
				Assert.Contains("说明 [打坐经验提高10%]", dumps[2]);
				Assert.Contains("isOpenLabel [[ffdc73]已激活]", dumps[2]);
				Assert.Contains("vipGiftCostLabel [50]", dumps[2]);
				Assert.Contains("purchaseVipGiftButton", dumps[2]);
			}
		}

		[Fact]
		public void ABoughtVipGiftShowsTheBoughtMarkWithoutPrice()
		{
			// Level 1 reads the first bought flag (VipWindowManager.IsPurchasedGiftByLevel).
			using (JobRun run = new JobRun(Vip(true)))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_CHONGZHI\n520 click debarkData/B_button\n"
					+ "530 click debarkPanel/debarkGetButton\n550 click vipToggleButton\n570 dump vipPanel\n", 590);
				Assert.Contains("purchasedVipGiftButton", dump);
				Assert.DoesNotContain("purchaseVipGiftButton", dump);
				Assert.DoesNotContain("vipGiftCostLabel", dump);
			}
		}
	}
}
