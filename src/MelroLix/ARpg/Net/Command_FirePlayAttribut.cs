/*
 * A CommandSys carrying the current fire's attributes to the logic classes.
 */
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    //异火-当前异火的属性
    public class Command_FirePlayAttribut : CommandSys {
        /// <summary>
        /// Unlike the list fields of the other fire commands, this starts null until it is
        /// assigned.
        /// </summary>
        public BFirePlayAttribut fireAttr;
    }
}
