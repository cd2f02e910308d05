using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// Each test starts from an empty scene and its own PlayerPrefs file.
    public abstract class GameTest : IDisposable
    {
        /// <summary>
        /// A fresh file per test keeps saved prefs from leaking between tests; Dispose deletes it.
        /// </summary>
        protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs_" + Guid.NewGuid().ToString("N") + ".txt");

        protected GameTest()
        {
            UnityEngine.PlayerPrefs.UseFile(prefsFile);
            UnityEngine.EngineHost.Reset();
            // Puts the game's statics back to their first recorded values before this test builds
            // anything.
            NewProcess();
        }

        // The game keeps its state in statics; each test starts with them as a new process has them.
        static List<(FieldInfo field, object value)> statics;

        protected static void NewProcess()
        {
            // The snapshot is taken once, on the first test, and reused for every later one.
            // Constants are skipped because they cannot be set, and open generic types because
            // their fields cannot be read.
            statics ??= typeof(GodBLL).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral).Select(f => (f, Copy(f.GetValue(null)))).ToList();
            foreach ((FieldInfo f, object value) in statics)
            {
                // Readonly fields cannot be reassigned, so arrays, lists and dictionaries are
                // refilled in place. A readonly field of any other type keeps what the last test
                // left in it.
                if (!f.IsInitOnly) f.SetValue(null, Copy(value));
                else if (f.GetValue(null) is Array array) Array.Copy((Array)value, array, array.Length);
                else if (f.GetValue(null) is IList list && value is IList old) { list.Clear(); foreach (object o in old) list.Add(o); }
                else if (f.GetValue(null) is IDictionary dict && value is IDictionary oldDict) { dict.Clear(); foreach (DictionaryEntry e in oldDict) dict[e.Key] = e.Value; }
            }
        }

        // collections are copied, so that what a test adds to them is gone for the next
        static object Copy(object value) =>
            (value is IList || value is IDictionary) && !value.GetType().IsArray ? Activator.CreateInstance(value.GetType(), value) :
            value is Array a ? a.Clone() : value;

        /// A returning player (version saved, first hero chosen, stages up to stageMax open) starts to the main menu.
        protected static GodBLL StartReturningPlayer(int stageMax = 1)
        {
            // The server is started here only when GAME_SERVER_URL is unset.
            if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null) Example.Host.StartServer();
            UnityEngine.PlayerPrefs.SetFloat(Enum_PlayerPrefsKey.KeyVersion.ToString(), dradevan.Tools.ConstValue.version);
            UnityEngine.PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeySelectRoleFirst.ToString(), 0);
            dradevan.Tools.ConstTools.SetPlayerPrefsState("keyStageMax", stageMax);
            GodBLL god = Example.Scene.Build();
            UnityEngine.EngineHost.Run(80);
            return god;
        }

        // a returning player (teaching done, star features seen) whose stages stand as `stars` ("id*n", 9 = open) enters the
        // game from the main menu: stage 1 at once while it has no stars, else the map, where `clicks` start a mode
        protected static GameMainBLL MapRun(string stars, int stageMax, params string[] clicks)
        {
            // Example: MapRun("1*3", 6) saves "1*3,101*0,1001*9". Entry 1001 is open only when
            // stageMax is over 5.
            UnityEngine.PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyStageStarSave.ToString(), stars + ",101*0,1001*" + (stageMax > 5 ? 9 : 0));
            // Marks star features 1 to 8 as already seen.
            for (int i = 1; i <= 8; i++) UnityEngine.PlayerPrefs.SetInt("Key_StarOpen_" + i, 1);
            UnityEngine.PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyFinishTeach.ToString(), 1);
            dradevan.Tools.ConstTools.SetPlayerPrefsState(Enum_PlayerPrefsKey.KeyTeach_RENWU.ToString(), 1);
            StartReturningPlayer(stageMax);
            Example.Host.Execute("click OneDayUiRoot.DestroyMyself");           // closes the 7-day login popup
            Example.Host.Execute("click V2_UIRoot_MainMenuView_CS.Click_EnterGame");
            UnityEngine.EngineHost.Run(70);
            foreach (string c in clicks) Example.Host.Execute("click " + c);
            UnityEngine.EngineHost.Run(300);
            Assert.Equal(Enum_GameState.Game_Running, GodBLL.gameState);
            return GameMainBLL.ins;
        }

        // the clicks that start stage id (in map slot id) from its node on the map and its start dialog
        protected static string[] StartStage(int id) =>
            new[] { "God/UI/NSNS109_SelectStageRoot/Map/SelectStage_02/Node " + id + "/StageNode_" + id, "V2_UIRoot_StageStart_View_CS.Click_StartGame" };

        protected static void RunUntil(Func<bool> done, int max = 3000)
        {
            // done is checked before each step, so nothing runs if it already holds. The assert
            // checks it once more after max frames.
            for (int i = 0; i < max && !done(); i++) UnityEngine.EngineHost.Step();
            Assert.True(done(), "not reached in " + max + " frames");
        }

        /// The newest live component of a type, as the player sees it on screen.
        protected static T Live<T>() where T : UnityEngine.Component =>
            UnityEngine.EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<T>()).LastOrDefault();

        public virtual void Dispose()
        {
            // Clears the engine world so no objects carry over to the next test.
            UnityEngine.EngineHost.Reset();
            if (File.Exists(prefsFile)) File.Delete(prefsFile);
        }
    }
}
