namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Family boss (家族BOSS) replies (UIJiaZuBossLogic consumes them). Records are read field by
    /// field in the order their classes declare them.
    /// </summary>
    public class NetJiaZuBossBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //Boss列表
            150000,
            //Boss战斗信息
            150001,
            //家族Boss活动状态
            150002,
            //祝福
            150004,
            //结束奖励
            150007,
            //进入Boss场景
            150008,
            //解锁Boss
            150010,
            //首杀
            150011};
        }

        //Boss列表: round countdown, then the bosses
        public void Recevie150000()
        {
            Command_JiaZuBossList cmd = new Command_JiaZuBossList();
            cmd.cmd = 150000;
            cmd.loopBossOverContDown = this.ReadLong();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                EnterPanelBossPlateInfo boss = new EnterPanelBossPlateInfo();
                boss.id = this.ReadInt();
                boss.state = (JiaZuBossState)this.ReadByte();
                boss.rewardCount = this.ReadInt();
                boss.firstKillBossJiaZuName = this.ReadString();
                boss.bossInfo = new EnterPanelBossPlateInfo.BossInfo();
                boss.bossInfo.name = this.ReadString();
                boss.bossInfo.iconId = this.ReadInt();
                boss.bossInfo.unlockLevel = this.ReadInt();
                boss.bossInfo.combatPower = this.ReadInt();
                cmd.bossList.Add(boss);
            }
            RegisterCommand(cmd);
        }

        //Boss战斗信息: own damage, boss HP, then the top five
        public void Recevie150001()
        {
            Command_BossUpdateInfo cmd = new Command_BossUpdateInfo();
            cmd.cmd = 150001;
            cmd.totalHurt = this.ReadLong();
            cmd.currentHp = this.ReadLong();
            ReadRanking(cmd.topFiveRankingList);
            RegisterCommand(cmd);
        }

        //家族Boss活动状态: state byte (JiaZuBossEventInfo.EventState), boss, countdown in ms; it
        //answers a boss's start (150003, id chosen)
        public void Recevie150002()
        {
            Command_JiaZuBossInfo cmd = new Command_JiaZuBossInfo();
            cmd.cmd = 150002;
            cmd.state = (JiaZuBossEventInfo.EventState)this.ReadByte();
            cmd.bossId = this.ReadInt();
            cmd.countDownTime = this.ReadLong();
            RegisterCommand(cmd);
        }

        //祝福
        public void Recevie150004()
        {
            Command_JiaZuBossWishInfo cmd = new Command_JiaZuBossWishInfo();
            cmd.cmd = 150004;
            cmd.strengthenAttack = this.ReadInt();
            cmd.nextCostCurrencyType = this.ReadInt();
            cmd.nextCostCurrencyCount = this.ReadInt();
            cmd.hasEnoughBlessingTimes = this.ReadBool();
            RegisterCommand(cmd);
        }

        //结束奖励: won, last hitter, then the damage ranking
        public void Recevie150007()
        {
            Command_JiaZuBossOverRewardInfo cmd = new Command_JiaZuBossOverRewardInfo();
            cmd.cmd = 150007;
            cmd.isSucceed = this.ReadBool();
            cmd.lastAttackBossRoleName = this.ReadString();
            ReadRanking(cmd.rankingList);
            RegisterCommand(cmd);
        }

        //进入Boss场景: boss HP, time left
        public void Recevie150008()
        {
            Command_JiaZuBossEnterSceneInfo cmd = new Command_JiaZuBossEnterSceneInfo();
            cmd.cmd = 150008;
            cmd.bossTotalHp = this.ReadLong();
            cmd.bossRemainTime = this.ReadLong();
            RegisterCommand(cmd);
        }

        //解锁Boss
        public void Recevie150010()
        {
            Command_JiaZuBossunlockInfo cmd = new Command_JiaZuBossunlockInfo();
            cmd.cmd = 150010;
            cmd.unlockBossId = this.ReadInt();
            RegisterCommand(cmd);
        }

        //首杀: boss, family
        public void Recevie150011()
        {
            Command_JiaZuBossFirstKillBossInfo cmd = new Command_JiaZuBossFirstKillBossInfo();
            cmd.cmd = 150011;
            cmd.bossId = this.ReadInt();
            cmd.firstKillBossJiaZuName = this.ReadString();
            RegisterCommand(cmd);
        }

        /// <summary>
        /// A count, then name, damage, reward count and reward scale of each player.
        /// </summary>
        private void ReadRanking(System.Collections.Generic.List<JiaZuRoleTotalAttackInfo> list)
        {
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                JiaZuRoleTotalAttackInfo info = new JiaZuRoleTotalAttackInfo();
                info.roleName = this.ReadString();
                info.totalAttack = this.ReadLong();
                info.rewardCount = this.ReadInt();
                info.positionScaleReward = this.ReadFloat();
                list.Add(info);
            }
        }
    }
}
