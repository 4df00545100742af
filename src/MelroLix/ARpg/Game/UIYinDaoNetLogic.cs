/*
 * Declares a TLogicBase subclass with only an empty constructor and nothing else of its own.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
	public class UIYinDaoNetLogic : TLogicBase
	{
		public UIYinDaoNetLogic()
		{
		}
	}
}
