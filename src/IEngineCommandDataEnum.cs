using MelroLix.ARpg.Engine;

/// <summary>
/// Engine command ids the main window listens for, under the names the main window uses; each is
/// the CommandType that the command is created with.
/// </summary>
public enum IEngineCommandDataEnum
{
    eCmdType_Update_MainInfo = (int)CommandType.eCmdType_UpdateMainUIInfo,
    eCmdType_RefreshRoleInfo = (int)CommandType.eCmdType_RefreshRoleInfo,
    eCmdType_RefreshTargetMonsterInfo = (int)CommandType.eCmdType_RefreshTargetMonsterInfo,
    eCmdType_RefreshVIP = (int)CommandType.eCmdType_RefreshVIPInfo,
    eCmdType_EnterMainUIFuncationBtn = (int)CommandType.eCmdType_EnterMainUIFuncationBtn,
    eCmdType_Update_MainUISKill = (int)CommandType.eCmdType_RefreshMainUISkill,
    eCmdType_SetAutoFindRoad = (int)CommandType.eCmdType_AutoFindRoad,
}
