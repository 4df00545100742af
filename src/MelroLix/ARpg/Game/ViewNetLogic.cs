/*
 * Turns server view messages into scene actors and removes them again. VHandleMessage dispatches
 * by command id to the Add methods. Each of these fills the message's sprite data from tables,
 * centres the position in its unit square, spawns a pawn through the world, registers a
 * RemoteController keyed by the server IndexID, and attaches a load callback that adds a health
 * bar and checks story navigation. SpriteLeave reverses this for one IndexID. The constructor runs
 * VInit, which registers two engine commands and their listeners, and VRelease removes them.
 * isOpenView is set by the open/close view command; while it is 1, VHandleMessage acts only on
 * leave messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;




namespace MelroLix.ARpg.Game
{
    public class ViewNetLogic : TLogicBase
    {
        private static CommandCreater rx = null;
        private static CommandCreater ry = null;
        //是否打开视野面板  1打开，2关闭
        private int isOpenView = 2;

        /// <summary>
        /// Construction alone is enough to register the command factories and listeners, because
        /// VInit runs here.
        /// </summary>
        public ViewNetLogic()
        {
            VInit();
        }
        //////////////////////////////////////////////////////////////////////
        #region //必带函数
        //////////////////////////////////////////////////////////////////////
        public override void VInit()
        {
            // Base setup runs first, then this class registers its command factories and after
            // that attaches its listeners.
            base.VInit();
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
        }
        //这个函数只会被VInit()调用
        protected override void VRegisterCommand()
        {
            //Begin 注册网络消息对应到Unity引擎的命令。
            base.VRegisterCommand();

            //开启关闭视野显示，向GC发送消息
            TEngineFactory.RegisterCommand(CommandType.eCmdType_ChangeViewEnter, delegate() { return new Send_EnterChangeViews(); });
            // Each delegate builds a new command object whenever TEngineFactory.CreateCommand is
            // asked for that type.
            TEngineFactory.RegisterCommand(CommandType.eCmdType_CreateUIPlayerModel, delegate() { return new CreateUIPlayerModel(); });

            //End 注册网络消息对应到Unity引擎的命令。
        }
        //这个函数只会被RemoveLogicDriver调用
        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }
        //这个函数只会被VInit()调用
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // The same handler and command type pairs are passed to VRemoveListener, so removal
            // matches these registrations.
            CommandManager.GetIns().VAddListener(ChangeViewManager, (int)CommandType.eCmdType_ChangeViewEnter);
            CommandManager.GetIns().VAddListener(CreateUIPlayerCommand, (int)CommandType.eCmdType_CreateUIPlayerModel);
        }
        //这个函数只会被VInit()调用
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            // VRelease calls this after VRemoveCommandRegister. It undoes the two VAddListener
            // calls with identical arguments.
            CommandManager.GetIns().VRemoveListener(ChangeViewManager, (int)CommandType.eCmdType_ChangeViewEnter);
            CommandManager.GetIns().VRemoveListener(CreateUIPlayerCommand, (int)CommandType.eCmdType_CreateUIPlayerModel);
        }
        #endregion
        #region //Bool完成网络通讯
        /// <summary>
        /// Returns true for every command id handled below and false for any other id.
        /// </summary>
        public override bool VHandleMessage(MelroLix.ARpg.Net.CommandSys msCommandSys)
        {
            //开启视野面板状态
            if (isOpenView == 1)
            {
                // While the view panel is open, only leave messages are applied. The return below
                // reports every other message as handled without acting on it.
                if (msCommandSys.cmd == (int)SpriteCommandid.CharacterLeaveEnter)
                {
                    SpriteLeave(msCommandSys);
                }

                // Enter, scene update and mechanism messages received while the panel is open are
                // dropped here.
                return true;
            }
            //Begin 处理网络消息。
            switch (msCommandSys.cmd)
            {

                //视野里角色进入
                case (int)SpriteCommandid.PlayerEnterView:
                    AddPlayer(msCommandSys);
                    return true;
                case (int)SpriteCommandid.NPCEnterView:
                    AddNpc(msCommandSys);
                    return true;
                case (int)SpriteCommandid.MonsterEnterView:
                    AddMonster(msCommandSys);
                    return true;
                case (int)SpriteCommandid.DropItemEnterView:
                    AddDropItem(msCommandSys);
                    return true;
                case (int)SpriteCommandid.CollectEnterView:
                    AddCollect(msCommandSys);
                    return true;
                //视野里角色离开
                case (int)SpriteCommandid.CharacterLeaveEnter:
                    SpriteLeave(msCommandSys);
                    return true;
                //场景状态同步
                case (int)CommandId.SceneUpdate:
                    ProcessRoleState(msCommandSys);
                    return true;

                //机关出现在视野
                case (int)ActionCommand.MechainmEnterView:
                    AddMechanism(msCommandSys);
                    return true;


                //机关被攻击
                case (int)ActionCommand.MechainmAttack:
                    MechanismAttacked(msCommandSys);
                    return true;

                //添加机关的阻挡类型
                case (int)ActionCommand.MechainmAddBlock:
                    MechanismAddBlock(msCommandSys);
                    return true;

                //宝箱状态修改
                case (int)ActionCommand.ChestUpdate:
                    // Chest updates are reported as handled but change nothing.
                    return true;

                //技能出现在视野
                case (int)ActionCommand.SkillEnterView:
                    AddSkillSprite(msCommandSys);
                    return true;
            }//End 处理网络消息。
            return false;
        }
        //release
        public override void VRelease()
        {
            // Base release runs first, then the command registration and the listeners are
            // removed.
            base.VRelease();
            VRemoveCommandRegister();
            VRemoveListenerToICommandManagerPtr();
        }
        //机关类型参数解析
        private void MechanismTypeParam(CommandSys cmd)
        {

        }
        //机关设置阻挡类型
        private void MechanismAddBlock(CommandSys cmd)
        {
            // Every entry of blockList is folded into DictValue with the same blockType through
            // SetValue. The whole dictionary is then applied to the A* map in a single
            // BrushMapAStar call. An empty list still calls BrushMapAStar with an empty
            // dictionary.
            Command_MechainmAddBlock data = (Command_MechainmAddBlock)cmd;
            Dictionary<string, int> DictValue = new Dictionary<string, int>();
            for (int i = 0; i < data.blockList.Count; i++)
            {
                LandBattleSceneManager.GetInstance().SetValue(data.blockList[i], data.blockType, ref DictValue);
            }
            LandBattleSceneManager.GetInstance().BrushMapAStar(DictValue);
        }
        //机关被攻击
        private void MechanismAttacked(CommandSys cmd)
        {

        }
        //机关出现在视野
        private void AddMechanism(CommandSys cmd)
        {
            // The mechanism table row is looked up by the message's ModelID. Both ModelID and
            // MagicAvatarId are then overwritten with the row's body, so the pawn is spawned and
            // reshaped with that body.
            Command_MechainmEnterView data = (Command_MechainmEnterView)cmd;
            Table_MechanismInfo info =TableManager.GetMechanismInfoById(data.Data.ModelID);
            data.Data.ModelID = info.body;
            data.Data.MagicAvatarId = info.body;
            // Adding 0.5 centres the pawn in its unit square, and the server's PositionY becomes
            // world z. For example (10, 4) becomes (10.5, 0, 4.5). The result is then replaced by
            // the position TTools returns from its layer-12 scene test.
            Vector3 pos = new Vector3(data.Data.PositionX + 0.5f, 0, data.Data.PositionY + 0.5f);
            pos = TTools.IsHitSomeThingInSceneByLayerReturnPos(pos, 12);
            // initDir goes through GetAngleFromDir8 and then GetQuaFromAngle to give the spawn
            // rotation. The other spawn methods below do the same.
            GearPawn pw = TBaseClass.WorldPtr.SpawnActor(typeof(GearPawn), data.Data, pos, TTools.GetQuaFromAngle(TTools.GetAngleFromDir8(data.Data.initDir))) as GearPawn;
            // Here layer 26 is set on PawnModule directly, while the other pawns pass 26 to
            // Create.
            pw.PawnModule.Layer = 26;
            pw.ChangeForm(info.body, -1);
         }
        //角色出现在视野
        //增加玩家模型,或商城模型,或称号模型
        //areaType:创建类型,0创建到称号,1创建到跟随模型,2商城模型,3角色迁移模型,4结婚邀请函模型
        //identity:身份区分 1:本人 2:配偶
        private void AddPlayerMode(GameInfo.SpiritInfo data,int areaType,int identity)
        {
            // Mutates the given SpiritInfo: it is marked not-self and given the UI model type.
            // Identity 1 and identity 2 each get their own fixed IndexID, so the two models never
            // share an id. Any other identity keeps the incoming IndexID.
            data.isSelf = false;
            data.Type = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_PLAYERUIMODE;
            if (identity == 1)
            {
                data.IndexID = 99999;
            }
            else if (identity == 2)
            {
                data.IndexID = 99998;
            }
            data.IsPhoto = true;
            // Spawned at the origin with no rotation. Unlike the view-entry methods, no
            // RemoteController is registered for this model.
            PlayerPawn pw = TBaseClass.WorldPtr.SpawnActor(typeof(PlayerPawn), data, Vector3.zero, Quaternion.identity) as PlayerPawn;
            pw.Stand(false);
            pw.IsSelf = false;
            pw.ActorId = data.IndexID;
			pw.Create(26);
			// The callback receives the text "areaType,identity", for example "2,1".
			// PlayerModelLoadOverBack reads only the second field.
			pw.SpriteLoadOver(PlayerModelLoadOverBack, pw, string.Format("{0},{1}",areaType, identity));
        }
        private void AddPlayer(CommandSys cmd)
        {
            Command_PlayerEnterView ef = (Command_PlayerEnterView)cmd;
            // Messages with Occupation below 1 are dropped before anything is spawned or
            // registered.
            if (ef.Data.Occupation<1)
            {
                return;
            }
            if (!string.IsNullOrEmpty(ef.Data.Gangname))
            {
                ef.Data.GangID = 0;
            }
            // Model and body avatar are both Occupation - 1, so occupation 3 uses index 2.
            ef.Data.ModelID = ef.Data.Occupation - 1;
            ef.Data.NormalBodyAvatarID = ef.Data.Occupation - 1;
            System.Random rm = new System.Random();
            // Next(0, 7) returns 0 to 6. This random value replaces the server's facing before
            // spawning.
            int angle = rm.Next(0, 7);
            ef.Data.initDir = angle;
            // Shadow players get the shadow entity type; everyone else spawns as a normal player.
            if (ef.isShadowPlayer)
            {
                ef.Data.Type = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_SHADOW;
            }
            else 
            { 
                ef.Data.Type = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_PLAYER; 
            }

            Vector3 pos = new Vector3(ef.Data.PositionX+0.5f, 0, ef.Data.PositionY + 0.5f);
            pos =TTools.IsHitSomeThingInSceneByLayerReturnPos(pos,12);
            PlayerPawn pw = TBaseClass.WorldPtr.SpawnActor(typeof(PlayerPawn), ef.Data, pos, TTools.GetQuaFromAngle(TTools.GetAngleFromDir8 (ef.Data.initDir))) as PlayerPawn;
            pw.ChangeExplicit.ClearSkin();
            pw.Stand(false);
			pw.Create(26);
			// PlayInfoData carries the health bar tag together with the whole message.
			// SpritePlayerLoadOverBack can then apply death, sitting or movement after the model
			// has loaded.
			PlayInfoData data = new PlayInfoData(ef, "player");
			pw.SpriteLoadOver(SpritePlayerLoadOverBack, pw, data);
            // The controller id is the server IndexID. The controller is added to
            // ControllerManager before ControlPawnID and VInit are set, and the pawn stores the id
            // back. SpriteLeave later deletes the controller by that same IndexID.
            RemoteController remote = new RemoteController();
            remote.ControllerId = ef.Data.IndexID;
            ControllerManager.Instance.AddController(remote);
            remote.ControlPawnID = pw.ActorId;
            remote.VInit();
            pw.ControllerId = remote.ControllerId;
           

            
        }
        
        private void AddNpc(CommandSys cmd)
        {
            Command_NPCEnterView data = (Command_NPCEnterView)cmd;
            data.Data.Type = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_NPC;
            // NPC config is looked up by ModelID. When it is missing, nothing is spawned. When it
            // exists, its facing, name and body override the server values.
            Table_NpcContent info = TableManager.GetNpcConfig(data.Data.ModelID);
            if (info == null)
            {
                return;
            }
            data.Data.initDir = info.defaultDirection;
            data.Data.Name = info.name;
            data.Data.NormalBodyAvatarID = info.body;
            Vector3 pos = new Vector3(data.Data.PositionX + 0.5f, 0, data.Data.PositionY + 0.5f);
            pos = TTools.IsHitSomeThingInSceneByLayerReturnPos(pos, 12);
            NpcPawn pw = TBaseClass.WorldPtr.SpawnActor(typeof(NpcPawn), data.Data, pos, TTools.GetQuaFromAngle(TTools.GetAngleFromDir8(data.Data.initDir))) as NpcPawn;
            pw.Stand(false);
            pw.Create(26);
            // The tag "npc" reaches SpriteLoadOverBack and is used for the health bar.
            pw.SpriteLoadOver(SpriteLoadOverBack, pw, "npc");
            RemoteController remote = new RemoteController();
            remote.ControllerId = data.Data.IndexID;
            ControllerManager.Instance.AddController(remote);
            remote.ControlPawnID = pw.ActorId;
            remote.VInit();
            pw.ControllerId = remote.ControllerId;
        }
        //角色技能出现
        private void AddSkillSprite(CommandSys msCommandSys)
        {
            Command_SkillEnterView data = (Command_SkillEnterView)msCommandSys;
            // For skills the spawn fields are on the command itself (modeid, x, y, index,
            // ownerid). They are copied into Data before the position is computed from it.
            data.Data.Type = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_SKILL2;
            data.Data.NormalBodyAvatarID = data.modeid;
            data.Data.PositionX = data.x;
            data.Data.PositionY = data.y;
            data.Data.IndexID = data.index;
            data.Data.Owner = data.ownerid;
            Vector3 pos = new Vector3(data.Data.PositionX + 0.5f, 0, data.Data.PositionY + 0.5f);
            pos = TTools.IsHitSomeThingInSceneByLayerReturnPos(pos, 12);
            SpecialSkillPawn pw = TBaseClass.WorldPtr.SpawnActor(typeof(SpecialSkillPawn), data.Data, pos, TTools.GetQuaFromAngle(TTools.GetAngleFromDir8(data.Data.initDir))) as SpecialSkillPawn;
            pw.Create(26);
            // The tag "specialSkill" is passed on to SpriteLoadOverBack for the health bar.
            pw.SpriteLoadOver(SpriteLoadOverBack, pw, "specialSkill");
            RemoteController remote = new RemoteController();
            remote.ControllerId = data.Data.IndexID;
            ControllerManager.Instance.AddController(remote);
            remote.ControlPawnID = pw.ActorId;
            remote.VInit();
            pw.ControllerId = remote.ControllerId;
        }
       
        private void AddMonster(CommandSys cmd)
        {
            Command_MonsterEnterView data = (Command_MonsterEnterView)cmd;
            // initDir is turned two steps and wrapped into 0 to 7. For example 7 becomes (7 + 2) %
            // 8 = 1, and 3 becomes 5.
            data.Data.initDir += 2;
            data.Data.initDir %= 8;
            MelroLix.ARpg.GameInfo.Table.Table_MonsterInfo info = TableManager.GetMonsterConfig(data.Data.ModelID)
;            if (info == null)
            {
                // Unknown monster ids fall back to the config row for id 3000.
                info = TableManager.GetMonsterConfig(3000);
            }
            PlayerGameInfo playergameinfo = PlayerGameInfo.GetInst();
            if(playergameinfo!=null && playergameinfo.Data!=null)
            {
                // If the message's playerName equals the local player's name, the monster's Owner
                // becomes the local player's IndexID.
                if (data.playerName == playergameinfo.Data.Name)
                {
                    data.Data.Owner = playergameinfo.Data.IndexID;
                }
            }
            // An escort value of 1 builds the name as playerName + localized escort text + the
            // table name. Both branches set the monster entity type.
            if (data.escort == 1)
            {
                data.Data.Name = data.playerName + StringUtil.GetText("护送的") + info.name;
                data.Data.Type = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_MONSTER;

            }
            else
            {
                data.Data.Name = info.name;
                data.Data.Type = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_MONSTER;
            }
            data.Data.NormalBodyAvatarID = info.body;
            // CurrHP at or below 0 marks the monster dead. SetDeath is applied at the end, after
            // spawning and controller setup.
            if (data.Data.CurrHP <= 0)
            {
                data.Data.LifeState = (int)TEngineDefine.ENUM_LIFESTATE.TSTATE_DEATH;
            }
            else
            {
                data.Data.LifeState = (int)TEngineDefine.ENUM_LIFESTATE.TSTATE_LIVE;
            }

            Vector3 pos = new Vector3(data.Data.PositionX + 0.5f, 0, data.Data.PositionY + 0.5f);
            pos = TTools.IsHitSomeThingInSceneByLayerReturnPos(pos, 12);
            MonsterPawn pw = TBaseClass.WorldPtr.SpawnActor(typeof(MonsterPawn), data.Data, pos, TTools.GetQuaFromAngle(TTools.GetAngleFromDir8(data.Data.initDir))) as MonsterPawn;
            pw.Stand(false);
            pw.Create(26);

            RemoteController remote = new RemoteController();
            remote.ControllerId = data.Data.IndexID;
            ControllerManager.Instance.AddController(remote);
            remote.ControlPawnID = pw.ActorId;
            remote.VInit();
            // In this path the load callback with tag "mob" is attached after the controller is
            // registered.
            pw.SpriteLoadOver(SpriteLoadOverBack, pw, "mob");
            pw.ControllerId = remote.ControllerId;
            // Any of the instance ids 4, 22 or 23 sets the turntable window's haveMonster flag.
            if (PlayerGameInfo.GetInst().CurrInstaceId == 4 || PlayerGameInfo.GetInst().CurrInstaceId == 22 || PlayerGameInfo.GetInst().CurrInstaceId == 23)
            {
                TurnTableWindowManager.GetInst().haveMonster = true;
            }
            if (pw.Data.LifeState == (int)TEngineDefine.ENUM_LIFESTATE.TSTATE_DEATH)
            {
                pw.SetDeath();
            }
        }
        //掉落物品
        private void AddDropItem(CommandSys cmd)
        {
            Command_DropItemEnterView evt = (Command_DropItemEnterView)cmd;
            // num stays 1 for non-coin drops.
            int num = 1;
            MelroLix.ARpg.GameInfo.Table.Table_ItemContent ice = null;
            // goodsType 0 is treated as coins. The message's modelId carries the amount and is
            // then replaced by item id 40. That row, or a new empty row if none exists, gets the
            // localized coin name and kind 26.
            if (evt.goodsType == 0)
            {
                num = evt.modelId;
                evt.modelId = 40;
                ice = TableManager.GetItemContent(evt.modelId);
                if (ice == null)
                {
                    ice = new Table_ItemContent();
                }
                // The drop effect depends on the amount: up to 100 gives 20014, 101 to 500 gives
                // 20013, above 500 gives 20012. For example, 250 coins use 20013.
                if (num <= 100)
                {
                    ice.drop_effect_id = 20014;
                }
                else if (num <= 500)
                {
                    ice.drop_effect_id = 20013;
                }
                else
                {
                    ice.drop_effect_id = 20012;
                }
                ice.name = StringUtil.GetText("金币");
                ice.kind = 26;
            }
            else
            {
                ice = TableManager.GetItemContent(evt.modelId);
            }

            // ice can be null only for goodsType other than 0. Such a drop is ignored through the
            // else branch.
            if (ice != null)
            {
                // The display model starts as drop_effect_id. If no ModelInfo row exists for it,
                // or if it is 0, model 20016 is used instead.
                int modelId = ice.drop_effect_id;
                Table_ModelInfo mi  = TableManager.GetModelInfo(modelId);
                if (mi == null)
                {
                    modelId = 0;
                }
                if (modelId == 0)
                {
                    modelId = 20016;//如果掉落物没有配置模型效果改成宝箱
                }
                // Data receives a fixed 100/100 HP and the message's index, item model, owner and
                // position. DropItemInfo keeps the chosen display model, effect id, amount, goods
                // type and grade for SimpleActor.Create.
                evt.Data.MaxHP = 100;
                evt.Data.CurrHP = 100;
                evt.Data.IndexID = evt.indexId;
                evt.Data.ModelID = evt.modelId;
                evt.Data.Type = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_DROPITEM;
                evt.Data.Owner = evt.ownerId;
                evt.Data.Name = ice.name;
                evt.Data.PositionX = evt.posx;
                evt.Data.PositionY = evt.posy;
                DropItemInfo dropItemInfo = new DropItemInfo();
                dropItemInfo.ItemType = ice.kind;
                dropItemInfo.IndexID = evt.indexId.ToString();
                dropItemInfo.ModelID = modelId;
                dropItemInfo.ItemDropEffectId = ice.drop_effect_id;
                dropItemInfo.ItemPosX = evt.posx;
                dropItemInfo.ItemPosY = evt.posy;
                dropItemInfo.Name = ice.name;
                dropItemInfo.ItemNum = num;
                dropItemInfo.Item_GoodsType = evt.goodsType;//商品类型 0表示物品 1表示装备
                dropItemInfo.ItemGrade = ice.grade;
                Vector3 pos = new Vector3(evt.Data.PositionX + 0.5f, 0, evt.Data.PositionY + 0.5f);
                pos = TTools.IsHitSomeThingInSceneByLayerReturnPos(pos, 12);
                SimpleActor pw = TBaseClass.WorldPtr.SpawnActor(typeof(SimpleActor), evt.Data,pos, TTools.GetQuaFromAngle(TTools.GetAngleFromDir8(evt.Data.initDir))) as SimpleActor;
                pw.Create(evt.Data, dropItemInfo);
				// The health bar is added right after Create with tag "item". The same tag then
				// goes to SpriteLoadOverBack.
				HealthWindowManager.GetInst().AddHealthBar(pw, "item", new Color(), false);
                pw.SpriteLoadOver(SpriteLoadOverBack, pw, "item");
                RemoteController remote = new RemoteController();
                remote.ControllerId = evt.Data.IndexID;
                ControllerManager.Instance.AddController(remote);
                remote.ControlPawnID = pw.ActorId;
                remote.VInit();
                pw.ControllerId = remote.ControllerId;
                // dropSoundId is a string read with int.Parse, so non-numeric text throws
                // FormatException. The sound is played through the local player's pawn module,
                // which needs SelfPawn to be set.
                if (ice.dropSoundId != null)
                {
                    MelroLix.ARpg.GameInfo.Table.Table_SoundListInfo sound = TableManager.GetSoundInfo(int.Parse(ice.dropSoundId));
                    if (sound != null)
                    {
                        ((IEngineActor)ActorsManager.Instance.SelfPawn.PawnModule).VPlaySound(sound.filename, false, -1);
                    }
                }
            }
            else
            {
                return;
            }
        }
        //采集物品

        private void AddCollect(CommandSys cmd)
        {
            Command_CollectEnterView data = (Command_CollectEnterView)cmd;
            // Facing is turned two steps modulo 8, the same way as for monsters.
            data.Data.initDir += 2;
            data.Data.initDir %= 8;
            data.Data.Type = (int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_ITEM;
            Table_CollectContent info = TableManager.GetCollectConfig(data.Data.ModelID);
            // Without a collect config the pawn still spawns, with the Name and avatar the message
            // already held.
            if (info != null)
            {
                data.Data.Name = info.name;
                data.Data.NormalBodyAvatarID = info.iconId;
            }
            data.Data.canBeCollected = true;
            Vector3 pos = new Vector3(data.Data.PositionX + 0.5f, 0, data.Data.PositionY + 0.5f);
            pos = TTools.IsHitSomeThingInSceneByLayerReturnPos(pos, 12);
            CollectPawn pw = TBaseClass.WorldPtr.SpawnActor(typeof(CollectPawn), data.Data, pos, TTools.GetQuaFromAngle(TTools.GetAngleFromDir8(data.Data.initDir))) as CollectPawn;
            // Only a non-null CollectPawn gets Create and a controller.
            if (pw != null)
            {
                pw.Create(data.Data, null);
                RemoteController remote = new RemoteController();
                remote.ControllerId = data.Data.IndexID;
                ControllerManager.Instance.AddController(remote);
                remote.ControlPawnID = pw.ActorId;
                remote.VInit();
                pw.ControllerId = remote.ControllerId;
            }

            //房场信息
            if (ServerLineManager.GetInstance().IsFieldFightLine())
            {
                // On field-fight lines, the collect button is shown whenever at least one item
                // actor exists after this spawn. SpriteLeave hides it again when none remain.
                var ad = ActorsManager.Instance.GetActorsByType((int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_ITEM);
                if (ad != null && ad.Count > 0)
                {
                    MainWindowManager.GetInstance().DisplayFieldFightCollectBtn(true);
                }
            }
        }
        //角色离开视野
        private void SpriteLeave(CommandSys cmd)
        {
            Command_SpriteLeaveView evt = (Command_SpriteLeaveView)cmd;


            //删除模型
            //在队伍列表中恢复协助、跟随按钮对应的角色
            if (ActorsManager.Instance.SelfPawn != null)
            {
                // Order of removal: SelfPawn is notified first, then the health bar removal is
                // queued, the chat bubble is removed, the actor is deleted and finally its
                // controller is released.
                ActorsManager.Instance.SelfPawn.ProcessSpriteDestroyed(evt.indexId, true);
            }

            Actor actor = ActorsManager.Instance.GetActorById((int)evt.type, evt.indexId);//有可能为空，因为视野下只显示50个人,当视野不够时刷新血条会报错
            if (actor != null)
            {
                // Health bar removal is queued as a command keyed by the actor's IndexID rather
                // than done directly.
                RemoverHealthBar removeHealthCmd = (RemoverHealthBar)TEngineFactory.CreateCommand(CommandType.eCmdType_RemoveHealthBar);
                removeHealthCmd.id = actor.Data.IndexID;
                CommandManager.GetIns().VQueueCommand(removeHealthCmd);
            }
            // A second lookup by id alone, without the type, decides whether the chat bubble is
            // removed.
            Pawn pawn = ActorsManager.Instance.GetActorById(evt.indexId) as Pawn;
            if (pawn != null)
            {
                ChatUpWindowManager.GetInst().RemoveQiPao(evt.indexId);
            }

            ActorsManager.Instance.DelActor(evt.type, evt.indexId, true);
            // DelController hands back the removed controller. Only a non-null result is released.
            BaseController controller = ControllerManager.Instance.DelController(evt.indexId);
            if (controller != null)
                controller.VRelease();

            // If the leaving sprite is the boss the local pawn is tracking, the player's music
            // stops.
            if (ActorsManager.Instance.SelfPawn != null && evt.indexId == ActorsManager.Instance.SelfPawn.CurBossIndexID)
            {
                ActorsManager.Instance.SelfPawn.StopPlayerMusic();
            }

            //地图消失采集NPC
            if (ServerLineManager.GetInstance().IsFieldFightLine())
            {
                var dict = ActorsManager.Instance.GetActorsByType((int)TEngineDefine.ENUM_ENTITYTYPE.TYPE_ITEM);
                // A count of zero hides the button; a null dictionary leaves the button unchanged.
                if (dict != null && dict.Count <= 0)
                {
                    MainWindowManager.GetInstance().DisplayFieldFightCollectBtn(false);
                }

            }
        }
        //同步角色状态
        private void ProcessRoleState(CommandSys cmd)
        {
            // The refresh command is created before the pawn lookup. When the actor is unknown,
            // the method returns and the command is never queued.
            Command_RoleState cmd_rolestate = (Command_RoleState)cmd;
            InitMainUISkill cmd1 = (InitMainUISkill)TEngineFactory.CreateCommand(CommandType.eCmdType_RefreshMainUISkill);
            Pawn pw = ActorsManager.Instance.GetActorById(cmd_rolestate.actorId) as Pawn;
            if (pw == null)
            {
                return;
            }

            if (cmd_rolestate.isAction)
            {

                cmd1.type = cmd_rolestate.state;
                cmd1.type = 1;
                // In combat the state sets the battle type: ST_YMSHA gives TYPE_PK, ST_TIAOZHAN
                // gives TYPE_DULE, and ST_COMMON or any other state gives TYPE_BATTLE. The stand
                // state is refreshed afterwards.
                switch (cmd_rolestate.state)
                {
                    case (int)State.ST_COMMON:
                        pw.Data.m_BattleType = ENUM_BATTLETYPE.TYPE_BATTLE;
                        break;
                    case (int)State.ST_YMSHA:
                        pw.Data.m_BattleType = ENUM_BATTLETYPE.TYPE_PK;
                        break;
                    case (int)State.ST_TIAOZHAN:
                        pw.Data.m_BattleType = ENUM_BATTLETYPE.TYPE_DULE;
                        break;
                    default:
                        pw.Data.m_BattleType = ENUM_BATTLETYPE.TYPE_BATTLE;
                        break;

                }
                pw.RefreshStandState();
            }
            else
            {
                // Leaving combat clears the battle type before the stand state is refreshed.
                pw.Data.m_BattleType = ENUM_BATTLETYPE.TYPE_NULL;
                pw.RefreshStandState();
                //更新目标属性状态
                MainWindowManager.GetInstance().ShowTargetEnemyBarInfo(false);
            }


            // Only the local player's pawn updates the global IsCombat flag and the command's
            // isCombat. On leaving combat it also stops the player's music and rechecks the mount
            // state when isCanUpForMount is set.
            if (pw.Data.isSelf)
            {
                PlayerGameInfo.GetInst().IsCombat = cmd1.isCombat = cmd_rolestate.isAction;
                if (!PlayerGameInfo.GetInst().IsCombat)
                {
                    ActorsManager.Instance.SelfPawn.StopPlayerMusic();
                    if (ActorsManager.Instance.SelfPawn.isCanUpForMount)
                    {
                        ActorsManager.Instance.SelfPawn.CheckMountState();
                    }
                }
            }
            // The refresh command is queued for every pawn that was found, whether it is the local
            // player or not.
            CommandManager.GetIns().VQueueCommand(cmd1);
        }
        #endregion


        #region 命令
        //查看玩家面板
        private void CreateUIPlayerCommand(IEngineCommandDataPtr cmd)
        {
            // Passes the command's sprite data, area type and identity on to AddPlayerMode.
            CreateUIPlayerModel command = cmd as CreateUIPlayerModel;
            AddPlayerMode(command.sptData, (int)command.areaType, command.identity);
        }
        //开启关闭视野面板
        private void ChangeViewManager(IEngineCommandDataPtr cmd)
        {
            Send_EnterChangeViews evt = (Send_EnterChangeViews)cmd;
            // The local flag changes before the request is sent, so VHandleMessage starts
            // filtering at once. The request carries id 41000 followed by the flag value.
            isOpenView = evt.isOpenView;
            RequestCommand rc = new RequestCommand();
            rc.add(41000);//开启关闭视野
            rc.add(evt.isOpenView);//开启关闭视野请求标志
            Net.VSendMessage(rc);
        }
		#endregion

		#region handler
		void SpritePlayerLoadOverBack(Actor actor, object parameter)
		{
			// Runs once the player model has loaded. If the parameter is not a PlayInfoData,
			// nothing happens.
			PlayInfoData data = parameter as PlayInfoData;
			if (data != null)
			{
				HealthWindowManager.GetInst().AddHealthBar(actor, data.tag, new Color(), false);
				SetStoryInfo(actor);
				SetPlayerPerformance((Pawn)actor, data.cmdData);
			}
		}
		
		void SpriteLoadOverBack(Actor actor, object parameter)
		{
			// The parameter is cast directly to string, so callers pass a tag such as "npc",
			// "mob", "item" or "specialSkill".
			string tag = (string)parameter;
			HealthWindowManager.GetInst().AddHealthBar(actor, tag, new Color(), false);
			SetStoryInfo(actor);
		}
		
		void SetStoryInfo(Actor actor)
		{
			// All of these must hold to fire the arrival event: a story task is active, its task
			// info's m_Id equals the loaded actor's ModelID, and the local pawn's navigation
			// session targets map -1 or the current map. The local pawn must also already stand on
			// the session's target grid position.
			if (StoryMovieClipManage.GetInstance().taskID != 0)
			{
				var temp = TaskWindowManager.GetInstance().GetSpecificTaksInfo(StoryMovieClipManage.GetInstance().taskID);
				if (temp != null)
				{
					if (actor != null && temp.m_Id == actor.Data.ModelID)
					{
						if (ActorsManager.Instance.SelfPawn != null)
						{
							if (ActorsManager.Instance.SelfPawn.naviSession != null)
							{
								NaviSession naviSession = ActorsManager.Instance.SelfPawn.naviSession;
								if (naviSession.aimMapID == -1 ||
								    naviSession.aimMapID == TableManager.curMap.mID)
								{
									if (TGameUtils.IsGridPositionEqual(ActorsManager.Instance.SelfPawn.Postion, naviSession.aimPosi))
									{
										ActorsManager.Instance.SelfPawn.OnFSMEvent_RunToAimArrived();
									}
								}
							}
						}
					}
				}
			}
		}
		
		void SetPlayerPerformance(Pawn player, Command_PlayerEnterView cmdData)
		{
			// Death takes precedence over sitting, and sitting takes precedence over movement.
			// Movement applies only when havepath is above 0.
			if (cmdData.Data.LifeState == (int)TEngineDefine.ENUM_LIFESTATE.TSTATE_DEATH)
			{
				player.SetDeath();
			}
			else if (cmdData.Data.SitState == (int)TEngineDefine.ENUM_SITSTATE.TSTATE_SIT)
			{
				player.SitDown((int)TEngineDefine.ENUM_SITSTATE.TSTATE_SIT);
			}
			else if (cmdData.havepath > 0 )
			{
				// walktype 0 jumps and is tested apart from the chain below. In that chain, 1
				// follows the stored path, 2 moves from start to end, 3 dashes to endpos, 4 flies
				// the fly points and 5 moves along dirNormalize.
				if (cmdData.walktype == 0)
				{
					player.Jump(cmdData.startpos, cmdData.endpos);
				}
				
				if (cmdData.walktype == 1)
				{
					player.MoveByPath(cmdData.Data.m_path);
				}
				else if(cmdData.walktype == 2)
				{
					player.MoveByPath(cmdData.startpos,cmdData.endpos);
				}
				else if(cmdData.walktype ==4)
				{
					player.Fly(cmdData.flypoints, 10f, 4016);
				}
				else if(cmdData.walktype == 5)
				{
					player.MoveByDir(cmdData.dirNormalize);
				}
				else if (cmdData.walktype == 3)
				{
					player.Dash(cmdData.endpos);
				}

			}
		}
		#endregion

		//区分自己或配偶
		void PlayerModelLoadOverBack(Actor actor, object parameter)
        {
            string projectinfo = parameter as string;
            // Takes identity from the second field of the "areaType,identity" text built by
            // AddPlayerMode; for example "4,2" gives 2. It then queues a UIPlayerModelBack command
            // carrying that identity.
            int identity = int.Parse(projectinfo.Split(',')[1].ToString());
            UIPlayerModelBackCommand cmd = (UIPlayerModelBackCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_UIPlayerModelBack);
            cmd.identity = identity;
            CommandManager.GetIns().VQueueCommand(cmd);
        }

    }

	/// <summary>
	/// Pairs the health bar tag with the player enter message for SpritePlayerLoadOverBack.
	/// </summary>
	public class PlayInfoData
	{
		public string tag;
		public Command_PlayerEnterView cmdData;

		public PlayInfoData(Command_PlayerEnterView data,string tag)
		{
			cmdData = data;
			this.tag = tag;
		}
	}
}
