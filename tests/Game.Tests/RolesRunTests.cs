using System;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Creating and selecting a role, played from the start: the select page with two roles and the
	/// create page of a player without any (as stubs/GameServer/roles.txt and the roles and newrole
	/// inputs).
	/// </summary>
	public class RolesRunTests : IDisposable
	{
		// player1 has Hero (1001) and Mage (1002); newbie has none. An empty name is refused with
		// tip 10018; another name creates Newbie (1003, occupation 4), whose entry gets its own hero
		// data and attributes.
		private const string Roles = "114/0007706C6179657231 10002 byte:0 str:player1 byte:0 str:auth str:sign int:1 str:0 int:2 int:0 str:player1 double:0 str:code1 byte:0\n"
			+ "114/0007706C6179657231 10006 int:2 int:1001 byte:1 str:Hero short:10 byte:1 str:0,0,0 int:0 int:0 int:0 sbyte:0 long:0"
			+ " int:1002 byte:3 str:Mage short:25 byte:3 str:0,0,0 int:0 int:0 int:0 sbyte:0 long:0\n"
			+ "114/00066E6577626965 10002 byte:0 str:newbie byte:0 str:auth str:sign int:1 str:0 int:0 int:0 str:newbie double:0 str:code2 byte:0\n"
			+ "114/00066E6577626965 10006 int:0\n"
			+ "10015/0000 10016 byte:0 int:10018\n"
			+ "10015 10016 byte:1 int:1003 byte:4 str:Newbie short:1 byte:4 str:0,0,0 int:0\n"
			+ "10007/0000000003EB 10008 byte:1 int:0 int:1\n"
			+ "10007/0000000003EB 10022 int:1003 byte:4 str:Newbie short:1 short:5 byte:4 int:0 str:\"\" int:0 byte:0 short:0"
			+ " str:0,0,0 int:0 int:0 int:0 int:0 byte:0 byte:0\n"
			+ "10011 14000 byte:1 int:1003 int:4 int:9 float:500 int:40 float:500 int:10 float:100 int:41 float:100\n";

		private readonly JobRun run = new JobRun(Roles);

		public void Dispose()
		{
			run.Dispose();
		}

		[Fact]
		public void AnEmptySlotOpensTheCreatePageAndTheSecondRoleEntersWithItsId()
		{
			string output = run.PlayFromStart("1 type LoginPage/nameInput player1\n1 type LoginPage/pawInput secret\n"
				+ "1 click LoginPage/submitBtn\n1 click EnterGamePage/EnterGameBtn\n"
				+ "1 click SelectedWindowRoleBtns/Slot3/ToggleBtn\n1 dump createWindow/Window/ConfirmCreateBtn\n1 click BackBtn\n"
				+ "1 click SelectedWindowRoleBtns/Slot2/ToggleBtn\n1 click selectCharWindow/Window/enterBtn\n", 400);

			Assert.Contains("NameAndLevel [Mage Lv.25]", output);
			Assert.Contains("        Window\n          NameRandomBtn\n          ConfirmCreateBtn\n", output);
			// 10007: no account id, then role 1002.
			Assert.Contains("tcp: recv 10007 [00 00 00 00 03 EA ", run.Log);
			Assert.DoesNotContain("03 E9", run.Log);
		}

		[Fact]
		public void ANewPlayerGetsARandomNameIsRefusedAnEmptyOneAndEntersWithTheCreatedRole()
		{
			string output = run.PlayFromStart("1 type LoginPage/nameInput newbie\n1 type LoginPage/pawInput secret\n"
				+ "1 click LoginPage/submitBtn\n1 click EnterGamePage/EnterGameBtn\n"
				+ "300 click createWindow/Window/NameRandomBtn\n300 dump createWindow/Window/NameInputCtrl\n"
				+ "300 type createWindow/Window/NameInputCtrl\n300 click createWindow/Window/ConfirmCreateBtn\n"
				+ "310 dump createWindow/Window/NameInputCtrl\n"
				+ "320 type createWindow/Window/NameInputCtrl Newbie\n320 click createWindow/Window/ConfirmCreateBtn\n"
				+ "690 dump showType1/myLevelLbl\n", 700);

			Assert.Matches("NameInputCtrl \\[.+\\]", output);
			Assert.Contains("Label [角色名称必须多于2个字]", output);
			Assert.Contains("tcp: recv 10015 [00 00 ", run.Log);
			Assert.Contains("tcp: recv 10015 [00 06 4E 65 77 62 69 65 ", run.Log);
			Assert.Contains("tcp: recv 10007 [00 00 00 00 03 EB ", run.Log);
			// The world shows the created role, not login.txt's Hero.
			Assert.Contains("4name [Newbie]", output);
			Assert.Contains("myLevelLbl [[99e3ff]1]", output);
		}

		[Fact]
		public void ARoleOfOccupationThreeEntersWithItsBodyAndNamePlate()
		{
			// The hero's data names occupation 3 (model 2 of npclist).
			using (JobRun own = new JobRun("10007/ 10008 byte:1 int:0 int:1\n"
				+ "10007/ 10022 int:1001 byte:1 str:Hero short:10 short:5 byte:3 int:0 str:\"\" int:0 byte:0 short:0"
				+ " str:0,0,0 int:0 int:0 int:0 int:0 byte:0 byte:0\n"))
			{
				string output = own.Play("500 dump showType1/myLevelLbl\n", 510);

				Assert.Contains("  Sprite_Hero : 1001\n    player(Clone)\n", output);
				Assert.Contains("4name [Hero]", output);
			}
		}
	}
}
