/*
 * A CommandSys holding the initial fire info; attrList starts as an empty list.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    //异火-初始信息：当前异火类型与各异火的属性
    public class Command_FireInitAttribut : CommandSys {
        public int curFireType;
        public List<BFireInitAttribut> attrList = new List<BFireInitAttribut>();
    }
}
