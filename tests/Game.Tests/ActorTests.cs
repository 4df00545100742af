using System;
using System.IO;
using GameServer;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Pawns on a small test map whose block file LandBattleSceneManager loads from the resource
    /// host: move orders through the command manager into the pawn's state machine, and the
    /// paths PathFindingHelp finds over the blocked cells.
    /// </summary>
    public class ActorTests
    {
        /// <summary>
        /// Map 9001, 16 x 16: its rows in the map list's and the map config's columns, read after
        /// the shipped tables (whose first rows name the columns).
        /// </summary>
        private const string MapListRow = "9001\ttest\tScene/test\t\t16\t16\t\tFalse\tLinear\t0\t0\t0\t1,1,1\t1,1,1\n";
        private const string MapConfigRow = "9001\ttest\t\t1\t\t\t\n";

        /// <summary>
        /// Its block file: a wall at x = 4 from z = 1 to 3, and cell (10, 10) walled in.
        /// </summary>
        private const string BlockFile = "pos\tval\n4_1\t1\n4_2\t1\n4_3\t1\n"
            + "9_9\t1\n10_9\t1\n11_9\t1\n9_10\t1\n11_10\t1\n9_11\t1\n10_11\t1\n11_11\t1\n";

        /// <summary>
        /// The scene of map 9001 with its blocks loaded, as the game holds it once the level has
        /// loaded (no model, camera or window).
        /// </summary>
        private sealed class World : IDisposable
        {
            private readonly GameServerHost m_host;

            public World()
            {
                Runtime.Reset();
                Runtime.DeltaTime = 1f / 30f;
                Runtime.PersistentDataPath = Path.Combine(Path.GetTempPath(), "uiact_" + Guid.NewGuid().ToString("N"));
                // What Main makes: the script object pool and the loader of downloaded tables.
                new GameObject("poolManager").AddComponent<ScriptsPoolManager>();
                new GameObject("Main").AddComponent<WWWObjectManager>();
                if (TGameState.GetInst().GameMode == null)
                {
                    new GameMode(null, null).Create(null);
                }
                ReleaseActors();

                TableManager.TableInitLocalConfig(((TextAsset)Resources.Load("resconfig", typeof(TextAsset))).text);
                ResourceLoad.GetIns().LoadTable("ResourcesXML/gameres/maplist.txt", (text, o) => TableManager.TableInitMapList(text));
                ResourceLoad.GetIns().LoadTable("ResourcesXML/gameres/mapconfig.txt", (text, o) => TableManager.TableInitMapConfigInfo(text));
                Until(() => TableManager.GetMapInfo(1001) != null && TableManager.GetMapConfigInfo(1001) != null);
                TableManager.TableInitMapList(MapListRow);
                TableManager.TableInitMapConfigInfo(MapConfigRow);
                Until(() => TableManager.LoadMap(9001) && TableManager.GetMapConfigInfo(9001) != null);

                // The resource host lists a new block file for the map.
                string root = Path.Combine(Runtime.PersistentDataPath, "host");
                Directory.CreateDirectory(Path.Combine(root, "map", "ResourcesXML"));
                File.WriteAllText(Path.Combine(root, "map", "ResourcesXML", "9001_Block.bytes"), BlockFile);
                m_host = new GameServerHost(Script.Parse(string.Empty), root, 0, 0, null);
                m_host.Start();
                ResVerMagager.HOST = "http://127.0.0.1:" + m_host.HttpPort;
                ResmgrNative.Instance.MergeRemoteVersion("map|ResourcesXML/9001_Block.bytes|" + Guid.NewGuid().ToString("N") + "|" + BlockFile.Length);

                LandBattleSceneManager.GetInstance().InitLandScene();
                Until(() => LandBattleSceneManager.GetInstance().MapConfigLoadState >= 1);
                Assert.Equal(16, PathFindingHelp.GetInst().MapWidth);
                Assert.True(PathFindingHelp.GetInst().GetBlock(4, 2));
            }

            /// <summary>
            /// The own hero as LandBattleSceneLogic.AddSelfEvent spawns it.
            /// </summary>
            public HumanPawn SpawnHero(Vector3 pos)
            {
                SpiritInfo data = new SpiritInfo();
                data.IndexID = 1024;
                data.Type = (int)ActorType.PAWN_PLAYER;
                HumanPawn self = (HumanPawn)TBaseClass.WorldPtr.SpawnActor(typeof(HumanPawn), data, pos, Quaternion.identity);
                data.isSelf = true;
                self.IsSelf = true;
                self.Stand(false);
                ActorsManager.Instance.SelfPawn = self;
                return self;
            }

            /// <summary>
            /// A move order as the hero's navigation queues it (HumanPawn.AutoGoToPos), handed
            /// to the listeners as the next frame's command tick does.
            /// </summary>
            public void Order(Vector3 pos)
            {
                MoveToPositionCommand cmd = (MoveToPositionCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_MoveTo);
                cmd.vPos = pos;
                cmd.nAimID = -1;
                CommandManager.GetIns().VQueueCommand(cmd);
                CommandManager.GetIns().VTick(2000);
            }

            /// <summary>
            /// Frames as Main, GameThread and LandBattleSceneLogic run them, until done holds.
            /// </summary>
            public void Until(Func<bool> done)
            {
                for (int i = 0; i < 3000 && !done(); i++)
                {
                    Runtime.Frame();
                    ZLib.Tick.Update();
                    CommandManager.GetIns().VTick(2000);
                    ActorsManager.Instance.VTick(Runtime.DeltaTime);
                    System.Threading.Thread.Sleep(1);
                }
                Assert.True(done());
            }

            /// <summary>
            /// Every actor out of the scene, the hero too, as LandBattleSceneLogic releases them.
            /// </summary>
            private static void ReleaseActors()
            {
                ActorsManager.Instance.VRelease();
                ActorsManager.Instance.RemoveResources(ActorsManager.Instance.SelfPawn, true);
                ActorsManager.Instance.SelfPawn = null;
            }

            public void Dispose()
            {
                ReleaseActors();
                m_host.Dispose();
            }
        }

        [Fact]
        public void MoveOrderWalksTheHeroRoundTheWallAndStandsAtTheTarget()
        {
            using (World world = new World())
            {
                HumanPawn hero = world.SpawnHero(new Vector3(2.5f, 0f, 2.5f));
                Assert.Equal(Pawn_State_Type.ePawnState_Stand, hero.CurrentState.eStateType);

                // The straight way runs through the wall at (4, 2).
                world.Order(new Vector3(6.5f, 0f, 2.5f));
                Assert.Equal(Pawn_State_Type.ePawnState_MoveToPosition, hero.CurrentState.eStateType);
                int frames = 0;
                world.Until(() =>
                {
                    Assert.False(PathFindingHelp.GetInst().GetBlock(Mathf.FloorToInt(hero.Postion.x), Mathf.FloorToInt(hero.Postion.z)), "in a blocked cell at " + hero.Postion);
                    if (hero.CurrentState.eStateType == Pawn_State_Type.ePawnState_MoveToPosition)
                    {
                        frames++;
                    }
                    return frames > 0 && hero.CurrentState.eStateType == Pawn_State_Type.ePawnState_Stand;
                });
                Assert.Equal(new Vector3(6.5f, 0f, 2.5f), hero.Postion);
                // Round the wall (6.8 m) at 5 m/s and 30 frames a second; the straight 4 m takes 24.
                Assert.InRange(frames, 40, 42);
            }
        }

        [Fact]
        public void OrderToAWalledInCellIsNotWalkedAndOneOntoTheWallEndsBesideIt()
        {
            using (World world = new World())
            {
                HumanPawn hero = world.SpawnHero(new Vector3(2.5f, 0f, 2.5f));

                // No path: the order is taken, and the hero stands again where it is.
                world.Order(new Vector3(10.5f, 0f, 10.5f));
                Assert.Equal(Pawn_State_Type.ePawnState_MoveToPosition, hero.CurrentState.eStateType);
                world.Until(() => hero.CurrentState.eStateType == Pawn_State_Type.ePawnState_Stand);
                Assert.Equal(new Vector3(2.5f, 0f, 2.5f), hero.Postion);

                // A blocked target: the hero walks to the centre of the nearest open cell.
                world.Order(new Vector3(4.5f, 0f, 2.5f));
                Assert.Equal(Pawn_State_Type.ePawnState_MoveToPosition, hero.CurrentState.eStateType);
                world.Until(() => hero.CurrentState.eStateType == Pawn_State_Type.ePawnState_Stand);
                Assert.Equal(new Vector3(3.5f, 0f, 2.5f), hero.Postion);
            }
        }

        [Fact]
        public void PawnBackInViewFromThePoolStandsAndWalksTheServersPath()
        {
            using (World world = new World())
            {
                // Another player comes into view, leaves it (ViewNetLogic.SpriteLeave) and comes back.
                SpiritInfo data = new SpiritInfo();
                data.IndexID = 2048;
                data.Type = (int)ActorType.PLAYER;
                Actor first = TBaseClass.WorldPtr.SpawnActor(typeof(PlayerPawn), data, new Vector3(2.5f, 0f, 5.5f), Quaternion.identity);
                ActorsManager.Instance.DelActor(data.Type, data.IndexID, true);
                data = new SpiritInfo();
                data.IndexID = 2048;
                data.Type = (int)ActorType.PLAYER;
                PlayerPawn player = (PlayerPawn)TBaseClass.WorldPtr.SpawnActor(typeof(PlayerPawn), data, new Vector3(2.5f, 0f, 5.5f), Quaternion.identity);
                Assert.Same(first, player);
                Assert.Equal(Pawn_State_Type.ePawnState_Stand, player.CurrentState.eStateType);

                // Its walk as the server sends it.
                player.MoveByPath(new Vector3(2.5f, 0f, 5.5f), new Vector3(6.5f, 0f, 5.5f));
                world.Until(() => player.CurrentState.eStateType == Pawn_State_Type.ePawnState_Stand);
                Assert.Equal(6, Mathf.FloorToInt(player.Postion.x));
            }
        }

        [Fact]
        public void SelectedPawnLeavingTheViewDropsTheHerosTarget()
        {
            using (World world = new World())
            {
                // The hero has another player selected, who leaves the view (ViewNetLogic.SpriteLeave)
                // and goes back to the pool: the hero's target and ring go with him.
                HumanPawn hero = world.SpawnHero(new Vector3(2.5f, 0f, 2.5f));
                SpiritInfo data = new SpiritInfo();
                data.IndexID = 2048;
                data.Type = (int)ActorType.PLAYER;
                hero.SeleteActor = TBaseClass.WorldPtr.SpawnActor(typeof(PlayerPawn), data, new Vector3(2.5f, 0f, 5.5f), Quaternion.identity);
                ActorsManager.Instance.DelActor(data.Type, data.IndexID, true);
                // This world has no main window for the target panel's refresh.
                CommandManager.GetIns().VAbortCommand((int)CommandType.eCmdType_RefreshTargetMonsterInfo, true);
                Assert.Null(hero.SeleteActor);
            }
        }
    }
}
