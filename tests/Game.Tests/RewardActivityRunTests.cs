using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The personal challenge run from the start (as the activities input's frames 3400 on): the
	/// activity window's cell, the challenge view, a map's levels, the star rewards, and the rules
	/// those paths rest on.
	/// </summary>
	public class RewardActivityRunTests
	{
		// The hero at level 40 (14000, key 35), the main window's buttons (19107) and the day's
		// activities (28002), which open the activity window: the bounty 3 of 10.
		private const string Hero = "10011 14000 byte:1 int:1001 int:1 int:35 float:40\n"
			+ "10011 19107 byte:1 byte:1 byte:1 byte:0 byte:1 byte:0 byte:1 byte:1 byte:1 byte:0 byte:0 byte:0\n"
			+ "28001 28002 int:1 int:14 int:2 int:3 int:10 int:0\n";

		// The challenge view (140110): easy 2 of 3, hard 1 of 2, 6 stars, a reward to take; map 0 from
		// level 30, map 100 (hard) from level 50. Map levels (140102): 81 with 3 stars and records, 82
		// with none. The star rewards (140112): none taken; reward 1 taken (140114).
		private const string Challenge = "140109 140110 int:2 int:3 int:1 int:2 int:6 int:1 int:2 int:0 int:6 int:30 int:100 int:0 int:50\n"
			+ "140101 140102 int:2 int:81 int:3 str:Lily int:95 int:110 int:82 int:0 str:\"\" int:0 int:0\n"
			+ "140111 140112 int:2 int:1 bool:0 int:2 bool:0\n"
			+ "140113 140114 int:1 int:0\n";

		private const string Open = "500 click mainUIFunctionButtons/BTN_HUODONG\n540 click wd_geren\n";

		[Fact]
		public void ChallengeCellOpensTheChallengeAndItsMapListsTheLevels()
		{
			// Entering the selected level asks for its instance (24000, 81); the script has no answer.
			using (JobRun run = new JobRun(Hero + Challenge))
			{
				string dump = run.Play(Open + "555 dump\n560 click map0/MapBtn\n580 click EnterBtn\n590 dump\n", 600);
				Assert.Contains("tcp: recv 140109 []", run.Log);
				Assert.Contains("tcp: recv 140101 [00 00 00 00]", run.Log);
				Assert.Contains("tcp: recv 24000 [00 00 00 51 00]", run.Log);
				Assert.Contains("ChallengeChanceNum [今日次数：2/3]", dump);
				Assert.Contains("GotStarsNum [6]", dump);
				Assert.Contains("BestServerPlayerNameAndScore [Lily 01:35]", dump);
				Assert.Contains("ThreeStarsRewardCondition [120秒]", dump);
				Assert.Contains("sweepBtn", dump);
			}
		}

		[Fact]
		public void StarRewardIsTakenOnceItsStarsAreReachedAndTheOtherSendsNothing()
		{
			// 6 stars reach reward 1 (5 stars), not reward 2 (15 stars).
			using (JobRun run = new JobRun(Hero + Challenge))
			{
				string dump = run.Play(Open + "560 click StarRewardBtn\n580 click 2/CanNotGetBtn\n581 click 1/GetBtn\n600 dump\n", 620);
				Assert.Contains("tcp: recv 140111 []", run.Log);
				Assert.Single(Regex.Matches(run.Log, "tcp: recv 140113"));
				Assert.Contains("tcp: recv 140113 [00 00 00 01]", run.Log);
				Assert.Matches(@"RewardDescription \[累计获得5颗星\]\s+GotBtnState", dump);
				Assert.Matches(@"RewardDescription \[累计获得15颗星\]\s+CanNotGetBtn", dump);
			}
		}

		[Fact]
		public void HardTabAsksForTheHardMapAndClosesAMapAboveTheLevel()
		{
			// Hard maps are the easy map's id + 100; here map 100 opens at level 30, so its button
			// asks for 100; with level 50 it is closed (CloseState).
			string open = "140109 140110 int:2 int:3 int:1 int:2 int:6 int:0 int:2 int:0 int:6 int:30 int:100 int:3 int:30\n";
			using (JobRun run = new JobRun(Hero + open))
			{
				run.Play(Open + "560 click HardDegreeBtn\n561 click map0/MapBtn\n", 600);
				Assert.Contains("tcp: recv 140101 [00 00 00 64]", run.Log);
			}
			using (JobRun run = new JobRun(Hero + Challenge))
			{
				string dump = run.Play(Open + "560 click HardDegreeBtn\n580 dump\n", 600);
				Assert.Contains("ChallengeChanceNum [今日次数：1/2]", dump);
				Assert.Matches(@"MapStarsNumLabel \[0\]\s+CloseState", dump);
			}
		}

		[Fact]
		public void AMapClosedOnTheHardTabKeepsTheMainPanel()
		{
			// Map 0 is open on the easy tab (its button listens) and closed on the hard one.
			using (JobRun run = new JobRun(Hero + Challenge))
			{
				string dump = run.Play(Open + "560 click HardDegreeBtn\n561 click map0/MapBtn\n580 dump\n", 600);
				Assert.DoesNotContain("tcp: recv 140101", run.Log);
				Assert.Contains("MainPanel", dump);
				Assert.DoesNotContain("SelectLevelPanel", dump);
			}
		}

		[Fact]
		public void ChoosingAnotherLevelMovesTheHighlight()
		{
			// Level 82 chosen: its row shows only the selected back, level 81's only the unselected.
			using (JobRun run = new JobRun(Hero + Challenge))
			{
				string dump = run.Play(Open + "560 click map0/MapBtn\n580 click 82/LevelBtn\n590 dump\n", 600);
				Assert.Matches(@"LevelName \[幽冥鬼窟二层\]\s+SelectedBG\s+StarsParent", dump);
				Assert.Matches(@"LevelName \[幽冥鬼窟一层\]\s+UnSelectedBG\s+StarsParent", dump);
				Assert.Contains("MyBestScore [---]", dump);
			}
		}
	}
}
