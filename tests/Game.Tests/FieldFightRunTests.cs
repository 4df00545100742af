using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The field fight run from the start (as the field fight section of stubs/Player/activities.input
	/// does): onto the field fight line from the map's line buttons, the fight there, the result
	/// window's final ranking, and leaving; into it from the field fight window (its map points, their
	/// dialogs and the transfer); and the rules those paths rest on.
	/// </summary>
	public class FieldFightRunTests
	{
		// Lines 1 and 2 (10004); line 2 is answered by the field fight's second confirmation (11016)
		// and, as its confirmation sends the same request, by the change: line 100, the field fight
		// line, with line 1 left.
		private const string Lines = "10011 10004 str:127.0.0.1 str:8081 int:2 byte:1 str:L1 int:10 byte:2 str:L2 int:300\n"
			+ "10109/0201 11016 byte:1 int:100\n"
			+ "10109/0201 10110 byte:1 byte:100\n"
			+ "10109/0201 10004 str:127.0.0.1 str:8081 int:1 byte:1 str:L1 int:10\n";

		// The hero's way onto the field fight line: the map, line 2, the confirmation (the repeated one
		// cancelled), the map closed.
		private const string Enter = "500 click smallMapPlane\n520 click serverLineBtnList/2\n530 click okBtn\n"
			+ "535 click \"UI/CommonconfirmWindow\"/cancelBtn\n545 click closeBtnObj\n";

		// The field fight's state (91010) for the map's request on the field fight line (91009 with 0).
		private static string State(int fightState)
		{
			return "91009/00 91010 long:0 long:0 long:0 byte:" + fightState + " int:0\n";
		}

		[Fact]
		public void FieldFightLineIsEnteredRefusesActivitiesAndQuittingInCombatAndIsLeft()
		{
			// The hero fights on entering (15111 in action) and no longer after the map's request.
			string script = Lines + "10109/0201 15111 int:1001 byte:0 bool:1\n91009/00 15111 int:1001 byte:0 bool:0\n"
				+ "10109/0101 10110 byte:1 byte:1\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play(Enter + "560 dump mainUIFunctionButtons\n565 click mainUIFunctionButtons/BTN_HUODONG\n"
					+ "570 click mainUIFunctionButtons/BTN_QUITFIELDFIGHT\n575 click smallMapPlane\n590 click closeBtnObj\n"
					+ "600 click mainUIFunctionButtons/BTN_QUITFIELDFIGHT\n610 click okBtn\n630 dump\n", 650);
				Assert.Contains("tcp: recv 10109 [02 01]", run.Log);
				Assert.Contains("BTN_QUITFIELDFIGHT", dump);
				Assert.Contains("Label [您正在野外争夺中，无法参与日常活动]", dump);
				Assert.Contains("Label [战斗状态中，无法直接退出野外争夺]", dump);
				Assert.Contains("tcp: recv 10109 [01 01]", run.Log);
				Assert.Equal(3, Regex.Matches(run.Log, "tcp: sent 10110 for 10109").Count);
				Assert.DoesNotContain("BTN_QUITFIELDFIGHT", dump.Substring(dump.LastIndexOf("UI Root")));
			}
		}

		[Fact]
		public void FightOverOpensTheResultWithTheMapsFinalRanking()
		{
			string script = Lines + State(2) + "91007 91008 int:1001 byte:2 byte:0 int:2 byte:1 str:Sky int:3200 str:Lily int:860"
				+ " byte:1 int:45 byte:2 str:Star int:2100 str:Mo int:540 byte:2 int:42\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play(Enter + "560 click smallMapPlane\n590 dump \"UI/FieldFightCalcWindow\"\n", 600);
				Assert.Contains("tcp: recv 91009 [00]", run.Log);
				Assert.Contains("tcp: recv 91007 [00 00 03 E9]", run.Log);
				Assert.Contains("titleNameLbl [新手村-最终排名]", dump);
				Assert.Matches(@"rankingLbl \[\[3cadd2\]1\]\s+jiaZuNameLbl \[\[3cadd2\]Sky\]\s+jiaZuScoreLbl \[\[3cadd2\]3200\]"
					+ @"\s+jiaZuStarMemberLbl \[\[3cadd2\]Lily\]\s+memberScoreLbl \[\[3cadd2\]860\]", dump);
				Assert.Matches(@"rankingLbl \[\[3cadd2\]3\]\s+jiaZuNameLbl \[\[3cadd2\]\]", dump);
			}
		}

		[Fact]
		public void FightNotOverOpensNoResult()
		{
			using (JobRun run = new JobRun(Lines + State(1)))
			{
				string dump = run.Play(Enter + "560 click smallMapPlane\n590 dump\n", 600);
				Assert.Contains("tcp: sent 91010 for 91009", run.Log);
				Assert.DoesNotContain("recv 91007", run.Log);
				Assert.DoesNotContain("UI/FieldFightCalcWindow", dump);
			}
		}

		// The field fight window's state (91002 for 91001: fighting, map 78 with a family) and the bag's
		// transfer charms (16001); the transfer to map 78 (11008) puts the hero on line 2 there.
		private const string Window = "91001 16001 int:1 str:u72 int:72 short:110 int:3 bool:1 int:0 int:0 int:0\n"
			+ "91001 91002 long:0 long:1800000 long:0 byte:1 int:1 int:78 byte:1 byte:0 int:1 byte:1 str:Sky int:3200 str:Lily"
			+ " int:860 byte:1 int:45\n"
			+ "11008/004E 10110 byte:1 byte:2\n11008/004E 10010 byte:0 int:78 short:20 short:30\n";

		// The window from the main window's button, map 78's point, its go button and the transfer.
		private const string Go = "500 click mainUIFunctionButtons/BTN_YEWAI\n530 click point78\n535 dump\n"
			+ "540 click goToDialogUI/currentObj/goToBtn\n545 click moveDialogUI/current/transBtn\n";

		[Fact]
		public void FieldFightWindowShowsTheMapsAndItsTransferTakesTheHeroOntoTheFieldFightLine()
		{
			using (JobRun run = new JobRun(Lines + Window))
			{
				string dump = run.Play(Go + "640 click okBtn\n670 dump mainUIFunctionButtons\n", 680);
				Assert.Contains("tcp: recv 91001 []", run.Log);
				Assert.Contains("fightTitleLbl [争夺中]", dump);
				Assert.Contains("noticeFightTimeLbl [剩余时间：00:30:00]", dump);
				Assert.Contains("nameLbl [玛哈尔雅 争夺中]", dump);
				Assert.Contains("nameLbl [石化平原 未开始]", dump);
				Assert.Matches(@"titleLbl \[玛哈尔雅\][\s\S]*r1 \[1\. Sky\]", dump);
				Assert.Contains("tcp: recv 11008 [00 4E 00 14 00 1E 00]", run.Log);
				Assert.Equal(2, Regex.Matches(run.Log, @"tcp: recv 10109 \[02 01\]").Count);
				Assert.Contains("BTN_QUITFIELDFIGHT", dump.Substring(dump.LastIndexOf("UI Root")));
			}
		}

		[Fact]
		public void FieldFightStartChangesTheLineOnlyOnce()
		{
			// Leaving the field fight line, the server puts the hero on map 78 again: with the start used
			// up, entering it asks for no line.
			string script = Lines + Window + "10109/0101 10110 byte:1 byte:1\n10109/0101 10010 byte:0 int:78 short:20 short:30\n";
			using (JobRun run = new JobRun(script))
			{
				run.Play(Go + "640 click okBtn\n645 click \"UI/CommonconfirmWindow\"/cancelBtn\n660 click mainUIFunctionButtons/BTN_QUITFIELDFIGHT\n"
					+ "670 click okBtn\n760 dump\n", 770);
				Assert.Single(Regex.Matches(run.Log, @"tcp: recv 10109 \[01 01\]"));
				Assert.Contains("tcp: sent 10010 for 10109", run.Log);
				Assert.Equal(3, Regex.Matches(run.Log, "tcp: recv 10011").Count);
				Assert.Equal(2, Regex.Matches(run.Log, @"tcp: recv 10109 \[02 01\]").Count);
			}
		}

		[Fact]
		public void FieldFightWindowsTransferWithoutCharmsOffersThePurchaseWhoseOkGoesBuying()
		{
			// No charm in the bag: the purchase is priced from product 72 (110010); its OK starts the
			// field fight, which asks on entering map 78 for its line's field fight form.
			string script = "10011 110010 int:1 int:72 int:10\n"
				+ "11008/004E 10110 byte:1 byte:2\n11008/004E 10010 byte:0 int:78 short:20 short:30\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play(Go + "550 dump \"UI/CommonconfirmWindow\"\n555 click okBtn\n", 590);
				Assert.Contains("itemText [您没有足够的传送符，是否花费10晶钻直接传送？]", dump);
				Assert.Contains("tcp: recv 11008 [00 4E 00 14 00 1E 01]", run.Log);
				Assert.Contains("tcp: recv 10109 [02 01]", run.Log);
			}
		}

		[Fact]
		public void FieldFightWindowsTransferEntersMap79()
		{
			// Map 79's blocks, jumps and areas are read on entering it; entered, the started field fight
			// asks for its line's field fight form.
			string script = "91001 16001 int:1 str:u72 int:72 short:110 int:3 bool:1 int:0 int:0 int:0\n"
				+ "11008/004F 10110 byte:1 byte:2\n11008/004F 10010 byte:0 int:79 short:20 short:30\n";
			using (JobRun run = new JobRun(script))
			{
				string dump = run.Play("500 click mainUIFunctionButtons/BTN_YEWAI\n530 click point79\n540 click goToDialogUI/currentObj/goToBtn\n"
					+ "545 click moveDialogUI/current/transBtn\n700 dump\n", 710);
				Assert.Contains("tcp: recv 11008 [00 4F 00 14 00 1E 00]", run.Log);
				Assert.Contains("tcp: recv 10109 [02 01]", run.Log);
				Assert.DoesNotContain("UI/LoadingWindow", dump);
			}
		}

		[Fact]
		public void MapShowsAButtonForEachOfThreeLines()
		{
			using (JobRun run = new JobRun("10011 10004 str:127.0.0.1 str:8081 int:3 byte:1 str:L1 int:10 byte:2 str:L2 int:300 byte:3 str:L3 int:600\n"))
			{
				string dump = run.Play("500 click smallMapPlane\n520 dump\n", 530);
				Assert.Matches(@"serverLineBtnList\s+1\s+Checkground\s+线路情况\s+畅通\s+2\s+线路情况\s+拥挤\s+3\s+线路情况\s+繁忙", dump);
			}
		}

		[Fact]
		public void ConfirmedLineChangeSendsTheChosenLine()
		{
			using (JobRun run = new JobRun(Lines))
			{
				run.Play("500 click smallMapPlane\n520 click serverLineBtnList/2\n530 click okBtn\n", 545);
				Assert.Equal(2, Regex.Matches(run.Log, @"tcp: recv 10109 \[02 01\]").Count);
			}
		}
	}
}
