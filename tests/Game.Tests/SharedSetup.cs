using System.Collections.Generic;
using System.Reflection;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;

namespace Game.Tests
{
	/// <summary>
	/// The game mode that the job tests drive. The program makes one game thread and one game
	/// mode, but every test that starts Main makes another, and the command manager is static and
	/// keeps the listeners of them all. So the mode an earlier test created is released, and only
	/// the newest object of each kind (the mode made last, its logic, the singletons) answers;
	/// pawns are made again by the test that needs them.
	/// </summary>
	internal static class SharedSetup
	{
		private static GameMode current;

		internal static GameMode FreshMode()
		{
			GameThread thread = TGameState.GetInst().GameThread;
			GameMode mode = thread != null ? thread.GameMoudle : TGameState.GetInst().GameMode ?? new GameMode(null, null);
			if (current != null && current != mode)
			{
				current.VRelease();
			}
			mode.VRelease();
			mode.Create(null);
			current = mode;
			Dictionary<int, List<IEngineCommandManager.CommandListenerDeleagate>> listeners =
				(Dictionary<int, List<IEngineCommandManager.CommandListenerDeleagate>>)typeof(CommandManager)
				.GetField("listeners", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CommandManager.GetIns());
			foreach (List<IEngineCommandManager.CommandListenerDeleagate> list in listeners.Values)
			{
				list.RemoveAll(d => d.Target is Actor || (d.Target is GameMode && d.Target != mode));
				// Newest first: an older listener of the same method on another object of its kind goes.
				for (int i = list.Count - 1; i > 0; i--)
				{
					IEngineCommandManager.CommandListenerDeleagate newer = list[i];
					for (int j = i - 1; j >= 0; j--)
					{
						IEngineCommandManager.CommandListenerDeleagate older = list[j];
						if (older.Target != null && newer.Target != null && older.Method == newer.Method
							&& older.Target.GetType() == newer.Target.GetType())
						{
							list.RemoveAt(j);
							i--;
						}
					}
				}
			}
			return mode;
		}
	}
}
