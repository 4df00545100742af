using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A function button of the main window was clicked: indexId is the button, clickObj the
    /// button's GameObject. Each window opened from the main window listens for it.
    /// </summary>
    public class OnClickMainUIFunctionBtnEvent : BaseComandData
    {
        public int indexId;
        public GameObject clickObj;

        public OnClickMainUIFunctionBtnEvent()
            : base(0.0f)
        {
        }

        public override int VGetCommandType() { return (int)CommandType.eCmdType_EnterMainUIFuncationBtn; }
    }
}
