using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Engine commands the skill window listens to.
    /// </summary>
    public enum ControlledCommand
    {
        OnClickMainUIFunctionBtn = (int)CommandType.eCmdType_EnterMainUIFuncationBtn,
        LevelUp = (int)CommandType.eCmdType_UpdateSkillPanel,
    }
}
