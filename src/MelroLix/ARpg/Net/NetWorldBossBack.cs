/*
 * Decodes the world boss messages into the Command_* classes from the world boss data file and
 * passes each to RegisterCommand. RegistMsg returns eight ids, each with a Recevie method named
 * after it that reads its fields in the server's fixed order. Ranking lists arrive as a signed
 * byte count followed by that many entries, and the reward message adds an optional cost whose
 * presence depends on a flag read just before it.
 */
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// 世界BOSS接口
    /// </summary>
    public class NetWorldBossBack : TNetBack
    {
        public NetWorldBossBack() { }

        public override int[] RegistMsg()
        {
            return new int[]
            {
                100200,//世界boss基本信息
                100202,//世界boss消失倒计时
                100203,//世界boss伤害信息
                100204,//愿望祝福修改后信息
                100205,//世界boss前5名信息
                100207,//世界boss个人排行信息
                100208,//Boss当前血量
                100209,//BOSS奖项值信息
            };
        }

        /// <summary>
        /// 世界boss战基本信息
        /// </summary>
        public void Recevie100200()
        {
            Command_WorldBossInfo cmd = new Command_WorldBossInfo();
            cmd.cmd = 100200;

            // The status byte maps 1 to OPENED, 2 to BOSS_LIVEING, 3 to BOSS_DEAD and 4 to
            // CLOSSED; any other value leaves state at its default, and reading carries on with
            // the countdown.
            int status = this.ReadSbyte();
            switch (status)
            {
                case 1:
                    cmd.state = WorldBossInfo.EventState.OPENED;
                    break;
                case 2:
                    cmd.state = WorldBossInfo.EventState.BOSS_LIVEING;
                    break;
                case 3:
                    cmd.state = WorldBossInfo.EventState.BOSS_DEAD;
                    break;
                case 4:
                    cmd.state = WorldBossInfo.EventState.CLOSSED;
                    break;
            }

            // countDownTime is stored as read, with no unit conversion, unlike the buff times in
            // NetViewBack.
            cmd.countDownTime = this.ReadLong();
            cmd.openTimeIndex = this.ReadByte();
            cmd.nextEventIsToday = this.ReadBool()/*1表示是本日*/;
            cmd.isBossKilled = this.ReadBool();//Boss是否被击杀

            RegisterCommand(cmd);
        }

        /// <summary>
        /// 世界Boss消失倒计时
        /// </summary>
        public void Recevie100202()
        {
            Command_BossDisapperTime cmd = new Command_BossDisapperTime();
            cmd.cmd = 100202;

            cmd.countDownTime = this.ReadLong();
            cmd.bossModelId = this.ReadInt();

            RegisterCommand(cmd);
        }

        /// <summary>
        /// 世界boss伤害信息
        /// </summary>
        public void Recevie100203()
        {
            Command_PersonHurtInfo cmd = new Command_PersonHurtInfo();
            cmd.cmd = 100203;

            cmd.totalHurtValue = this.ReadLong();
            cmd.obtainExp = this.ReadLong();
            cmd.obtainGold = this.ReadInt();
            cmd.obtainDouqi = this.ReadInt();

            RegisterCommand(cmd);
        }

        /// <summary>
        /// 愿望祝福修改后信息
        /// </summary>
        public void Recevie100204()
        {
            Command_AcceptWishInfo cmd = new Command_AcceptWishInfo();
            cmd.cmd = 100204;

            cmd.strengthenAttackPercent = this.ReadInt();
            cmd.nextCostCurrencyType = this.ReadInt();
            cmd.nextCostCurrencyCount = this.ReadInt();
            cmd.hasEnoughBlessingTimes = this.ReadBool();

            RegisterCommand(cmd);
        }

        /// <summary>
        /// 世界boss战前5名信息
        /// </summary>
        public void Recevie100205()
        {
            Command_WorldTopFiveInfo cmd = new Command_WorldTopFiveInfo();
            cmd.cmd = 100205;

            // The count is a signed byte, so at most 127 entries; the list is recreated with that
            // capacity, replacing the empty list from the field initializer.
            cmd.count = this.ReadSbyte();
            cmd.rankingList = new System.Collections.Generic.List<RoleTotalAttackInfo>(cmd.count);
            for (int i = 0; i < cmd.count; i++)
            {
                // Top-five entries hold only a name and a long total; level, occupation and corp
                // name stay unset.
                RoleTotalAttackInfo info = new RoleTotalAttackInfo();
                info.roleName = this.ReadString();
                info.totalAttack = this.ReadLong();
                cmd.rankingList.Add(info);
            }
            RegisterCommand(cmd);
        }

        /// <summary>
        /// 个人排名信息
        /// </summary>
        public void Recevie100207()
        {
            Command_PersonHurtRank cmd = new Command_PersonHurtRank();
            cmd.cmd = 100207;

            // Same layout as 100205: signed byte count, then a name and a long total per entry.
            cmd.count = this.ReadSbyte();
            cmd.rankingList = new System.Collections.Generic.List<RoleTotalAttackInfo>(cmd.count);
            for (int i = 0; i < cmd.count; i++)
            {
                RoleTotalAttackInfo info = new RoleTotalAttackInfo();
                info.roleName = this.ReadString();
                info.totalAttack = this.ReadLong();
                cmd.rankingList.Add(info);
            }
            RegisterCommand(cmd);
        }

        /// <summary>
        /// Boss当前血量
        /// </summary>
        public void Recevie100208()
        {
            Command_BossBloodInfo cmd = new Command_BossBloodInfo();
            cmd.cmd = 100208;

            cmd.currentHp = this.ReadLong();
            cmd.totalHp = this.ReadLong();
            RegisterCommand(cmd);
        }

        /// <summary>
        /// BOSS奖项显示
        /// </summary>
        public void Recevie100209()
        {

            Command_BossRewardInfo cmd = new Command_BossRewardInfo();
            cmd.cmd = 100209;
            // Here the ranking entries come first, each with name, total, level, occupation and
            // corp name, and they are added to the list created with the command.
            sbyte count = this.ReadSbyte();
            for (int i = 0; i < count; ++i)
            {
                RoleTotalAttackInfo info = new RoleTotalAttackInfo();
                info.roleName = this.ReadString();
                info.totalAttack = this.ReadLong();
                info.level = this.ReadShort();
                info.occupationId = this.ReadSbyte();
                info.corpName = this.ReadString();
                cmd.rankingList.Add(info);
            }
            // Medal type is read as a signed byte and widened into the int field.
            cmd.medalType = this.ReadSbyte();
            cmd.rankReward = this.ReadInt();
            cmd.totalHurtValue = this.ReadLong();
            cmd.obtainExp = this.ReadLong();
            cmd.obtainDouQi = this.ReadInt();
            cmd.obtainGold = this.ReadInt();
            cmd.canClaimMultiplesReward = this.ReadBool();
            cmd.isFreeClaimMultiplesReward = this.ReadBool();
            // The cost int is present in the stream only when the multiple reward is not free;
            // reading it regardless would misplace the role name and reward id that follow.
            if (false == cmd.isFreeClaimMultiplesReward)
            {
                cmd.claimMultiplesRewardCost = this.ReadInt();
            }
            else
            {
                cmd.claimMultiplesRewardCost = 0;
            }
            // The last attacker's name and reward id always follow, after the optional cost.
            cmd.lastAttackBossRoleName = this.ReadString();
            cmd.lastAttackBossRewardId = this.ReadInt();
            RegisterCommand(cmd);
        }
    }
}
