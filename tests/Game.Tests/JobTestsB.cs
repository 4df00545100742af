using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Functions;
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
    /// <summary>
    /// Shops, rankings, activities, bounties, escort, titles, recharge, world boss and the world:
    /// each job through the game server stand-in, the real socket, FuncManager, the Net*Back
    /// handlers and the logic classes of the game mode into the managers, and back.
    /// </summary>
    public class JobTestsB
    {
        /// <summary>
        /// A game server stand-in answering from a script, the client socket connected to it, and
        /// the game mode created as GameThread creates it (its UI net logic holds the jobs' logic).
        /// </summary>
        private sealed class Rig : IDisposable
        {
            /// <summary>
            /// One game mode for every test, as GameThread makes one: its logic classes add command
            /// listeners to the static CommandManager, and a second mode's would answer each
            /// command again (one never created would fail on entering a scene).
            /// </summary>
            private static GameMode s_mode;

            private readonly GameServerHost m_host;
            private readonly StringWriter m_log = new StringWriter();

            /// <summary>
            /// With tables, the shipped tables are read before the client connects.
            /// </summary>
            public Rig(string script, bool tables = false)
            {
                UIWindowContorl.GetInstance().UnLoadAllWindow();
                Runtime.Reset();
                Runtime.PersistentDataPath = Path.Combine(Path.GetTempPath(), "jobsB_" + Guid.NewGuid().ToString("N"));
                TableManager.TableInitLocalConfig(((TextAsset)Resources.Load("resconfig", typeof(TextAsset))).text);
                UIWindowContorl.GetInstance().Init();
                // What Main.Awake makes: the pool of script objects (actors, sprite data).
                new GameObject("poolManager").AddComponent<ScriptsPoolManager>();
                // Dropped: what an earlier test's server sent and its client had not handled.
                while (FuncManager.receiveQueue.Count > 0)
                {
                    FuncManager.receiveQueue.Dequeue();
                }
                while (NetWorkMessageResp.CmdlistCount() > 0)
                {
                    NetWorkMessageResp.CmdlistDequeue();
                }
                s_mode = SharedSetup.FreshMode();
                if (tables)
                {
                    LoadTables();
                }
                m_host = new GameServerHost(Script.Parse(script), null, 0, 0, m_log);
                m_host.Start();
                Assert.True(CTcpSocket.GetInst().VConnect("127.0.0.1", m_host.TcpPort));
            }

            /// <summary>
            /// What the server received: "id [hex payload]" each.
            /// </summary>
            public List<string> Received
            {
                get
                {
                    List<string> list = new List<string>();
                    string text;
                    lock (m_log)
                    {
                        text = m_log.ToString();
                    }
                    foreach (string line in text.Split('\n'))
                    {
                        if (line.StartsWith("tcp: recv "))
                        {
                            list.Add(line.Substring(10).Trim());
                        }
                    }
                    return list;
                }
            }

            /// <summary>
            /// Runs frames as Main and GameThread do until the condition holds (or fails the test).
            /// </summary>
            public void Until(Func<bool> done)
            {
                for (int i = 0; i < 3000; i++)
                {
                    Runtime.Frame();
                    ZLib.Tick.Update();
                    s_mode.VTick(Runtime.DeltaTime);
                    UIWindowContorl.GetInstance().VTick(Runtime.DeltaTime);
                    CommandManager.GetIns().VTick(2000);
                    if (done())
                    {
                        return;
                    }
                    Thread.Sleep(5);
                }
                Assert.Fail("timed out; the server received: " + string.Join(" | ", Received));
            }

            /// <summary>
            /// Runs a few frames, for what the client does with messages already sent.
            /// </summary>
            public void Frames(int n)
            {
                int left = n;
                Until(() => --left <= 0);
            }

            /// <summary>
            /// The payloads of every message with this id that the server received, in order.
            /// </summary>
            public List<string> Requests(int id)
            {
                List<string> found = new List<string>();
                foreach (string r in Received)
                {
                    if (r.StartsWith(id + " "))
                    {
                        found.Add(r.Substring(r.IndexOf('[') + 1).TrimEnd(']'));
                    }
                }
                return found;
            }

            /// <summary>
            /// Waits until the server has received a message with this id; its payload.
            /// </summary>
            public string Request(int id)
            {
                Until(() => Requests(id).Count > 0);
                return Requests(id)[0];
            }

            public void Dispose()
            {
                CTcpSocket.GetInst().VDisconnect();
                m_host.Dispose();
            }

            /// <summary>
            /// Reads the shipped tables as the game does at start (GameInitialization over the
            /// packaged resource config); they are read once per process.
            /// </summary>
            private void LoadTables()
            {
                if (TableManager.GetMapInfo(1001) != null && TableManager.GetSkillContent(101) != null)
                {
                    return;
                }
                new GameObject("Main").AddComponent<WWWObjectManager>();
                FileUnZipManager.GetIns().CheckResConfig();
                bool finished = false;
                GameInitialization init = new GameInitialization(() => finished = true, null);
                init.Create(null);
                LoadingWindowManager.GetInst().loadTxt();
                Until(() =>
                {
                    init.VTick(Runtime.DeltaTime);
                    return finished && TableManager.GetMapInfo(1001) != null && TableManager.GetItemContent(100101) != null
                        && TableManager.GetSkillContent(101) != null;
                });
            }
        }

        /// <summary>
        /// The player has picked role 5001 (a warrior) and entered the game: 10010 puts the hero on
        /// map 1001 at tile (20, 30). Returns once the hero is in the world (the hero pawn
        /// registers the replies of the ranking windows, among others).
        /// </summary>
        private static Rig World(string script)
        {
            PlayerGameInfo.GetInst().Data = new SpiritInfo();
            PlayerGameInfo.GetInst().Data.IndexID = 5001;
            PlayerGameInfo.GetInst().Data.Occupation = 1;
            LoadRESManager.GetIns().InitRolePerPaths(1);
            ActorsManager.Instance.SelfPawn = null;
            Rig rig = new Rig("connect 10010 byte:1 int:1001 short:20 short:30\n" + script, true);
            rig.Until(() => ActorsManager.Instance.SelfPawn != null);
            return rig;
        }

        // ---- activities and instances ----

        [Fact]
        public void ActivityListArrivesAfterTheRequest()
        {
            // 28002: two activities (id, state, progress, limit), then the sort order.
            using (Rig rig = new Rig(
                "28001 28002 int:2 int:5 int:1 int:0 int:3  int:7 int:2 int:1 int:1  int:2 int:7 int:5"))
            {
                ActivityTempData.GetInstance().activityList = null;
                ActivityWindowManager.GetInstance().Send_28001();
                rig.Until(() => ActivityTempData.GetInstance().getMsgActivityVo(7) != null);
                Assert.Equal(3, ActivityTempData.GetInstance().getMsgActivityVo(5).max);
                Assert.Equal(2, ActivityTempData.GetInstance().getMsgActivityVo(7).state);
            }
        }

        [Fact]
        public void EnteringAnInstanceRecordsItAndItsCounts()
        {
            // 24019: the instance groups (zid, week, day, taken, has data); 24027: instance 301, go in now.
            using (Rig rig = new Rig(
                "24052 24019 int:1 int:3 int:2 int:1 int:0 bool:1\n" +
                "24052 24027 int:301 bool:1"))
            {
                PlayerGameInfo.GetInst().CurrInstaceId = 0;
                PlayerGameInfo.GetInst().MatchInstanList.Add(301);
                ActivityWindowManager.GetInstance().Send_24052(1, 3, 301, false);
                Assert.Equal("01 00 00 00 03 00 00 01 2D 00", rig.Request(24052));
                rig.Until(() => PlayerGameInfo.GetInst().CurrInstaceId == 301);
                Assert.Empty(PlayerGameInfo.GetInst().MatchInstanList);
                Assert.Equal(1, ActivityTempData.GetInstance().getMsgInstanceVo(3).dayIn);
            }
        }

        [Fact]
        public void InstanceRepliesChangeOnlyKnownGroupsAndAnEntryWithoutGoingInKeepsTheMatches()
        {
            // Group 3 is replaced by the list; 24022 for unknown group 4 is dropped, for group 3 taken;
            // 24020 puts instance 301's best into group 3; 24027 for the ranking battle (20) without
            // going in records it, clears the battle flag and keeps the match list.
            using (Rig rig = new Rig(
                "connect 24019 int:1 int:3 int:0 int:0 int:0 bool:0\n" +
                "connect 24022 int:4 int:9 int:9 int:9 bool:1\n" +
                "connect 24022 int:3 int:2 int:1 int:1 bool:0\n" +
                "connect 24020 int:3 int:301 bool:1 int:5\n" +
                "connect 24027 int:20 bool:0"))
            {
                FengYunBangWindowManager.GetInstance().StartBattleFlag = true;
                PlayerGameInfo.GetInst().MatchInstanList.Clear();
                PlayerGameInfo.GetInst().MatchInstanList.Add(20);
                rig.Until(() => PlayerGameInfo.GetInst().CurrInstaceId == 20);
                Assert.Null(ActivityTempData.GetInstance().getMsgInstanceVo(4));
                InstanceTempVo group = ActivityTempData.GetInstance().getMsgInstanceVo(3);
                Assert.Equal(new[] { 2, 1, 1 }, new[] { group.weekIn, group.dayIn, group.getNum });
                Assert.True(group.isHasData);
                Assert.True(ActivityTempData.GetInstance().getInstProgress(301));
                Assert.False(FengYunBangWindowManager.GetInstance().StartBattleFlag);
                Assert.Equal(new List<int> { 20 }, PlayerGameInfo.GetInst().MatchInstanList);
            }
        }

        // ---- shops ----

        [Fact]
        public void NpcShopOpensWithTheServersGoods()
        {
            // 25001: npc, shop type, one group (id 3) of two items.
            using (Rig rig = new Rig("25000 25001 int:1012 byte:2 int:1 int:3 int:2 int:100101 int:100102"))
            {
                ShopData.GetInstance().npcID = 0;
                NPCShowWindowManage.GetInstance().sendShopOpen(1012, 2);
                Assert.Equal("00 00 03 F4 02", rig.Request(25000));
                rig.Until(() => ShopData.GetInstance().npcID == 1012);
                Assert.Equal(2, ShopData.GetInstance().npcType);
                Assert.Equal(new[] { 100101, 100102 }, ShopData.GetInstance().zItem[3].itemList.Keys);
            }
        }

        [Fact]
        public void CarriedShopShowsItsGoodsAndBuysTheClickedOne()
        {
            // 100402 for the normal shop (1): refreshed twice, next refresh 500, today at 20:00; two
            // cells: cell 1 sells 1 green sword (100101) for 50 gold, cell 2 five pills (16000) for
            // 800 gold, sold out. A purchase (100404) is answered with 100405, and the shop asks
            // for its goods again.
            using (Rig rig = new Rig(
                "100400 100402 byte:1 int:2 int:500 byte:1 str:20:00 int:2" +
                " int:1 int:100101 int:1 int:50 byte:1 bool:1  int:2 int:16000 int:5 int:800 byte:1 bool:0\n" +
                "100404 100405 byte:1", true))
            {
                // 100 gold, 40 of it bound; no VIP shop below VIP 8.
                PlayerGameInfo.GetInst().CurrencyInfo.currentGoldCoinsCount = 60;
                PlayerGameInfo.GetInst().CurrencyInfo.bindGoldCoinsCount = 40;
                PlayerGameInfo.GetInst().VipInfo = new VIPInfo();
                SuiShenShopManager.GetInstance().OpenShop();
                Assert.Equal("01", rig.Request(100400));
                ShopWindowData data = SuiShenShopManager.GetInstance().AObj.GetComponent<ShopWindowData>();
                rig.Until(() => data.itemList.transform.childCount == 3);
                Assert.False(data.vipShop.activeSelf);
                Assert.Equal("[FF4242]500", data.refreshPriceLbl.text);
                Assert.Equal("金币", data.refreshIconSpr.spriteName);
                ShopItemMod sword = data.itemList.transform.Find("0").GetComponent<ShopItemMod>();
                ShopItemMod pills = data.itemList.transform.Find("1").GetComponent<ShopItemMod>();
                Assert.Equal("[b0f5ff]50", sword.consumePriceLbl.text);
                Assert.Equal("[FF4242]800", pills.consumePriceLbl.text);
                Assert.True(pills.soldOutIcon.activeSelf);
                Assert.False(sword.soldOutIcon.activeSelf);

                // A sold-out cell buys nothing; the sword asks first, then is bought with gold.
                pills.wholeItemColliderObj.SendMessage("OnClick");
                sword.wholeItemColliderObj.SendMessage("OnClick");
                rig.Until(() => ConfirmWindowManager.GetInstance.LoadOver);
                ConfirmWindowData confirm = ConfirmWindowManager.GetInstance.AObj.GetComponent<ConfirmWindowData>();
                confirm.okBtn.SendMessage("OnClick");
                Assert.Equal("00 00 00 01 00 01 87 05 01", rig.Request(100404));
                Assert.Single(rig.Requests(100404));
                rig.Until(() => rig.Requests(100400).Count == 2);
                SuiShenShopManager.GetInstance().Close();
            }
        }

        [Fact]
        public void CarriedShopBuysOnlyFromItsCellsAndPaysAsTheTabShown()
        {
            // 100402: one cell (3) with a spirit pill (16001) for 250000 diamonds.
            using (Rig rig = new Rig(
                "100400 100402 byte:1 int:0 int:10 byte:0 str:08:00 int:1 int:3 int:16001 int:1 int:250000 byte:2 bool:1", true))
            {
                PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount = 0;
                PlayerGameInfo.GetInst().CurrencyInfo.bindDiamondCount = 0;
                PlayerGameInfo.GetInst().VipInfo = new VIPInfo();
                SuiShenShopManager shop = SuiShenShopManager.GetInstance();
                shop.OpenShop();
                ShopWindowData data = null;
                rig.Until(() => shop.AObj != null && (data = shop.AObj.GetComponent<ShopWindowData>()).itemList.transform.childCount == 2);
                ShopItemMod pill = data.itemList.transform.Find("0").GetComponent<ShopItemMod>();
                Assert.Equal("晶钻", pill.consumeIconSpr.spriteName);
                Assert.Equal("[FF4242]250000", pill.consumePriceLbl.text);
                Assert.Equal("下次刷新时间:明天08:00", data.nextRefreshTimeLbl.text);

                // The question shows a price over 99999 in ten thousands; cancelling buys nothing.
                pill.wholeItemColliderObj.SendMessage("OnClick");
                rig.Until(() => ConfirmWindowManager.GetInstance.LoadOver);
                ConfirmWindowData confirm = ConfirmWindowManager.GetInstance.AObj.GetComponent<ConfirmWindowData>();
                Assert.Contains("25V晶钻", confirm.itemText.text);
                confirm.cancelBtn.SendMessage("OnClick");

                // Only cells 1-9 and 101-109 are bought; the normal tab pays with gold (1), the
                // VIP tab with diamonds (2).
                shop.RequestPurchaseGoods(10, 16001, 3);
                shop.RequestPurchaseGoods(109, 16001, 3);
                data.currShopOnShow = 1;
                shop.RequestPurchaseGoods(3, 16001, 3);
                rig.Until(() => rig.Requests(100404).Count == 2);
                Assert.Equal(new List<string> { "00 00 00 6D 00 00 3E 81 01", "00 00 00 03 00 00 3E 81 02" }, rig.Requests(100404));
                shop.Close();
            }
        }

        [Fact]
        public void StallRepliesReachTheStallManager()
        {
            using (Rig rig = new Rig("connect 100038 int:77"))
            {
                BaiTanWindowManage.GetInstance().removedIds.Clear();
                rig.Until(() => BaiTanWindowManage.GetInstance().removedIds.Contains(77));
            }
        }

        // ---- rankings ----

        [Fact]
        public void RankingBattleInfoReachesTheRankingBattleManager()
        {
            // 11213 once in the scene: rank 12, 3 challenges left, ..., one challenger, no logs, no
            // properties.
            FengYunBangWindowManager.currentChallengeUIInfo = null;
            FengYunBangWindowManager.GetInstance();
            using (Rig rig = World(
                "11010 11213 int:12 int:3 bool:0 bool:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0" +
                " int:1 int:88 str:Rival byte:1 int:11 int:5000 int:0 int:0 int:0 int:0 int:0 int:0  int:0 int:0"))
            {
                rig.Until(() => FengYunBangWindowManager.currentChallengeUIInfo != null);
                Assert.Equal(12, FengYunBangWindowManager.currentChallengeUIInfo.currentRank);
                Assert.Equal("Rival", FengYunBangWindowManager.currentChallengeUIInfo.beTheChallengerList[0].roleName);
            }
        }

        [Fact]
        public void RankingPagesFillTheRankingWindow()
        {
            // 26001 for page 1 of 3 of the level ranking: not ranked myself, two rows (rank, role,
            // name, value, title, occupation).
            using (Rig rig = World(
                "26000 26001 byte:1 int:0 short:0 short:0 short:1 short:3 int:0 int:0 int:0" +
                " int:2 int:1 int:9001 str:Top int:80 int:0 byte:1  int:4 int:9002 str:Next int:75 int:0 byte:2"))
            {
                RankingWindowManager ranking = RankingWindowManager.GetInstance();
                ranking.Open(RANKING_TAB.RANK_HERO, RANKING_CHILD_TAB.PLAYER_LEVEL, 0, FromWindow.DEFAULT);
                // the level ranking, page 1
                Assert.Equal("01 01", rig.Request(26000));
                RankingWindowData data = ranking.AObj.GetComponent<RankingWindowData>();
                rig.Until(() => data.rankingItemUItable.transform.childCount == 2);
                RankingItemData top = data.rankingItemUItable.transform.GetChild(0).GetComponent<RankingItemData>();
                RankingItemData next = data.rankingItemUItable.transform.GetChild(1).GetComponent<RankingItemData>();
                Assert.Equal("Top", top.playerNameLbl.text);
                Assert.Equal("风云榜-第一", top.rankingIdSpt.spriteName);
                Assert.False(top.rankingIdLbl.gameObject.activeSelf);
                Assert.Equal("4", next.rankingIdLbl.text);
                Assert.Equal("75", next.valueLbl.text);
                Assert.Equal("[3cadd2]未上榜", data.myRankingLbl.text);
                Assert.True(data.moreBtnParentObj.activeSelf);

                data.moreBtnObj.SendMessage("OnClick");
                rig.Until(() => rig.Requests(26000).Count == 2);
                Assert.Equal("01 02", rig.Requests(26000)[1]);
                ranking.Close();
            }
        }

        [Fact]
        public void LastRankingPageHidesMoreMarksTheOwnRowAndALatePageIsDropped()
        {
            // The ranking-battle ranking also listens for pages, with its window closed. 26001 for
            // the fighting ranking: ranked 7th, page 3 of 3, one row, the player's own (role 5001).
            using (Rig rig = World(
                "26000 26001 byte:3 int:0 short:7 short:0 short:3 short:3 int:0 int:0 int:0" +
                " int:1 int:7 int:5001 str:Me int:1200 int:0 byte:1"))
            {
                FengYunBangRankingWindowManager.GetInstance();
                RankingWindowManager ranking = RankingWindowManager.GetInstance();
                ranking.Open(RANKING_TAB.RANK_HERO, RANKING_CHILD_TAB.PLAYER_FIGHTING, 0, FromWindow.DEFAULT);
                Assert.Equal("03 01", rig.Request(26000));
                RankingWindowData data = ranking.AObj.GetComponent<RankingWindowData>();
                rig.Until(() => data.rankingItemUItable.transform.childCount == 1);
                RankingItemData me = data.rankingItemUItable.transform.GetChild(0).GetComponent<RankingItemData>();
                Assert.Equal("[ffdc73]Me", me.playerNameLbl.text);
                Assert.Equal("[ffdc73]1200", me.valueLbl.text);
                Assert.False(data.moreBtnParentObj.activeSelf);
                Assert.Equal("[3cadd2]我的排名  7", data.myRankingLbl.text);

                // The window closes before the answer to another page request comes.
                ranking.RequestRankingItemData(2);
                ranking.Close();
                rig.Until(() => rig.Requests(26000).Count == 2);
                rig.Frames(5);
                Assert.False(ranking.IsOpen);
            }
        }

        // ---- bounties ----

        [Fact]
        public void RaisingABountyStarUpdatesTheStar()
        {
            // 65050: exists, star 9, its name, level and lit stars.
            using (Rig rig = new Rig("65040 65050 byte:1 int:9 str:Xiao int:30 byte:3"))
            {
                XuanShangWindowManage.GetInstance().starInfo.Clear();
                XuanShangWindowManage.GetInstance().send65040(1, 9);
                Assert.Equal("01 00 00 00 09", rig.Request(65040));
                rig.Until(() => XuanShangWindowManage.GetInstance().starInfo.ContainsKey(9));
                Assert.Equal(3, XuanShangWindowManage.GetInstance().starInfo[9].starLV);
            }
        }

        [Fact]
        public void BountyStarsAreKeptByIdAndAMissingStarIsRemoved()
        {
            // 65048 twice for star 4 (the later wins) and star 5; 65050 says star 5 no longer exists;
            // 65049: one save left, one saved bounty (rid 31).
            using (Rig rig = new Rig(
                "connect 65048 int:3 int:4 str:A int:10 byte:1  int:5 str:B int:20 byte:2  int:4 str:C int:11 byte:2\n" +
                "connect 65050 byte:2 int:5\n" +
                "connect 65049 int:1 int:1 int:31 byte:1 byte:2 int:600 str:D int:40 str:help byte:0"))
            {
                XuanShangWindowManage.GetInstance().starInfo.Clear();
                XuanShangWindowManage.GetInstance().saveInfo.Clear();
                rig.Until(() => XuanShangWindowManage.GetInstance().saveInfo.ContainsKey(31));
                Assert.Equal(new[] { 4 }, XuanShangWindowManage.GetInstance().starInfo.Keys);
                Assert.Equal("C", XuanShangWindowManage.GetInstance().starInfo[4].name);
                Assert.Equal(1, XuanShangWindowManage.GetInstance().lostThankNum);
                Assert.Equal(600, XuanShangWindowManage.GetInstance().saveInfo[31].roleID);
            }
        }

        // ---- escort ----

        [Fact]
        public void EscortInfoArrivesAfterTheRequest()
        {
            // 10031: station 2, its npc 501, next npc 502, state 2 (not started): three counters,
            // no reward.
            using (Rig rig = new Rig("10030 10031 int:2 int:501 int:502 byte:2 byte:1 byte:0 byte:0 byte:0"))
            {
                YunBiaoWindowManager.GetInstance().currentYunBiaoSt = YUN_BIAO_STATE.NO_ACTIVITY;
                YunBiaoWindowManager.GetInstance().ReqYunBiaoInfo();
                Assert.Equal("", rig.Request(10030));
                rig.Until(() => YunBiaoWindowManager.GetInstance().currentYunBiaoSt == YUN_BIAO_STATE.NOT_START);
                Assert.Equal(2, YunBiaoWindowManager.GetInstance().yunBiaoInfo.huoZhanId);
                Assert.Equal(502, YunBiaoWindowManager.GetInstance().yunBiaoInfo.huoZhanNPCNextId);
            }
        }

        [Fact]
        public void PausedEscortAsksForItsCargoWhoseLimitIsTheNextThreshold()
        {
            // 10031: station 3, paused (3): counters, 0 s, insured, three bytes, no reward. The
            // client then asks for station 3's cargo (10032); 10033: station 3, no goods lists,
            // cargo worth 3500 of 8000 storable, ..., thresholds 1000 3000 5000 10000, no reward.
            using (Rig rig = new Rig(
                "10030 10031 int:3 int:501 int:502 byte:3 byte:1 byte:0 int:0 byte:1 byte:0 byte:0 byte:0 byte:0\n" +
                "10032 10033 int:3 str:Dock int:501 int:0 int:0 int:0 int:8000 int:3500" +
                " int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0  int:4 int:1000 int:3000 int:5000 int:10000 byte:0"))
            {
                YunBiaoWindowManager.GetInstance().REQ_START_YUNBIAO_FLAG = true;
                YunBiaoWindowManager.GetInstance().yunBiaoInfo.myCargoTotalLimit = 0;
                YunBiaoWindowManager.GetInstance().ReqYunBiaoInfo();
                Assert.Equal("00 00 00 03", rig.Request(10032));
                rig.Until(() => YunBiaoWindowManager.GetInstance().yunBiaoInfo.myCargoTotalLimit != 0);
                Assert.Equal(YUN_BIAO_STATE.PAUSE, YunBiaoWindowManager.GetInstance().currentYunBiaoSt);
                Assert.True(YunBiaoWindowManager.GetInstance().yunBiaoInfo.isBuyInsure);
                Assert.Equal(4999, YunBiaoWindowManager.GetInstance().yunBiaoInfo.myCargoTotalLimit);
                Assert.Equal(1000, YunBiaoWindowManager.GetInstance().yunBiaoInfo.yunBiaoHuiEn1Value);
                Assert.False(YunBiaoWindowManager.GetInstance().REQ_START_YUNBIAO_FLAG);
            }
        }

        [Fact]
        public void EscortAsksForInsuranceOnlyOnTheWayFromTheFirstStationUninsured()
        {
            // 10031 on connect: under way (4) from station 2, not insured; asked again (10030):
            // under way from station 1, not insured (counters, 30 s, insurance 0, three bytes, no
            // reward). Insurance bought (10040) is answered with success (10041).
            string underWay = "int:501 int:502 byte:4 byte:1 byte:0 int:30 byte:0 byte:3 byte:0 byte:0 byte:0";
            using (Rig rig = new Rig(
                "connect 10031 int:2 " + underWay + "\n" +
                "10030 10031 int:1 " + underWay + "\n" +
                "10040 10041 byte:1 int:0"))
            {
                YunBiaoWindowManager escort = YunBiaoWindowManager.GetInstance();
                escort.yunBiaoInfo.huoZhanId = 0;
                escort.yunBiaoInfo.isBuyInsure = false;
                rig.Until(() => escort.yunBiaoInfo.huoZhanId == 2);
                rig.Frames(5);
                Assert.False(ConfirmWindowManager.GetInstance.IsOpen);

                escort.ReqYunBiaoInfo();
                rig.Until(() => ConfirmWindowManager.GetInstance.LoadOver);
                Assert.Equal(YUN_BIAO_STATE.RUNING, escort.currentYunBiaoSt);
                ConfirmWindowManager.GetInstance.AObj.GetComponent<ConfirmWindowData>().okBtn.SendMessage("OnClick");
                Assert.Equal("", rig.Request(10040));
                rig.Until(() => escort.yunBiaoInfo.isBuyInsure);
                ConfirmWindowManager.GetInstance.Close();
            }
        }

        // ---- titles ----

        [Fact]
        public void WearingATitleShowsIt()
        {
            // 50000: nothing worn, title 7 (not worn, no time, no properties); 50004: title 7 worn.
            using (Rig rig = new Rig(
                "connect 50000 int:0 int:1 int:7 bool:0 float:0 int:0\n" +
                "50002 50004 int:7 int:1 int:7 bool:1 float:0 int:0"))
            {
                PlayerGameInfo.GetInst().Data = new SpiritInfo();
                ChengHaoWindowManager.GetInstance().curWearChengHaoID = 0;
                rig.Until(() => ChengHaoWindowManager.achieveChengHaoList != null && ChengHaoWindowManager.achieveChengHaoList.ContainsKey(7));
                ChengHaoWindowManager.GetInstance().SendOpenOrCloseChengHao(7, 1);
                Assert.Equal("00 00 00 07 01", rig.Request(50002));
                rig.Until(() => ChengHaoWindowManager.GetInstance().curWearChengHaoID == 7);
                Assert.Equal(new List<int> { 7 }, PlayerGameInfo.GetInst().Data.ShowChengHao);
            }
        }

        [Fact]
        public void UnknownTitlesAreIgnoredAndLosingTheShownTitleHidesIt()
        {
            // 50000: titles 7 (worn) and 8; 50004 for unknown title 9; 50004 takes 8 off; 50002 loses 7.
            using (Rig rig = new Rig(
                "connect 50000 int:7 int:2 int:7 bool:1 float:0 int:0  int:8 bool:0 float:0 int:0\n" +
                "connect 50004 int:9 int:1 int:9 bool:1 float:0 int:0\n" +
                "connect 50004 int:8 int:1 int:8 bool:0 float:0 int:0\n" +
                "connect 50002 int:0 int:1 int:7 bool:0 float:0 int:0"))
            {
                PlayerGameInfo.GetInst().Data = new SpiritInfo();
                rig.Until(() => ChengHaoWindowManager.achieveChengHaoList != null && ChengHaoWindowManager.achieveChengHaoList.Count == 1);
                Assert.True(ChengHaoWindowManager.achieveChengHaoList.ContainsKey(8));
                Assert.Equal(-1, ChengHaoWindowManager.GetInstance().curWearChengHaoID);
                Assert.Empty(PlayerGameInfo.GetInst().Data.ShowChengHao);
            }
        }

        // ---- recharge and VIP ----

        [Fact]
        public void VipInfoArrivesAndABoughtDiamondStaysUnpaid()
        {
            // 110001: VIP 3 with 1500 exp, two levels: (reward, bought) each.
            using (Rig rig = new Rig("connect 110001 short:3 int:1500 byte:2 bool:1 bool:0 bool:0 bool:1"))
            {
                PlayerGameInfo.GetInst().VipInfo = new VIPInfo();
                rig.Until(() => PlayerGameInfo.GetInst().VipInfo.vipLevel == 3);
                Assert.Equal(new[] { false, true }, PlayerGameInfo.GetInst().VipInfo.vipBuy);

                // Goods 6 on the default platform, one at a time; nothing pays for it, so the
                // player gets nothing.
                VipWindowManager.GetInstance().purchaseDiamond(6);
                Assert.Equal("00 00 00 06 00 00 00 00 00 00 00 01", rig.Request(33005));
                rig.Until(() => LockSceneWindowManager.GetInstance().IsOpen);
                rig.Frames(10);
                Assert.Equal(1500, PlayerGameInfo.GetInst().VipInfo.vipExp);
                Assert.Equal(0, PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount);
            }
        }

        // ---- the world ----

        [Fact]
        public void EnteringTheSceneBringsTheHeroAndTheOtherPlayersWhoMove()
        {
            // When the client says the scene is entered (11010), player 7001 "Rival" (a warrior at
            // tile (22, 30), full health, not moving, no buffs, no titles) comes into view (11201);
            // when the hero moves (11105), the rival walks to (25, 30) (11106).
            string rival = "int:7001 byte:1 str:Rival short:30 byte:1 str:\"\" str:0,0,0 int:0 int:0 int:0"
                + " float:100 float:100 float:50 float:50 float:0 float:0 short:5 short:22 short:30 short:0"
                + " byte:0 int:0 sbyte:0 byte:0 str:\"\" int:0 byte:0 byte:0 str:\"\" byte:0 short:0 byte:0 int:0 int:0"
                + " int:0 byte:0 int:0 str:\"\"";
            using (Rig rig = World(
                "11010 11201 " + rival + "\n" +
                "11105 11106 byte:0 int:7001 byte:2 short:22 short:30 short:25 short:30"))
            {
                Assert.Equal(1001, TableManager.curMap.mID);
                Assert.Equal(5001, ActorsManager.Instance.SelfPawn.Data.IndexID);
                Actor other = null;
                rig.Until(() => (other = ActorsManager.Instance.GetActorById(0, 7001)) != null);
                Assert.Equal("Rival", other.Data.Name);
                // The player pushes the joystick right: the hero walks from the middle of its
                // tile (20.5, 30.5) along (1, 0), and the rival walks too.
                float x = other.Postion.x;
                MainWindowManager.GetInstance().GalvoRaLeftStickMove(1, 0);
                Assert.StartsWith("05 41 A4 00 00 41 F4 00 00 3F 80 00 00 00 00 00 00", rig.Request(11105));
                rig.Until(() => other.Postion.x > x);
            }
        }

        [Fact]
        public void SkillButtonAsksTheServerToUseTheSkill()
        {
            // 17002 when the scene is entered: skill 101 (a skill without a target, in the skill
            // table) at level 1 as the normal attack (slot 0); both templates empty, the first in use.
            using (Rig rig = World(
                "11010 17002 int:1 int:101 byte:1 int:1 sbyte:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0 sbyte:0"))
            {
                rig.Until(() => PlayerGameInfo.GetInst().GetSkillVO(101) != null);
                MainWindowManager.GetInstance().OnClickSkillButton(101);
                // 17006: the hero (a role, id "5001") uses skill 101 at its tile (20, 30) on no
                // target ("-1"), facing 0.
                Assert.Equal("00 00 04 35 30 30 31 00 00 00 65 00 14 00 1E 00 00 02 2D 31 00", rig.Request(17006));
            }
        }

        // ---- world boss ----

        [Fact]
        public void WorldBossRewardCanBeClaimedOnceReceived()
        {
            // 100209: nobody ranked, medal 1, reward 5, totals, can claim, not free (cost 20),
            // last hit by Ace with reward 9.
            using (Rig rig = new Rig(
                "connect 100209 sbyte:0 sbyte:1 int:5 long:100 long:200 int:3 int:4 bool:1 bool:0 int:20 str:Ace int:9"))
            {
                WorldBossWindowManager.GetInstance().SendEnterWorldBoss();
                Assert.Equal("", rig.Request(100201));
                rig.Frames(5);
                WorldBossWindowManager.GetInstance().ClaimMultiplesReward();
                Assert.Equal("", rig.Request(100213));
            }
        }
    }
}
