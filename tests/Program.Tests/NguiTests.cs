/*
 * Builds small NGUI object trees by hand, attaches the game's scripts and lets EngineHost advance
 * frames, then reads back scales, active flags, sprite names, positions and label settings. In the
 * popup test, one hidden template carries two scale tweens that call back into its GamePopupNode.
 * The copies that GamePopupBLL places under ListItem are followed through their open and close.
 * The other two tests set fields, step the engine and compare the result.
 */
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    // The NGUI screens' own scripts: the in-game popups (GamePopupBLL/GamePopupNode) open and close on their scale
    // tweens and show one after the other; FontColorLabel dresses its label from its style table.
    public class NguiTests : GameTest
    {
        /// <summary>
        /// Passing false to SetParent keeps the new object's local position, rotation and scale at
        /// their defaults under the parent, so positions read later are relative to it.
        /// </summary>
        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// Both tweens go on the same object. Only the one created with on set to true runs from
        /// the start, and each calls its named method on target when it finishes.
        /// </summary>
        static TweenScale Scale(GameObject go, Vector3 from, Vector3 to, float duration, MonoBehaviour target, string method, bool on)
        {
            var tw = go.AddComponent<TweenScale>();
            tw.from = from;
            tw.to = to;
            tw.duration = duration;
            tw.onFinished.Add(new EventDelegate(target, method)); // as the prefab wires it
            tw.enabled = on;
            return tw;
        }

        [Fact]
        public void MissionPopupsOpenCloseAndFollowOneAnother()
        {
            var god = new GameObject("GameRoot");
            var list = Child(god, "ListItem");
            var item = Child(god, "PopupItem");
            // The template stays inactive, so its own tween and node never run; only the copies
            // under ListItem are checked.
            item.SetActive(false);
            var node = item.AddComponent<GamePopupNode>();
            node.objParentEarnItem = Child(item, "EarnItem");
            node.objParentMissionFinish = Child(item, "MissionFinish");
            node.labelMissionTitle = Child(node.objParentMissionFinish, "Title").AddComponent<UILabel>();
            node.labelMissionValue = Child(node.objParentMissionFinish, "Value").AddComponent<UILabel>();
            node.tweenOpen = Scale(item, Vector3.zero, Vector3.one, 0.5f, node, "OnTweenOpenOver", true);
            node.tweenClose = Scale(item, Vector3.one, Vector3.zero, 0.5f, node, "OnTweenCloseOver", false);
            var bll = god.AddComponent<GamePopupBLL>();
            bll.transListItem = list.transform;
            bll.objBaseItem = item;

            // The static calls use the GamePopupBLL added to GameRoot above. Two popups become two
            // copies, and only the first of them is active.
            GamePopupBLL.AddMissionFinishPopup("任务完成", "跑了1000米");
            GamePopupBLL.AddMissionFinishPopup("任务完成", "收集100金币");
            Assert.Equal(2, list.transform.childCount);
            GameObject first = list.transform.GetChild(0).gameObject, second = list.transform.GetChild(1).gameObject;
            Assert.Equal("跑了1000米", first.GetComponent<GamePopupNode>().labelMissionValue.text);
            Assert.Equal("收集100金币", second.GetComponent<GamePopupNode>().labelMissionValue.text);
            Assert.True(first.activeSelf);
            Assert.False(second.activeSelf);

            // The open tween runs from 0 to 1 in 0.5 s, so halfway puts the scale near 0.5; the
            // range 0.3 to 0.7 allows for frame timing.
            EngineHost.Run(16); // about half of the opening
            float s = first.transform.localScale.x;
            Assert.InRange(s, 0.3f, 0.7f);
            // After 36 frames the open tween has ended and its callback has started the close, so
            // the scale is falling from 1 but is still above 0.5.
            EngineHost.Run(20); // opened; closing
            Assert.True(first.transform.localScale.x < 1f && first.transform.localScale.x > 0.5f);
            EngineHost.Run(30); // closed: gone, and the next one shows
            // Unity's overloaded == reports a destroyed object as null, which is how the closed
            // popup is seen to be gone.
            Assert.True(first == null);
            Assert.True(second.activeSelf);
            Assert.Equal(1, list.transform.childCount);
            // The second popup then runs its own open and close within the same span of frames.
            EngineHost.Run(70);
            Assert.True(second == null);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void NumToSpriteShowsDigitsInItsGrid()
        {
            var root = new GameObject("Num");
            var num = root.AddComponent<NumToSprite_CS>();
            var grid = Child(root, "Grid").AddComponent<UIGrid>();
            num.uSprite = new UISprite[4];
            // Filling from index 3 down makes the grid's first child, n0, the sprite stored at
            // uSprite[3].
            for (int i = 3; i >= 0; i--) num.uSprite[i] = Child(grid.gameObject, "n" + (3 - i)).AddComponent<UISprite>(); // [0] is the rightmost
            var unit = Child(root, "Unit").AddComponent<UISprite>();
            unit.width = 50;
            num.grid = grid;
            num.isGrid = true;
            num.objLastIndex = unit.gameObject;
            // A step lets the new components run their first frame before SetNum.
            EngineHost.Step();

            // 305 needs three sprites, so three children remain under the grid; digits fill from
            // [0] at the right, giving 5, 0, 3.
            num.SetNum(305, NumToSprite_CS.Enum_NumNameType._s);
            EngineHost.Step();

            Assert.Equal(3, grid.transform.childCount);
            Assert.Equal(new[] { "3_s", "0_s", "5_s" }, new[] { num.uSprite[2].spriteName, num.uSprite[1].spriteName, num.uSprite[0].spriteName });
            Assert.Equal(new Vector3(0, 0, 0), num.uSprite[2].transform.localPosition);
            Assert.Equal(new Vector3(40, 0, 0), num.uSprite[1].transform.localPosition);
            Assert.Equal(new Vector3(80, 0, 0), num.uSprite[0].transform.localPosition);
            // 150 is the last digit's x of 80, plus the unit sprite's width of 50, plus 20.
            Assert.Equal(80 + 50 + 20, unit.transform.localPosition.x);   // the unit sits after the last digit
        }

        [Fact]
        public void FontColorLabelStylesItsLabel()
        {
            var go = new GameObject("Label");
            // The object is inactive while the fields are set, so the script already sees type,
            // text and spacing when it first runs after activation.
            go.SetActive(false);
            var label = go.AddComponent<UILabel>();
            var style = go.AddComponent<FontColorLabel>();
            style.type = 1;                                       // 白 描黑
            style.labelText = FontColorLabel.Enum_LabelText.开始战斗;
            style.iLabelSpacing = 2;
            go.SetActive(true);
            EngineHost.Step();

            Assert.Equal("开始战斗", label.text);
            Assert.Equal(24, label.fontSize);
            Assert.Equal(2, label.spacingX);
            Assert.Equal(new Color(250 / 255f, 243 / 255f, 203 / 255f), label.color);
            Assert.Equal(UILabel.Effect.Shadow, label.effectStyle);
            Assert.Equal(UILabel.Overflow.ResizeFreely, label.overflowMethod);
            // Four characters at fontSize 24 plus spacingX 2 each gives 4 × 26 = 104.
            Assert.Equal(4 * (24 + 2), label.width);              // resized to its four characters
            Assert.False(label.applyGradient);
        }
    }
}
