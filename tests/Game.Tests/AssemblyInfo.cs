// The Unity stand-in's player loop and the game's managers are static: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// No test may reach the fixed address that the code names (WWWObjectManager's record URL):
	/// the Player's host table points it at this machine for every test.
	/// </summary>
	internal static class HostTable
	{
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Load()
		{
			UnityEngine.StandIn.Runtime.Hosts.Clear();
			Player.Program.LoadHosts(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "hosts.txt")));
		}
	}
}
