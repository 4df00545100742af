using System;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shops family from the start, as stubs/Player/shops.input plays it: the ranking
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
			+ " int:1 int:1001 str:Hero int:5200 int:0 byte:1 int:2 int:2001 str:Top int:4800 int:0 byte:1\n"
			+ "25005/000007D1 25006 int:2001 str:Top int:80 byte:1 int:4800 int:2 int:9 float:500 int:1 float:40\n";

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

		// The drug seller 1103 (function 2 in the NPC table) beside the hero (11202); its shop (25001):
		// group 1 the healing pill, group 2 the healing and mana pills; a purchase puts a sixth pill in
		// backpack cell 101 (16005). The backpack: five healing pills at 101, tidied as it opens.
		private const string Backpack = "10011 16007 int:40\n"
			+ "10011 16001 int:1 str:s1 int:16000 short:101 int:5 bool:1 int:0 int:0 int:0\n"
			+ "16017 16011 byte:0 int:1 str:s1 short:101 int:5 bool:0\n";

		private const string NpcShop = Backpack + "65002 11202 int:5103 int:1103 short:20 short:30\n"
			+ "25000/0000044F 25001 int:1103 byte:2 int:2 int:1 int:1 int:16000 int:2 int:2 int:16000 int:16001\n"
			+ "25002/0002 16005 short:101 int:6\n";

		// The hero's money (16012): diamonds, gold, stored gold, gift money, no magic energies, crystal
		// points, bound diamonds, honour, bound gold.
		private static string Money(int diamonds, int gold)
		{
			return " 16012 int:" + diamonds + " int:" + gold + " int:0 int:0 int:0 int:0 int:0 int:0 int:0\n";
		}

		// Level 30 (14000) with 100 diamonds; the carried shop's goods (100402): cell 1 a gift of a
		// healing pill (gold, 0), cell 2 five mana pills for 300 diamonds, cell 3 sold out, cell 4 a mana
		// pill for 50 diamonds; cell 1 bought (100405), cell 2 refused for too few diamonds (tip 16003),
		// cell 4 bought.
		private const string CarriedShop = Backpack + "10011 14000 byte:1 int:1001 int:1 int:35 float:30\n"
			+ "100400 100402 byte:1 int:2 int:20 byte:1 str:21:00 int:4 int:1 int:16000 int:1 int:0 byte:1 bool:1"
			+ " int:2 int:16001 int:5 int:300 byte:2 bool:1 int:3 int:16000 int:5 int:50 byte:1 bool:0"
			+ " int:4 int:16001 int:1 int:50 byte:2 bool:1\n"
			+ "100404/00000001 100405 byte:1\n"
			+ "100404/00000002 12013 byte:1 byte:0 int:16003 int:0 str:\"\"\n"
			+ "100404/00000004 100405 byte:1\n";

		// The way into the backpack: the role button, the role window's backpack icon and its right
		// button.
		private const string OpenBackpack = "500 click mainUIFunctionButtons/BTN_ROLE\n540 tapon beibao/button\n541 click MovieRightBtn\n";

		// 110001 with the hero's attributes: VIP 1 with 60 experience, 3 levels, level 1's gift not
		// bought; 66054: goods 1 and 2 not bought yet.
		private const string Vip = "10011 110001 short:1 int:60 byte:3 bool:1 bool:0 bool:0 bool:0 bool:0 bool:0\n"
			+ "10011 66054 str:1,2\n";

		[Fact]
		public void RankingWindowShowsTheListsByTypeItsPagesTheOwnRowAndAsksForAPlayer()
		{
			using (JobRun run = new JobRun(Ranking))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_PHB\n"
					+ "520 click moreBtnParentObj/moreBtnObj\n540 dump rankingItemUItable\n"
					+ "550 click childTabObjList/0_101\n570 dump rankingItemUItable\n"
					+ "580 click rankingItemUItable/1001/childObj\n590 click 1001/childOpenObj/2001\n620 dump otherPlayerPanel\n", 640);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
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
				// His answer (25006) opens the backpack window on his page.
				Assert.Contains("name [Top]", dumps[2]);
				Assert.Contains("lv [80]", dumps[2]);
				Assert.Contains("OtherBattlePowerMix [4800]", dumps[2]);
				Assert.Contains("Label [[3cadd2]攻击  [b0f5ff]40]", dumps[2]);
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
				Assert.DoesNotContain("Exception", run.Errors);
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
		public void NpcShopSellsItsGroupsAtTheAmountTheMoneyBuys()
		{
			using (JobRun run = new JobRun(NpcShop))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_NPCTALKBTN\n540 dump menu_list\n550 click menu_list/药品商人2\n"
					+ "650 dump itemList/0\n660 click buyShellSelectUitable/0\n700 click itemList/0/open/addBtn\n"
					+ "701 click itemList/0/open/addBtn\n720 dump itemList\n730 click itemList/0/open/buyBtn\n750 click okBtn\n"
					+ "790 dump itemTable/101\n", 820);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("m_aNpcName [药店老板]", dumps[0]);
				Assert.Contains("name [药品商人]", dumps[0]);
				Assert.Contains("tcp: recv 25000 [00 00 04 4F 02]", run.Log);
				// Shop type 2 shows the second group; the first tab the first group.
				Assert.Contains("itemName [小回灵丹]", dumps[1]);
				Assert.DoesNotContain("itemName [小回灵丹]", dumps[2]);
				// No gold: plus keeps the amount at 1, the total at one price.
				Assert.Contains("zongJia [10 ]", dumps[2]);
				Assert.Contains("tcp: recv 25002 [00 02 00 00 3E 80 00 00 00 01 00]", run.Log);
				Assert.Contains("itemNum [6]", dumps[3]);
			}
		}

		[Fact]
		public void CarriedShopBuysARefusedOneAndLeadsToTheStall()
		{
			using (JobRun run = new JobRun(CarriedShop + "10011" + Money(100, 0)))
			{
				string dump = run.Play(OpenBackpack + "600 click backpackButtons/shopBtn\n680 dump itemList/2\n"
					+ "690 click itemList/2/body/wholeItemColliderObj\n695 dump messageAreaInfoList\n700 click itemList/0/body/wholeItemColliderObj\n710 click okBtn\n"
					+ "750 click itemList/1/body/wholeItemColliderObj\n760 click okBtn\n770 click itemList/3/body/wholeItemColliderObj\n775 click okBtn\n"
					+ "790 click storageBtn\n800 dump messageAreaInfoList\n810 click baiTanBtn\n850 dump\n", 870);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
				// 100 diamonds: the gift's price and the single mana pill's 50 blue, the five pills'
				// 300 red; the third sold out.
				Assert.Contains("consumePriceLbl [[b0f5ff]0]", dumps[0]);
				Assert.Contains("consumePriceLbl [[FF4242]300]", dumps[0]);
				Assert.Contains("consumePriceLbl [[b0f5ff]50]", dumps[0]);
				Assert.Contains("soldOutIcon", dumps[0]);
				Assert.Contains("tcp: recv 100400 [01]", run.Log);
				Assert.Contains("tcp: recv 100404 [00 00 00 01 00 00 3E 80 01]", run.Log);
				Assert.Contains("tcp: recv 100404 [00 00 00 02 00 00 3E 81 01]", run.Log);
				Assert.Contains("tcp: recv 100404 [00 00 00 04 00 00 3E 81 01]", run.Log);
				Assert.Contains("Label [没有库存了]", dumps[1]);
				Assert.Contains("Label [晶钻不足]", dumps[2]);
				Assert.Contains("Label [该功能45级开启！]", dumps[2]);
				// The stall window in the frame, the shop gone.
				Assert.Contains("    UI/BaitanWindow\n", dumps[3]);
				Assert.DoesNotContain("UI/SuishenshopWindow", dumps[3]);
			}
		}

		[Fact]
		public void TheServersMoneyCapsTheNpcShopsAmountAndItsUpdateReachesTheShop()
		{
			// 25 gold buy two pills at 10; after the purchase the server leaves 5, which buy none.
			using (JobRun run = new JobRun(NpcShop + "10011" + Money(0, 25) + "25002/0002" + Money(0, 5)))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_NPCTALKBTN\n550 click menu_list/药品商人2\n"
					+ "650 click buyShellSelectUitable/0\n700 click itemList/0/open/addBtn\n701 click itemList/0/open/addBtn\n"
					+ "720 dump itemList\n730 click itemList/0/open/buyBtn\n750 click okBtn\n790 dump itemList\n", 810);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("copperLabel [25]", dumps[0]);
				Assert.Contains("zongJia [20 ]", dumps[0]);
				Assert.Contains("tcp: recv 25002 [00 02 00 00 3E 80 00 00 00 02 00]", run.Log);
				// The money left reaches the open shop (command 99): the amount falls back to 1.
				Assert.Contains("zongJia [10 ]", dumps[1]);
			}
		}

		[Fact]
		public void BelowTheirLevelsTheBackpacksShopAndStallButtonsOnlySaySo()
		{
			// The hero is level 10: the shop opens from 20, the stall from 30.
			using (JobRun run = new JobRun(Backpack))
			{
				string dump = run.Play(OpenBackpack + "600 click backpackButtons/shopBtn\n610 click backpackButtons/baiTanBtn\n"
					+ "620 dump messageAreaInfoList\n", 640);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("Label [普通商店20级开启]", dump);
				Assert.Contains("Label [30级开启]", dump);
				Assert.DoesNotContain("tcp: recv 100400", run.Log);
				Assert.DoesNotContain("UI/BaitanWindow", dump);
			}
		}

		[Fact]
		public void TopUpLeadsToTheDiamondGoodsWhosePurchaseStaysUnpaidAndToTheVipLevels()
		{
			using (JobRun run = new JobRun(Vip))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_CHONGZHI\n510 click firstData/B_button\n"
					+ "512 dump firstPanel\n514 click firstPanel/firstButton\n516 click firstPanel/firstButton\n520 click debarkData/B_button\n"
					+ "530 click debarkPanel/debarkGetButton\n560 dump diamondGoodsTable\n"
					+ "570 click diamondGoodsTable/1\n600 dump vipExpPanel\n610 click vipToggleButton\n630 dump vipPanel\n", 650);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
				// The first top-up tab: no message sets its state, so it is claimable (0): the tab's red
				// point and the claim button; the claim asks for pack 5 once, a second click sends nothing.
				Assert.Contains("B_Point", dumps[0]);
				Assert.Contains("buttonText [领取]", dumps[0]);
				Assert.Single(run.Log.Split('\n'), l => l.Contains("tcp: recv 66002 [05]"));
				// The goods of gameparams chargeData, the first-purchase bonus of goods 2 not bought yet.
				Assert.Contains("diamondCountLabel [[ffdc73]980晶钻]", dumps[1]);
				Assert.Contains("priceLabel [VND 30]", dumps[1]);
				Assert.Contains("presentDiamondCountLabel [[ffdc73]300晶钻]", dumps[1]);
				// Goods 2, the default platform, one; nothing paid, nothing granted.
				Assert.Contains("tcp: recv 33005 [00 00 00 02 00 00 00 00 00 00 00 01]", run.Log);
				Assert.Contains("vipExpPercent [60/100]", dumps[2]);
				// VIP 1 of 3: its privileges and gift from the VIP table, its price and buy button.
				Assert.Contains("说明 [打坐经验提高10%]", dumps[3]);
				Assert.Contains("isOpenLabel [[ffdc73]已激活]", dumps[3]);
				Assert.Contains("vipGiftCostLabel [50]", dumps[3]);
				Assert.Contains("purchaseVipGiftButton", dumps[3]);
			}
		}

		[Fact]
		public void TheCentredVipLevelsGiftIsBoughtAndThenShowsTheBoughtMarkWithoutPrice()
		{
			// The VIP page centres level 1's plate, which selects it; its gift is bought (110002) and
			// the server's VIP info marks it (level 1 reads the first bought flag).
			string bought = "110002/0001 110001 short:1 int:60 byte:3 bool:1 bool:1 bool:0 bool:0 bool:0 bool:0\n";
			using (JobRun run = new JobRun(Vip + bought))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_CHONGZHI\n520 click debarkData/B_button\n"
					+ "530 click debarkPanel/debarkGetButton\n550 click vipToggleButton\n560 dump vipPanel\n"
					+ "570 click purchaseVipGiftButton\n590 dump vipPanel\n", 610);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("selectedSign", dumps[0]);
				Assert.Contains("tcp: recv 110002 [00 01]", run.Log);
				Assert.Contains("purchasedVipGiftButton", dumps[1]);
				Assert.DoesNotContain("purchaseVipGiftButton", dumps[1]);
				Assert.DoesNotContain("vipGiftCostLabel", dumps[1]);
			}
		}
	}
}
