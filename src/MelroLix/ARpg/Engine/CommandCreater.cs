using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Builds a fresh command of one CommandType; TCommandFactory keeps one creator per type.
    /// </summary>
    public delegate IEngineCommandDataPtr CommandCreater();
}
