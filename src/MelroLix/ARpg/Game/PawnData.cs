/*
 * Declares pawn body visibility modes and pawn state values, all numbered implicitly from 0 in
 * declaration order.
 */
namespace MelroLix.ARpg.Game
{
    public enum PAWN_BODY_TYPE
    {
        SHOW = 0,
        /// <summary>
        /// HIDING is 1 and TRANSLUCENCE is 2.
        /// </summary>
        HIDING,
        TRANSLUCENCE
    }

    public enum Pawn_State_Type
    {
        ePawnState_Unkown = 0,
        ePawnState_MoveToPosition,
        ePawnState_MoveToActor,
        ePawnState_MoveToPath,
        ePawnState_MoveToDir,
        ePawnState_Stand,
        ePawnState_Combat,
        ePawnState_AttackBreak,
        ePawnState_Die,
        ePawnState_Dying,
        ePawnState_Dash,
        ePawnState_Jump,
        ePawnState_Fly,
        ePawnState_BeatBack,
        ePawnState_Sit,
        ePawnState_Collect,
        ePawnState_Think_AutoThreeAttack,
        ePawnState_A3A_Wait_Net,
        ePawnState_RobotBackHome,
        ePawnState_GotoPickItem,
        ePanwState_CopyGuaJiAutoFind, //副本自动挂机找怪状态
        /// <summary>
        /// Implicit numbering makes this 21 and the next 22; inserting any member above them shifts
        /// both values.
        /// </summary>
        eActorState_Openning,				///Actor 执行脚本状态
        eActorState_Opened,				////脚本执行完毕状态
    }
}
