// Jobs: tasks, backpack, equipment, chat, family, mail and friends, each through the game's own
// path: the game-server stand-in's message over the real socket (CTcpSocket), FuncManager and its
// Net*Back handler, GameMode and the UI net logic into the manager; and the player's action into
// the request the server receives.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameServer;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    public class JobTestsA
    {
        /// <summary>
        /// A game-server stand-in answering from a script, the client connected to it, and the game
        /// mode made and created as GameThread does it (its UI net logic holds the jobs' logic).
        /// </summary>
        private sealed class Rig : IDisposable
        {
            private static GameMode mode;
            private readonly GameServerHost server;
            private readonly StringWriter log = new StringWriter();

            public Rig(string script)
            {
                Runtime.Reset();
                // What an earlier test's server sent and its client had not handled yet.
                while (Functions.FuncManager.receiveQueue.Count > 0)
                {
                    Functions.FuncManager.receiveQueue.Dequeue();
                }
                while (NetWorkMessageResp.CmdlistCount() > 0)
                {
                    NetWorkMessageResp.CmdlistDequeue();
                }
                Runtime.PersistentDataPath = Path.Combine(Path.GetTempPath(), "jobsA-" + Guid.NewGuid().ToString("N"));
                UIWindowContorl.GetInstance().Init();
                if (mode == null)
                {
                    // The package's own resources (tables and views), as Main reads them first.
                    FileUnZipManager.GetIns().CheckResConfig();
                    // As HumanPawn.VRegisterCommand does when the player's pawn is made.
                    TEngineFactory.RegisterCommand(CommandType.eCmdType_AcceptTask, delegate () { return new AcceptTaskCommand(); });
                    TEngineFactory.RegisterCommand(CommandType.eCmdType_DeliverTask, delegate () { return new DeliverTaskCommand(); });
                    TEngineFactory.RegisterCommand(CommandType.eCmdType_DialogueTask, delegate () { return new DialogueTaskCommand(); });
                    TEngineFactory.RegisterCommand(CommandType.eCmdType_IntensifyEquip, delegate () { return new IntensifyEquipLogicCommand(); });
                }
                mode = SharedSetup.FreshMode();
                server = new GameServerHost(Script.Parse(script), null, 0, 0, log);
                server.Start();
                Assert.True(CTcpSocket.GetInst().VConnect("127.0.0.1", server.TcpPort));
            }

            /// <summary>
            /// Runs frames as Main and GameThread do until the condition holds (3 s at most).
            /// </summary>
            public static bool Pump(Func<bool> until)
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 3000)
                {
                    Runtime.Frame();
                    ZLib.Tick.Update();
                    if (mode != null)
                    {
                        mode.VTick(Runtime.DeltaTime);
                    }
                    CommandManager.GetIns().VTick(2000);
                    if (until())
                    {
                        return true;
                    }
                    Thread.Sleep(2);
                }
                return false;
            }

            /// <summary>
            /// The payloads of the frames with this id that the server has received.
            /// </summary>
            public List<string> Received(int id)
            {
                List<string> found = new List<string>();
                string text;
                lock (log)
                {
                    text = log.ToString();
                }
                string head = "tcp: recv " + id + " [";
                foreach (string line in text.Split('\n'))
                {
                    if (line.StartsWith(head))
                    {
                        found.Add(line.Substring(head.Length).TrimEnd('\r', ']'));
                    }
                }
                return found;
            }

            /// <summary>
            /// Waits for a frame with this id and returns its payload as hex bytes ("00 00 03 E9").
            /// </summary>
            public string Request(int id)
            {
                Assert.True(Pump(() => Received(id).Count > 0), "the server got no " + id);
                return Received(id)[0];
            }

            public void Dispose()
            {
                // The windows these jobs opened, so that later tests start without them.
                UIWindowContorl.GetInstance().UnLoadAllWindow();
                // The family window has no view here: it stays marked open after its load failed.
                JiaZuWindowManager.GetInstance().Close();
                CTcpSocket.GetInst().VDisconnect();
                server.Dispose();
            }
        }

        /// <summary>
        /// Loads a shipped table the way GameInitialization does, once per process.
        /// </summary>
        private static void LoadTable(string name, Action<string> init, Func<bool> loaded)
        {
            if (loaded())
            {
                return;
            }
            TextAsset text = Resources.Load<TextAsset>("Script/ResourcesXML/gameres/" + name);
            init(text.text);
            Assert.True(Rig.Pump(loaded), name + " not loaded");
        }

        private static void LoadTasks()
        {
            LoadTable("task", TableManager.TableInitTaskContent, () => TableManager.GetTaskContent(1002) != null);
        }

        private static void LoadItems()
        {
            LoadTable("item", TableManager.TableInitItemContent, () => TableManager.GetItemContent(100101) != null);
        }

        /// <summary>
        /// The items of the backpack tests as the server writes them (ReadItemInfo): UUID, table
        /// id, cell, count, bound, strengthen level, durability (max, current); equipment then whether
        /// it can be strengthened and refined and its base and refine properties (none here).
        /// </summary>
        private const string RedDrugs = " str:u1 int:16000 short:101 int:5 bool:0 int:0 int:0 int:0";
        private const string BlueDrugs = " str:u2 int:16001 short:102 int:3 bool:0 int:0 int:0 int:0";
        private const string WornSword = " str:u3 int:100101 short:1 int:1 bool:0 int:0 int:100 int:100 bool:1 bool:1 int:0 int:0";
        private const string BagSword = " str:u4 int:100101 short:103 int:1 bool:0 int:2 int:100 int:90 bool:1 bool:1 int:0 int:0";

        private static ItemInfo Item(short pos)
        {
            return PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition(pos);
        }

        /// <summary>
        /// The player accepts or hands in a task in the NPC dialog (DiaNpcWindowManager). Its 0.2 s
        /// throttle runs on real time, which Runtime.Reset sets back to 0: wait it out first.
        /// </summary>
        private static void AcceptTask(int id)
        {
            Assert.True(Rig.Pump(() => DiaNpcWindowManager.GetInstance().IsAcceptTimeOK()));
            DiaNpcWindowManager.GetInstance().AcceptQuestResp(id);
        }

        private static void DeliverTask(int id)
        {
            Assert.True(Rig.Pump(() => DiaNpcWindowManager.GetInstance().IsSubmitTimeOK()));
            DiaNpcWindowManager.GetInstance().TaskDeliverResp(id);
        }

        [Fact]
        public void TaskListFromServerAndAcceptRequest()
        {
            // The server sends the hero's task list on connect (task 1001 not started, 1002 a
            // talk task in progress with NPC 10 talked to); accepting 1001 sends 65001.
            LoadTasks();
            PlayerGameInfo.GetInst().ClearTask();
            using (Rig rig = new Rig(
                "connect 65006 int:2 int:1001 sbyte:0 byte:8 int:1002 sbyte:1 byte:5 int:1 int:10\n"
                + "65001 65012 int:1001 sbyte:1 byte:8\n"))
            {
                Assert.True(Rig.Pump(() => PlayerGameInfo.GetInst().THeroTaskList.Count == 2));
                Table_TaskContent talk = PlayerGameInfo.GetInst().THeroTaskList[1002];
                Assert.Equal(1, talk.taskState);
                Assert.Equal("拜见村长", talk.questName);
                Assert.Equal(0, PlayerGameInfo.GetInst().THeroTaskList[1001].taskState);

                AcceptTask(1001);
                Assert.Equal("00 00 03 E9", rig.Request(65001));
                Assert.True(Rig.Pump(() => PlayerGameInfo.GetInst().THeroTaskList[1001].taskState == 1));
            }
        }

        [Fact]
        public void BackpackFromServerAndUseItemRequest()
        {
            // On connect the server sends the bag size and the items (two stacks of drugs in the
            // bag, a sword worn); using the red drugs in cell 101 sends 16010 and the server
            // answers with the stack's new count.
            LoadItems();
            PlayerGameInfo.GetInst().GoodsInfo.ClearAllGoods();
            using (Rig rig = new Rig(
                "connect 16007 int:40\n"
                + "connect 16001 int:3" + RedDrugs + BlueDrugs + WornSword + "\n"
                + "16010 16005 short:101 int:4\n"))
            {
                Assert.True(Rig.Pump(() => Item(1) != null));
                Assert.Equal(40, NBackPackWindowManager.GetInstance().openBackPackCount);
                Assert.Equal(5, PlayerGameInfo.GetInst().GoodsInfo.GetGoodsCount(16000));
                Assert.Equal((int)ItemType.DRUG_BLUE, Item(102).ItemType);
                Assert.True(Item(1).ItemIsBinding);
                Assert.Equal(38, PlayerGameInfo.GetInst().GoodsInfo.GetEmptyCeilCount());

                BackPackManager.GetInstance().SendUseItemServer(101);
                Assert.Equal("00 65 00 00 00 01", rig.Request(16010));
                Assert.True(Rig.Pump(() => Item(101).ItemNum == 4));
            }
        }

        [Fact]
        public void BackpackFreeSlotAndStackingRules()
        {
            LoadItems();
            GoodsInfo goods = PlayerGameInfo.GetInst().GoodsInfo;
            goods.ClearAllGoods();
            ItemInfo sword = new ItemInfo(100101);
            ItemInfo red = new ItemInfo(16000);
            ItemInfo boundBlue = new ItemInfo(16001);
            boundBlue.ItemIsBinding = true;

            // Three cells open, all taken (the worn sword takes none): equipment no longer fits,
            // a drug stacks onto its unbound stack, a bound drug finds no stack of its own.
            using (new Rig("connect 16007 int:3\nconnect 16001 int:4" + RedDrugs + BlueDrugs + WornSword + BagSword + "\n"))
            {
                Assert.True(Rig.Pump(() => Item(103) != null));
                Assert.Equal(0, goods.GetEmptyCeilCount());
                Assert.True(goods.IsFullOfBackbag(sword));
                Assert.False(goods.IsFullOfBackbag(red));
                Assert.True(goods.IsFullOfBackbag(boundBlue));
                Assert.Equal(1, goods.GetGoodsCount(100101));
            }

            // The server takes the bag sword away, counts a cell that is empty (ignored) and sorts
            // the bag: the drugs it leaves out of the sorted list are gone, the worn sword stays.
            using (new Rig("connect 16006 short:103\nconnect 16005 short:110 int:9\n"
                + "connect 16011 byte:0 int:1 str:u2 short:101 int:3 bool:1\n"))
            {
                Assert.True(Rig.Pump(() => Item(101) != null && Item(101).IndexID == "u2"));
                Assert.Null(Item(103));
                Assert.Null(Item(102));
                Assert.Null(Item(110));
                Assert.Equal("u3", Item(1).IndexID);
                Assert.Equal(2, goods.GetEmptyCeilCount());
                Assert.False(goods.IsFullOfBackbag(sword));
            }
        }

        /// <summary>
        /// The strengthen button of the equipment window, as the window fills it for an item.
        /// </summary>
        private static void Strengthen(short pos, string uuid)
        {
            EquipIntensifyBtnInfo info = new GameObject("intensifyBtn").AddComponent<EquipIntensifyBtnInfo>();
            info.equipPosition = pos;
            info.equipUUID = uuid;
            EquipWindowManager.GetInstance().RequestIntensifyEquip(info);
        }

        [Fact]
        public void EquipmentWearAndStrengthenRequests()
        {
            // The server swaps the two swords (16004, its answer to a wear: the bag sword goes on,
            // the worn one into the bag); the player strengthens the sword now worn (16016, and
            // 16025 reports success and the gained property) and puts the other one back on
            // (16003: from cell 103 to slot 1).
            LoadItems();
            PlayerGameInfo.GetInst().GoodsInfo.ClearAllGoods();
            using (Rig rig = new Rig(
                "connect 16001 int:2" + WornSword + BagSword + "\n"
                + "connect 16004 short:103 short:1 str:u4 int:1 short:1 short:103 str:u3 int:1\n"
                + "16016 16025 short:1 byte:0 byte:1 int:1 int:3 float:12\n"))
            {
                Assert.True(Rig.Pump(() => Item(1) != null && Item(1).IndexID == "u4"));
                Assert.Equal("u3", Item(103).IndexID);

                Strengthen(1, "u4");
                Assert.Equal("00 01 00 02 75 34 00 00", rig.Request(16016));
                Assert.True(Rig.Pump(() => Item(1).StrengthGrade == 3));
                Assert.Equal(12f, Item(1).StrengthInfo.Find(p => p.nKey == 3).fValue);

                BackPackManager.GetInstance().SendChangeItemPosServer(103, 1);
                Assert.Equal("00 67 00 01", rig.Request(16003));
            }
        }

        [Fact]
        public void EquipmentStrengthenResultRules()
        {
            // Results for the worn sword: a success, a failure, a success adding to one property
            // and gaining another, and a success for a cell that holds no equipment.
            LoadItems();
            PlayerGameInfo.GetInst().GoodsInfo.ClearAllGoods();
            using (new Rig("connect 16001 int:2" + WornSword + RedDrugs + "\n"
                + "16016 16025 short:1 byte:0 byte:1 int:1 int:3 float:12\n"
                + "16016 16025 short:1 byte:0 byte:0 int:1 int:3 float:50\n"
                + "16016 16025 short:1 byte:0 byte:1 int:2 int:3 float:8 int:4 float:1\n"
                + "16016 16025 short:101 byte:0 byte:1 int:1 int:3 float:5\n"))
            {
                Assert.True(Rig.Pump(() => Item(101) != null));
                Strengthen(1, "u3");
                Assert.True(Rig.Pump(() => Item(1).StrengthInfo.Count == 2));
                Assert.Equal(2, Item(1).StrengthGrade);
                Assert.Equal(20f, Item(1).StrengthInfo.Find(p => p.nKey == 3).fValue);
                Assert.Equal(1f, Item(1).StrengthInfo.Find(p => p.nKey == 4).fValue);
                Assert.Equal(0, Item(101).StrengthGrade);
                Assert.Empty(Item(101).StrengthInfo);
            }
        }

        /// <summary>
        /// A chat line as the server sends it (12005): channel, sender id, team, friend flag,
        /// sender name, text, receiver id and name, then four blue-diamond bytes.
        /// </summary>
        private static string ChatLine(int channel, string sender, string text)
        {
            return "connect 12005 byte:" + channel + " int:77 int:0 bool:0 str:\"" + sender + "\" str:\"" + text
                + "\" int:0 str:\"\" byte:0 byte:0 byte:0 byte:0\n";
        }

        private static List<ChatInfo> Chat(ChatChannelType channel)
        {
            return ChatWindowManager.GetInstance().GetChatInfoList(channel) ?? new List<ChatInfo>();
        }

        [Fact]
        public void ChatLineFromServerAndSendRequest()
        {
            // A world line and a family line from others: each is kept in its channel and in the
            // complex channel that shows them all. The player's world line goes out as 12004
            // (channel, text) and the server passes it round like any other.
            ChatWindowManager.GetInstance().Close();
            using (Rig rig = new Rig(ChatLine(1, "[1线]小明", "大家好") + ChatLine(2, "[1线]小红", "族长好")
                + ChatLine(1, "[1线]我", "hi").Replace("connect", "12004")))
            {
                Assert.True(Rig.Pump(() => Chat(ChatChannelType.Family).Count == 1));
                Assert.Equal("大家好", Chat(ChatChannelType.World)[0].mContent);
                Assert.Equal("[1线]小红", Chat(ChatChannelType.Family)[0].mSenderName);
                Assert.Equal(2, Chat(ChatChannelType.Complex).Count);

                // As ChatWindowManager.SendChatContent queues it once the text is cleaned.
                Send_TalkMessageData line = (Send_TalkMessageData)TEngineFactory.CreateCommand(CommandType.eCmdType_SendMessageEnter);
                line.channels = (byte)ChatChannelType.World;
                line.msg = "hi";
                CommandManager.GetIns().VQueueCommand(line);
                Assert.Equal("01 00 02 68 69", rig.Request(12004));
                Assert.True(Rig.Pump(() => Chat(ChatChannelType.World).Count >= 2));
                Assert.Equal("hi", Chat(ChatChannelType.World)[1].mContent);
            }
        }

        [Fact]
        public void ChatChannelHoldsFiftyLines()
        {
            // 51 world lines and a private one: each channel keeps its newest 50, the complex
            // channel too.
            ChatWindowManager.GetInstance().Close();
            string script = string.Empty;
            for (int i = 1; i <= 51; i++)
            {
                script += ChatLine(1, "[1线]小明", "第" + i + "句");
            }
            using (new Rig(script + ChatLine(4, "[1线]小红", "悄悄话")))
            {
                Assert.True(Rig.Pump(() => Chat(ChatChannelType.Private).Count == 1));
                Assert.Equal(50, Chat(ChatChannelType.World).Count);
                Assert.Equal("第2句", Chat(ChatChannelType.World)[0].mContent);
                Assert.Equal("第51句", Chat(ChatChannelType.World)[49].mContent);
                Assert.Equal(50, Chat(ChatChannelType.Complex).Count);
                Assert.Equal("悄悄话", Chat(ChatChannelType.Complex)[49].mContent);
                Assert.Equal("第3句", Chat(ChatChannelType.Complex)[0].mContent);
            }
        }

        /// <summary>
        /// A friend or enemy as the server writes it: id, name, job, level, friend, online, line,
        /// map, then the gift states.
        /// </summary>
        private static string Friend(int id, string name, int level, bool friend, bool online)
        {
            return " int:" + id + " str:" + name + " byte:1 short:" + level + " bool:" + (friend ? 1 : 0)
                + " bool:" + (online ? 1 : 0) + " int:1 str:新手村 byte:0 byte:0";
        }

        private static List<int> FriendIds(bool onlyFriends)
        {
            List<GoodFriendFriendAndEnemyVo> list = onlyFriends
                ? GoodfreindWindowManager.GetInst().GetAllOnlyFriendData()
                : GoodfreindWindowManager.GetInst().GetAllFriendDate();
            return list.ConvertAll(vo => vo.id);
        }

        [Fact]
        public void FriendListFromServerAndAddFriendRequest()
        {
            // The server sends the list (a friend and an enemy, one page); adding player 503 as a
            // friend sends 21006 and the server answers with the new friend.
            GoodfreindTempData.GetInstance().fridenAndEnemyVoArr.Clear();
            using (Rig rig = new Rig(
                "connect 21001 byte:0 short:0 int:2 short:1 int:2" + Friend(501, "阿飞", 30, true, true)
                + Friend(502, "仇家", 50, false, false) + "\n"
                + "21006 21005" + Friend(503, "小李", 20, true, true) + "\n"))
            {
                Assert.True(Rig.Pump(() => FriendIds(false).Count == 2));
                Assert.Equal(new List<int> { 501 }, FriendIds(true));
                Assert.Equal(1, GoodfreindWindowManager.GetInst().allPageNum);

                GoodfreindWindowManager.GetInst().Send_21006(0, 503);
                Assert.Equal("00 00 00 01 F7", rig.Request(21006));
                Assert.True(Rig.Pump(() => FriendIds(true).Contains(503)));
                Assert.Equal("小李", GoodfreindTempData.GetInstance().GetPlayerData(503).name);
            }
        }

        [Fact]
        public void FriendOnlineOrderAndGiftRules()
        {
            // 504 comes online and 501 goes offline (0 means online); the enemy is removed; two
            // accepts are left and one friend's gift waits. The list shows online players first,
            // then the higher level. Claiming the gift (21039, answered by 21040) leaves none.
            GoodfreindTempData.GetInstance().fridenAndEnemyVoArr.Clear();
            // The main window's gift mark is not part of this: no main window (an earlier test
            // may have left one marked open).
            MainWindowManager.GetInstance().Close();
            using (Rig rig = new Rig(
                "connect 21001 byte:0 short:0 int:3 short:1 int:3" + Friend(501, "阿飞", 30, true, true)
                + Friend(502, "仇家", 50, false, false) + Friend(504, "老王", 60, true, false) + "\n"
                + "connect 21000 byte:0 int:504\nconnect 21000 byte:1 int:501\nconnect 21007 byte:1 int:502\n"
                + "connect 21041 int:5 int:2\nconnect 21038 int:1 int:1 int:504\n"
                + "21039 21040\n"))
            {
                Assert.True(Rig.Pump(() => GoodfreindWindowManager.GetInst().remainUnacceptedDouqi == 1));
                Assert.Equal(new List<int> { 504, 501 }, FriendIds(false));
                Assert.True(GoodfreindWindowManager.GetInst().showRedPointTip);

                GoodfreindWindowManager.GetInst().ClaimAllFriendsDouQi();
                Assert.Equal("00 00 00 00", rig.Request(21039));
                Assert.True(Rig.Pump(() => GoodfreindWindowManager.GetInst().remainUnacceptedDouqi == 0));
                Assert.False(GoodfreindWindowManager.GetInst().showRedPointTip);
            }
        }

        /// <summary>
        /// The player's own role (id 77), as the server's hero data gives it.
        /// </summary>
        private static SpiritInfo Player()
        {
            SpiritInfo me = new SpiritInfo();
            me.IndexID = 77;
            me.Name = "我";
            PlayerGameInfo.GetInst().Data = me;
            return me;
        }

        [Fact]
        public void FamilyJoinRequestAndWelcome()
        {
            // The player applies to family 9 (32003); the server's state notice (32002) makes
            // role 77 a member and the welcome window shows the family.
            SpiritInfo me = Player();
            using (Rig rig = new Rig(
                "32003 32002 int:77 byte:4 int:9 str:青云门 str:QQ:10086 str:YY:12 int:3\n"))
            {
                JiaZuWindowManager.GetInstance().ApplyJoinJiaZu(9);
                Assert.Equal("00 00 00 09", rig.Request(32003));
                Assert.True(Rig.Pump(() => JiaZuWelcomeWindowManager.GetInstance().LoadOver));
                Assert.Equal(9, me.GangID);
                Assert.Equal("青云门", me.Gangname);
                Assert.Equal(3, me.GangLevel);
                Assert.Contains("welcomeWordLbl [欢迎加入青云门]", Runtime.Dump());
                Assert.Contains("jiaZuQQLbl [[b0f5ff]QQ:10086]", Runtime.Dump());
            }
        }

        [Fact]
        public void FamilyStateNoticeRules()
        {
            // The player made chief of family 9 asks for the family's info (32010) instead of
            // being welcomed; another role leaving neither opens the family window nor touches the
            // player's data; the player leaving (32004) drops the family.
            SpiritInfo me = Player();
            JiaZuWelcomeWindowManager.GetInstance().Close();
            JiaZuWindowManager.GetInstance().Close();
            using (Rig rig = new Rig(
                "connect 32002 int:77 byte:1 int:9 str:青云门 str:QQ str:YY int:3\n"
                + "32010 32002 int:88 byte:4 int:0 str:青云门 str:QQ str:YY int:3\n"
                + "32004 32002 int:77 byte:1 int:0 str:青云门 str:QQ str:YY int:3\n"))
            {
                Assert.Equal("00 00 00 09", rig.Request(32010));
                Assert.False(JiaZuWelcomeWindowManager.GetInstance().IsOpen);
                Assert.False(Rig.Pump(() => JiaZuWindowManager.GetInstance().IsOpen));
                Assert.Equal(9, me.GangID);

                // As the family window's leave confirmation queues it.
                UI_RequestJiaInfo leave = (UI_RequestJiaInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_JiaZuInfo);
                leave.type = (int)JiaZuRequestType.BreakUpJiaZu;
                CommandManager.GetIns().VQueueCommand(leave);
                Assert.Equal("", rig.Request(32004));
                Assert.True(Rig.Pump(() => me.GangID == -1));
                Assert.Null(me.Gangname);
            }
        }

        /// <summary>
        /// A mail action as the mail window queues it (UI_RequestMailInfo).
        /// </summary>
        private static UI_RequestMailInfo MailAction(int type, int mailId)
        {
            UI_RequestMailInfo cmd = (UI_RequestMailInfo)TEngineFactory.CreateCommand(CommandType.eCmdType_Request_MailInfo);
            cmd.type = type;
            cmd.mailId = mailId;
            CommandManager.GetIns().VQueueCommand(cmd);
            return cmd;
        }

        [Fact]
        public void MailSendAndReadRequests()
        {
            // The player sends 100 gold and the item in cell 101 to 阿飞 (80000); the server's
            // answer (80014) opens the mail list. Reading mail 5 (80003) is answered with its new
            // state (80012).
            PlayerGameInfo.GetInst().emailDic.Clear();
            // Nothing in the game fills the mails (no mail list message): the player has one.
            PlayerGameInfo.GetInst().emailDic[5] = new MailInfo();
            MailWindowManager.GetInstance().Close();
            using (Rig rig = new Rig("80000 80014\n80003 80012 int:5 bool:1 bool:0\n"))
            {
                UI_RequestMailInfo send = MailAction(4, 0);
                send.receiverName = "阿飞";
                send.goldCoins = 100;
                send.goodsPositionList.Add(101);
                send.mailContent = "hi";
                Assert.Equal("00 06 E9 98 BF E9 A3 9E 00 00 00 64 01 00 65 00 02 68 69", rig.Request(80000));
                Assert.True(Rig.Pump(() => MailWindowManager.GetInstance().LoadOver));
                Transform mail = MailWindowManager.GetInstance().AObj.transform;
                Assert.True(mail.Find("mailListUI/currentUIObj").gameObject.activeInHierarchy);
                Assert.False(mail.Find("writeListUI/currentUIObj").gameObject.activeSelf);

                MailAction(3, 5);
                Assert.Equal("00 00 00 05", rig.Request(80003));
                Assert.True(Rig.Pump(() => PlayerGameInfo.GetInst().emailDic[5].isRead));
                Assert.Equal(0, PlayerGameInfo.GetInst().GetUnreadMailCount());
            }
        }

        [Fact]
        public void MailReadStateRules()
        {
            // Two unread mails. A state for mail 5 while the window is closed is dropped (then the
            // answer to an earlier send opens the window); with the window open, mail 6 becomes
            // read and an unknown mail 9 changes nothing. Deleting both (80002: a one-byte count,
            // then the ids) shows the list again.
            Dictionary<int, MailInfo> mails = PlayerGameInfo.GetInst().emailDic;
            mails.Clear();
            mails[5] = new MailInfo();
            mails[6] = new MailInfo();
            MailWindowManager.GetInstance().Close();
            using (Rig rig = new Rig("connect 80012 int:5 bool:1 bool:0\nconnect 80014\n"
                + "80003 80012 int:9 bool:1 bool:0\n80003 80012 int:6 bool:1 bool:1\n80002 80011\n"))
            {
                Assert.True(Rig.Pump(() => MailWindowManager.GetInstance().LoadOver));
                Assert.Equal(2, PlayerGameInfo.GetInst().GetUnreadMailCount());

                MailWindowManager.GetInstance().Open(MAIL.Read);
                MailAction(3, 6);
                Assert.True(Rig.Pump(() => mails[6].isRead));
                Assert.False(mails[5].isRead);
                Assert.Equal(1, PlayerGameInfo.GetInst().GetUnreadMailCount());

                UI_RequestMailInfo delete = MailAction(1, 0);
                delete.list.AddRange(new[] { 5, 6 });
                Assert.Equal("02 00 00 00 05 00 00 00 06", rig.Request(80002));
                Transform mail = MailWindowManager.GetInstance().AObj.transform;
                Assert.True(Rig.Pump(() => mail.Find("mailListUI/currentUIObj").gameObject.activeSelf));
                Assert.False(mail.Find("readMailUI/currentUIObj").gameObject.activeSelf);
            }
        }

        [Fact]
        public void TaskProgressAndStateRules()
        {
            // Kill task 1003 asks for 10 of monster 5001 and 5 of 5002 (task.txt).
            LoadTasks();
            PlayerGameInfo.GetInst().ClearTask();
            using (Rig rig = new Rig(
                "connect 65006 int:3 int:1001 sbyte:0 byte:8 int:1002 sbyte:1 byte:5 int:0\n"
                + "        int:1003 sbyte:1 byte:1 int:2 int:5001 int:3 int:5002 int:2 int:5001\n"
                + "65001 65012 int:1003 sbyte:1 byte:1 int:1 int:5001 int:7 int:5001\n"
                + "65003 65012 int:1003 sbyte:2 byte:1 int:2 int:5001 int:9 int:5002 int:1 int:5002\n"
                + "65003 65004 int:2 int:1001 int:1002\n"
                + "65011 65010 int:1 int:1002\n"))
            {
                Dictionary<int, Table_TaskContent> tasks = PlayerGameInfo.GetInst().THeroTaskList;
                Assert.True(Rig.Pump(() => tasks.Count == 3));
                List<KillMonsterInfo> kills = tasks[1003].mFinishCondition.killMonsterList;
                Assert.Equal(new[] { 3, 2 }, new[] { kills[0].haveKilledNum, kills[1].haveKilledNum });

                // A progress message replaces all counts: a monster it leaves out goes back to 0.
                AcceptTask(1003);
                Assert.True(Rig.Pump(() => kills[0].haveKilledNum == 7));
                Assert.Equal(0, kills[1].haveKilledNum);

                // Finished: each count is its target whatever the server counted. The server
                // withdraws 1001 and 1002: only the unstarted one goes.
                DeliverTask(1003);
                Assert.True(Rig.Pump(() => !tasks.ContainsKey(1001)));
                Assert.Equal(1, tasks[1002].taskState);
                Assert.Equal(2, tasks[1003].taskState);
                Assert.Equal(new[] { 10, 5 }, new[] { kills[0].haveKilledNum, kills[1].haveKilledNum });

                // Talking to the NPC of 1002 (65011), which the server offers again: it starts over.
                NpcTalkWindowManager.GetInstance().NpcDialogueQuestResp(1002, 10);
                Assert.Equal("00 00 03 EA 00 00 00 0A", rig.Request(65011));
                Assert.True(Rig.Pump(() => tasks[1002].taskState == 0));
            }
        }
    }
}
