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
