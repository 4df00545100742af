/*
 * Turns server messages about the local player into client state and engine commands. VInit must
 * run first, because it creates the skill sub-logic that VHandleMessage forwards to.
 * VHandleMessage sends scene-entry, attribute, VIP and equipment-upgrade messages to private
 * handlers. Those handlers write into the PlayerGameInfo and TGameState singletons, send follow-up
 * requests through Net, and queue commands on CommandManager. A scene-entry message either starts
 * a normal entry or, when TGameState marks a reconnect, hands over to LoadReconnectInfo to restore
 * the previous session.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 玩家角色的逻辑
    /// </summary>
    public class PlayerGameInfoLogic: TBaseClass //此类对应服务器db_RoleLogic
    {
        /// <summary>
        /// Game mode passed in at construction; it is used only when reconnecting into the same
        /// map, to re-register the role.
        /// </summary>
        private GameMode m_aGameMode;
        /// <summary>
        /// Null until VInit runs; VHandleMessage checks for null before forwarding to it.
        /// </summary>
        private SkillDataLogic m_iSkillDataLogic;  //技能管理对应    SkillLogic.cs
      
        public PlayerGameInfoLogic(GameMode _GameMode)
        {
            m_aGameMode = _GameMode;
        }

        public override void VInit()
        {
            base.VInit();
            // Created here rather than in the constructor, so the sub-logic exists only after
            // initialization; it is then handed to VInitSubLogic.
            m_iSkillDataLogic = new SkillDataLogic(this);
            VInitSubLogic(m_iSkillDataLogic);
        }
        /// <summary>
        /// Returns true only for 10010, 14000 and 110001, which stop here. Every other code is
        /// offered to the skill sub-logic, including 16025 after its own handler runs. The result
        /// of that call is ignored, so the method returns false for all of them.
        /// </summary>
        public override bool VHandleMessage(CommandSys iMsg)
        {
            switch (iMsg.cmd)
            {
                case 10010:
                    RoleSceneInfo(iMsg);
                    return true;
                case 14000:
                    OnInitSpriteAttribute(iMsg);
                    return true;
                case 110001:
                    OnInitVIPInfo(iMsg);
                    return true;
                case 16025:
                    OnReceiveIntensifyEquipInfo(iMsg);
                    break;
            }
            if (m_iSkillDataLogic != null)
                m_iSkillDataLogic.VHandleMessage(iMsg);
            return false;
        }

        //接收角色进入场景信息返回
        private void RoleSceneInfo(CommandSys iMsg)  
        {
            // The cast assumes code 10010 always arrives as a Command_RoleSceneInfoBack; any other
            // type throws InvalidCastException.
            Command_RoleSceneInfoBack cmd = (Command_RoleSceneInfoBack)iMsg;
            // The server's 2D position is placed on the ground plane: positionX goes to x and
            // positionY goes to z, with height 0. For example, (12, 34) becomes (12, 0, 34).
            PlayerGameInfo.GetInst().SelfPos = new Vector3(cmd.positionX, 0, cmd.positionY);
            // On a normal entry, player data and the quest list are requested before the
            // EnterScene command is queued. While reconnecting, LoadReconnectInfo decides how to
            // re-enter instead.
            if (TGameState.GetInst().ReconnectServer==false)
            {
                SendRequestPlayerData();  //发送请求玩家数据（角色等级，经验，生命值，魔法值等数据）
                SendRequestRoleQuestList();

                // 进入场景，发送给战场模式
                EnterSceneCommand cmdNew = (EnterSceneCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_EnterScene);
                cmdNew.nSceneID = cmd.sceneId; //添加进入场景的ID
                CommandManager.GetIns().VQueueCommand(cmdNew);
            }
            else
                LoadReconnectInfo(cmd);

            // These three steps run on both paths, so heartbeats and delay measurement resume and
            // the reconnect window closes once any scene info arrives.
            TGameState.GetInst().CanSendHeardBeat = true;
            NetStatMonitor.GetInst().DelayCalculation = true;
            ReconnectServerWindowManager.GetInst().HideWindow();
        }


        //重连加载数据
        private void LoadReconnectInfo(Command_RoleSceneInfoBack cmd)
        {
            // Cleared first so that the next scene-info message takes the normal entry path.
            TGameState.GetInst().ReconnectServer = false;
            SendRequestPlayerData();  
            SendRequestRoleQuestList();
            //如果玩家在原场景重新连接，则直接把人物的位置重置为原位置
            if (TableManager.curMap.mID == cmd.sceneId)
            {
                // Same map: the self pawn's position is corrected, the role is re-registered and
                // actors are released. No new EnterScene command is queued.
                HumanPawn player = ActorsManager.Instance.SelfPawn;
                if (player != null)
                {
                    player.CorrectPosi(cmd.positionX, cmd.positionY);
                }
                m_aGameMode.ServerRigisterRole();
                ActorsManager.Instance.VReleaseActors();
                
            }
            else//如果重连至不同场景 ，则按正常流程进入此场景
            {
                // Different map: the CopyGuaJi list is cleared, then the scene is entered the
                // usual way through a queued EnterScene command.
                AutoFightManager.Instance.CopyGuaJi.Clear(true);
                EnterSceneCommand cmdNew = (EnterSceneCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_EnterScene);
                cmdNew.nSceneID = cmd.sceneId;
                CommandManager.GetIns().VQueueCommand(cmdNew);
            }
        }

        /// <summary>
        /// 接收角色属性信息返回
        /// </summary>
        /// <param name="cmd"></param>
        private void OnInitSpriteAttribute(CommandSys cmd) 
        {
            Command_InitSpriteAttribute command = (Command_InitSpriteAttribute)cmd;
			Actor actor = ActorsManager.Instance.GetActorById(command.id);
			// The local player's record is taken from the object pool on first use, so the
			// snapshot below never reads from null.
			if ( PlayerGameInfo.GetInst().Data == null )
				PlayerGameInfo.GetInst().Data = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
			// Snapshot of the values before this message. For keys 9, 40, 41 and 45, the loop
			// turns each absolute server value into a change measured against these values, then
			// moves the running value forward. A repeated key therefore has its change measured
			// against the previous entry.
			float tempCurrHP = PlayerGameInfo.GetInst().Data.CurrHP;
			float tempCurrFaLi = PlayerGameInfo.GetInst().Data.CurrMP;
			float tempCurrDouQi = PlayerGameInfo.GetInst().Data.CurrDouQi;
			float tempMaxBlood = PlayerGameInfo.GetInst().Data.MaxHP;
			float tempAddBlood = PlayerGameInfo.GetInst().Data.CurrHP;

            if (command.Attributelist != null && command.Attributelist.Count>0)
            {
                for (int i = 0; i < command.Attributelist.Count;i++ )
                {
                    _Sprite_Attribute attrib = command.Attributelist[i];
                    // Three cases. A loaded actor that is the local player gets floating text,
                    // level-up effects and stored values. A loaded actor that is someone else gets
                    // values stored as sent. No loaded actor, but an id matching the local player,
                    // writes straight into PlayerGameInfo. An entry for an unloaded actor that is
                    // not the local player is dropped.
                    if (actor!= null)
                    { 
                        if (command.id == PlayerGameInfo.GetInst().Data.IndexID)//如果是自己
                        {
                            // Names the floating-text entry; it stays empty for keys with no case
                            // below, and those keys get no floating text.
                            string data = string.Empty;
                            switch (attrib.key)
                            {
                                case 1:
                                    data = "Attack";  //攻击
                                    break;
                                case 2:
                                    data = "FangYuLi";  //防御力
                                    break;
                                case 3:
                                    data = "MingZhong"; //命中
                                    break;
                                case 6:
                                    data = "BaoJiShangHai"; //暴击伤害
                                    break;
                                case 7:
                                    data = "BaoJiKangXing"; //暴击抗性
                                    break;
                                case 8:
                                    data = "BaoJiJianShang"; //暴击减伤
                                    break;
                                case 9:
                                    data = "MaxBlood"; //生命上限
									// Worked example: with MaxHP 500 and a sent value of 550, the
									// shown change is 50 and tempMaxBlood becomes 550, which is
									// what gets stored.
									attrib._value = attrib._value - tempMaxBlood;
									tempMaxBlood = attrib._value + tempMaxBlood;
                                    break;
                                case 10:
                                    data = "MaxMagic"; //法力上限
                                    break;
                                case 17:
                                    data = "shanBiAttr";
                                    break;
                                case 5:
                                    data = "BaoJiZhuanJing";
                                    break;
                                case 4:
                                    data = "ShanBiZhuanJing";
                                    break;
                                case 20:
                                    data = "LiLiang";
                                    break;
                                case 21:
                                    data = "NaiLi";
                                    break;
                                case 22:
                                    data = "MinJie";
                                    break;
                                case 23:
                                    data = "ZhiLi";
                                    break;
								case 40:
									data = "AddBlood";
									// Current HP: with CurrHP 100 and a sent value of 130, the
									// floating text shows 30 and 130 is stored for key 40. MP (41)
									// and DouQi (45) follow the same pattern.
									attrib._value = attrib._value - tempAddBlood;
									tempAddBlood = tempAddBlood + attrib._value;
									break;
								case 41:
									data = "AddMagic";
									attrib._value = attrib._value - tempCurrFaLi;
									tempCurrFaLi = tempCurrFaLi + attrib._value;
									break;
								case 45:
									data = "AddDouqi";
									attrib._value = attrib._value - tempCurrDouQi;
									tempCurrDouQi = attrib._value + tempCurrDouQi;
									break;	
								// Experience is given a name, but the check below leaves it out of
								// floating text; its stored value comes from attrib.Experience
								// rather than _value.
								case 36://角色经验
									data = "exp";
									break;
								
                            }
                            // Floating text needs a name and the full chain actor, ActorModule,
                            // goRoot and hudTrm to be present. If any link is missing, the value
                            // is still stored below.
                            if (!string.IsNullOrEmpty(data) && !string.Equals(data, "exp"))
                            { 
                                //飘字逻辑
                                if(actor != null && actor.ActorModule != null 
                                    && actor.ActorModule.goRoot != null 
                                    && actor.ActorModule.goRoot.hudTrm != null)
                                {
                                    MessageManager.GetInst().ShowAndHide(true);
                                    MessageManager.GetInst().AddNewMessage(attrib.key.ToString(), data, "player",
                                        attrib._value.ToString(), actor.ActorModule.goRoot.hudTrm);
                                }
                            }
                            // Compared before SetValue writes key 35, so actor.Data.Level still
                            // holds the old level. Only a rise plays the effect, sound and
                            // level-up display, and the cast assumes the local actor is a
                            // HumanPawn.
                            if (attrib.key == 35 && actor.Data.Level < attrib._value)
                            {
                                Table_ModelInfo modelInfo = TableManager.GetModelInfo(20031);
                                (actor as HumanPawn).PawnModule.VPlayEffect(modelInfo.strFileName, 4);
                                SoundManager.Play(209, WindowSoundSource.MainWindow, true);
                                PlayEffectManager.GetInstance().ShowLevelUpEff();
                            }
                            // Keys 9, 40, 41 and 45 store the running totals rather than the
                            // change now held in attrib._value. Key 36 stores attrib.Experience,
                            // and any other key stores the sent value.
                            if (attrib.key == 36)
                            {
                                actor.Data.SetValue(attrib.key, attrib.Experience);
                            }
	                        else if (attrib.key == 40)
	                        {
		                        actor.Data.SetValue(attrib.key, tempAddBlood);
	                        }
	                        else if (attrib.key == 41)
	                        {
								actor.Data.SetValue(attrib.key, tempCurrFaLi);
	                        }
	                        else if (attrib.key == 45)
	                        {
		                        actor.Data.SetValue(attrib.key, tempCurrDouQi);
	                        }
							else if (attrib.key == 9)
							{
								actor.Data.SetValue(attrib.key, tempMaxBlood);
							}
							
                            else
                            {    
                                actor.Data.SetValue(attrib.key, attrib._value);
                            }
                        }
                        else
                        {
                            // Other actors: values are stored as sent, with no deltas, floating
                            // text or effects.
                            if (attrib.key == 36)
                            {
                                actor.Data.SetValue(attrib.key, attrib.Experience);
                            }
                            else
                            {
                                actor.Data.SetValue(attrib.key, attrib._value);
                            }
                        }
                    }
                    else if (command.id == PlayerGameInfo.GetInst().Data.IndexID)//如果是自己
                    {
                        // Local player without a loaded actor: values go straight into
                        // PlayerGameInfo.Data.
                        if (attrib.key == 36)
                        {
                            PlayerGameInfo.GetInst().Data.SetValue(attrib.key, attrib.Experience);
                        }
                        else
                        {
                            PlayerGameInfo.GetInst().Data.SetValue(attrib.key, attrib._value);
                        }
                    }
                }
            }
            // Queued after every message, even with an empty list or no loaded actor, so role info
            // views refresh either way.
            InitSpriteAttributeOK iCommand =
                (InitSpriteAttributeOK) TEngineFactory.CreateCommand(CommandType.eCmdType_RefreshRoleInfo);
            CommandManager.GetIns().VQueueCommand(iCommand);
            if (actor == null)
                return;
            //通知更新角色内血条及外血条
            RefreshHealthBar iRHBCmd =
                (RefreshHealthBar)TEngineFactory.CreateCommand(CommandType.eCmdType_RefreshHealthBar);
            // Only the first key 40 entry is used; the loop breaks there whether or not a
            // health-bar update was built.
            for (int i = 0; i < command.Attributelist.Count; i++)
            {
                _Sprite_Attribute attrib = command.Attributelist[i];

                if (attrib.key == 40)//当前生命值
                {   
                    // Actors whose Data.Type is 2 get no health-bar refresh. For other actors, a
                    // pooled SpiritInfo carries just the id and current HP.
                    if (actor.Data.Type != 2)
                    {
                        if (iRHBCmd.data == null)
                        {
                            iRHBCmd.data =
                                ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
                        }
                        iRHBCmd.data.IndexID = command.id;
                        iRHBCmd.data.CurrHP = attrib._value;
                    }
                    break;
                }
            }
            // Nothing is queued when the list had no key 40 or the actor's type was 2.
            if (iRHBCmd.data == null)
                return;
            CommandManager.GetIns().VQueueCommand(iRHBCmd);
        }

        /// <summary>
        /// 接收VIP信息
        /// </summary>
        /// <param name="cmd"></param>
        private void OnInitVIPInfo(CommandSys cmd) 
        {
            // Passes the server payload on unchanged inside an InitVipInfoOK command for the
            // RefreshVIPInfo listeners.
            Command_Vip_BaseInfo_110001 command = (Command_Vip_BaseInfo_110001)cmd;
            InitVipInfoOK iCommand = (InitVipInfoOK)TEngineFactory.CreateCommand(CommandType.eCmdType_RefreshVIPInfo);
            iCommand.vipInfo = command;
            CommandManager.GetIns().VQueueCommand(iCommand);
        }

        /// <summary>
        /// 接收装备强化结果返回
        /// </summary>
        /// <param name="cmd"></param>
        private void OnReceiveIntensifyEquipInfo(CommandSys cmd)
        {
            // Same relay pattern: the upgrade result is wrapped in an UpdateEquipInfoBack command
            // and queued.
            Command_UpdateEquipInfo info = (Command_UpdateEquipInfo)cmd;
            UpdateEquipInfoBack iCommand = (UpdateEquipInfoBack)TEngineFactory.CreateCommand(CommandType.eCmdType_IntensifyEquipBack);
            iCommand.info = info;
            CommandManager.GetIns().VQueueCommand(iCommand);
        }

        /// <summary>
        /// 发送请求玩家数据
        /// </summary>
        private void SendRequestPlayerData()
        {
            // Sends a request carrying code 10011; zhanLi_zong is then reset to 0 before any reply
            // arrives.
            RequestCommand requestCmd = new RequestCommand();
            requestCmd.add(10011);
            Net.VSendMessage(requestCmd);

            PlayerGameInfo.GetInst().zhanLi_zong = 0;
        }

        /// <summary>
        /// 发送请求任务列表
        /// </summary>
        private void SendRequestRoleQuestList()
        {
            // Sends a request carrying code 65002.
            RequestCommand requestCmd = new RequestCommand();
            requestCmd.add(65002);
            Net.VSendMessage(requestCmd);
        }
    }
}
