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
    /// Combat: skill use, hit results, deaths and revivals, each from the game server stand-in
    /// through the real socket, FuncManager, NetSkillBack / NetDeathReliveBack / NetSceneBack and
    /// the skill, view and death logic of the game mode into the pawns, the main window's target
    /// panel, the health bar manager and the revive window.
    /// </summary>
    public class CombatTests
    {
        /// <summary>
        /// The game server stand-in answering from a script, the client connected to it, and the
        /// game mode created as GameThread creates it, with the shipped tables read (as JobTestsB's
        /// Rig).
        /// </summary>
        private sealed class Rig : IDisposable
        {
            private static GameMode s_mode;

            private readonly GameServerHost m_host;
            private readonly StringWriter m_log = new StringWriter();

            public Rig(string script)
            {
                UIWindowContorl.GetInstance().UnLoadAllWindow();
                Runtime.Reset();
                Runtime.PersistentDataPath = Path.Combine(Path.GetTempPath(), "combat_" + Guid.NewGuid().ToString("N"));
                TableManager.TableInitLocalConfig(((TextAsset)Resources.Load("resconfig", typeof(TextAsset))).text);
                UIWindowContorl.GetInstance().Init();
                new GameObject("poolManager").AddComponent<ScriptsPoolManager>();
                while (FuncManager.receiveQueue.Count > 0)
                {
                    FuncManager.receiveQueue.Dequeue();
                }
                while (NetWorkMessageResp.CmdlistCount() > 0)
                {
                    NetWorkMessageResp.CmdlistDequeue();
                }
                s_mode = SharedSetup.FreshMode();
                LoadTables();
                m_host = new GameServerHost(Script.Parse(script), null, 0, 0, m_log);
                m_host.Start();
                Assert.True(CTcpSocket.GetInst().VConnect("127.0.0.1", m_host.TcpPort));
            }

            /// <summary>
            /// The payloads of the messages with this id that the server received, in order.
            /// </summary>
            public List<string> Requests(int id)
            {
                string text;
                lock (m_log)
                {
                    text = m_log.ToString();
                }
                List<string> found = new List<string>();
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
                Assert.Fail("timed out; server log:\n" + m_log);
            }

            public void Frames(int n)
            {
                int left = n;
                Until(() => --left <= 0);
            }

            public void Dispose()
            {
                CTcpSocket.GetInst().VDisconnect();
                m_host.Dispose();
            }

            /// <summary>
            /// The shipped tables, read once per process as GameInitialization reads them.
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
                    return finished && TableManager.GetMapInfo(1001) != null && TableManager.GetSkillContent(101) != null;
                });
            }
        }

        /// <summary>
        /// The warrior hero 5001 enters map 1001 at tile (20, 30) (10010); the player data request
        /// (10011) gets the hero's health, 500 of 500 (14000). When the client says the scene is
        /// entered (11010), the server sends the skills (17002: skill 101 at level 1 as the normal
        /// attack) and then the script's lines.
        /// </summary>
        private static Rig World(string script)
        {
            PlayerGameInfo.GetInst().Data = new SpiritInfo();
            PlayerGameInfo.GetInst().Data.IndexID = 5001;
            PlayerGameInfo.GetInst().Data.Occupation = 1;
            LoadRESManager.GetIns().InitRolePerPaths(1);
            ActorsManager.Instance.SelfPawn = null;
            Rig rig = new Rig("connect 10010 byte:1 int:1001 short:20 short:30\n"
                + "10011 14000 byte:1 int:5001 int:2 int:9 float:500 int:40 float:500\n"
                + "11010 17002 int:1 int:101 byte:1 int:1 sbyte:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0 int:0 sbyte:0\n"
                + script);
            rig.Until(() => ActorsManager.Instance.SelfPawn != null && PlayerGameInfo.GetInst().GetSkillVO(101) != null);
            return rig;
        }

        /// <summary>
        /// A warrior at tile (x, 30) comes into view (11201): level 30, full health, standing, no
        /// buffs or titles.
        /// </summary>
        private static string Player(int id, string name, int health, int x)
        {
            return "11201 int:" + id + " byte:1 str:" + name + " short:30 byte:1 str:\"\" str:0,0,0 int:0 int:0 int:0"
                + " float:" + health + " float:" + health + " float:50 float:50 float:0 float:0 short:5 short:" + x + " short:30 short:0"
                + " byte:0 int:0 sbyte:0 byte:0 str:\"\" int:0 byte:0 byte:0 str:\"\" byte:0 short:0 byte:0 int:0 int:0"
                + " int:0 byte:0 int:0 str:\"\"";
        }

        /// <summary>
        /// A hit result (17001) of the attacker's skill 101 on one target: immune, hit, critical,
        /// damage, dodged, type, id, then the target's changed attributes as written (key and
        /// value fields).
        /// </summary>
        private static string Hit(int target, float damage, string attributes)
        {
            return " byte:0 byte:1 byte:0 float:" + damage + " byte:0 byte:1 int:" + target + " " + attributes;
        }

        private static Actor Sprite(int id)
        {
            return ActorsManager.Instance.GetActorById(id);
        }

        [Fact]
        public void HeroHitsARivalWhoKillsHimAndTheHeroRevives()
        {
            // The hero's skill use (17006) is answered with its success (17007) and its hit
            // (17001: Rival's health down to 700), then Rival answers with its skill on the hero
            // (17007) and hit (17001: the hero's health down to 0), the hero dies (11012) and the
            // revive window's data comes (14010: killed by Rival, one pill 16000 revives on the
            // spot, 30 s). The revival request (11011) is answered with the revival at (18, 30).
            using (Rig rig = World(
                "11010 " + Player(7001, "Rival", 1000, 22) + "\n"
                + "17006 17007 byte:1 int:101 byte:1 int:5001 int:-1 short:20 short:30\n"
                + "17006 17001 int:5001 int:101 int:1 int:1 int:1" + Hit(7001, 300, "int:1 int:40 float:700") + "\n"
                + "17006 17007 byte:1 int:101 byte:1 int:7001 int:5001 short:22 short:30\n"
                + "17006 17001 int:7001 int:101 int:2 int:1 int:1" + Hit(5001, 500, "int:1 int:40 float:0") + "\n"
                + "17006 11012 int:5001 byte:0 short:20 short:30\n"
                + "17006 14010 str:Rival int:16000 int:1 sbyte:2 int:30\n"
                + "11011 11012 int:5001 byte:1 short:18 short:30"))
            {
                HumanPawn hero = ActorsManager.Instance.SelfPawn;
                rig.Until(() => Sprite(7001) != null);
                Actor rival = Sprite(7001);
                MainWindowManager main = MainWindowManager.GetInstance();
                ReliveWindowManager relive = ReliveWindowManager.GetInstance;

                main.OnClickSkillButton(101);
                rig.Until(() => rig.Requests(17006).Count == 1);
                rig.Until(() => relive.LoadOver);
                // Rival is hurt and shown as the hero's target.
                Assert.Equal(700f, rival.Data.CurrHP);
                Assert.Equal("Rival LV.30", main.GetWindowData().targetEnemyNameAndLevelLbl.text);
                Assert.Equal(0.7f, main.GetWindowData().targetEnemyBloodSpt.fillAmount, 3);
                // The hero is dying; every window is hidden but the revive window, which names the
                // killer and what reviving on the spot costs.
                Assert.Equal(0f, hero.Data.CurrHP);
                Assert.True(hero.IsDie);
                Assert.Equal(1, hero.Data.LifeState);
                Assert.True(hero.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Dying));
                Assert.False(main.AObj.activeSelf);
                Assert.True(relive.AObj.activeSelf);
                Assert.Equal(new object[] { "Rival", 16000, 1, (sbyte)2 }, new object[] { relive.killerName, relive.modelId, relive.needNum, relive.reviveType });
                Assert.Equal("Rival", Child(relive.AObj, "killerNameLbl").GetComponent<UILabel>().text);
                Assert.Equal("1", Child(relive.AObj, "needNumLbl").GetComponent<UILabel>().text);

                // Its on-the-spot button revives on the spot (2), by hand (0), and closes it.
                Pawn barFor = null;
                IEngineCommandManager.CommandListenerDeleagate seen = delegate(IEngineCommandDataPtr c) { barFor = ((ReliveUpHealthBar)c).p; };
                CommandManager.GetIns().VAddListener(seen, 0x2d);
                Child(relive.AObj, "nearBtn").SendMessage("OnClick");
                rig.Until(() => rig.Requests(11011).Count > 0 && !hero.IsDie);
                Assert.Equal("02 00", rig.Requests(11011)[0]);
                Assert.False(relive.IsOpen);
                Assert.Equal(500f, hero.Data.CurrHP);
                Assert.Equal(0, hero.Data.LifeState);
                Assert.Equal(new Vector3(18.5f, 0f, 30.5f), hero.Postion);
                Assert.True(hero.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Stand));
                Assert.True(main.AObj.activeSelf);
                // The hero's health bar is asked for again (ReliveUpHealthBar, to the health window).
                CommandManager.GetIns().VRemoveListener(seen, 0x2d);
                Assert.Same(hero, barFor);
            }
        }

        [Fact]
        public void WhenTheReviveWindowsTimeRunsOutTheHeroRevivesInTownByItself()
        {
            // The hero dies with one second left to choose (14010); the revival (11011) answers.
            using (Rig rig = World("17006 11012 int:5001 byte:0 short:20 short:30\n"
                + "17006 14010 str:Rival int:16000 int:1 sbyte:2 int:1\n"
                + "11011 11012 int:5001 byte:1 short:18 short:30"))
            {
                HumanPawn hero = ActorsManager.Instance.SelfPawn;
                ReliveWindowManager relive = ReliveWindowManager.GetInstance;
                MainWindowManager.GetInstance().OnClickSkillButton(101);
                rig.Until(() => relive.LoadOver);
                Assert.Equal("1", Child(relive.AObj, "timeLbl").GetComponent<UILabel>().text);
                // No button is clicked: the automatic revival in town (01 01) once, the window closed.
                rig.Until(() => rig.Requests(11011).Count > 0 && !hero.IsDie);
                rig.Frames(30);
                Assert.Equal(new[] { "01 01" }, rig.Requests(11011).ToArray());
                Assert.False(relive.IsOpen);
            }
        }

        [Fact]
        public void ASkillOnABlockedCellSendsTheHerosCellAsTheMove()
        {
            // The first skill use moves the hero (11007, the same map) onto tile (22, 28), a
            // blocked cell of 1001_Block.txt; the next use sends a line move (11105) there instead.
            using (Rig rig = World("17006 11007 byte:0 int:5001 short:22 short:28 short:1001\n"))
            {
                HumanPawn hero = ActorsManager.Instance.SelfPawn;
                MainWindowManager.GetInstance().OnClickSkillButton(101);
                rig.Until(() => (int)hero.Postion.z == 28);
                rig.Frames(90);
                MainWindowManager.GetInstance().OnClickSkillButton(101);
                rig.Until(() => rig.Requests(11105).Exists(r => r.StartsWith("02 ")));
                // Line move (2) from (22, 28) to (22, 28).
                Assert.StartsWith("02 00 16 00 1C 00 16 00 1C ", rig.Requests(11105).Find(r => r.StartsWith("02 ")));
            }
        }

        private static GameObject Child(GameObject window, string name)
        {
            return window.transform.FindChild(name).gameObject;
        }

        [Fact]
        public void HitResultsChangeOnlyTheTargetsTheyName()
        {
            // After Rival (7001, 1000 health) and Other (7002, 800) come into view: a result of an
            // attacker not in view hits Rival; the hero's result names a sprite not in view, then
            // Other (down to 500); the hero's next result hits Rival (down to 600) and the hero
            // itself, with the experience it gained (key 36, a long) and its health (450).
            using (Rig rig = World(
                "11010 " + Player(7001, "Rival", 1000, 22) + "\n"
                + "11010 " + Player(7002, "Other", 800, 24) + "\n"
                + "11010 17001 int:9999 int:101 int:1 int:1 int:1" + Hit(7001, 999, "int:1 int:40 float:1") + "\n"
                + "11010 17001 int:5001 int:101 int:2 int:1 int:2" + Hit(9998, 10, "int:1 int:40 float:1")
                + Hit(7002, 300, "int:1 int:40 float:500") + "\n"
                + "11010 17001 int:5001 int:101 int:3 int:1 int:2" + Hit(7001, 400, "int:1 int:40 float:600")
                + Hit(5001, 0, "int:2 int:36 long:1234 int:40 float:450")))
            {
                HumanPawn hero = ActorsManager.Instance.SelfPawn;
                rig.Until(() => Sprite(7001) != null && Sprite(7001).Data.CurrHP != 1000f);
                Assert.Equal(600f, Sprite(7001).Data.CurrHP);
                Assert.Equal(500f, Sprite(7002).Data.CurrHP);
                Assert.Equal(450f, hero.Data.CurrHP);
                Assert.Equal(1234L, hero.Data.CurrExp);
                // The first sprite the hero hit became its target and stays so.
                Assert.Same(Sprite(7002), hero.SeleteActor);
                Assert.Equal("Other LV.30", MainWindowManager.GetInstance().GetWindowData().targetEnemyNameAndLevelLbl.text);
            }
        }

        [Fact]
        public void DeathTakesOnlyTheNamedSpriteOutOfTheFightAndTheDeadCannotBeTargeted()
        {
            // The hero's skill use is answered with the death (11012) of a sprite not in view,
            // the hero's hit that leaves Rival at 0 health and Rival's death.
            using (Rig rig = World(
                "11010 " + Player(7001, "Rival", 1000, 22) + "\n"
                + "17006 11012 int:9999 byte:0 short:0 short:0\n"
                + "17006 17001 int:5001 int:101 int:1 int:1 int:1" + Hit(7001, 1000, "int:1 int:40 float:0") + "\n"
                + "17006 11012 int:7001 byte:0 short:22 short:30"))
            {
                HumanPawn hero = ActorsManager.Instance.SelfPawn;
                MainWindowManager main = MainWindowManager.GetInstance();
                GameObject panel = main.GetWindowData().targetEnemyObj;
                rig.Until(() => Sprite(7001) != null);
                Actor rival = Sprite(7001);
                // The player picks the nearest enemy with the target button.
                main.TabEnemy();
                rig.Frames(2);
                Assert.Same(rival, hero.SeleteActor);
                Assert.Equal("Rival LV.30", main.GetWindowData().targetEnemyNameAndLevelLbl.text);

                main.OnClickSkillButton(101);
                rig.Until(() => rival.IsDie && rival.Data.CurrHP == 0f);
                Assert.Equal(1, rival.Data.LifeState);
                Assert.True(rival.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Dying));
                // The dead target is dropped and its panel moved out of sight; the hero (whose hit
                // came after the death) lives on with every window shown.
                Assert.Null(hero.SeleteActor);
                Assert.Equal(100000f, panel.transform.localPosition.x);
                Assert.False(hero.IsDie);
                Assert.Equal(0, hero.Data.LifeState);
                Assert.True(main.AObj.activeSelf);
                // The target button finds no enemy among the dead.
                main.TabEnemy();
                rig.Frames(2);
                Assert.Null(hero.SeleteActor);
            }
        }

        [Fact]
        public void SkillUseRepliesPickTheAttackerAndAFailedUseDropsTheTarget()
        {
            // When the scene is entered: Rival uses skill 101 on the hero (17007), then the
            // hero's use of it fails as too far (result 1). The hero's next skill use fails
            // with result 3 (no valid target).
            using (Rig rig = World(
                "11010 " + Player(7001, "Rival", 1000, 22) + "\n"
                + "11010 17007 byte:1 int:101 byte:1 int:7001 int:5001 short:22 short:30\n"
                + "11010 17007 byte:0 int:1 int:101 byte:1 int:5001 int:7001 short:20 short:30\n"
                + "17006 17007 byte:0 int:3 int:101 byte:1 int:5001 int:7001 short:20 short:30"))
            {
                HumanPawn hero = ActorsManager.Instance.SelfPawn;
                rig.Until(() => Sprite(7001) != null && hero.SeleteActor != null);
                rig.Frames(2);
                // The attacked hero, with nothing selected, targets the attacker, who fights; the
                // failure "too far" keeps the target.
                Assert.Same(Sprite(7001), hero.SeleteActor);
                Assert.True(Sprite(7001).CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Combat));

                MainWindowManager.GetInstance().OnClickSkillButton(101);
                rig.Until(() => rig.Requests(17006).Count == 1);
                rig.Until(() => hero.SeleteActor == null);
            }
        }
    }
}
