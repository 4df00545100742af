/*
 * Handles server commands for chat, death and revival, movement and skills, each in its own
 * TLogicBase subclass whose VHandleMessage switches on the command id and returns true only for
 * the ids it consumes, false to let the command pass on. Handlers cast the command to its concrete
 * type, look actors up in ActorsManager and drop the message when the actor is missing. Results go
 * into actor and player data, UI managers, and engine commands queued through CommandManager.
 * DeathReliveNetLogic also registers a relive engine command whose listener turns it into a
 * request sent to the server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 聊天逻辑
    /// </summary>
    public class ChatNetLogic : TLogicBase
    {
        public ChatNetLogic()
        {
            VInit();

            ChatWindowManager chat = ChatWindowManager.GetInstance();
            EquipWindowManager.GetInstance();
        }

        /// <summary>
        /// Always returns false, so every server command passes through this logic unhandled.
        /// </summary>
        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            return false;
        }
    }

    /// <summary>
    /// 死亡逻辑
    /// </summary>
    public class DeathReliveNetLogic : TLogicBase
    {
        public DeathReliveNetLogic()
        {
            VInit();
        }
        /// <summary>
        /// Base setup runs first, then the relive command factory is registered before the listener
        /// that receives that command is added.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
        }
        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            // Lets TEngineFactory create OnSpriteRelive data for eCmdType_Relive; the listener
            // added below sends it to the server.
            TEngineFactory.RegisterCommand(CommandType.eCmdType_Relive, () => { return new OnSpriteRelive(); });
        }
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(OnSpriteRelive, (int)CommandType.eCmdType_Relive);
        }
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(OnSpriteRelive, (int)CommandType.eCmdType_Relive);
        }
        /// <summary>
        /// The listener removal pairs with the registration in VInit so a released instance no
        /// longer answers relive commands.
        /// </summary>
        public override void VRelease()
        {
            base.VRelease();
            VRemoveListenerToICommandManagerPtr();
        }
        /// <summary>
        /// 处理消息.
        /// </summary>
        /// <param name="msCommandSys"></param>
        /// <returns></returns>
        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            // Only Server_SpriteDeath is consumed; a null command or any other id returns false.
            if (msCommandSys != null)
            {
                switch (msCommandSys.cmd)
                {
                    case CommandConfig.Server_SpriteDeath:
                        {
                            OnSpriteDeath(msCommandSys);
                            return true;
                        }
                }
            }
            return false;
        }
        /// <summary>
        /// 精灵复活
        /// </summary>
        /// <param name="cmd"></param>
        private void OnSpriteDeath(CommandSys cmd)
        {
            if (cmd == null) return;
            Command_SpriteDeath spriteDeath = (Command_SpriteDeath)cmd;

            // The cast assumes the actor with this id is a Pawn; with no actor found the message
            // is dropped.
            Pawn pawn = (Pawn)ActorsManager.Instance.GetActorById(spriteDeath.id);
            if (null == pawn) return;

            SpiritInfo spiritInfo = pawn.Data;
            // Without pawn data, the player's own info is used when the id matches the player's
            // IndexID; any other actor without data drops the message.
            if (spiritInfo == null )
            {
                if (PlayerGameInfo.GetInst().Data != null && spriteDeath.id == PlayerGameInfo.GetInst().Data.IndexID)
                {
                    spiritInfo = PlayerGameInfo.GetInst().Data;
                }
                else
                {
                    return;
                }

                
            }

            // dieorlive 1 revives and any other value is treated as death; LifeState ends as 0
            // after revival and 1 after death.
            if (spriteDeath.dieorlive == 1)
            {
                // Only for the local player: special state slot 0 is cleared, all windows are
                // shown again and the relive sound plays.
                if (spiritInfo.isSelf)
                {
                    spiritInfo.SPRITE_SPECIAL_STATE[0] = false;
                    UIWindowContorl.GetInstance().ShowOrHideAllWindow(true);
                    SoundManager.Play((int)SystemSound.SystemSound_Relife, WindowSoundSource.MainWindow, true);
                }

  
                spiritInfo.LifeState = 0;
                // Revival always restores full HP, e.g. MaxHP 1200 sets CurrHP to 1200, before the
                // pawn is placed at the server position.
                spiritInfo.CurrHP = spiritInfo.MaxHP;

                pawn.Relive(spriteDeath.pos);
                // The health bar update is queued as an engine command carrying the pawn reference
                // instead of being done inline.
                var reliveUpHealthBar = TEngineFactory.CreateCommand(CommandType.eCmdType_ReliveUpHealthBar) as ReliveUpHealthBar;
                reliveUpHealthBar.p = pawn;
                CommandManager.GetIns().VQueueCommand(reliveUpHealthBar);
            }
            else
            {

                if (spiritInfo.isSelf)
                {
                    // For the local player, special state slot 0 is set on death. The five
                    // managers are added to the list from GetSpecialWindowList before it is passed
                    // to CloseAllWindow, then all windows are hidden, and KuaFuWindowManager's
                    // window opens when the current server type is SERVER_TYPE_BATTLE.
                    spiritInfo.SPRITE_SPECIAL_STATE[0] = true;
                    List<BaseUIWindowManager> sl = UIWindowContorl.GetInstance().GetSpecialWindowList();
                    sl.Add(TurnTableWindowManager.GetInst());
                    sl.Add(WorldBossWindowManager.GetInstance());
                    sl.Add(JiaZuBossWindowManager.GetInstance());
                    sl.Add(ExitInstanceWindowManager.GetInstance());
                    sl.Add(KuaFuWindowManager.GetInst());
                    UIWindowContorl.GetInstance().CloseAllWindow(sl);
                    UIWindowContorl.GetInstance().ShowOrHideAllWindow(false);
                    if (GameKuaFu.GetInst().CurrServer == SERVER_TYPE.SERVER_TYPE_BATTLE)
                    {
                        KuaFuWindowManager.GetInst().Open();
                    }

                    //设置选怪目标为空
                    if (ActorsManager.Instance.SelfPawn != null)
                    {
                        // The dead local player keeps no target selection.
                        ActorsManager.Instance.SelfPawn.SeleteActor = null;
                    }
                }

                spiritInfo.LifeState = 1;

                // Every death, local or not, flags the pawn as dead and starts its dying state;
                // the local player's pawn is then told this sprite is gone and later drops it from
                // its hurt list.
                pawn.IsDie = true;
                pawn.SetDying();

                if (ActorsManager.Instance.SelfPawn != null)
                {       
                    ActorsManager.Instance.SelfPawn.ProcessSpriteDestroyed(spiritInfo.IndexID, false);

                }

                if (pawn.PawnModule != null)
                {
                    // Disabling the collider on the "hud" child stops physics raycasts from
                    // hitting that object.
                    Transform trans = TTools.GetChildByName(pawn.PawnModule.transform, "hud");
                    if (trans != null)
                    {
                        trans.collider.enabled = false;
                    }
                }

                if (!spiritInfo.isSelf)
                {
                    // Other actors clear slot 0 on death; only the local player keeps it set until
                    // revival.
                    spiritInfo.SPRITE_SPECIAL_STATE[0] = false;
                }

                if (ActorsManager.Instance.SelfPawn != null)
                {
                    ActorsManager.Instance.SelfPawn.RemoveHurtActorList(spiritInfo.IndexID);
                }

                
                // The health bar removal is queued by the sprite's IndexID rather than by pawn
                // reference.
                var removeHealthBar = TEngineFactory.CreateCommand(CommandType.eCmdType_RemoveHealthBar) as RemoverHealthBar;
                removeHealthBar.id = spiritInfo.IndexID;
                CommandManager.GetIns().VQueueCommand(removeHealthBar);

                
                
            }

        }

        /// <summary>
        /// Listener for the relive engine command: after the command id, the chosen relive type and
        /// the auto flag are added in that order and sent to the server.
        /// </summary>
        void OnSpriteRelive(IEngineCommandDataPtr cmd)
        {
            OnSpriteRelive typeData = (OnSpriteRelive)cmd;
            RequestCommand rCmd = new RequestCommand();

            rCmd.add(CommandConfig.Client_SpriteReliveBack);
            rCmd.add(typeData.type);//原地复活值为2，城镇复活值为1
            rCmd.add(typeData.auto);//1表示自动复活，0表示手动复活

            Net.VSendMessage(rCmd);
        }
    }

    public class MoveNetLogic : TLogicBase
    {
        /// <summary>
        /// VRegisterCommand and VAddListenerToICommandManagerPtr are not overridden here, so only
        /// the base versions run during VInit.
        /// </summary>
        public MoveNetLogic()
        {
            VInit();
        }
        public override void VInit()
        {
            base.VInit();
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
        }
        
        public override void VRelease()
        {
            base.VRelease();

        }
        /// <summary>
        /// 处理消息.
        /// </summary>
        /// <param name="msCommandSys"></param>
        /// <returns></returns>
        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            // Consumes the move reply and the stop-move sync; other ids return false.
            switch (msCommandSys.cmd)
            {
                #region 移动

                case CommandConfig.Server_SpriteMoveBack:
                    OnServerSpriteMove(msCommandSys);
                    return true;

                case CommandConfig.Server_SyncStopMove:
                    OnServerSpriteStop(msCommandSys);
                    return true;

                #endregion 移动
            }
            return false;
        }
        #region Sprite

        /// <summary>
        /// 服务器反馈，精灵移动状态--移动或者跳跃
        /// </summary>
        /// <param name="cmd"></param>
        private void OnServerSpriteMove(CommandSys cmd)
        {
            Command_ServerSpriteMoveBack smbe = (Command_ServerSpriteMoveBack)cmd;

            // Lookup is by actor type and id; an NPC not found under Actor_Npc is looked up again
            // as Actor_Npc_Hand with the same id.
            Pawn ac = (Pawn)ActorsManager.Instance.GetActorById(smbe.Data.Type, smbe.Data.IndexID);
            if (smbe.Data.Type == (int)Actor.ActorType.Actor_Npc && ac == null)
            {
                ac = (Pawn)ActorsManager.Instance.GetActorById((int)Actor.ActorType.Actor_Npc_Hand, smbe.Data.IndexID);
            }
            if (ac != null)
            {
                // walktype picks the movement: Jump and MoveTo use the start and end positions,
                // Walk follows the path carried in the data, Dash uses only the end position, and
                // an unknown type does nothing.
                if (smbe.walktype == (int)Command_ServerSpriteMoveBack.WalkType.Jump)
                {
                    ac.Jump(smbe.startpos, smbe.endpos);
                }
                else if (smbe.walktype == (int)Command_ServerSpriteMoveBack.WalkType.Walk)
                {
                    ac.MoveByPath(smbe.Data.m_path);
                }
                else if (smbe.walktype == (int)Command_ServerSpriteMoveBack.WalkType.MoveTo)
                {

                    ac.MoveByPath(smbe.startpos, smbe.endpos);
                }
                else if (smbe.walktype == (int)Command_ServerSpriteMoveBack.WalkType.Fly)
                {
                    // Fly speed is the server value divided by 25, e.g. 250 becomes 10; the mount
                    // id string goes through int.Parse, which throws if it is not an integer.
                    if (ac is PlayerPawn)
                    {
                        ac.Fly(smbe.list_points, smbe.flyMountSpeed / 25f, int.Parse(smbe.flyMountId));
                    }
                    if (ac.Data.isSelf)
                    {
                        //主角进行匀速飞行
                        ac.Fly(smbe.list_points, smbe.flyMountSpeed / 25f, int.Parse(smbe.flyMountId));
                    }
                    else
                    {
                    }

                }
                else if (smbe.walktype == (int)Command_ServerSpriteMoveBack.WalkType.Dash)
                {
                    ac.Dash(smbe.endpos);
                }
                else if (smbe.walktype == (int)Command_ServerSpriteMoveBack.WalkType.FlyWithoutArrivedMoveBack)
                {
                    // Moves along the server's normalized direction vector instead of toward a
                    // destination.
                    ac.MoveByDir(smbe._currDirNormalize);//其他人的飞行
                }
                else
                {
                }

            }
            else
            {
            }
        }

        /// <summary>
        /// 服务器返回停止移动
        /// </summary>
        /// <param name="cmd"></param>
        private void OnServerSpriteStop(CommandSys cmd)
        {
            Command_ServerSpriteStopBack ssbe = (Command_ServerSpriteStopBack)cmd;

            // Unlike the move reply, the stop lookup uses only the sprite id; a missing actor is
            // ignored.
            Pawn ac = (Pawn)ActorsManager.Instance.GetActorById(ssbe.spriteid);

            if (ac != null)
            {
                ac.StopMove(ssbe.PlayerPosX, ssbe.PlayerPosY);
            }
            else
            {
            }
        }
        #endregion Sprite
    }

    public class SkillNetLogic : TLogicBase
    {
        public SkillNetLogic()
        {
            VInit();
        }
        public override void VInit()
        {
            base.VInit();
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
        }
        /// <summary>
        /// Both listener overrides only call the base, so this logic adds no engine command
        /// listeners of its own.
        /// </summary>
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
        }
        public override void VRelease()
        {
            base.VRelease();

        }
        /// <summary>
        /// 处理消息.
        /// </summary>
        /// <param name="msCommandSys"></param>
        /// <returns></returns>
        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            // Consumes five server ids: the skill use reply, the skill hit result, the skill
            // activation reply, item or skill cooldowns, and skill level conditions; any other id
            // returns false.
            switch (msCommandSys.cmd)
            {
                #region 技能
                case CommandConfig.Server_SpriteUseSkillBack:
                    {
                        UseSkillBack(msCommandSys);
                        return true;
                    }

                case CommandConfig.Server_UseSkillResult:
                    {
                        OnUseSkillResult(msCommandSys);
                        return true;
                    }
                #endregion

                #region 精灵技能

                case CommandConfig.Server_ActivateSkillBack:
                    {
                        OnActivateSkillBack(msCommandSys);
                        return true;
                    }
                #endregion

                //技能CD
                case CommandConfig.Server_Skill_ItemCDTime:
                    {
                        OnSkillItemCDBack(msCommandSys);
                        return true;
                    }
                case CommandConfig.SKill_Level_Condition:
                    {
                        OnSkillLeveCondition(msCommandSys);
                        return true;
                    }

            }
            return false;
        }
        /// <summary>
        /// 技能升级条件
        /// </summary>
        /// <param name="msCommandSys"></param>
        private void OnSkillLeveCondition(CommandSys msCommandSys)
        {
            Command_SkillUpResult cmd = (Command_SkillUpResult)msCommandSys;
            // Hands the full condition list to the skill window on each pass; an empty list makes
            // no call.
            for (int i = 0; i < cmd.con.Count; i++)
            {
                SkillWindowManager.GetInstance().SetSkillConditon( cmd.con);//更新页面
            }
        }
        #region  技能
        private void UseSkillBack(CommandSys msCommandSys)
        {
            Command_SkillUseBack cwb = (Command_SkillUseBack)msCommandSys;

            // Replies for actors no longer present are dropped.
            Actor actor = ActorsManager.Instance.GetActorById(cwb.spriteID);
            if (actor == null) return;

            if (cwb.bIsOK)
            {
                // On success only other actors play the attack here, aimed at the target id and
                // the x/z position from the server; the local player's success needs nothing
                // further in this method.
                if (!actor.IsSelf) //for other player
                {
                    ((Pawn)actor).Attack(cwb.destID, cwb.SkillID, cwb.posx, cwb.posz);
                }

            }
            else
            {
                // On failure the local player's client cooldown for that skill is started before
                // the result code is examined.
                if (actor.IsSelf)
                {
                    ResetSkillCD(actor, cwb.SkillID);//切换地图切换到免战区时，机器人没有收到切换地图消息，造成冻结现象之前发的技能存在CD.
                }

                // Every branch below acts only for the local player, whose actor is cast to
                // HumanPawn; for an unlisted code the chase starts before the selection is
                // cleared.
                if (cwb.result == 5)//玩家点击时距离不合要求
                {
                    if (actor.IsSelf)
                    {
                        ((HumanPawn)actor).Chase(cwb.SkillID); //靠近目标
                    }
                }
                else if (cwb.result == 2 || cwb.result == 15)
                {
                    if (actor.IsSelf)
                    {
                        ((HumanPawn)actor).StartAutoThreeAttackSession();//攻速太快时，重试三连攻
                    }
                }
                else if (cwb.result == 1 || cwb.result == 13 || cwb.result == 14)
                {
                    //距离太远 //禁止移动 //禁止使用技能
                }
                else
                {
                    //逻辑出错，终止移动过去，选中目标置空.结果不正常
                    if (actor.IsSelf)
                    {
                        ((HumanPawn)actor).Chase(cwb.SkillID); //靠近目标

                        ((HumanPawn)actor).SeleteActor = null;
                    }
                }
            }
        }

        /// <summary>
        /// Only acts for the local player; whether the skill is a three-attack skill is read from
        /// the player's skill info and passed to StartClientCD.
        /// </summary>
        private void ResetSkillCD(Actor aActor, int skillId)
        {
            if (aActor.IsSelf)
            {
                HumanPawn hp = (HumanPawn)aActor;
                HeroSkillInfo sm = PlayerGameInfo.GetInst().SkillInfo;
                hp.HeroCDData.StartClientCD(skillId, sm.IsThreeAttack(skillId));
                return;
            }
        }
        #endregion

        #region 主角技能相关

        private void OnActivateSkillBack(CommandSys msCommandSys)
        {
            Command_ActivateSkillBack cab = (Command_ActivateSkillBack)msCommandSys;

            // The operation type picks the update: learning adds or updates a skill record,
            // levelling edits the stored entry, and a panel refresh is queued as an engine
            // command.
            switch ((Command_ActivateSkillBack.Opeartion)cab.operationType)
            {
                case Command_ActivateSkillBack.Opeartion.EmptyOpeartion:
                    break;

                case Command_ActivateSkillBack.Opeartion.LearnSkill:
                    {
                        LearnSkill(cab);
                        break;
                    }

                case Command_ActivateSkillBack.Opeartion.LevelUpSkill:
                    {
                        UpdateSkillPanel(cab);
                        break;
                    }

                case Command_ActivateSkillBack.Opeartion.UpdateSkillPanl:
                    {
                        UpdateSkillInfoPanelInfoCommandData cmdData = (UpdateSkillInfoPanelInfoCommandData)TEngineFactory.CreateCommand(CommandType.eCmdType_UpdateSkillPanel);
                        CommandManager.GetIns().VQueueCommand(cmdData);
                        break;
                    }
                case Command_ActivateSkillBack.Opeartion.ChangeSkillPanel:
                    {
                        // Succ 1 shows the success text and anything else the failure text; the
                        // active template is set to the server's panel either way.
                        if (cab.Succ == 1)
                        {
                            SystemMessageManager.GetInst().Msg(StringUtil.GetText("技能切换成功"), false, false);
                        }
                        else
                        {
                            SystemMessageManager.GetInst().Msg(StringUtil.GetText("技能切换失败"), false, false);
                        }
                        SkillWindowManager.GetInstance().SkillData.curActTemplate = cab.Panel;
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds a skill record from the reply and merges it into the player's skill info; the
        /// skill window is redrawn only when it is open.
        /// </summary>
        private void LearnSkill(Command_ActivateSkillBack cmd)
        {
            SkillGui_ID pSkillGui_ID = new SkillGui_ID();
            pSkillGui_ID.id = cmd.skillId;
            pSkillGui_ID.skillLevel = cmd.skillLevel;
            pSkillGui_ID.activated = cmd.activateFlag;
            pSkillGui_ID.passiveSkillIdx = cmd.position;

            PlayerGameInfo.GetInst().SkillInfo.AddOrUpdateSkill(pSkillGui_ID);

            if (SkillWindowManager.GetInstance().IsOpen)
            {
                SkillWindowManager.GetInstance().UpdateUI();
            }
        }

        private void UpdateSkillPanel(Command_ActivateSkillBack cmd)
        {
            // Edits the player's stored entry for this skill id in place, first match only; with
            // no match nothing changes, but the panel refresh is still queued.
            List<SkillGui_ID> l = PlayerGameInfo.GetInst().SkillInfo.m_SkillList;
            for (int i = 0; i < l.Count; i++)
            {
                if (l[i].id == cmd.skillId)
                {
                    l[i].skillLevel = cmd.skillLevel;
                    l[i].activated = cmd.activateFlag;
                    l[i].passiveSkillIdx = cmd.position;

                    break;
                }
            }
            UpdateSkillInfoPanelInfoCommandData cmdData = (UpdateSkillInfoPanelInfoCommandData)TEngineFactory.CreateCommand(CommandType.eCmdType_UpdateSkillPanel);
            CommandManager.GetIns().VQueueCommand(cmdData);
        }

        private void OnUseSkillResult(CommandSys cmd)
        {
            Command_UseSkillResult cus = (Command_UseSkillResult)cmd;

            // All hit processing needs the attacker on the client; with none found, defenders get
            // no attribute updates or hurt calls, but the role info refresh below is still queued.
            Pawn attacker = (Pawn)ActorsManager.Instance.GetActorById(cus.srcid);

            HumanPawn selfPawn = ActorsManager.Instance.SelfPawn;
            bool isSelfSkill = false;
            int SeletesId = 0;
            if (attacker != null)
            {
                // isSelfSkill is set when the local player cast the skill; it is also set below
                // when the player's selected target is among those hit, whoever the attacker is.
                if (selfPawn != null && selfPawn.PawnId == attacker.PawnId)
                {
                    isSelfSkill = true;
                }                
                // When the local player has no target, the first hit sprite that exists and is not
                // the local player becomes attacker.SeleteActor and is marked as not chosen by the
                // tab button.
                if (selfPawn != null && selfPawn.SeleteActor == null)//如果使用后将自动选定怪物。
                {
                    if (cus.spriteAttlist.Count > 0 && cus.spriteAttlist != null && cus.spriteAttlist.Count > 0)
                    {
                        for (int i = 0; i < cus.spriteAttlist.Count; i++)
                        {
                            _SpriteSkillResult _spriteSkill = cus.spriteAttlist[i];
                            int id = _spriteSkill.id;
                            Pawn affectSprite = (Pawn)ActorsManager.Instance.GetActorById(id);
                            if (affectSprite != null && id != selfPawn.ActorId)
                            {
                                attacker.SeleteActor = affectSprite;
                                attacker.IsTabBtnSelectEnemy = false;
                                break;
                            }
                        }
                    }
                }
                else if (selfPawn != null)
                {
                    // Otherwise the selected target's id is kept so the loop below can tell
                    // whether it was hit.
                    SeletesId = selfPawn.SeleteActor.ActorId;
                }

                // For each hit sprite: missing defenders are skipped, each attribute is written
                // into its data, then Hurt plays the hit with the attacker id, the skill and the
                // full result entry.
                for (int i = 0; i < cus.spriteAttlist.Count; i++)
                {
                    int _spriteid = cus.spriteAttlist[i].id;
                    Pawn defender = (Pawn)ActorsManager.Instance.GetActorById(_spriteid);

                    if (SeletesId != 0 && defender != null && SeletesId == defender.ActorId)
                    {
                        isSelfSkill = true;
                    }
                    if (defender == null) continue;

                    List<_Sprite_Attribute> attList = cus.spriteAttlist[i]._list;
                    if (attList.Count > 0)
                    {
                        for (int j = 0; j < attList.Count; j++)
                        {
                            _Sprite_Attribute att = attList[j];
                            // Experience arrives in its own field, so that key reads
                            // att.Experience; every other key reads att._value.
                            if (att.key == (int)CommandConfig.CharacterProtocolsType.CPT_SPRITE_EXPERIENCE)
                            {
                                defender.Data.SetValue(att.key, att.Experience);
                            }
                            else
                            {
                                defender.Data.SetValue(att.key, att._value);
                            }
                        }
                    }


                    defender.Hurt(cus.srcid, cus.skillID, cus.spriteAttlist[i]);
                }
            }

            {
                // Queued after every skill result, whether or not the attacker was found.
                InitSpriteAttributeOK ima = (InitSpriteAttributeOK)TEngineFactory.CreateCommand(CommandType.eCmdType_RefreshRoleInfo);
                CommandManager.GetIns().VQueueCommand(ima);
            }

            // isSelfSkill is only set while selfPawn is non-null, so selfPawn is present here; the
            // selection passed on may still be null when no hit sprite qualified.
            if (attacker != null && isSelfSkill)
            {
                MainWindowManager.GetInstance().UpdateEnemyTargetInfo(selfPawn.SeleteActor);
            }

        }
        #endregion

        #region  冷却时间相关
        private void OnSkillItemCDBack(CommandSys msCommandSys)
        {
            Command_SkillItemCDBack cmd = (Command_SkillItemCDBack)msCommandSys;
            if (cmd == null) return;
            // Durations arrive in milliseconds and are converted to seconds, e.g. 1500 becomes
            // 1.5; realtimeSinceStartup as the start time keeps the cooldown independent of
            // Time.timeScale.
            if (cmd.cdType == Command_SkillItemCDBack.CdType.Drug)
            {
                // Drug cooldowns look the item up by item id and key the cooldown by its bag
                // position; red and blue items also start the auto-fight drug timers with the same
                // durations.
                ItemInfo itemInfo = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemId(cmd.cdId);
                if (itemInfo != null)
                {
                    float curTime = Time.realtimeSinceStartup;
                    PlayerGameInfo.GetInst().GoodsInfo.SetItemCD(itemInfo.ItemPos, curTime, cmd.cdDurationTime * 0.001f, cmd.cdGroupDurationTime * 0.001f);

                    if (itemInfo.ItemType == (int)ItemConfig.ItemType.RedItem)
                    {
                        AutoFightManager.Instance.StartRedDrugCD(cmd.cdDurationTime / 1000f, cmd.cdGroupDurationTime / 1000f);
                    }
                    else if (itemInfo.ItemType == (int)ItemConfig.ItemType.BlueItem)
                    {
                        AutoFightManager.Instance.StartBlueDrugCD(cmd.cdDurationTime / 1000f, cmd.cdGroupDurationTime / 1000f);
                    }

                }
            }
            else if (cmd.cdType == Command_SkillItemCDBack.CdType.Skill)
            {
                // Skill cooldowns need the player's record of the skill, whose level selects the
                // can-not-move time from the skill table; a skill the player does not have is
                // ignored.
                Table_SkillContent skillTable = TableManager.GetSkillContent(cmd.cdId);

                SkillGui_ID info = PlayerGameInfo.GetInst().GetSkillVO(cmd.cdId);
                if (info != null)
                {
                    int canNotMoveTime = skillTable.GetCanNotMoveTime(info.skillLevel);
                    if (ActorsManager.Instance.SelfPawn != null)
                    {
                        // HeroCDData gets seconds for both the movement lock and the cooldown,
                        // while the main window is given the raw millisecond duration.
                        ActorsManager.Instance.SelfPawn.HeroCDData.StartCD(canNotMoveTime * 0.001f, info.id, cmd.cdDurationTime * 0.001f);
                    }
                    MainWindowManager.GetInstance().SetSkillCd(info.id, cmd.cdDurationTime);
                }
            }
        }

        #endregion
    }

}
