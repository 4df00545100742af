/*
 * Handles server replies for account login, line choice, role listing, creation and selection,
 * entering the game, plus several player-state messages, reading each payload from the stream
 * through the inherited ReadInt, ReadByte, ReadString and similar calls. Some handlers copy the
 * fields into a CommandSys subclass and pass it to RegisterCommand. Others write straight into
 * shared singletons such as PlayerGameInfo, ServerLineManager, ResourcesManager and the window
 * managers. Every read advances the stream, so fields must be read in exactly the server's order,
 * and flags, counts or keys read earlier decide what is read next. The two role-list replies share
 * one routine that either opens the create/select window, fills it now or leaves a callback to run
 * once it has loaded.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;
using UnityEngine;
using Assets.SourceCode.Game.Speech;


namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Each handler either queues a command built from its payload or updates shared singletons
    /// directly, and consumes its payload strictly in the order the server writes it.
    /// </summary>
    public class NetLoginBack : TNetBack
    {
        public NetLoginBack()
        {
        }

        /// <summary>
        /// Each of the 25 ids returned here has a public Recevie method with the same number in
        /// this class, and every Recevie method in the class appears in this list.
        /// </summary>
        public override int[] RegistMsg()
        {

            return new int[] { 10008,6,10002,40302,10004,10006,10016,10010,10022,112,115,11,20,14000,110001,
            16025,110009,110010,110011,10021,51001,19107,116,118,66054 };
        }

        /// <summary>
        /// 注册名未输入
        /// </summary>
        public void Recevie116()
        {
            // No payload is read; only the id 116 sets this reply apart from 118, which uses the
            // same command type.
            Command_RoleEnterGameZhuCeMa commd = new Command_RoleEnterGameZhuCeMa();
            commd.cmd = 116;
            RegisterCommand(commd);
        }

        /// <summary>
        /// 激不激活
        /// </summary>
        public void Recevie118()
        {
            Command_RoleEnterGameZhuCeMa commd = new Command_RoleEnterGameZhuCeMa();
            commd.cmd = 118;
            // One byte is stored into the int isOk, so values 0 to 255 arrive unchanged.
            commd.isOk = ReadByte();
            RegisterCommand(commd);
        }

        /// <summary>
        /// 战力排行
        /// </summary>
        public void Recevie51001()
        {
            // The previous total is kept so the change can be shown; the ten ints that follow must
            // stay in this order, with the total first.
            int old = PlayerGameInfo.GetInst().zhanLi_zong;
            PlayerGameInfo.GetInst().zhanLi_zong = ReadInt();
            PlayerGameInfo.GetInst().zhanLi_juese = ReadInt();
            PlayerGameInfo.GetInst().zhanLi_douji = ReadInt();
            PlayerGameInfo.GetInst().zhanLi_douhun = ReadInt();
            PlayerGameInfo.GetInst().zhanLi_zuoqi = ReadInt();
            PlayerGameInfo.GetInst().zhanLi_yihuo = ReadInt();
            PlayerGameInfo.GetInst().zhanLi_douyi = ReadInt();
            PlayerGameInfo.GetInst().zhanLi_liandan = ReadInt();
            PlayerGameInfo.GetInst().zhanLi_hongYan = ReadInt();
            PlayerGameInfo.GetInst().zhanLi_jiazu = ReadInt();
            int add = PlayerGameInfo.GetInst().zhanLi_zong - old;
            // A popup appears only when the total changed and a previous total existed: old 1000
            // and new 1250 scroll +250, old 1000 and new 900 scroll -100, and the first reply
            // after login (old 0) shows nothing.
            if (add != 0 && old != 0)
            {
                ZhanLiScrollWindowManager.GetInst().ShowScrollZhanLi(add);
            }
        }

        /// <summary>
        /// 购买情况
        /// </summary>
        public void Recevie110009()
        {
            // The counter is cleared first, so each reply replaces every count instead of adding
            // to them, and a count of 0 leaves it empty.
            PlayerGameInfo.GetInst().PurchaseCounter.ClearPurchaseCount();
            // The entry count is a single byte, so one reply holds at most 255 id and count pairs.
            byte num = ReadByte();
            for (int i = 0; i < num; i++)
            {
                int key = ReadInt();
                int value = ReadInt();
                PlayerGameInfo.GetInst().PurchaseCounter.AddToPurchaseCounterDic(key, value);
            }

            // A refresh command with model set to 2 is queued only while the ranking window is
            // open; otherwise the new counts just wait in PlayerGameInfo.
            if (FengYunBangWindowManager.GetInstance().IsOpen)
            {
                PurchaseCountBackCommand backCommand = (PurchaseCountBackCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_PurchaseCount_BACK);
                backCommand.model = 2;
                CommandManager.GetIns().VQueueCommand(backCommand);
            }
        }


        /// <summary>
        /// 商品价格 (id chosen next to 110009): a count, then per goods its id and its diamond price
        /// </summary>
        public void Recevie110010()
        {
            // Nothing is cleared before adding, so goods missing from this reply keep whatever
            // ResourcesManager already holds.
            int num = ReadInt();
            for (int i = 0; i < num; i++)
            {
                int goodsId = ReadInt();
                ProductInfo info = new ProductInfo();
                info.productPrice = ReadInt();
                ResourcesManager.GetInst().AddProductInfoToDic(goodsId, info);
            }
        }

        /// <summary>
        /// 熔锻消耗 (id chosen next to 110009): a count, then per grade the grade and a count of item
        /// id and amount
        /// </summary>
        public void Recevie110011()
        {
            int num = ReadInt();
            for (int i = 0; i < num; i++)
            {
                // Each grade gets a fresh info object, and its nested pairs are read before the
                // next grade starts.
                GradeConsumeInfo info = new GradeConsumeInfo();
                info.grade = ReadInt();
                int count = ReadInt();
                for (int j = 0; j < count; j++)
                {
                    int itemId = ReadInt();
                    // Indexer assignment means a repeated item id within one grade keeps only its
                    // last amount: the pairs (5,2) and (5,7) leave item 5 at 7.
                    info.consumeGoodsDic[itemId] = ReadInt();
                }
                // The grade read first is the key under which the whole consumption table is
                // stored.
                ResourcesManager.GetInst().AddGradeConsumeInfoToDic(info.grade, info);
            }
        }

        public void Recevie10008()
        {
            Command_RoleEnterGameBack commd = new Command_RoleEnterGameBack();
            commd.cmd = 10008;
            // state and ecode are always read; the line follows only when state is 1, so any other
            // state ends the payload after ecode.
            commd.state = ReadByte();
            commd.ecode = ReadInt();
            if (commd.state == 1)
            {
                commd.line = ReadInt();
                // The line is cut to a byte before it is stored, so 258 becomes 2, while
                // commd.line keeps the full int.
                ServerLineManager.GetInstance().serverLine = (byte)commd.line;
            }
            RegisterCommand(commd);
        }

        public void Recevie6()
        {
            CommandSys commd = new CommandSys();
            commd.cmd = 6;
            int tickCounter = ReadInt();
            // An arithmetic right shift by 7 is followed by a bitwise complement: -1280 shifts to
            // -10 and complements to 9, sent on as "9", while 1280 shifts to 10 and gives -11.
            int time = ~(tickCounter >> 7);
            commd.par = time.ToString();
            RegisterCommand(commd);
        }

        /// <summary>
        /// 玩家验证账号通用回复
        /// </summary>
        public void Recevie10002()
        {
            Debug.Log("-----devlog----10002---------");
            // Thirteen fields follow in fixed order. Setting PlayerCode also copies the value into
            // ConstantConfig.STR_PLAYER_CODE through the property setter.
            Command_LoginAccountBack commd = new Command_LoginAccountBack();
            commd.cmd = 10002;
            commd.state = ReadByte();
            commd.AccountId = ReadString();
            commd.IsLimit = ReadByte();
            commd.LoginAuth = ReadString();
            commd.LoginSign = ReadString();
            commd.ServerId = ReadInt();
            commd.YunyingId = ReadString();
            commd.RoleNum = ReadInt();
            commd.IsHeFu = ReadInt();
            commd.nickName = ReadString();
            commd.CurrentTime = ReadDouble();
            commd.PlayerCode = ReadString();
            commd.IsLoginA = ReadByte();

            RegisterCommand(commd);
        }

        /// <summary>
        /// 心跳检测
        /// </summary>
        public void Recevie40302()
        {
            // The heartbeat is acknowledged before the payload is read. The server time and the
            // local millisecond clock are then stored together at the moment of reception.
            TGameState.GetInst().VHeartBeatBack();
            ConstantConfig.SYSTEM_TIME = ReadLong();
            ConstantConfig.RECEIVE_SYSTEM_TIME_GAME_TIME_LEN = TTools.GetLocalSystemMillilsTime();
        }
        /// <summary>
        /// 协议： 玩家所有可选线回复
        /// </summary>
        public void Recevie10004()
        {
            Debug.Log("-----devlog----10004---------");
            // The old line list is cleared before parsing, so a count of 0 leaves no lines.
            ServerLineManager.GetInstance().serverLineList.Clear();
            // Address and port arrive before the lines but are stored on ServerLineManager only
            // after the command is registered.
            string tempIP = this.ReadString();
            string tempPoint = this.ReadString();
            int tempCount = this.ReadInt();
            for (int i = 0; i < tempCount; i++)
            {
                ServerLine newServerLine = new ServerLine();
                newServerLine.lineId = this.ReadByte();
                newServerLine.lineName = this.ReadString();
                newServerLine.playerCount = this.ReadInt();
                ServerLineManager.GetInstance().serverLineList.Add(newServerLine);
            }
            CommandSys commd = new CommandSys();

            commd.cmd = 10004;
            // par is always "2" here; nothing from the payload goes into the command.
            commd.par = "2";
            RegisterCommand(commd);
            ServerLineManager.GetInstance().serverIP = tempIP;
            ServerLineManager.GetInstance().serverPoint = tempPoint;
            
        }

        /// <summary>
        /// Resets per-session state before the return to role selection: cutscene flags, preloaded
        /// paths, temporary scene sprites and every riding flag of the own pawn, the mount window
        /// and the progress bar. The pawn, its module and the player data are each null-checked
        /// first.
        /// </summary>
        private void ReData()
        {
            SceneLoadManager.isPlayMovie = false;
            LoadRESManager.GetIns().UnloadPerPaths();

            StoryMovieClipManage.GetInstance().ReData();
            StoryMovieClipManage.GetInstance().isShow = false;

            TActorModule.ClearTempSceneSprite();

            HumanPawn owner = ActorsManager.Instance.SelfPawn;
            if (owner!=null)
            {
                owner.HeroRidingState = false;
                if (owner.PawnModule!=null)
                {
                    owner.PawnModule.SetMountState(-1);
                }
            }
            MountWindowManager.GetInstance().MountState = false;
            ProgressBarWindowManager.GetInstance().isZuoqi = false;
            ProgressBarWindowManager.GetInstance().TimeOverEvent();
            if (PlayerGameInfo.GetInst().Data!=null)
            {
                PlayerGameInfo.GetInst().Data.AircraftAvatarId = 0;
            }
            MountWindowManager.GetInstance().PlayerRidMount = false;
        }
        /// <summary>
        /// 返回选角时更新角色列表的回复
        /// </summary>
        public void Recevie10021()
        {
            byte tempState = this.ReadByte();
            // A zero state carries only an error code, which is read to consume it; nothing else
            // happens.
            if (tempState == 0)
            {
                int tempecode = this.ReadInt();
            }
            else
            {
                // ReData reads nothing from the stream, so calling it before the remaining fields
                // does not shift them.
                ReData();

                string tempavatar = this.ReadString();
                int outfitAvatarid = this.ReadInt();
                int wingAvatarid = ReadInt();

                // -1 is used when there is no player data, and then no role is updated unless one
                // has RoleId -1.
                int roleId = -1;
                if (PlayerGameInfo.GetInst().Data != null)
                {
                    roleId = PlayerGameInfo.GetInst().Data.IndexID;
                }

                LoginRoleInfo tempindex = new LoginRoleInfo();
                // This is the window manager's own list, so the updates and the swap below change
                // it in place.
                List<LoginRoleInfo> rolelist = CreateAndSelectWindowManager.GetInstance().RoleList;
                for (int i = 0; i < rolelist.Count; i++)
                {
                    if (rolelist[i].RoleId == roleId)
                    {
                        rolelist[i].AvatarId = tempavatar;
                        rolelist[i].OutfitAvatarId = outfitAvatarid;
                        rolelist[i].WingId = wingAvatarid;
                        // Level is taken from the live player data, not from the payload.
                        rolelist[i].RoleLevel = (short)PlayerGameInfo.GetInst().Data.Level;   //从PlayGameInfo 取
                        //排序
                        tempindex = rolelist[0];
                        rolelist[0] = rolelist[i];
                        rolelist[i] = tempindex;
                    }
                }
                // Heartbeats stop, and game state, auto-fight copy data and every pooled prefab
                // are cleared before the loading window and the role screen are shown.
                TGameState.GetInst().CanSendHeardBeat = false;
                TGameState.GetInst().ClearData();
                AutoFightManager.Instance.CopyGuaJi.Clear(true);
                ObjectPoolManager.GetInst().RemovePrefabPoolAll(true);
                if (!LoadingWindowManager.GetInst().IsOpen)
                {
                    LoadingWindowManager.GetInst().Open();
                }
                // Both progress values restart at 0 before step8 runs.
                LoginHelper.GetInstace().PerP = 0F;
                LoginHelper.GetInstace().SceneP = 0F;
                LoginHelper.GetInstace().step8();
                // Hands the list to the role screen and closes the login window; it runs only once
                // the screen is available, either at once or through an open or load callback.
                BaseUIWindowManager.CallBackDelegate intocreatecb = delegate(System.Object o)
                {
                    CreateAndSelectWindowManager.GetInstance().setRoleList(rolelist, 0);
                    LoginWindowManager.GetInstance().Close();
                };
                // Opens the role screen with intocreatecb when it is closed, and otherwise runs
                // intocreatecb directly.
                BaseUIWindowManager.CallBackDelegate cb =delegate (System.Object o)
                {
                    if (!CreateAndSelectWindowManager.GetInstance().IsOpen)
                    {
                        CreateAndSelectWindowManager.GetInstance().Open(intocreatecb, null);
                    }
                    else
                    {
                        intocreatecb(null);
                    }
                };
                if (LeftNoticeWindowManager.GetInst().IsOpen)
                {
                    LeftNoticeWindowManager.GetInst().Close();
                }
                    // There are four cases: an empty list goes through cb, a closed screen is
                    // opened with the callback, an open and loaded screen applies it at once, and
                    // an open screen that is still loading stores it in openCallBack.
                    if (rolelist.Count == 0)
                    {
                        cb(null);
                    }
                    else if (!CreateAndSelectWindowManager.GetInstance().IsOpen)
                    {
                        CreateAndSelectWindowManager.GetInstance().Open(intocreatecb, null);
                    }
                    else if(CreateAndSelectWindowManager.GetInstance().LoadOver)
                    {
                        intocreatecb(null);
                    }
                    else
                    {
                        CreateAndSelectWindowManager.GetInstance().openCallBack = intocreatecb;
                    }
                
            }
           
        }
        /// <summary>
        /// 角色列表网络回复
        /// </summary>
        public void Recevie10006()
        {
            Debug.Log("-----devlog----10006---------");
            // The count decides how many records follow, and each record is read in a fixed order
            // ending with the deletion fields.
            int tempCount = this.ReadInt();
            List<LoginRoleInfo> roleList = new List<LoginRoleInfo>();

            for (int i = 0; i < tempCount; i++)
            {
                LoginRoleInfo logrole = new LoginRoleInfo();
                logrole.RoleId = this.ReadInt();
                logrole.RoleIcon = ReadByte();
                logrole.RoleName = this.ReadString();
                logrole.RoleLevel = ReadShort();
                logrole.RoleOccupation = ReadByte();
                logrole.AvatarId = this.ReadString();
                // Only a comma split into exactly three parts is parsed, so "3,17,9" gives head 3,
                // dress 17 and pants 9. Any other shape leaves those ids at their defaults, and a
                // non-numeric part makes int.Parse throw.
                string[] avatars = logrole.AvatarId.Split(',');
                if (avatars.Length == 3)
                {
                    logrole.HeadWearId = int.Parse(avatars[0]);
                    logrole.DressId = int.Parse(avatars[1]);
                    logrole.PantsId = int.Parse(avatars[2]);
                    // For occupations 1 and 2 the head wear is forced to 0 after parsing.
                    if (logrole.RoleOccupation == 1 || logrole.RoleOccupation == 2)
                    {
                        logrole.HeadWearId = 0;
                    }
                }
                logrole.OutfitAvatarId = ReadInt();
                logrole.AircraftAvatarId = ReadInt();
                logrole.WingId = ReadInt();
                // Only an sbyte of exactly 1 marks the role as deleted.
                logrole.Delete = ReadSbyte() == 1 ? true : false;
                // Milliseconds become whole seconds by integer division, so 90500 gives 90.
                logrole.DeleteCountDown = ReadLong() / 1000;
                roleList.Add(logrole);
            }
            
            // During cross-server, return or reconnect states the role screen is skipped, and the
            // enter-game request is sent again with the ids held by GameKuaFu.
            if (TGameState.GetInst().IsCurrGameState(ENUM_TGAMESTATE.GAMESTATE_KUAFU) || TGameState.GetInst().IsCurrGameState(ENUM_TGAMESTATE.GAMESTATE_BACK)||TGameState.GetInst().ReconnectServer)
            {
                ReconnectServerWindowManager.GetInst().HideWindow();
                // A non-default platform sends the stored player code, while the default platform
                // sends the stored password in the same argument slot.
                if (!PlatformManager.instance.IsDefaultPlatform())
                {
                    CreateAndSelectWindowManager.GetInstance().SendEnterGame(GameKuaFu.GetInst().AccountId, GameKuaFu.GetInst().RoleId, ConstantConfig.STR_PLAYER_NAME, ConstantConfig.STR_PLAYER_CODE, GameKuaFu.GetInst().LineId, GameKuaFu.GetInst().Tokenkey);
                }
                else
                {
                    CreateAndSelectWindowManager.GetInstance().SendEnterGame(GameKuaFu.GetInst().AccountId, GameKuaFu.GetInst().RoleId, ConstantConfig.STR_PLAYER_NAME, ConstantConfig.STR_PLAYER_PASSWORD, GameKuaFu.GetInst().LineId, GameKuaFu.GetInst().Tokenkey);
                }
            }
            else
            {
                // Uses the same window dispatch as Recevie10021, but with the freshly parsed list
                // and no reordering.
                BaseUIWindowManager.CallBackDelegate intocreatecb=delegate (System.Object o)
                {
                    CreateAndSelectWindowManager.GetInstance().setRoleList(roleList, 0);
                    LoginWindowManager.GetInstance().Close();
                };
                BaseUIWindowManager.CallBackDelegate cb = delegate(System.Object o)
                {
                    if (!CreateAndSelectWindowManager.GetInstance().IsOpen)
                    {
                        CreateAndSelectWindowManager.GetInstance().Open(intocreatecb, null);
                    }
                    else
                    {
                        intocreatecb(null);
                    }
                };

                if (roleList.Count == 0)
                {
                    cb(null);
                }
                else if (!CreateAndSelectWindowManager.GetInstance().IsOpen)
                {
                    CreateAndSelectWindowManager.GetInstance().Open(intocreatecb, null);
                }
                else if (CreateAndSelectWindowManager.GetInstance().LoadOver)
                {
                    intocreatecb(null);
                }
                else
                {
                    CreateAndSelectWindowManager.GetInstance().openCallBack = intocreatecb;
                } 
            }
        }
        /// <summary>
        /// 角色创建网络回复
        /// </summary>
        public void Recevie10016()
        {
            byte tempState = this.ReadByte();
            // A failed creation shows the error code as a system message and reads nothing more.
            if (tempState == 0)
            {
                int tempecode = this.ReadInt();
               SystemMessageManager.GetInst().Msg(tempecode);
            }
            else
            {
                // The record matches the start of a Recevie10006 role record but stops after
                // OutfitAvatarId.
                LoginRoleInfo logrole = new LoginRoleInfo();
                logrole.RoleId = this.ReadInt();
                logrole.RoleIcon = ReadByte();
                logrole.RoleName = this.ReadString();
                logrole.RoleLevel = ReadShort();
                logrole.RoleOccupation = ReadByte();
                logrole.AvatarId = this.ReadString();
                string[] avatars = logrole.AvatarId.Split(',');
                if (avatars.Length == 3)
                {
                    logrole.HeadWearId = int.Parse(avatars[0]);
                    logrole.DressId = int.Parse(avatars[1]);
                    logrole.PantsId = int.Parse(avatars[2]);
                    if (logrole.RoleOccupation == 1 || logrole.RoleOccupation == 2)
                    {
                        logrole.HeadWearId = 0;
                    }
                }
                logrole.OutfitAvatarId = ReadInt();

                // Dadian is called with 18 once the role was created, before the new role is added
                // to the role screen.
                LoginHelper.GetInstace().Dadian((byte)18); //创角成功

                CreateAndSelectWindowManager.GetInstance().AddLoginRoleInfo(logrole);
            }
        }
        /// <summary>
        /// 进入游戏
        /// </summary>
        public void Recevie10010()
        {
            // Only four fields are read; the positions arrive as shorts and are widened into the
            // int fields.
            Command_RoleSceneInfoBack commd = new Command_RoleSceneInfoBack();
            commd.cmd = 10010;
            commd.isFirst = this.ReadByte();
            commd.sceneId = this.ReadInt();
            commd.positionX = this.ReadShort();
            commd.positionY = this.ReadShort();
            //玩家的位置数据请求和进入游戏请求同步写在此处
            RegisterCommand(commd);
        }


        /// <summary>
        /// 获取角色信息
        /// </summary>
        public void Recevie10022()
        {
            // isShow is set before any field is read.
            StoryMovieClipManage.GetInstance().isShow = true;//断线重连前，在播战斗     如果显示                            

            Command_GetHeroData commd = new Command_GetHeroData();
            commd.cmd = 10022;
            int oldLevel = 0;

            {
                // Existing player data is reused and overwritten field by field, so code that
                // already holds that reference sees the new values; a SpiritInfo is taken from the
                // script pool only when no data exists yet.
                if (PlayerGameInfo.GetInst().Data == null)
                {
                    commd.Data = ScriptsPoolManager.Instance().GetObject<SpiritInfo>("f_SpiritInfo"); 
                }
                else
                {
                    commd.Data = PlayerGameInfo.GetInst().Data;
                }

                commd.Data.isSelf = true;
                commd.Data.IndexID = this.ReadInt();
                commd.Data.HeadIcon = ReadByte();
                commd.Data.Name = this.ReadString();
                commd.Data.Level = ReadShort();
                commd.Data.MoveSpeed = this.ReadShort();
                commd.Data.Occupation = ReadByte();
                commd.Data.GangID = ReadInt();
                commd.Data.Gangname = ReadString();
                commd.Data.GangLevel = ReadInt();
                commd.Data.PkModel = ReadByte();
                commd.Data.FlyHeight = ReadShort();
                commd.Data.AvatarId = ReadString();
                // Uses the same three-part avatar split as the role list, but without the
                // head-wear reset for certain occupations.
                string[] avatars = commd.Data.AvatarId.Split(',');
                if (avatars.Length == 3)
                {
                    commd.Data.HeadWearId = int.Parse(avatars[0]);
                    commd.Data.DressId = int.Parse(avatars[1]);
                    commd.Data.PantsId = int.Parse(avatars[2]);
                }
                commd.Data.OutfitAvatarId = this.ReadInt();
                commd.Data.AircraftAvatarId = this.ReadInt();
                commd.Data.MagicAvatarId = this.ReadInt();

                int buffNum = this.ReadInt();
                // Buffs are reset before the new ones are added, so a count of 0 leaves none.
                commd.Data.buffsInfo.ReSet();
                for (int j = 0; j < buffNum; j++)
                {
                    Buff bu = new Buff();
                    bu.id = this.ReadInt();
                    // Both times arrive in milliseconds and are kept as whole seconds, so 15999
                    // becomes 15; startTime records the local real time at reception.
                    bu.durationTime = this.ReadLong() / 1000;
                    bu.remainTime = this.ReadLong() / 1000;
                    bu.startTime = Time.realtimeSinceStartup;
                    bu.overlayNum = this.ReadShort();
                    bu.sequenceID = ReadInt();
                    commd.Data.buffsInfo.AddBuff(bu);
                }
                commd.Data.FirstLogin = ReadByte();
                commd.Data.YiHuoFuse = ReadByte();

                if (PlayerGameInfo.GetInst().Data==null)
                {
                    oldLevel = 0;      
                }
                else
                {
                    oldLevel = (int)PlayerGameInfo.GetInst().Data.Level;
                }
                // The data becomes the current player data before the command is registered.
                PlayerGameInfo.GetInst().Data = commd.Data;

                ActorsManager.Instance.eStateType = Pawn_State_Type.ePawnState_Stand;

                RegisterCommand(commd);
                // Occupation is shifted down by one, so occupation 1 maps to 0.
                StoryMovieClipManage.GetInstance().Occupation = commd.Data.Occupation - 1;
                
                // The speech session is signed out before logging in again with the role name,
                // role id and server id.
                SpeechManager.GetInst().SignOut();
                ChatVoiceManager.GetInst().AddMeeageNotify();
                SpeechManager.GetInst().LoginSpeechSDK(commd.Data.Name, commd.Data.IndexID, ConstantConfig.SERVER_ID.ToString()); //科大讯飞   实时 


            }
        }
        /// <summary>
        ///  验证返回进行角色登陆
        /// </summary>
        public void Recevie112()
        {
            Cammand_GAME_LOGIN_KEY commd = new Cammand_GAME_LOGIN_KEY();
            commd.cmd = 112;
            commd.strLogin = this.ReadString();
            RegisterCommand(commd);
        }

        /// <summary>
        /// 角色断线重连回复
        /// </summary>
        public void Recevie115()
        {
            // The single state byte goes straight to TGameState, and no command is registered.
            byte state = ReadByte();
            TGameState.GetInst().ReconnectBack(state);
        }

        /// <summary>
        /// 收到游戏服务器关闭的时间
        /// </summary>
        public void Recevie11()
        {
            // Replies 11 and 20 share one command type and differ only in cmd.
            Cammand_SeverDownTime commd = new Cammand_SeverDownTime();
            commd.cmd = 11;
            commd.lTime = ReadLong();
            RegisterCommand(commd);
        }

        /// <summary>
        /// 收到游戏服务器重启的时间
        /// </summary>
        public void Recevie20()
        {
            Cammand_SeverDownTime commd = new Cammand_SeverDownTime();
            commd.cmd = 20;
            commd.lTime = ReadLong();
            RegisterCommand(commd);
        }
        /// <summary>
        /// 收到自己或指定对象的属性值（发送给自己包括自己或指定对象）
        /// </summary>
        public void Recevie14000()
        {
            Command_InitSpriteAttribute commd = new Command_InitSpriteAttribute();
            commd.cmd = 14000;
            commd.type = this.ReadByte();
            commd.id = this.ReadInt();
            // Each attribute has a key and then a value whose type depends on the key: key 36 is
            // followed by a long stored in Experience, and any other key by a float, so reading
            // the wrong type shifts every later read.
            int attrCounte = ReadInt();
            for (int i = 0; i < attrCounte; i++)
            {
                _Sprite_Attribute attr;
                attr = new _Sprite_Attribute();
                attr.key = this.ReadInt();
                if (attr.key == 36)
                {
                    attr.Experience = this.ReadLong();
                }
                else
                {
                    attr._value = ReadFloat();
                }
                commd.Attributelist.Add(attr);
            }
            RegisterCommand(commd);
        }

        public void Recevie110001()
        {
            Command_Vip_BaseInfo_110001 commd = new Command_Vip_BaseInfo_110001();
            commd.cmd = 110001;
            commd.level = this.ReadShort();
            commd.curExp = this.ReadInt();
            // levelNum is a byte, so both arrays hold at most 255 flags, and a 0 gives empty
            // arrays.
            commd.levelNum = this.ReadByte();
            commd.vipReward = new bool[commd.levelNum];
            commd.vipBuy = new bool[commd.levelNum];
            PlayerGameInfo.GetInst().VipInfo.vipLevel = commd.level;
            PlayerGameInfo.GetInst().VipInfo.vipExp = commd.curExp;
            PlayerGameInfo.GetInst().VipInfo.levelNum = commd.levelNum;
            // The player data gets its own new arrays, separate from the command's, filled with
            // the same values.
            PlayerGameInfo.GetInst().VipInfo.vipReward = new bool[commd.levelNum];
            PlayerGameInfo.GetInst().VipInfo.vipBuy = new bool[commd.levelNum];
            for (int i = 0; i < commd.levelNum; i++)
            {
                // Reward and buy flags alternate per level: reward of level 0, buy of level 0,
                // reward of level 1, and so on.
                commd.vipReward[i] = this.ReadBool();
                commd.vipBuy[i] = this.ReadBool();
                PlayerGameInfo.GetInst().VipInfo.vipReward[i] = commd.vipReward[i];
                PlayerGameInfo.GetInst().VipInfo.vipBuy[i] = commd.vipBuy[i];
            }
            RegisterCommand(commd);
            // The window is refreshed after the command is registered and the player data has been
            // written.
            VipWindowManager.GetInstance().UpdateVipInfo();
        }
        /// <summary>
        /// 改变装备属性
        /// </summary>
        public void Recevie16025()
        {
            Command_UpdateEquipInfo commd = new Command_UpdateEquipInfo();
            commd.cmd = 16025;
            // The header holds the equipment position, the operation type, the result and the
            // count of property entries read later. rt 0 shows the failure effect and any other rt
            // the success effect, but only rt 1 updates item data.
            short pos = ReadShort();
            byte optionType = ReadByte();//0强化   1   2  3 星级
            byte rt = ReadByte();
            int num = ReadInt();
            commd.equipPositon = pos;
            commd.rt = rt;
            commd.optionType = optionType;
            List<PropInfo> infoList = new List<PropInfo>();
            PropInfo info = null;
            // Types 2 to 5 skip every effect. For other types, a long press in progress suppresses
            // the effect for types 0 and 10.
            if ((optionType != 2) && (optionType != 3 ) && (optionType != 4 ) && (optionType != 5)) // 聚宝盆不会影响装备
            {
                if (commd.rt == 0)
                {
                    if (EquipWindowManager.GetInstance().longPressOperationType >= 0
                        && (optionType == 0 || optionType == 10))
                    {

                    }
                    else
                    {
                        if (!PlayEffectManager.GetInstance().IsShow)
                        {
                            PlayEffectManager.GetInstance().Open();
                        }
                        PlayEffectManager.GetInstance().ShowFailureEffect();
                    }
                }
                else
                {
                     if (EquipWindowManager.GetInstance().longPressOperationType >= 0
                        && (optionType == 0 || optionType == 10))
                    {

                    }
                     else
                     {
                         if (!PlayEffectManager.GetInstance().IsShow)
                         {
                             PlayEffectManager.GetInstance().Open();
                         }
                         PlayEffectManager.GetInstance().ShowSucceEffect();
                         EquipWindowManager.GetInstance().ShowSuccessEffect();
                     }
                    //鼠标放上去暂时屏蔽，出去是正常的
                    if (EquipChuangChengData.GetIns() != null)
                    {
                        // When EquipChuangChengData has an instance, any success hides its left
                        // arrow and shows its right one.
                        EquipChuangChengData.GetIns().leftArrowObj.SetActive(false);
                        EquipChuangChengData.GetIns().rightArrowObj.SetActive(true);
                    }
                }

            }

            // The text starts as null, so no message is shown unless type 10 appends at least one
            // entry; the first += on null yields only the new text.
            string addStrengthStr = null;
            for (int i = 0; i < num; i++)
			{
                info = new PropInfo();
                info.nKey=ReadInt();
                info.fValue=ReadFloat();
                infoList.Add(info);
                // Type 10 adds "name+value," for each property, and the trailing comma is cut off
                // after the loop, so two entries give "A+5,B+3".
                if (optionType == 10)//精炼返回的
                {
                    string name = ResourcesManager.GetInst().GetPropertyName(info.nKey);
                    addStrengthStr += string.Format("{0}+{1},",name,info.fValue);
                }

            }
            if (addStrengthStr != null)
            {
                addStrengthStr = addStrengthStr.Remove(addStrengthStr.Length - 1);
                addStrengthStr = StringUtil.GetText("精炼成功,",addStrengthStr);
                SystemMessageManager.GetInst().Msg(addStrengthStr,false,false);
            }

            if (rt == 1)//成功才刷新客户端强化属性
            {
                if (optionType == 0 || optionType == 10)//强化 精炼
                {
                    // Only the first outfit item whose ItemPos equals pos is changed, because the
                    // loop breaks after it.
                    List<ItemInfo> itemList = PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemType(ItemType.OUTFIT, true, false);
                    foreach (var item in itemList)
                    {
                        if (item.ItemPos == pos)
                        {
                            if (optionType == 0)
                            {
                                // Strengthening raises the grade by exactly one for each
                                // successful reply.
                                item.StrengthGrade++;
                            }
                            List<PropInfo> strengthOrRefineInfo = null;
                            switch (optionType)
                            {
                                case 0:
                                    strengthOrRefineInfo = item.StrengthInfo;
                                    break;
                                case 10:
                                    strengthOrRefineInfo = item.fRefineValue;
                                    //四只变异天神单独（从聚宝盆里取出来的装备不显示本次增加、精炼包含了强化等级变化）
                                    ItemInfo.fFourTempValue.Clear();
                                    // The static fFourTempValue is replaced by this reply's
                                    // entries on every successful refine.
                                    for (int i = 0; i < infoList.Count; i++)
                                    {
                                        ItemInfo.fFourTempValue.Add(infoList[i]);
                                    }
                                    break;
                                default:
                                    break;
                            }

                            // Values are merged by key: an existing key has the new value added to
                            // it, and a new key is appended. For example, existing {1:10} plus
                            // reply {1:5, 2:3} gives {1:15, 2:3}.
                            foreach (PropInfo newInfo in infoList)
                            {
                                bool bAdd = false;
                                foreach (PropInfo sinfo in strengthOrRefineInfo)
                                {
                                    if (sinfo.nKey == newInfo.nKey)
                                    {
                                        sinfo.fValue += newInfo.fValue;
                                        bAdd = true;
                                        break;
                                    }
                                }
                                if (!bAdd)
                                {
                                    strengthOrRefineInfo.Add(newInfo);
                                }
                            }
                            break;
                        }
                    }
                }
            }
           
            // The sound and the command happen for every result and type, including failures and
            // types 2 to 5.
            EquipWindowManager.GetInstance().PlayEquipResultSound(optionType,rt);
            RegisterCommand(commd);
        }
        /// <summary>
        /// 玩家其他功能开启情况
        /// </summary>
        public void Recevie19107()
        {
            // The list is rebuilt from scratch: two slots come from the payload, then two slots
            // are always true.
            EquipWindowManager.GetInstance().equipOpenPartStatus.Clear();
            EquipWindowManager.GetInstance().equipOpenPartStatus.Add(GetBoolFromByte(ReadByte()));
            EquipWindowManager.GetInstance().equipOpenPartStatus.Add(GetBoolFromByte(ReadByte()));
            EquipWindowManager.GetInstance().equipOpenPartStatus.Add(true);
            EquipWindowManager.GetInstance().equipOpenPartStatus.Add(true);
            // Twelve bytes are read in total, in this fixed order, and each byte above zero counts
            // as open.
            PlayerGameInfo.GetInst().NajieIsOpen = GetBoolFromByte(ReadByte());
            DouHunWindowManager.GetInst().IsModuleOpened = GetBoolFromByte(ReadByte());
            JiangLiWindowManager.GetInstance().IsShowInWindow = GetBoolFromByte(ReadByte());
            MapWindowManager.GetInstance().backToTownBtnFlag = GetBoolFromByte(ReadByte());
            ActivityWindowManager.GetInstance().IsShowInWindow = GetBoolFromByte(ReadByte());
            FengYunBangWindowManager.GetInstance().IsModuleOpened = GetBoolFromByte(ReadByte());
            ActivityWindowManager.GetInstance().LunPanIsOpen = GetBoolFromByte(ReadByte());
            ActivityWindowManager.GetInstance().dieHoleIsOpen = GetBoolFromByte(ReadByte());
            HongYanWindowManager.GetInstance().IsModuleOpened = GetBoolFromByte(ReadByte());
            AnOtherFireManager.GetInstance().IsOpenFire = GetBoolFromByte(ReadByte());
        }

        /// <summary>
        /// Any non-zero byte gives true, and 0 gives false.
        /// </summary>
        private bool GetBoolFromByte(byte b)
        {
            if (b > 0)
            {
                return true; 
            }
            return false;
        }

        public void Recevie66054()
        {
            // The string is passed on unparsed.
            string str = ReadString();//id:次数,id:次数
            VipWindowManager.GetInstance().ReceiveNotPurchasedDiamondGoodsList(str);
        }
    }
}
