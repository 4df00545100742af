using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A story movie starts or ends.
    /// </summary>
    public class MovieClipShowHide : BaseComandData
    {
        public MovieClipShowHide()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_MovieClipShowHide; }
    }
}
