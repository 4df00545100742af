/*
 * Decodes family replies into typed command objects. For each message id, a Recevie method reads
 * the fields in the server's order and hands the filled command to RegisterCommand. Lists arrive
 * as an int count followed by that many entries, so a count of zero adds nothing. ReadMemberInfo
 * holds the shared member layout used by the family info (32011), the apply list (32005) and the
 * verify result (32023), so a change to it shifts all three. Besides the server's values, 32011
 * stamps two receive times of its own.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Family (家族) replies (UIJiaZuNetLogic consumes them; 32011 also UIFieldFightNetLogic,
    /// 32058 also UIYunBiaoNetLogic). Records are read field by field in the order their classes
    /// declare them.
    /// </summary>
    public class NetJiaZuBack : TNetBack
    {
        /// <summary>
        /// The order of ids here does not matter. What matters is that each id has a Recevie method
        /// of the same number below, which holds for all thirteen.
        /// </summary>
        public override int[] RegistMsg()
        {
            return new int[]{
            //我的家族
            32011,
            //家族列表
            32016,
            //家族信息修改
            32048,
            //入会申请列表
            32005,
            //审核入会
            32023,
            //职位调整
            32013,
            //家族状态通知
            32002,
            //藏宝阁
            32025,
            //藏宝阁兑换
            32057,
            //家族任务
            32029,
            //任务宝箱
            32035,
            //申请入会结果
            32058,
            //升级家族修为 (answers 32060; id chosen, request + 1 as the family's others)
            32061};
        }

        //我的家族: the whole JiaZuInfo
        public void Recevie32011()
        {
            Command_JiaZuInfo_32011 cmd = new Command_JiaZuInfo_32011();
            cmd.cmd = 32011;
            JiaZuInfo info = cmd.info;
            info.jid = this.ReadInt();
            info.jName = this.ReadString();
            info.shaikhName = this.ReadString();
            info.level = this.ReadInt();
            info.memberCount = this.ReadInt();
            info.battlePawer = this.ReadInt();
            info.QQ = this.ReadString();
            info.YY = this.ReadString();
            info.announce = this.ReadString();
            info.bankroll = this.ReadInt();
            info.upgradePrestige = this.ReadInt();
            info.applyCount = this.ReadInt();
            info.isApply = this.ReadBool();
            // The invite cooldown is stored as sent. The receive time set next is game time
            // divided by 1000 with integer division (125,900 → 125), so elapsed time can be taken
            // against it in whole seconds.
            info.inviteCountDownSeconds = this.ReadLong();
            // The cooldown counts from now.
            info.receiveInfoTimeSeconds = TTools.GetGameSystemTime() / 1000L;
            // Members, skills and hall events follow as three count-prefixed lists, in this order.
            // Skill records are read group first, then id, then level.
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                info.memberList.Add(ReadMemberInfo());
            }
            count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                JiaZuSkillInfo skill = new JiaZuSkillInfo();
                skill.skillGroup = this.ReadInt();
                skill.skillId = this.ReadInt();
                skill.skillLevel = this.ReadInt();
                info.skillList.Add(skill);
            }
            JiaZuInfo.YiShiTingInfo hall = info.yiShiTingInfo;
            count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                hall.eventList.Add(this.ReadString());
            }
            // The yq, rq and tt values each arrive as a count followed by its limit. yqCDTime, the
            // only long among them, sits between the yq and rq pairs, and ttConsume closes the
            // record.
            hall.yqCount = this.ReadInt();
            hall.yqLimitCount = this.ReadInt();
            hall.yqCDTime = this.ReadLong();
            // receiveCDTime takes the local clock in milliseconds, unlike receiveInfoTimeSeconds
            // above, which is game time in seconds. Anything compared against either one must use
            // the same clock and unit.
            hall.receiveCDTime = TTools.GetLocalSystemMillilsTime();
            hall.rqCount = this.ReadInt();
            hall.rqLimitCount = this.ReadInt();
            hall.ttCount = this.ReadInt();
            hall.ttLimitCount = this.ReadInt();
            hall.ttConsume = this.ReadInt();
            RegisterCommand(cmd);
        }

        //家族列表: page, page count, apply cooldown, then the list entries
        public void Recevie32016()
        {
            Command_JiaZuListInfo_32016 cmd = new Command_JiaZuListInfo_32016();
            cmd.cmd = 32016;
            cmd.currentPageNum = this.ReadShort();
            cmd.totalPageCount = this.ReadShort();
            // The cooldown is an int here, while 32011 sends its invite cooldown as a long.
            cmd.seconds = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                // A list entry carries the JiaZuInfo fields up to battlePawer, then isApply.
                JiaZuInfo info = new JiaZuInfo();
                info.jid = this.ReadInt();
                info.jName = this.ReadString();
                info.shaikhName = this.ReadString();
                info.level = this.ReadInt();
                info.memberCount = this.ReadInt();
                info.battlePawer = this.ReadInt();
                // Any JiaZuInfo field not read here keeps whatever value the new JiaZuInfo was
                // given at construction.
                info.isApply = this.ReadBool();
                cmd.infoList.Add(info);
            }
            RegisterCommand(cmd);
        }

        //家族信息修改
        public void Recevie32048()
        {
            Command_JiaZuUpdateInfo_32048 cmd = new Command_JiaZuUpdateInfo_32048();
            cmd.cmd = 32048;
            cmd.QQ = this.ReadString();
            cmd.YY = this.ReadString();
            cmd.shaikhWord = this.ReadString();
            RegisterCommand(cmd);
        }

        //入会申请列表
        public void Recevie32005()
        {
            Command_JiaZuApplyMemberInfo_32005 cmd = new Command_JiaZuApplyMemberInfo_32005();
            cmd.cmd = 32005;
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.applyMemberList.Add(ReadMemberInfo());
            }
            RegisterCommand(cmd);
        }

        //审核入会: 1 accepted or 2 refused, then the player
        public void Recevie32023()
        {
            Command_JiaZuVerifyMember_32023 cmd = new Command_JiaZuVerifyMember_32023();
            cmd.cmd = 32023;
            // Unlike 32013 and 32002, which send only a role id and a duty byte, this reply
            // carries a whole member record after the int result.
            cmd.type = this.ReadInt();
            cmd.memberInfo = ReadMemberInfo();
            RegisterCommand(cmd);
        }

        //职位调整
        public void Recevie32013()
        {
            Command_JiaZuManagerMemberPost_32013 cmd = new Command_JiaZuManagerMemberPost_32013();
            cmd.cmd = 32013;
            cmd.roleId = this.ReadInt();
            // duty is one byte, the same width ReadMemberInfo uses for a member's duty.
            cmd.duty = this.ReadByte();
            RegisterCommand(cmd);
        }

        //家族状态通知
        public void Recevie32002()
        {
            Command_JiaZuStateNotice_32002 cmd = new Command_JiaZuStateNotice_32002();
            cmd.cmd = 32002;
            // Starts with the same role id and duty byte pair as 32013, then the family's id,
            // name, QQ, YY and level.
            cmd.roleId = this.ReadInt();
            cmd.duty = this.ReadByte();
            cmd.jiaZuId = this.ReadInt();
            cmd.jiaZuName = this.ReadString();
            cmd.QQ = this.ReadString();
            cmd.YY = this.ReadString();
            cmd.jiaZuLevel = this.ReadInt();
            RegisterCommand(cmd);
        }

        //藏宝阁: refresh time, then the goods
        public void Recevie32025()
        {
            Command_JiaZuCangBaoGeList_32025 cmd = new Command_JiaZuCangBaoGeList_32025();
            cmd.cmd = 32025;
            // refreshMS is a long. The goods follow as four-field records, and a count of zero
            // leaves itemInfoList empty.
            cmd.refreshMS = this.ReadLong();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                JiaZuCangBaoGeItemInfo item = new JiaZuCangBaoGeItemInfo();
                item.itemKey = this.ReadInt();
                item.itemModeId = this.ReadInt();
                item.needValue = this.ReadInt();
                item.isCanRedeem = this.ReadBool();
                cmd.itemInfoList.Add(item);
            }
            RegisterCommand(cmd);
        }

        //藏宝阁兑换
        public void Recevie32057()
        {
            Command_JiaZuRedeemItem_32057 cmd = new Command_JiaZuRedeemItem_32057();
            cmd.cmd = 32057;
            cmd.isSuccess = this.ReadBool();
            // The bool comes before the key, and itemKey is read in the same int form as the item
            // keys of the 32025 goods list.
            cmd.itemKey = this.ReadInt();
            RegisterCommand(cmd);
        }

        //家族任务: refresh time, tasks done, then the tasks
        public void Recevie32029()
        {
            Command_JiaZuTaskList_32029 cmd = new Command_JiaZuTaskList_32029();
            cmd.cmd = 32029;
            // The refresh time uses the same long layout as 32025. The done count comes before the
            // task count, and each task is a two-int record of id and state.
            cmd.refreshMS = this.ReadLong();
            cmd.completedCount = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                JiaZuTaskInfo task = new JiaZuTaskInfo();
                task.taskId = this.ReadInt();
                task.state = this.ReadInt();
                cmd.taskList.Add(task);
            }
            RegisterCommand(cmd);
        }

        //任务宝箱: stars, then the state of each box
        public void Recevie32035()
        {
            Command_JiaZuBoxList_32035 cmd = new Command_JiaZuBoxList_32035();
            cmd.cmd = 32035;
            // starCount comes before the box count, and stateList gets one int per box, in the
            // order sent.
            cmd.starCount = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.stateList.Add(this.ReadInt());
            }
            RegisterCommand(cmd);
        }

        //申请入会结果
        public void Recevie32058()
        {
            Command_JiaZuApplyResult_32058 cmd = new Command_JiaZuApplyResult_32058();
            cmd.cmd = 32058;
            // rt is a single byte, followed by the family id as an int.
            cmd.rt = this.ReadByte();
            cmd.jid = this.ReadInt();
            RegisterCommand(cmd);
        }

        //升级家族修为: skill, level, group
        public void Recevie32061()
        {
            Command_JiaZuUpgradeSkill_32061 cmd = new Command_JiaZuUpgradeSkill_32061();
            cmd.cmd = 32061;
            // The read order is skill, level, group, unlike the group-first order of the skill
            // records in 32011.
            cmd.skillId = this.ReadInt();
            cmd.level = this.ReadInt();
            cmd.group = this.ReadInt();
            RegisterCommand(cmd);
        }

        /// <summary>
        /// Reads nine fields in a fixed order: once per entry of 32011's member list and 32005's
        /// apply list, and once in 32023. duty is a byte, isOnLine is a bool, and occupationId is
        /// an int here.
        /// </summary>
        private JiaZuMemberInfo ReadMemberInfo()
        {
            JiaZuMemberInfo member = new JiaZuMemberInfo();
            member.roleId = this.ReadInt();
            member.roleName = this.ReadString();
            member.level = this.ReadInt();
            member.occupationId = this.ReadInt();
            member.duty = this.ReadByte();
            member.combatPower = this.ReadInt();
            member.totalHonor = this.ReadInt();
            member.historyHonor = this.ReadInt();
            member.isOnLine = this.ReadBool();
            return member;
        }
    }
}
