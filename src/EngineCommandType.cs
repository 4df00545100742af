using MelroLix.ARpg.Engine;

/// <summary>
/// Engine commands the backpack manager listens to.
/// </summary>
public enum EngineCommandType
{
    MSG_GET_ACOUNT_RESPONSE = (int)CommandType.eCmdType_RefreshRoleInfo,    //人物属性刷新
    NewBackPackLoadOK = (int)CommandType.eCmdType_NewBackPackLoadOK,        //新背包加载完成
}
