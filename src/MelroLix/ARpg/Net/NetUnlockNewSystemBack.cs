/*
 * Decodes message 19108, whose whole payload is one int module id, into a Command_ModuleInfo and
 * passes it to RegisterCommand.
 */
using MelroLix.ARpg.GameInfo;
using UnityEngine;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    ///解锁新系统开启
    /// </summary>
    public class NetUnlockNewSystemBack : TNetBack
    {
        public NetUnlockNewSystemBack()
        {  
        }

        /// <summary>
        /// 注册接收的消息(强制调用)
        /// </summary>
        /// <returns></returns>
        public override int[] RegistMsg()
        {
            // The single id here matches Recevie19108 below.
            int[] regCmd = { 19108 };
            return regCmd;
        }

        public void Recevie19108()
        {
            Command_ModuleInfo commandSys = new Command_ModuleInfo();
            commandSys.cmd = 19108;
            // Nothing else is read after the module id.
            commandSys.moduleId = this.ReadInt();

            this.RegisterCommand(commandSys);
        }
    }

    #region//接收内容结构
  
    /// <summary>
    /// 解锁新系统开启
    /// </summary>
    public class Command_ModuleInfo : CommandSys
    {
        public int moduleId;
    }
    #endregion
}
