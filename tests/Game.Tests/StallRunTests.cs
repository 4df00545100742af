using System;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The stall from the start, as stubs/Player/shops.input plays it: the
	/// stall list by pages, another player's stall and buying from it, the own stall with a good put
	/// up (once refused) and selling started; then the rules they rest on.
	/// </summary>
	public class StallRunTests
	{
		// Level 30 (14000); the backpack: bound healing pills at 101, tidied as it opens (16011), with
		// 3 unbound mana pills at 102 (16009).
		private const string Hero = "10011 14000 byte:1 int:1001 int:1 int:35 float:30\n"
			+ "10011 16007 int:40\n"
			+ "10011 16001 int:1 str:s1 int:16000 short:101 int:5 bool:1 int:0 int:0 int:0\n"
			+ "16017 16011 byte:0 int:1 str:s1 short:101 int:5 bool:0\n"
			+ "16017 16009 int:1 str:s2 int:16001 short:102 int:3 bool:0 int:0 int:0 int:0\n";

		// The list (100004): page 1 of 2 with Top's stall (2001), page 2 with Third's (2003). Top's stall
		// (100006): 5 healing pills in slot 1 for 500 gold.
		private const string Stalls = "100003/0001 100004 short:1 short:2 int:1 int:2001 str:Top\n"
			+ "100003/0002 100004 short:2 short:2 int:1 int:2003 str:Third\n"
			+ "100005/000007D1 100006 int:2001 str:Top bool:1 int:1 int:1 int:16000 int:5 byte:1 int:500\n"
			+ "100005/000003E9 100006 int:1001 str:Hero bool:0 int:0\n";

		private const string OpenStall = "500 click mainUIFunctionButtons/BTN_ROLE\n540 tapon beibao/button\n541 click MovieRightBtn\n"
			+ "600 click backpackButtons/baiTanBtn\n";

		[Fact]
		public void TheListsPagesLeadToAnotherPlayersStallWhoseGoodIsBought()
		{
			using (JobRun run = new JobRun(Hero + Stalls
				+ "100026/000007D100000001 100027 int:1 int:16000 int:4 byte:1 int:500\n"))
			{
				string dump = run.Play(OpenStall + "650 dump lListTable\n660 click lDownPageBtn\n690 dump lListTable\n700 click lUpPageBtn\n"
					+ "730 click lListTable/2001\n760 click tItemList/1/itemSprite\n790 dump buttons\n800 click TanWeiItemBuy\n"
					+ "820 dump tipBbuyItem\n830 click tipBbuyBtn\n870 dump tItemList\n", 890);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("2001 [Top]", dumps[0]);
				Assert.Contains("lpageTxt [1/2]", dumps[0]);
				Assert.Contains("2003 [Third]", dumps[1]);
				Assert.Contains("lpageTxt [2/2]", dumps[1]);
				Assert.Contains("tcp: recv 100003 [00 02]", run.Log);
				Assert.Contains("tcp: recv 100005 [00 00 07 D1]", run.Log);
				// Another's good: its tip offers the stall's buy, which opens the buy panel.
				Assert.Contains("TanWeiItemBuy", dumps[2]);
				Assert.Contains("tipBitemByCopperJg [500]", dumps[3]);
				Assert.Contains("tcp: recv 100026 [00 00 07 D1 00 00 00 01 00 00 00 01]", run.Log);
				Assert.Contains("itemName [小还丹 x4]", dumps[4]);
			}
		}

		[Fact]
		public void TheOwnStallPutsUpAnUnboundItemOnceThePriceIsAcceptedAndStartsSelling()
		{
			using (JobRun run = new JobRun(Hero + Stalls
				+ "100028/0066000000020100000064 12013 byte:1 byte:0 int:10010003 int:0 str:\"\"\n"
				+ "100028/0066000000020100000258 16005 short:102 int:1\n"
				+ "100028/0066000000020100000258 100029 int:1 int:16001 int:2 byte:1 int:600\n"
				+ "100007/01 100006 int:1001 str:Hero bool:1 int:1 int:1 int:16001 int:2 byte:1 int:600\n"))
			{
				string dump = run.Play(OpenStall + "650 click mPagle/mine\n690 dump tBackpack\n700 click tBackpackTable/102\n"
					+ "730 dump buttons\n740 click useNormalBtn\n760 type tipIJgInput 100\n761 type tipINumInput 2\n762 click tipIShellBtn\n"
					+ "790 dump messageAreaInfoList\n800 click tBackpackTable/102\n830 click useNormalBtn\n850 type tipIJgInput 600\n"
					+ "851 type tipINumInput 2\n852 click tipIShellBtn\n880 dump tanWeiPage\n890 click tStartBtn\n920 dump tanWeiPage\n", 940);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("tcp: recv 100005 [00 00 03 E9]", run.Log);
				// The unbound mana pills only; the bound healing pills stay out.
				Assert.Contains("102 [小回灵丹 x3]", dumps[0]);
				Assert.DoesNotContain("101 [", dumps[0]);
				Assert.Contains("Label [[b0f5ff]放置]", dumps[1]);
				Assert.Contains("tcp: recv 100028 [00 66 00 00 00 02 01 00 00 00 64]", run.Log);
				Assert.Contains("Label [金币金额最少500起步]", dumps[2]);
				Assert.Contains("itemName [小回灵丹 x2]", dumps[3]);
				Assert.Contains("102 [小回灵丹 x1]", dumps[3]);
				Assert.Contains("tcp: recv 100007 [01]", run.Log);
				Assert.Contains("tStopBtn", dumps[4]);
				Assert.DoesNotContain("tStartBtn", dumps[4]);
			}
		}

		[Fact]
		public void AGoodSoldOutLeavesTheStallAndAGoodPutUpJoinsOnlyTheOwnStall()
		{
			// The last pill bought (100027: none left); a put-up reply (100029) while Top's stall shows.
			using (JobRun run = new JobRun(Hero + Stalls
				+ "100026/000007D100000001 100027 int:1 int:16000 int:0 byte:1 int:500\n"
				+ "100026/000007D100000001 100029 int:2 int:16001 int:2 byte:1 int:600\n"))
			{
				string dump = run.Play(OpenStall + "650 click lListTable/2001\n680 dump tItemList\n690 click tItemList/1/otherPanel/buyBtn\n"
					+ "700 click tipBbuyBtn\n740 dump tanWeiPage\n", 760);
				string[] dumps = dump.Split(new[] { "\nMain\n" }, StringSplitOptions.None);
				Assert.DoesNotContain("Exception", run.Errors);
				Assert.Contains("itemName [小还丹 x5]", dumps[0]);
				Assert.Contains("tName [Top]", dumps[1]);
				Assert.DoesNotContain("itemName [", dumps[1]);
			}
		}
	}
}
