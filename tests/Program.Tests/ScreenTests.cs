/*
 * Plays mission counting, the stage map and the map editor through the engine host and checks what
 * each one shows and saves. MissionTests builds a MissionData on an inactive GodBLL and feeds
 * counts through a PlayerCount component. They then build a second MissionData to check that
 * PlayerPrefs brings missions and counts back. StageMapTests links a StageMover and a StageInput
 * to each other, steps frames, and feeds touches one frame at a time. MapEditorTests registers a
 * prefab factory and lets the item list build its buttons on one step. It then places an item and
 * round-trips it through an XmlElement.
 */
using System.Linq;
using System.Xml;
using dradevan.Common;
using dradevan.Item;
using dradevan.Tools;
using dradevan.UI;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// Daily missions and achievements (jobs I2, I3): counted from what the runner does, completed, saved, restored.
    public class MissionTests : GameTest
    {
        /// <summary>
        /// Stores the new MissionData in the static GodBLL.missionData and returns that same
        /// instance, so asserts on the returned object see what the game updates through the
        /// static.
        /// </summary>
        static MissionData StartGod()
        {
            GameObject god = new GameObject("God");
            god.SetActive(false);                                        // the data only: no boot screen
            GodBLL.ins = god.AddComponent<GodBLL>();
            // Resets statics that other tests in the same process may have set, so every
            // MissionData starts from the same stage state.
            ConstValue.isEndless = false;
            ConstValue.iStageIndexMax = 0;
            return GodBLL.missionData = new MissionData();
        }

        [Fact]
        public void DailyMissionCountsUpCompletesAndSurvivesARestart()
        {
            MissionData md = StartGod();
            MissionCondition slide = md.arrCurrentMissionData[0];      // the first day: 10006 "下滑过20次", 20008 "收集100金币"
            MissionCondition coins = md.arrCurrentMissionData[1];
            Assert.Equal(10006, slide.iID);
            Assert.Equal(20008, coins.iID);
            PlayerCount count = new GameObject("Role").AddComponent<PlayerCount>();
            // Nineteen slides and one jump leave the slide mission at 19/20, which shows that
            // other actions don't add to its count.
            for (int i = 0; i < 19; i++) count.AddPlayerActionTime(Enum_PlayerAction.Slide);
            count.AddPlayerActionTime(Enum_PlayerAction.Jump);
            Assert.False(slide.attrFinish);
            // The state string wraps the current count in a red NGUI colour tag and the target in
            // a yellow one, each closed by [-].
            Assert.Equal("[ff0000]19[-]/[ffff00]20[-]", md.GetMissionState(slide));
            count.AddPlayerActionTime(Enum_PlayerAction.Slide);
            Assert.True(slide.attrFinish);
            // The finished mission is written to PlayerPrefs at once, with no SaveAll call: 10006
            // now carries 1 in its second field and 20008 still has 0.
            Assert.StartsWith("10006|1|0*20008|0|0", PlayerPrefs.GetString("KeyMissionID"));
            for (int i = 0; i < 30; i++) count.AddItemNum(Enum_ItemID.XiaoJinBi);
            // Writes the running counts, here 30 coins, before the second MissionData reads them
            // back.
            md.SaveAll();

            MissionData again = new MissionData();                       // the same day: missions and counts come back
            // The array has at least three slots (the next test fills slot 2), so only the first
            // two ids are compared.
            Assert.Equal(new[] { 10006, 20008 }, again.arrCurrentMissionData.Take(2).Select(m => m.iID));
            Assert.True(again.arrCurrentMissionData[0].attrFinish);
            Assert.Equal("[ff0000]30[-]/[ffff00]100[-]", again.GetMissionState(again.arrCurrentMissionData[1]));
        }

        [Fact]
        public void PerStageMissionsStartAgainEachStageAndClearTimeMustBeWithinTheLimit()
        {
            MissionData md = StartGod();
            MissionCondition jump = md.GetNewMission(0, 1);              // 10004 "单关跳跃20次"
            // Slot 0 replaces the first day's mission with the jump mission; slot 2 below takes
            // the clear-time one.
            md.SetNewMission(jump, 0);
            MissionCondition fast = md.GetNewMission(0, 14);             // 10014 "任意一关60秒通关"
            md.SetNewMission(fast, 2);
            Assert.Equal(10004, jump.iID);
            Assert.Equal(10014, fast.iID);
            PlayerCount count = new GameObject("Role").AddComponent<PlayerCount>();
            for (int i = 0; i < 15; i++) count.AddPlayerActionTime(Enum_PlayerAction.Jump);
            Assert.Equal("[ff0000]15[-]/[ffff00]20[-]", md.GetMissionState(jump));
            // Only counts that don't add up across stages are cleared, so the jump count drops
            // from 15 to 0 while the target of 20 stays.
            md.ResetNoAddUpMissionData();                                // a new stage starts
            Assert.Equal("[ff0000]0[-]/[ffff00]20[-]", md.GetMissionState(jump));
            count.AddOtherCount(CollectData.Enum_CountType.StageClearTime, 75);
            // 75 s is over the 60 s limit, so the mission stays open; the later 50 s is within it.
            Assert.False(fast.attrFinish);
            count.AddOtherCount(CollectData.Enum_CountType.StageClearTime, 50);   // the fastest clear counts
            Assert.True(fast.attrFinish);
        }

        [Fact]
        public void AchievementFinishesAtItsCountAndIsRestoredAfterRestart()
        {
            MissionData md = StartGod();
            MissionCondition a200 = md.listChengJiu.First(c => c.iID == 91001);   // 跳跃达到200次
            // 91002 reads the same jump count with a target of 500, so 200 jumps finish 91001 but
            // not 91002.
            MissionCondition a500 = md.listChengJiu.First(c => c.iID == 91002);
            PlayerCount count = new GameObject("Role").AddComponent<PlayerCount>();
            for (int i = 0; i < 199; i++) count.AddPlayerActionTime(Enum_PlayerAction.Jump);
            Assert.Equal(MissionCondition.Enum_ChengJiuState.Unfinished, a200.enumChengJiuState);
            count.AddPlayerActionTime(Enum_PlayerAction.Jump);
            Assert.Equal(MissionCondition.Enum_ChengJiuState.Finished, a200.enumChengJiuState);
            Assert.Equal(MissionCondition.Enum_ChengJiuState.Unfinished, a500.enumChengJiuState);
            md.CheckAllChengJiu(true);
            Assert.Equal(91001, md.listChengJiu[0].iID);                  // what can be claimed comes first

            MissionData again = new MissionData();
            Assert.Equal(MissionCondition.Enum_ChengJiuState.Finished, again.listChengJiu.First(c => c.iID == 91001).enumChengJiuState);
            // The achievement state tags only the current count; the target 500 has no colour tag,
            // unlike the mission format.
            Assert.Equal("[ff0000]200[-]/500", again.GetChengJiuState(again.listChengJiu.First(c => c.iID == 91002)));
        }
    }

    /// The stage map (job D1): it scrolls to the newest stage before input is allowed, then follows the finger within bounds.
    public class StageMapTests : GameTest
    {
        [Fact]
        public void MapScrollsToTheNewStageThenFollowsTheFingerWithinItsBounds()
        {
            GameObject root = new GameObject("SelectStageRoot");
            NSNSSelectStageRoot_Dynamic dyn = root.AddComponent<NSNSSelectStageRoot_Dynamic>();
            // Disabled so its own Update doesn't run.
            dyn.enabled = false;                                         // only its AllowUI_Input/AutoUnlockStage are used here
            // theCover blocks input while it is active; the mover is expected to hide it once
            // scrolling ends.
            dyn.theCover = new GameObject("theCover");
            GameObject map = new GameObject("SelectStage_02");
            map.transform.parent = root.transform;
            StageMover mover = map.AddComponent<StageMover>();
            StageInput input = root.AddComponent<StageInput>();
            // Mover and input hold references to each other, so both fields must be set before
            // Initial.
            input.m_mover = mover;
            mover.m_input = input;
            mover.fDelay_noway = 0.5f;                                   // the stars of the cleared stage fly first

            mover.Initial(2, 4, 20f);                                    // cleared stage 2, stage 4 now open
            Assert.Equal(20f, map.transform.localPosition.y, 3);
            // 20 frames are well inside the 0.5 s delay, so the map hasn't moved and the cover is
            // still up.
            EngineHost.Run(20);
            Assert.Equal(20f, map.transform.localPosition.y, 3);
            Assert.True(dyn.theCover.activeSelf);
            // After the delay the map scrolls from 20 to 60, the position that shows stage 4.
            EngineHost.Run(200);
            Assert.Equal(60f, map.transform.localPosition.y, 3);
            Assert.False(dyn.theCover.activeSelf);                       // scrolled: input allowed

            Touch(TouchPhase.Began, 0);
            Touch(TouchPhase.Moved, -200);                               // drag 200 px down: the map follows 10 units
            Assert.Equal(50f, map.transform.localPosition.y, 3);
            // A 3000 px drag would take the map to 60 − 150 = −90, so it is clamped at 0.
            Touch(TouchPhase.Moved, -3000);
            Assert.Equal(0f, map.transform.localPosition.y, 3);          // not past the first stage
            // From −3000 to −2960 and then −2950 the finger moves up, so on release the map still
            // has upward speed.
            Touch(TouchPhase.Moved, -2960);
            Touch(TouchPhase.Ended, -2950);                              // let go while moving up: it glides, slows, stops
            float y0 = map.transform.localPosition.y;
            EngineHost.Run(10);
            float y1 = map.transform.localPosition.y;
            EngineHost.Run(10);
            float y2 = map.transform.localPosition.y;
            // Each 10-frame step moves the map less than the one before: the glide slows down.
            Assert.True(y1 > y0 && y2 > y1 && y2 - y1 < y1 - y0);
            EngineHost.Run(300);
            float y3 = map.transform.localPosition.y;
            EngineHost.Run(10);
            Assert.Equal(y3, map.transform.localPosition.y);
            // After stopping, the map lies between the glide's last measured point and the upper
            // bound of 60.
            Assert.InRange(y3, y2, 60f);
        }

        /// <summary>
        /// Sets the touch for exactly one engine step and then clears it, so each phase is seen on
        /// a single frame.
        /// </summary>
        static void Touch(TouchPhase phase, float y)
        {
            Input.SetTouches(new UnityEngine.Touch { position = new Vector2(0, y), phase = phase });
            EngineHost.Step();
            Input.SetTouches();
        }
    }

    /// The map editor (job O1): a placed item is saved to XML with its place and events and loaded back.
    public class MapEditorTests : GameTest
    {
        [Fact]
        public void PlacedItemIsSavedAndLoadedWithItsPlaceAndEvents()
        {
            // The factory is registered under the prefab folder the item list loads from; the
            // prefab's name becomes the button's label text.
            Resources.Register("Prefabs/NSNS_Item/Item_TestCoin", () =>
            {
                GameObject g = new GameObject("Item_TestCoin");
                // An item of type JinBi is expected to get its button under the DaoJu list, which
                // is where the lookup below searches.
                g.AddComponent<ItemNode>().type = Enum_ItemType.JinBi;
                return g;
            });
            ME_ItemListManager list = new GameObject("ItemList").AddComponent<ME_ItemListManager>();
            list.objListDiWu = new GameObject("DiWu");
            list.objListDaoJu = new GameObject("DaoJu");
            list.objListEnemy = new GameObject("Enemy");
            list.objListCollider = new GameObject("Collider");
            // Template button; its child label is how the test finds the button for a prefab.
            list.objItem = new GameObject("ItemButton", typeof(ME_ItemNode));
            UILabel label = new GameObject("Label").AddComponent<UILabel>();
            label.transform.parent = list.objItem.transform;
            list.objItem.GetComponent<ME_ItemNode>().labelName = label;
            GameObject level = new GameObject("Group_000");
            list.mapEditor = new GameObject("MapEditor").AddComponent<MapEditorManager>();
            list.mapEditor.objItemParent = level;
            EngineHost.Step();                                           // the list loads the item prefabs
            // Single fails if the prefab's button is missing or appears twice.
            GameObject button = list.objListDaoJu.GetComponentsInChildren<ME_ItemNode>()
                .Single(n => n.labelName.text == "Item_TestCoin").gameObject;

            // The placed copy is parented under objItemParent, which is why it is looked up in
            // level.
            list.AddItem(button);                                        // the button places the item in the level
            ME_ItemNodeUsed used = level.GetComponentInChildren<ME_ItemNodeUsed>();
            Assert.Equal("Item_TestCoin", used.prefabName);
            used.GetComponent<ItemNode>().scriptBurstItem.enabled = false;  // a blank stand-in reference; no runner in the editor
            used.transform.position = new Vector3(0, 1, 42);
            EventNode ev = new GameObject("Event").AddComponent<EventNode>();
            ev.iIndex = 7;
            ME_EventUsed events = used.gameObject.AddComponent<ME_EventUsed>();
            events.isStartHide = true;
            events.listEvent.Add(ev);
            // One step lets the newly added components run their start-up before serialising.
            EngineHost.Step();

            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Item");
            used.Serialize(doc, root);
            GameObject loaded = ME_ItemNodeUsed.Deserialize(root, new GameObject("Loaded"), 1.14f);
            Assert.Equal(new Vector3(0, 1, 42), loaded.transform.position);
            // The item sits at x = 0, which is read back as the middle road.
            Assert.Equal(ME_ItemNodeUsed.Enum_Road.Middle, loaded.GetComponent<ME_ItemNodeUsed>().road);
            ME_EventUsed back = loaded.GetComponent<ME_EventUsed>();
            Assert.True(back.isStartHide);
            // Assert.Same requires the very EventNode placed earlier, not a new object built from
            // the XML.
            Assert.Same(ev, back.listEvent.Single());
        }
    }
}
