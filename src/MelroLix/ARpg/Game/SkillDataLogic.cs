/*
 * Handles the skill-list message for the player logic that creates it. Code 17002 rebuilds the
 * player's skill list, hands the raw command to the skill window and queues a main-UI skill
 * refresh; every other code returns false.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;
using UnityEngine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 技能管理逻辑
    /// </summary>
    public class SkillDataLogic : TBaseClass
    {
        public SkillDataLogic(PlayerGameInfoLogic _host)
        {
            
        }

        public override bool VHandleMessage(CommandSys iMsg)
        {
            switch (iMsg.cmd)
            {
                case 17002:
                    ReciveSkillList(iMsg);
                    return true;
            }
            return false;
        }

       
        /// <summary>
        /// 接收角色技能列表
        /// </summary>
        private void ReciveSkillList(CommandSys iMsg)
        {
            Command_SkillListInit command = (Command_SkillListInit)iMsg;
            // The list is cleared before the loop, so each message replaces the skills rather than
            // adding to them.
            PlayerGameInfo.GetInst().SkillInfo.ClearSkillList();
            for (int i = 0; i < command.skillList.Count; i++)
            {
                PlayerGameInfo.GetInst().SkillInfo.AddSkill(command.skillList[i]);
            }
            SkillWindowManager.GetInstance().SkillData = command;
            // Combat is marked off both in PlayerGameInfo and in the queued command.
            PlayerGameInfo.GetInst().IsCombat = false;
            InitMainUISkill iCommand = (InitMainUISkill)TEngineFactory.CreateCommand(CommandType.eCmdType_RefreshMainUISkill);
            iCommand.type = 2;//设置为技能按钮
            iCommand.isCombat = false;
            CommandManager.GetIns().VQueueCommand(iCommand);//此处用VQueueCommand，防止在服务器返回的数据时得不到技能配置
        }
    }
}
