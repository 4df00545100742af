using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The selected enemy changed: the main window shows its name, level, hit points, occupation
    /// icon and buffs.
    /// </summary>
    public class UpdateMonsterInfoCommandData : BaseComandData
    {
        public int monsterPlayerId;
        public int monsterId;
        public int monsterType;
        public string monsterName;
        public int monsterLevel;
        public float monsterCurHP;
        public float monsterMaxHP;
        public int occupation;

        public UpdateMonsterInfoCommandData()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_RefreshTargetMonsterInfo; }
    }
}
