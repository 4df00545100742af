/*
 * Adds nothing to TLogicBase: no commands, listeners or message handling.
 */
namespace MelroLix.ARpg.Game
{
    public class UIEquipNetLogic : TLogicBase
    {
        public UIEquipNetLogic()
        {
        }
    }
}
