/*
 * Builds small scenes from bare objects and hand-written byte streams, steps the engine host frame
 * by frame, and checks the road, stage items, endless ground pieces, follow camera, camera path,
 * QTE quiz and stage events against fixed positions and counts. Each test first creates the pools
 * and registers with Resources the prefabs the managers will ask for, then adds the managers and
 * feeds them a stream built by Stream. Runner makes a bare PlayerManager, sets it as the static
 * instance, and turns its own scripts off. Tests move it by hand and step frames, so the road lays
 * pieces ahead of it and takes back those behind. Dispose clears the static instances so no test
 * sees another's objects.
 */
using System.Collections.Generic;
using System.IO;
using PathologicalGames;
using UnityEngine;
using Xunit;
using dradevan.Data;
using dradevan.Item;

namespace Program.Tests
{
    /// The run: the road laid ahead of the runner and taken back behind it, the camera that follows him,
    /// the start camera path, the QTE quiz and stage events.
    public class RunTests : GameTest
    {
        public override void Dispose()
        {
            PlayerManager.ins = null;
            GameRootBLL.ins = null;
            RoadManager.ins = null;
            ItemManager.ins = null;
            EventManager.ins = null;
            base.Dispose();
        }

        /// <summary>
        /// Runs the writer delegate on a fresh memory stream, flushes it and rewinds to position 0,
        /// so the returned reader starts at the first value written; the order of writes must match
        /// the order the parser reads, since one missing or extra field shifts every read after it.
        /// </summary>
        static BinaryReader Stream(System.Action<BinaryWriter> write)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            write(w);
            w.Flush();
            ms.Position = 0;
            return new BinaryReader(ms);
        }

        /// A runner that the road and the camera follow: its own scripts stay off (they need the whole hero prefab).
        static PlayerManager Runner(Vector3 position)
        {
            GameObject hero = new GameObject("Role");
            PlayerManager player = hero.AddComponent<PlayerManager>();
            player.enabled = false;
            hero.transform.position = position;
            // Dispose sets this static instance back to null after each test.
            PlayerManager.ins = player;
            return player;
        }

        [Fact]
        public void RoadIsLaidAheadOfTheRunnerAndTakenBackBehindHim()
        {
            PoolManager.Pools.Create("Road");
            Resources.Register("Road_City_Straight01", typeof(RoadNode));
            RoadManager road = new GameObject("RoadManager").AddComponent<RoadManager>();
            // one straight stretch of 20 roads; the start stretch (z -90..0) comes in front of it
            road.ParseFromStream(Stream(w => { w.Write((short)1); w.Write((short)0); w.Write((short)20); w.Write("Road_City_Straight01"); }),
                Enum_StageJointModel.Fixed, 1.14f);
            road.UpdateRoadConnect();

            // The numbers below fit roads 15 m long: road 0 starts at z -90, the start stretch up
            // to z 0 is roads 0 to 5, the 20 straight roads are 6 to 25 with 25 the finish, and z
            // 40 falls in road (40 + 90) / 15 = 8.67, so road 8.
            Assert.True(road.isInitOver);
            Assert.NotNull(road.GetRoadNode(9));                  // 9 roads ahead of the start
            Assert.Null(road.GetRoadNode(10));
            Assert.Equal("RoadEnd", road.GetRoadNode(25).tag);    // the finish is there from the start
            Assert.Equal("RoadStart", road.GetRoadNode(0).tag);
            Assert.Equal(-90f, road.GetRoadNode(0).transform.position.z, 3);

            PlayerManager player = Runner(new Vector3(0f, 0f, 40f));   // on road 8
            EngineHost.Step();
            // One step is enough for the runner to be found on road 8 and for road 17, nine ahead
            // of it, to be laid.
            Assert.Same(road.GetRoadNode(8), player.currentRoadNode);
            Assert.NotNull(road.GetRoadNode(17));
            Assert.NotNull(road.GetRoadNode(0));                  // behind, but not yet taken back
            EngineHost.Run(70);
            // Roads behind are taken back only after some frames: one step after the runner
            // appears road 0 is still there, and after 70 more roads 0 to 7 are gone.
            Assert.Null(road.GetRoadNode(0));
            Assert.Null(road.GetRoadNode(7));

            road.PauseAllDeleteCounter();                         // the runner died: keep the road behind him
            // z 100 is road (100 + 90) / 15 = 12.67, so road 12; road 9 behind it must survive
            // while the delete counters are paused.
            player.transform.position = new Vector3(0f, 0f, 100f);
            EngineHost.Run(70);
            Assert.NotNull(road.GetRoadNode(9));
            road.ResumeAllDeleteCounter();                        // revived
            EngineHost.Run(70);
            // Once resumed, the same 70 frames take back road 9 and lay road 21, nine ahead of
            // road 12.
            Assert.Null(road.GetRoadNode(9));
            Assert.NotNull(road.GetRoadNode(21));
            Assert.Empty(EngineHost.Exceptions);
        }

        /// A piece of ground objects as the stage streams it: length, no events, one coin at (0, 1, 10).
        static void WriteDiWu(BinaryWriter w, short length)
        {
            w.Write("1.14"); w.Write(length); w.Write("City"); w.Write(false); w.Write((sbyte)0);
            w.Write((short)0);                                            // no parent groups
            w.Write((short)1);                                            // one single item
            w.Write(false); w.Write((short)1); w.Write("Item_Money"); w.Write(false); w.Write(0f);
            // The item's position (0, 1, 10) within its piece, then on the next line the identity
            // rotation as a quaternion's x, y, z, w.
            w.Write(0f); w.Write(1f); w.Write(10f);
            w.Write(0f); w.Write(0f); w.Write(0f); w.Write(1f);
            w.Write((byte)0); w.Write(false); w.Write(false); w.Write((sbyte)0);
        }

        [Fact]
        public void StageItemsAreLoadedAheadOfTheRunnerAndTakenBackBehindHim()
        {
            PoolManager.Pools.Create("Road");
            PoolManager.Pools.Create("Item");
            Resources.Register("Road_City_Straight01", typeof(RoadNode));
            Resources.Register("ItemGroup", typeof(ItemGroup));
            Resources.Register("ItemGroupNode", typeof(ItemGroupNode));
            Resources.Register("Item_Money", () =>
            {
                ItemNode coin = new GameObject("Item_Money").AddComponent<ItemNode>();
                coin.type = Enum_ItemType.JinBi;
                coin.strPrefabName = "Item_Money";
                coin.scriptBurstItem = coin.gameObject.AddComponent<Money_EnemyBurst>();
                coin.scriptBurstItem.enabled = false;                     // only burst coins fly to the runner
                return coin.gameObject;
            });
            GameRootBLL gameRoot = new GameObject("GameRoot").AddComponent<GameRootBLL>();
            gameRoot.enabled = false;                                     // only its coroutines are needed
            RoadManager road = new GameObject("RoadManager").AddComponent<RoadManager>();
            ItemManager items = new GameObject("ItemManager").AddComponent<ItemManager>();
            road.ParseFromStream(Stream(w => { w.Write((short)1); w.Write((short)0); w.Write((short)20); w.Write("Road_City_Straight01"); }),
                Enum_StageJointModel.Fixed, 1.14f);
            // The group is made from the registered ItemGroup prefab under the item manager's
            // transform; its coins are later counted as the group's children.
            ItemGroup group = ItemManager.GetItem("ItemGroup", items.transform).GetComponent<ItemGroup>();
            // bound to straight 0: six pieces of 50 m
            group.ParseStream(Stream(w => { w.Write((short)0); w.Write((short)6); for (short i = 0; i < 6; i++) { w.Write(i); WriteDiWu(w, 50); } }),
                road.scriptStraightManager.GetStraightList());
            road.UpdateRoadConnect();
            road.InitStartDiWuGroup(Enum_ViewModel.Base);
            EngineHost.Run(60);

            System.Func<float[]> coins = () => System.Array.ConvertAll(group.GetComponentsInChildren<ItemNode>(), n => n.transform.position.z);
            // Piece k starts at z 50k and carries its coin 10 m in, so the coins sit at 50k + 10:
            // pieces 0 to 3 are out after the start.
            Assert.Equal(new[] { 10f, 60f, 110f, 160f }, coins());       // 135 m of pieces ahead of the start
            Assert.Equal(1f, group.GetComponentsInChildren<ItemNode>()[0].transform.position.y);

            PlayerManager player = Runner(new Vector3(0f, 0f, 60f));      // in the second piece
            EngineHost.Run(60);
            // With the runner at z 60, in piece 1, piece 4 is added ahead, its coin at 210.
            Assert.Equal(new[] { 10f, 60f, 110f, 160f, 210f }, coins());
            player.transform.position = new Vector3(0f, 0f, 80f);        // 30 m past the first piece
            EngineHost.Run(5);
            // At z 80 the first piece, which ends at z 50, is 30 m behind, so its coin at 10
            // leaves the group and the pooled object is marked for deletion.
            Assert.Equal(new[] { 60f, 110f, 160f, 210f }, coins());
            Assert.Equal(Enum_DeleteState.Delete, PoolManager.Pools["Item"].GetComponentsInChildren<ItemNode>(true)[0].enumDeleteState);

            items.iDeletePerFrame = 2;                                    // the rest is taken back a few a frame
            foreach (ItemNode coin in group.GetComponentsInChildren<ItemNode>()) ItemManager.AddNode2Buff(coin, true, false);
            EngineHost.Step();
            // With iDeletePerFrame at 2 the four queued coins go two per step: two left after the
            // first step, none after the second.
            Assert.Equal(2, coins().Length);
            EngineHost.Step();
            Assert.Empty(coins());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void EndlessRoadKeepsJoiningGroundPiecesAheadAndDropsThoseBehind()
        {
            // A unique temp folder and file name per run keep runs from reading each other's
            // files; the piece goes under StreamDiWu with the .btb extension, and the road finds
            // it by the name written in its stream.
            string dir = Path.Combine(Path.GetTempPath(), "streaming_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "StreamDiWu"));
            string name = "Endless_" + System.Guid.NewGuid().ToString("N");
            using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(dir, "StreamDiWu", name + ".btb"))))
            {
                // a random piece of level 1, 45 m, one coin at (0, 1, 10)
                w.Write("1.14"); w.Write((short)45); w.Write("City"); w.Write(true); w.Write((sbyte)1); w.Write("Base"); w.Write("City01");
                w.Write((sbyte)0); w.Write((short)0); w.Write((short)1);
                w.Write(false); w.Write((short)1); w.Write("Item_Money"); w.Write(false); w.Write(0f);
                w.Write(0f); w.Write(1f); w.Write(10f); w.Write(0f); w.Write(0f); w.Write(0f); w.Write(1f);
                w.Write((byte)0); w.Write(false); w.Write(false); w.Write((sbyte)0);
            }
            // The road reads its pieces from below the streaming assets path, so that path points
            // at the temp folder; the finally block puts it back to null and deletes the folder
            // even when an assertion fails.
            Application.streamingAssetsPath = dir;
            try
            {
                PoolManager.Pools.Create("Road");
                PoolManager.Pools.Create("Item");
                Resources.Register("Road_City_Straight01", typeof(RoadNode));
                Resources.Register("ItemGroupNode", typeof(ItemGroupNode));
                Resources.Register("Item_Money", () =>
                {
                    ItemNode coin = new GameObject("Item_Money").AddComponent<ItemNode>();
                    coin.strPrefabName = "Item_Money";
                    coin.scriptBurstItem = coin.gameObject.AddComponent<Money_EnemyBurst>();
                    coin.scriptBurstItem.enabled = false;
                    return coin.gameObject;
                });
                new GameObject("GameRoot").AddComponent<GameRootBLL>().enabled = false;
                new GameObject("ItemManager").AddComponent<ItemManager>();
                RoadManager road = new GameObject("RoadManager").AddComponent<RoadManager>();
                // The stream names one piece; in random joint mode the road joins it again and
                // again, 45 m each time.
                road.ParseFromStream(Stream(w => { w.Write((short)1); w.Write(name); }), Enum_StageJointModel.Random, 1.14f);
                EngineHost.Run(10);

                System.Func<float[]> coins = () => System.Array.ConvertAll(road.GetComponentsInChildren<ItemNode>(), n => n.transform.position.z);
                Assert.True(road.isInitOver);
                Assert.NotNull(road.GetRoadNode(9));
                // Piece k starts at z 45k, so its coin is at 45k + 10: the coins at 10 and 55 are
                // pieces 0 and 1.
                Assert.Equal(new[] { 10f, 55f }, coins());                 // pieces from z 0 on, as far as 9 roads ahead

                PlayerManager player = Runner(new Vector3(0f, 0f, 200f));   // on road 19
                EngineHost.Run(70);
                Assert.NotNull(road.GetRoadNode(28));
                Assert.Null(road.GetRoadNode(10));
                // z 200 is road (200 + 90) / 15 = 19.33, so road 19, with road 28 nine ahead; the
                // runner is in piece 4 (z 180 to 225), and pieces 4 to 7 remain with coins at 190,
                // 235, 280 and 325.
                Assert.Equal(new[] { 190f, 235f, 280f, 325f }, coins());   // the pieces behind went back to the pool
            }
            finally
            {
                // Reset so later tests don't read from a folder that is about to be deleted.
                Application.streamingAssetsPath = null;
                Directory.Delete(dir, true);
            }
            // Checked after the finally block, so the temp folder is already gone when this fails.
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void CameraFollowsBehindTheRunnerAndPullsBackWhenSpeedingUp()
        {
            PlayerManager player = Runner(new Vector3(0f, 0f, 10f));
            PlayerCamera cam = player.gameObject.AddComponent<PlayerCamera>();
            cam.cameraObject = new GameObject("Main Camera");
            EngineHost.Step();
            float normal = player.transform.position.z - cam.cameraObject.transform.position.z;
            // In its normal state the camera sits 7 m behind the runner after one step.
            Assert.Equal(7f, normal, 2);
            Assert.True(cam.cameraObject.transform.forward.z > 0.5f);     // looking ahead, at the runner

            cam.SetChangeNormalCamera(Enum_NormalCameraState.speedup, 0.5f);
            EngineHost.Step();
            float mid = player.transform.position.z - cam.cameraObject.transform.position.z;
            // One step after switching to the speed-up state the camera has only started to pull
            // back, between 7 and 9.5 m; after 40 more frames it has settled at 9.5 m.
            Assert.True(mid > normal && mid < 9.5f);                       // on its way back
            EngineHost.Run(40);
            Assert.Equal(9.5f, player.transform.position.z - cam.cameraObject.transform.position.z, 2);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void CameraPathMovesTheCameraFromWhereItIsToTheEndOfThePath()
        {
            PoolManager.Pools.Create("CameraPath");
            Resources.Register("CameraPathEnd", () =>
            {
                GameObject root = new GameObject("CameraPathEnd", typeof(CameraPathBLL), typeof(CameraPathAnimator));
                CameraPathAnimator animator = root.GetComponent<CameraPathAnimator>();
                // The path's one local point lies 10 m ahead and 2 m up; with the path loaded at z
                // 100 its end is at (0, 2, 110).
                animator.listLocalPoint.Add(new Vector3(0f, 2f, 10f));
                root.GetComponent<CameraPathBLL>().scriptCameraAnimator = animator;
                return root;
            });
            GameObject camera = new GameObject("Main Camera");
            CameraPathControlPoint start = null;
            CameraPathBLL bll = CameraPathBLL.LoadCameraPath("CameraPathEnd", null, new Vector3(0f, 0f, 100f), Quaternion.identity, false, ref start);
            bll.scriptCameraAnimator.animationObject = camera.transform;
            // The start point is moved to z 90, so the path runs from 90 to 110 and its middle is
            // z 100.
            start.worldPosition = new Vector3(0f, 5f, 90f);               // the path starts where the camera is
            bll.scriptCameraAnimator.Play();
            Assert.Equal(90f, camera.transform.position.z, 3);
            EngineHost.Run(90);                                           // half of its 3 s
            // 90 frames are 1.5 s at 60 frames a second, so the camera is midway, at z 100.
            Assert.Equal(100f, camera.transform.position.z, 1);
            // Skip puts the camera straight at the end point: z 110, height 2.
            bll.Skip();
            Assert.Equal(110f, camera.transform.position.z, 3);
            Assert.Equal(2f, camera.transform.position.y, 3);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void QteIsWonOnlyWhenEveryArrowIsRightOrTheRunnerRevived()
        {
            QTEViewBLL qte = new GameObject("QTE_View").AddComponent<QTEViewBLL>();
            qte.objRoot = new GameObject("Root");
            List<QTEViewBLL.QTENode> nodes = new List<QTEViewBLL.QTENode>();
            foreach (Enum_Direction d in new[] { Enum_Direction.Up, Enum_Direction.Down })
            {
                // Each question shows Up on the left and Down on the right; the answers are Up,
                // then Down.
                nodes.Add(new QTEViewBLL.QTENode { answer = d, arrowLeft = Enum_Direction.Up, arrowRight = Enum_Direction.Down });
            }
            qte.InitAndShow(2, Vector3.zero, nodes);
            Assert.True(qte.objRoot.activeSelf);
            // The second argument is the question's index; both answers are right, so the quiz is
            // won and its root hidden.
            qte.EatArrow(Enum_Direction.Up, 0);
            qte.EatArrow(Enum_Direction.Down, 1);
            Assert.True(qte.isPrevQTEWin);
            Assert.False(qte.objRoot.activeSelf);

            qte.InitAndShow(2, Vector3.zero, nodes);
            qte.EatArrow(Enum_Direction.Up, 0);
            qte.EatArrow(Enum_Direction.Length, 1);                       // ran past the second one
            // One wrong or missed arrow loses the quiz even though the first one was right.
            Assert.False(qte.isPrevQTEWin);

            qte.InitAndShow(3, Vector3.zero, null);                       // three random questions
            qte.SetForceWinState(true);                                   // died and revived in it
            // Clearing the arrows while the force-win state is set counts as a win although no
            // arrow was taken.
            qte.ClearAllArrow();
            Assert.True(qte.isPrevQTEWin);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void StageEventShowsMoreItemsOnceTheRunnerHasRunFarEnough()
        {
            PlayerManager player = Runner(Vector3.zero);
            EventNode ev = EventManager.CreateEvent(null);
            ev.ParseStream(Stream(w =>
            {
                // Index 3 and a false flag, then one condition, RunDistance with 100, and one
                // action, AddItemNum with 2, each written as a signed-byte count followed by
                // string fields.
                w.Write((short)3); w.Write(false);
                w.Write((sbyte)1); w.Write("RunDistance"); w.Write("100"); w.Write("");
                w.Write((sbyte)1); w.Write("AddItemNum"); w.Write("2"); w.Write("");
            }));
            Assert.Equal(3, ev.iIndex);
            // At distance 0 the 100 m condition is not met; at 120 it is.
            Assert.False(ev.CheckCondition());
            player.attrSumStraightDis = 120;
            Assert.True(ev.CheckCondition());
            int num = 5;
            ev.DoAction(ref num, ev.gameObject);
            // The action adds its 2 to the count passed by reference: 5 + 2 = 7.
            Assert.Equal(7, num);
            Assert.False(ev.CheckCondition());                            // not a repeating event
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
