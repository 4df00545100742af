/*
 * Declares camera working modes and two camera type enums whose kinds share some numbers but not
 * all.
 */
using UnityEngine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Lib
{
    /// <summary>
    /// 摄像机工作模式
    /// </summary>
    public enum CameraMode
    {
        ENUM_EDITORMODE		= 0,			// 编辑器中调用模式
        ENUM_GAMEMODE		= 1,			// 游戏中游戏模式
    }

    public enum ECameraModeType
    {
        eCMType_None = 0,
        eCMType_3rd = 1,
        eCMType_God = 2,
        eCMType_Free = 3,
        eCMType_NPC = 4,
        eCMType_Story = 5,
        eCMType_Shake = 6,

    }

    //添加兼容代码,和引擎的类型冲突.
    public enum ECamera_type
    {
        e_3rd = 1,
        /// <summary>
        /// Story and shake match (5, 6) in both enums, but free differs: eCMType_Free is 3 while
        /// e_freeCamera is 2.
        /// </summary>
        e_freeCamera=2,
        e_Fixed = 3,
        e_vehicle = 4,
        e_story = 5,
        e_shake = 6,
    }

}
