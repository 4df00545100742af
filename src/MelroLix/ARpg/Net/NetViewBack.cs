/*
 * Decodes server messages about objects entering and leaving view, actor state, buffs, knockback
 * and mechanisms from the binary stream of its TNetBack base. RegistMsg lists 17 message ids, each
 * with a matching RecevieNNNNN method that reads fields strictly in the server's order through
 * ReadInt, ReadShort, ReadByte and the like. Most handlers fill a Command_* object and pass it to
 * RegisterCommand; the buff, buff-tip, knockback and sprite-state handlers act at once on
 * ActorsManager, PlayerGameInfo and the UI managers. Grid paths arrive as packed 4-bit direction
 * steps and are expanded by GetPathPosition.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Declares no fields; every handler reads through the Read methods inherited from TNetBack and
    /// keeps no data between calls.
    /// </summary>
    public class NetViewBack : TNetBack
    {
        #region override
        public NetViewBack()
        {
        }

        /// <summary>
        /// Each id returned here has a Recevie method in this class named after it; the array holds
        /// 17 ids.
        /// </summary>
        public override int[] RegistMsg()
        {
            return new int[]{
            //玩家/伙伴 进入视野
            11201,
            //npc进入视野
            11202,
            //怪物 进入视野
            11203,
            //物品进入视野
            11205,
            //采集物进入视野
            11207,
            //Sprite 离开视野
            11220,
            //角色状态改变
            15111,
            //添加Buff
            17005,
            //删除Buff
            17006,
            //修改精灵状态
            14006,
            //机关进入视野
            27000,
            //使用技能返回
            27003,
            //机关添加障碍
            27004,
            //机关模式
            27005
            ,
            //技能进入视野
            11206,
            //角色击飞
            17015,
            //Buff提示
            17021};
        }
        #endregion

        //=======================================================================================
        //角色状态改变
        public void Recevie15111()
        {
            // Like every handler here, the reads must follow the server's field order exactly,
            // here int actor id, byte state, bool flag; swapping two reads would misparse them and
            // every field after them.
            Command_RoleState cmd = new Command_RoleState();
            cmd.cmd = 15111;
            cmd.actorId = this.ReadInt();
            cmd.state = ReadByte();
            cmd.isAction = this.ReadBool();
            RegisterCommand(cmd);
        }

        //机关模式
        public void Recevie27005()
        {
            // Mechanism id, then the invincible flag as a bool.
            Command_MechainmType cmd = new Command_MechainmType();
            cmd.cmd = 27005;
            cmd.mechId = this.ReadInt();
            cmd.isInvincible = this.ReadBool();
            RegisterCommand(cmd);
        }

        //机关添加障碍
        public void Recevie27004()
        {
            Command_MechainmAddBlock cmd = new Command_MechainmAddBlock();
            cmd.cmd = 27004;
            cmd.blockType = this.ReadByte();
            cmd.size = this.ReadInt();
            // size comes from the stream, and one string is read per entry.
            for (int i = 0; i < cmd.size; i++)
            {
                string temp = this.ReadString();
                // Keeps only the first two '_'-separated parts, so "12_34_5" becomes "12_34" and
                // "12_34" stays as it is.
                string[] asd = temp.Split('_');
                string key = asd[0] + "_" + asd[1];
                cmd.blockList.Add(key);
            }
            RegisterCommand(cmd);
        }

        //使用技能返回
        public void Recevie27003()
        {
            // Five ints in fixed order: caster, target, skill, damage, current HP.
            Command_Mechainm_UseSkill_Back cmd = new Command_Mechainm_UseSkill_Back();
            cmd.cmd = 27003;
            cmd.characterId = this.ReadInt();
            cmd.attackTargetId = this.ReadInt();
            cmd.skillId = this.ReadInt();
            cmd.hurt = this.ReadInt();
            cmd.curHp = this.ReadInt();
            RegisterCommand(cmd);
        }

        //机关进入视野
        public void Recevie27000()
        {
            Command_MechainmEnterView cmd = new Command_MechainmEnterView();
            cmd.cmd = 27000;

            // A separate pooled SpiritInfo is filled here and assigned through cmd.Data below,
            // replacing the one the command took when constructed.
            SpiritInfo data = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo");
            data.IndexID = this.ReadInt();
            data.Name = this.ReadString();
            data.ModelID = this.ReadInt();
            data.CurrHP = this.ReadInt();
            data.PositionX = this.ReadShort();
            data.PositionY = this.ReadShort();
            data.initDir = this.ReadByte();
            data.isInvincible = this.ReadBool();
            data.CurrHP = 100;
            // The type is not read from the stream; every 27000 entity is marked
            // FighterType.FT_PUZZLE.
            data.Type = (int)FighterType.FT_PUZZLE;
            cmd.Data = data;
            RegisterCommand(cmd);

        }


        //玩家/伙伴 进入视野
        public void Recevie11201()
        {
            Command_PlayerEnterView cmd = new Command_PlayerEnterView();
            cmd.cmd = 11201;
            // Fields are written straight into the pooled SpiritInfo that the command took at
            // construction.
            cmd.Data.IndexID = this.ReadInt();
            cmd.Data.HeadIcon = ReadByte();
            cmd.Data.Name = this.ReadString();
            cmd.Data.Level = ReadShort();
            cmd.Data.Occupation = this.ReadByte();
            cmd.Data.Gangname = this.ReadString();
            cmd.Data.AvatarId = this.ReadString();
            // AvatarId is a comma-separated string; only when it splits into exactly three parts,
            // as in "101,202,303", are head wear, dress and pants ids parsed from it, otherwise
            // those three ids are left unchanged.
            string[] avatarId = cmd.Data.AvatarId.Split(',');
            if (avatarId.Length == 3)
            {
                cmd.Data.HeadWearId = int.Parse(avatarId[0]);
                cmd.Data.DressId = int.Parse(avatarId[1]);
                cmd.Data.PantsId = int.Parse(avatarId[2]);
            }
            // These three int avatar ids follow the avatar string and are read whether or not it
            // split into three parts.
            cmd.Data.OutfitAvatarId = this.ReadInt();
            cmd.Data.AircraftAvatarId = this.ReadInt();
            cmd.Data.MagicAvatarId = this.ReadInt();
            cmd.Data.MaxHP = this.ReadFloat();
            cmd.Data.CurrHP = this.ReadFloat();
            cmd.Data.MaxMP = this.ReadFloat();
            cmd.Data.CurrMP = this.ReadFloat();
            cmd.Data.MaxME = this.ReadFloat();
            cmd.Data.CurrME = this.ReadFloat();
            cmd.Data.MoveSpeed = this.ReadShort();
            cmd.Data.PositionX = this.ReadShort();
            cmd.Data.PositionY = this.ReadShort();
            cmd.Data.FlyHeight = this.ReadShort();
            // havepath 1 means a movement block follows, laid out according to walktype; any other
            // value goes straight on to the buff list.
            cmd.havepath = this.ReadByte();
            if (cmd.havepath == 1)
            {
                cmd.walktype = this.ReadByte();
                if (cmd.walktype == 1)
                {
                    Node startpos = new Node();
                    // Path nodes use ten units per grid cell: a start tile of (5, 7) becomes node
                    // (50, 70), matching the 10-unit moves of GetPathPosition.
                    startpos.x = this.ReadShort() * 10;
                    startpos.y = this.ReadShort() * 10;
                    Node temppath = new Node();
                    temppath.x = startpos.x;
                    temppath.y = startpos.y;
                    cmd.Data.m_path.Add(temppath);

                    byte pathsize = this.ReadByte();
                    int step = 0;
                    // Each byte packs two 4-bit direction steps, so pathsize steps need
                    // ceil(pathsize / 2) bytes: pathsize 5 gives 2 + 1 = 3 bytes, pathsize 4 gives
                    // 2, and pathsize 0 reads none and leaves only the start node.
                    int b2 = (pathsize / 2) + (pathsize % 2);
                    for (int i = 0; i < b2; i++)
                    {
                        int xy = ReadByte();
                        // The high nibble is the first step; a byte of 0x35 gives direction 3 here
                        // and 5 from the low nibble below.
                        int d = ((byte)(xy & 0xF0)) >> 4;
                        step++;
                        Node pos = GetPathPosition(d, startpos);
                        cmd.Data.m_path.Add(pos);
                        // With an odd pathsize the last byte's low nibble is not used: for
                        // pathsize 3 the second byte adds one node, leaving the start plus 3
                        // nodes.
                        if (step < pathsize)
                        {
                            step++;
                            d = (xy & 0x0F);
                            startpos = pos;
                            pos = GetPathPosition(d, startpos);
                            cmd.Data.m_path.Add(pos);
                        }
                        // Each step is taken from the node just added, so the path is a chain of
                        // single-cell moves.
                        startpos = pos;
                    }
                }
                else if (cmd.walktype == 0)
                {
                    // Walk types 0 and 2 read the same layout: start and end tiles, each centred
                    // by adding 0.5, mapped to x and z with y at 0; C# evaluates constructor
                    // arguments left to right, so the first short is x.
                    cmd.startpos = new Vector3(this.ReadShort() + 0.5f, 0, this.ReadShort() + 0.5f);
                    cmd.endpos = new Vector3(this.ReadShort() + 0.5f, 0, this.ReadShort() + 0.5f);
                }
                else if (cmd.walktype == 2)
                {
                    cmd.startpos = new Vector3(this.ReadShort() + 0.5f, 0, this.ReadShort() + 0.5f);
                    cmd.endpos = new Vector3(this.ReadShort() + 0.5f, 0, this.ReadShort() + 0.5f);
                }
                else if (cmd.walktype == 4)
                {
                    // Walk type 4 gives a byte count of fly points; each point reads x and z tiles
                    // centred by 0.5, then a height short that overwrites y.
                    int a = this.ReadByte();
                    for (int i = 0; i < a; i++)
                    {
                        Vector3 p = new Vector3(this.ReadShort() + 0.5f, 0, this.ReadShort() + 0.5f);
                        p.y = ReadShort();
                        cmd.flypoints.Add(p);
                    }
                }
                else if (cmd.walktype == 5)
                {
                    // Walk type 5 carries only a direction, read as float x then z; any other walk
                    // type reads nothing more and goes on to the buffs.
                    cmd.dirNormalize.x = this.ReadFloat();
                    cmd.dirNormalize.z = this.ReadFloat();
                }
            }

            // An int count of buff records follows whatever movement block was read; each record
            // is id, two longs, a short overlay count and an int sequence id.
            int num = this.ReadInt();
            Buff buff = null;
            for (int i = 0; i < num; ++i)
            {
                buff = new Buff();
                buff.id = this.ReadInt();
                // Both longs are divided by 1000 with integer division, so 2500 becomes 2 and
                // anything under 1000 becomes 0.
                buff.durationTime = ReadLong() / 1000L;
                buff.remainTime = ReadLong() / 1000L;
                // startTime is the client's Time.realtimeSinceStartup at parse time, not a value
                // from the stream.
                buff.startTime = Time.realtimeSinceStartup;
                buff.overlayNum = this.ReadShort();
                buff.sequenceID = this.ReadInt();

                cmd.Data.buffsInfo.AddBuff(buff);
            }

            // SitState is read as a signed byte; from here on the layout is fixed apart from the
            // two counted lists.
            cmd.Data.SitState = this.ReadSbyte();
            cmd.Data.IsShowTitle = this.ReadByte();
            cmd.Data.AchieveTitle = this.ReadString();
            cmd.Data.SuitLightId = ReadInt();
            cmd.Data.LifeState = ReadByte();
            cmd.Data.isOpenMountFight = this.ReadByte() == 1;
            cmd.Data.StallName = this.ReadString();
            // A byte count of ints that are read and thrown away, keeping the stream aligned for
            // the fields after them.
            byte count = ReadByte();
            for (int i = 0; i < count; ++i)
            {
                this.ReadInt();
            }
            cmd.Data.AttackSpeed = this.ReadShort();
            cmd.Data.YiHuoSword = ReadByte();
            cmd.Data.DouYiWingID = ReadInt();
            cmd.Data.DouHun = this.ReadInt();
            // An int count of title ids, each appended to ShowChengHao.
            int showChengHao = ReadInt();
            for (int i = 0; i < showChengHao; ++i)
            {
                cmd.Data.ShowChengHao.Add(this.ReadInt());
            }
            cmd.Data.FirelLevel = this.ReadByte();
            cmd.Data.Shaluzhi = this.ReadInt();
            cmd.Data.ParterName = this.ReadString();

            RegisterCommand(cmd);
        }

        //NPC进入视野
        public void Recevie11202()
        {
            Command_NPCEnterView cmd = new Command_NPCEnterView();
            cmd.cmd = 11202;
            cmd.Data.IndexID = this.ReadInt();
            cmd.Data.ModelID = this.ReadInt();
            cmd.Data.PositionX = this.ReadShort();
            cmd.Data.PositionY = this.ReadShort();
            RegisterCommand(cmd);
        }
        //怪物进入视野
        public void Recevie11203()
        {
            // Monster layout: ids, four HP and MP floats, two skipped floats, speed, colour, red
            // flag, position, magic avatar, buffs, optional path, then the trailing fields.
            Command_MonsterEnterView cmd = new Command_MonsterEnterView();
            cmd.cmd = 11203;
            cmd.Data.IndexID = this.ReadInt();
            cmd.Data.ModelID = this.ReadInt();
            cmd.Data.MaxHP = ReadFloat();
            cmd.Data.CurrHP = ReadFloat();
            cmd.Data.MaxMP = ReadFloat();
            cmd.Data.CurrMP = ReadFloat();
            // Two floats sit in the stream here and are read only to skip them; removing these
            // reads would shift every later field.
            ReadFloat();
            ReadFloat();
            cmd.Data.MoveSpeed = this.ReadShort();
            cmd.Data.ColorType = ReadByte();
            cmd.Data.isRedMonster = ReadBool();
            cmd.Data.PositionX = this.ReadShort();
            cmd.Data.PositionY = this.ReadShort();
            cmd.Data.MagicAvatarId = this.ReadInt();
            // Buff records use the same layout as in the 11201 handler, with both longs divided by
            // 1000.
            int num = ReadInt();
            Buff buff = null;
            for (int i = 0; i < num; ++i)
            {
                buff = new Buff();
                buff.id = this.ReadInt();
                buff.durationTime = ReadLong() / 1000L;
                buff.remainTime = ReadLong() / 1000L;
                buff.startTime = Time.realtimeSinceStartup;
                buff.overlayNum = this.ReadShort();
                buff.sequenceID = this.ReadInt();

                cmd.Data.buffsInfo.AddBuff(buff);
            }

            // Unlike 11201, the monster path has no walktype byte: havepath 1 leads straight into
            // the packed grid path.
            byte havepath = ReadByte();
            if (havepath == 1)
            {
                Node startpos = new Node();
                startpos.x = this.ReadShort() * 10;
                startpos.y = this.ReadShort() * 10;
                Node temppath = new Node();
                temppath.x = startpos.x;
                temppath.y = startpos.y;
                cmd.Data.m_path.Add(temppath);


                byte pathsize = this.ReadByte();
                int step = 0;
                // Same two-steps-per-byte packing as the player path: ceil(pathsize / 2) bytes,
                // high nibble first.
                int b2 = (pathsize / 2) + (pathsize % 2);
                for (int i = 0; i < b2; i++)
                {
                    int xy = ReadByte();
                    int d = ((byte)(xy & 0xF0)) >> 4;
                    step++;
                    Node pos = GetPathPosition(d, startpos);
                    cmd.Data.m_path.Add(pos);


                    if (step < pathsize)
                    {
                        step++;
                        d = (xy & 0x0F);
                        startpos = pos;
                        pos = GetPathPosition(d, startpos);
                        cmd.Data.m_path.Add(pos);

                    }
                    startpos = pos;
                }

            }

            // These trailing fields come after the optional path, so where they sit in the stream
            // depends on havepath and pathsize.
            cmd.Data.AttackSpeed = this.ReadShort();
            cmd.Data.Level = ReadShort();
            cmd.escort = this.ReadByte();
            cmd.Data.initDir = this.ReadByte();
            cmd.playerName = ReadString();

            RegisterCommand(cmd);
        }
        //物品进入视野
        public void Recevie11205()
        {
            // Drop fields go into the command itself; its Data is not written here.
            Command_DropItemEnterView cmd = new Command_DropItemEnterView();
            cmd.cmd = 11205;
            cmd.indexId = this.ReadInt();
            cmd.goodsType = this.ReadInt();
            cmd.modelId = this.ReadInt();
            cmd.ownerId = this.ReadInt();
            cmd.posx = this.ReadShort();
            cmd.posy = this.ReadShort();

            RegisterCommand(cmd);
        }

        //技能进入视野
        public void Recevie11206()
        {
            // As with drops, only the command's own fields are set.
            Command_SkillEnterView cmd = new Command_SkillEnterView();
            cmd.cmd = 11206;
            cmd.index = this.ReadInt();
            cmd.ownerid = this.ReadInt();
            cmd.x = this.ReadShort();
            cmd.y = this.ReadShort();
            cmd.modeid = this.ReadInt();
            RegisterCommand(cmd);
        }
        //采集物进入视野
        public void Recevie11207()
        {
            // Collectables also carry an initial direction byte after the position.
            Command_CollectEnterView cmd = new Command_CollectEnterView();
            cmd.cmd = 11207;
            cmd.Data.IndexID = this.ReadInt();
            cmd.Data.ModelID = this.ReadInt();
            cmd.Data.PositionX = this.ReadShort();
            cmd.Data.PositionY = this.ReadShort();
            cmd.Data.initDir = this.ReadByte();
            RegisterCommand(cmd);
        }
        //sprite离开视野
        public void Recevie11220()
        {
            Command_SpriteLeaveView cmd = new Command_SpriteLeaveView();
            cmd.cmd = 11220;
            cmd.type = this.ReadByte();
            cmd.indexId = this.ReadInt();
            RegisterCommand(cmd);
        }

        /// <summary>
        /// buff提示
        /// </summary>
        public void Recevie17021()
        {
            int buffId = this.ReadInt();
            // A Buff is built with only its id set so that its content can be read; the message
            // holds nothing but the buff id.
            Buff buff = new Buff();
            buff.id = buffId;
            var content = buff.content;
            // The tip is shown only when the content has a non-empty flow_tips and the local
            // player's actor exists, and it always goes on the local player's HUD.
            if (null != content && content.flow_tips != null && content.flow_tips.Length > 0)
            {
                Actor actor = ActorsManager.Instance.GetActorById(PlayerGameInfo.GetInst().Data.IndexID);

                {
                    if (actor != null)
                    {
                        MessageManager.GetInst().ShowAndHide(true);
                        MessageManager.GetInst().AddNewMessage(PlayerGameInfo.GetInst().Data.IndexID.ToString(), "buff", "", buff.id.ToString(), actor.ActorModule.goRoot.hudTrm);
                    }
                }
            }
        }

        //添加Buff
        public void Recevie17005()
        {
            // SourceId is the actor receiving the buff; it is compared with the local player's
            // IndexID to decide how the buff is handled.
            int SourceId = ReadInt();
            Buff buff = new Buff();
            buff.id = this.ReadInt();
            long durationTime = this.ReadLong();
            buff.durationTime = durationTime / 1000L;
            buff.remainTime = this.ReadLong() / 1000L;
            buff.overlayNum = this.ReadShort();
            buff.sequenceID = this.ReadInt();
            buff.startTime = Time.realtimeSinceStartup;

            Table_ModelInfo ins = TableManager.GetModelInfo(buff.content.effectId);
            SpiritInfo pInfo = PlayerGameInfo.GetInst().Data;
            bool isAdvBuff = false;
            // For the local player the buff is stored in PlayerGameInfo's SpiritInfo, and
            // AddBuff's boolean result is kept as isAdvBuff for the UI and effect checks below.
            if (SourceId == pInfo.IndexID)
            {
                isAdvBuff = pInfo.buffsInfo.AddBuff(buff);

                // UI calls happen only once the main window reports LoadOver; before that the buff
                // is still stored but no icon is added.
                if (MainWindowManager.GetInstance().LoadOver)
                {
                    MainWindowManager.GetInstance().AddBuffToUI(buff.id, isAdvBuff);
                    //眩晕、麻痹、冰冻、击飞、定身buff出现时终止技能CD计时器
                    if (buff.IsContainsActionType(DEBUFF_ACTION_TYPE.NO_USE_SKILL))
                    {
                        // Passes remainTime, already divided by 1000, as an int.
                        MainWindowManager.GetInstance().GetWindow().SetBuffCloseSkillCD((int)buff.remainTime);
                    }
                }
                //黑暗火焰
                if (buff.id == 403)
                {
                    // Buff id 403 switches the fire effect on here, and handler 17006 switches it
                    // off for the same id.
                    QiumoxujingManager.GetInstance().showFireEffect(true);
                }
            }

            //其他角色
            Actor _actor = ActorsManager.Instance.GetActorById(SourceId);
            // This part runs for any actor found in ActorsManager, including the local player,
            // whose buff was already stored above.
            if (_actor != null)
            {
                if (null != buff.content)
                {

                    // For the local player the buff is not added again; the effect plays only when
                    // effectId is above 0 and AddBuff returned false, and a floating tip appears
                    // when flow_tips is non-empty.
                    if (pInfo.IndexID == SourceId)
                    {
                        Table_BuffEffectContent cfg = buff.content;
                        if (null != cfg)
                        {
                            if (cfg.effectId > 0 && !isAdvBuff)
                            {
                                Pawn pawn = _actor as Pawn;
                                pawn.PawnModule.VPlayEffect(cfg.effectId, _actor.ActorModule);
                            }

                            if (null != cfg.flow_tips && cfg.flow_tips.Length > 0)
                            {
                                MessageManager.GetInst().AddNewMessage(SourceId.ToString(), "buff", "", buff.id.ToString(), _actor.ActorModule.goRoot.hudTrm);
                            }
                        }
                    }
                    else
                    {
                        //获得重复buff
                        isAdvBuff = _actor.Data.buffsInfo.AddBuff(buff);

                        // For other actors the buff goes into the actor's own list, and the effect
                        // plays only for HURT_BUFF and PRO_BUFF types, again when effectId is
                        // above 0 and AddBuff returned false; other types are added without an
                        // effect.
                        Table_BuffEffectContent cfg = buff.content;
                        switch (cfg.buffType)
                        {
                            case (int)DEBUFF_TYPE.HURT_BUFF:
                            case (int)DEBUFF_TYPE.PRO_BUFF:
                                //如果当前buff，不是进阶buff，不是掉血 buff， 有特效，则播放特效
                                if (cfg.effectId > 0 && !isAdvBuff)
                                {
                                    Pawn pawn = _actor as Pawn;
                                    pawn.PawnModule.VPlayEffect(buff.content.effectId, _actor.ActorModule);
                                }
                                break;
                        }
                    }
                }

            }
        }

        //删除Buff
        public void Recevie17006()
        {
            int sourceId = this.ReadInt();
            int buffId = ReadInt();
            int overlayNum = ReadInt();
            Actor _actor = ActorsManager.Instance.GetActorById(sourceId);
            if (_actor != null)
            {
                bool isAdvBuff = false;
                // The stored Buff is fetched before DelBuff so its IsAdvBuff flag and action types
                // are still at hand for the UI calls further down.
                Buff buff = _actor.Data.buffsInfo.GetBuff(buffId);
                if (buff != null)
                {
                    isAdvBuff = buff.IsAdvBuff;
                    Table_BuffEffectContent cfg = buff.content;

                    if (null != cfg)
                    {
                        Table_ModelInfo ins = TableManager.GetModelInfo(buff.content.effectId);
                        (_actor as Pawn).PawnModule.VRemoveEffect(buff.content.effectId);
                    }
                    _actor.Data.buffsInfo.DelBuff(buffId);
                }

                // The local player's UI is updated even when the actor holds no such buff;
                // isAdvBuff then stays false.
                if (PlayerGameInfo.GetInst().Data.IndexID == sourceId)
                {
                    MainWindowManager.GetInstance().ReduceBuffFromUI(buffId, isAdvBuff);

                    //黑暗火焰
                    if (buffId == 403)
                    {
                        QiumoxujingManager.GetInstance().showFireEffect(false);
                    }
                    //射击、冰冻debuff消失时，终止debuffCD计时器
                    if (null != buff && buff.IsContainsActionType(DEBUFF_ACTION_TYPE.NO_USE_SKILL))
                    {
                        // The debuff CD timer stops only when the removed buff was found and
                        // blocks skill use, the counterpart of SetBuffCloseSkillCD in 17005.
                        MainWindowManager.GetInstance().GetWindow().StopDebuffCD();
                    }
                }
            }

        }

        //角色击飞
        public void Recevie17015()
        {
            // Reads actor id, target tile x and y, beat type, beat time and speed, in that order.
            int _actorid = ReadInt();
            short _targetX = ReadShort();
            short _targetY = ReadShort();
            byte _beatType = ReadByte();
            short _beatTime = ReadShort();
            short _speed = ReadShort();

            Actor _actor = ActorsManager.Instance.GetActorById(_actorid);
            if (_actor != null)
            {
                // Distance is measured on the ground plane: the target takes the actor's own
                // height, and target y maps to world z.
                float distance = Vector3.Distance(_actor.ActorModule.Position, new Vector3(_targetX, _actor.ActorModule.Position.y, _targetY));
                float actReactTime = 0;
                // When the target is more than one unit away and speed is positive, reaction time
                // is distance / speed times beat time in seconds: distance 4, speed 2 and beatTime
                // 500 give 4 / 2 * 0.5 = 1.0; otherwise it is just 0.5, and the raw beat time
                // times 0.001 is passed as the last argument.
                if (distance > 1 && _speed > 0)
                {
                    actReactTime = distance / _speed * (_beatTime * 0.001f);
                }
                else
                {
                    actReactTime = _beatTime * 0.001f;
                }

                (_actor as Pawn).BeatBack(_targetX,_targetY,_beatType, actReactTime, _beatTime * 0.001f);
            }
        }


        //修改精灵状态
        public void Recevie14006()
        {
            int id = ReadInt();
            // One bool is read per SpriteStateType value below SPRITE_STATE_TOTAL, so the number
            // of bytes consumed follows that enum and must match what the server sends.
            bool[] action = new bool[(int)SpriteStateType.SPRITE_STATE_TOTAL];
            for (int i = 0; i < (int)SpriteStateType.SPRITE_STATE_TOTAL; i++)
            {
                action[i] = ReadBool();
            }
            ActorsManager.Instance.ChangeSpriteState(id, action, null);
        }








        //================================================================
        private Node GetPathPosition(int direction, Node lastpos)
        {
            // Returns a new node one cell from lastpos in the given direction, each axis moving by
            // 10 to match the scaled path start; y grows downward, so DOWN adds 10 and UP
            // subtracts 10.
            Node newpos = new Node();
            switch (direction)
            {
                case (int)PATH_DIR.DOWNLEFT:
                    {
                        newpos.x = lastpos.x - 10;
                        newpos.y = lastpos.y + 10;
                        break;
                    }
                case (int)PATH_DIR.DOWN:
                    {
                        newpos.x = lastpos.x;
                        newpos.y = lastpos.y + 10;
                        break;
                    }
                case (int)PATH_DIR.DOWNRIGHT:
                    {
                        newpos.x = lastpos.x + 10;
                        newpos.y = lastpos.y + 10;
                        break;
                    }
                case (int)PATH_DIR.RIGHT:
                    {
                        newpos.x = lastpos.x + 10;
                        newpos.y = lastpos.y;
                        break;
                    }
                case (int)PATH_DIR.UPRIGHT:
                    {
                        newpos.x = lastpos.x + 10;
                        newpos.y = lastpos.y - 10;
                        break;
                    }
                case (int)PATH_DIR.UP:
                    {
                        newpos.x = lastpos.x;
                        newpos.y = lastpos.y - 10;
                        break;
                    }
                case (int)PATH_DIR.UPLEFT:
                    {
                        newpos.x = lastpos.x - 10;
                        newpos.y = lastpos.y - 10;
                        break;
                    }
                // Any direction value not matched above moves one cell left (x - 10); a nibble can
                // hold 0 to 15, and every unmatched value ends up here.
                default:
                    {
                        newpos.x = lastpos.x - 10; ;
                        newpos.y = lastpos.y;
                        break;
                    }

            }
            return newpos;
        }


    }
}
