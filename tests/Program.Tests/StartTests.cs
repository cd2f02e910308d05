/*
 * Runs the example's own scene from scratch and checks what the start sequence leaves behind. The
 * constructor starts the example server before each test. Each test builds the scene and runs 60
 * frames so that the loading root finishes, then checks PlayerPrefs, the UI under god.objUi, the
 * main menu and the quit box. The quit confirmation runs the example as a child process fed
 * commands on stdin.
 */
using System.Diagnostics;
using System.IO;
using dradevan.Tools;
using Example;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// The start (GodBLL → StartLoadingRoot → InitAwake/InitStart → StartGame) through the example's own scene.
    public class StartTests : GameTest
    {
        public StartTests() => Host.StartServer();           // as the example does before the scene

        /// <summary>
        /// PlayerPrefs keys are the enum member names.
        /// </summary>
        static string Key(Enum_PlayerPrefsKey k) => k.ToString();

        /// <summary>
        /// With no saved version, a stray key is wiped, the current version is written and the
        /// first hero choice opens. The loading root removes itself, and no main menu is built.
        /// </summary>
        [Fact]
        public void FirstRunWipesOldDataWritesTheVersionAndOpensTheFirstHeroChoice()
        {
            PlayerPrefs.SetInt("keyStage", 7);                       // left by an install without a version
            GodBLL god = Scene.Build();
            EngineHost.Run(60);
            Assert.False(PlayerPrefs.HasKey("keyStage"));
            Assert.Equal(ConstValue.version, PlayerPrefs.GetFloat(Key(Enum_PlayerPrefsKey.KeyVersion)));
            Assert.NotNull(god.objUi.transform.Find("V2_UIRoot_FirstSelectRole_View/FirstSelectRoot"));
            Assert.Null(GameObject.Find("God/StartLoadingRoot"));    // the loading screen removed itself
            Assert.Null(god.mainmenu);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>
        /// The second Scene.Build runs in the same test, on the prefs the first run left. The saved
        /// KeySelectRoleFirst sends it to the main menu, which shows the 1234 set on attrJinBi
        /// between the two builds.
        /// </summary>
        [Fact]
        public void ChoosingAHeroSavesItAndALaterRunOpensTheMainMenuWithTheCurrencies()
        {
            Scene.Build();
            EngineHost.Run(60);
            Host.Execute("click FirstSelectRole.ClickBox1");
            Host.Execute("click FirstSelectRole.ClickNext");
            Assert.True(PlayerPrefs.HasKey(Key(Enum_PlayerPrefsKey.KeySelectRoleFirst)));
            Assert.Equal((int)GodBLL.roleType_NSNS, PlayerPrefs.GetInt(Key(Enum_PlayerPrefsKey.KeySelectRoleFirst)));
            Assert.Equal(RoleData.NSNS_FormType.Lgn, GodBLL.formType_NSNS);                 // the trial form
            Assert.NotNull(Object.FindObjectOfType<BigLoadingBLL>());                       // on the way to the tutorial stage
            GodBLL.publicData.attrJinBi = 1234;

            GodBLL god = Scene.Build();                              // the game started again
            EngineHost.Run(60);
            Assert.NotNull(god.mainmenu);
            Assert.Equal("MainMenuRoot", god.mainmenu.name);
            Assert.Contains("label_jinbi \"1234\"", Host.Tree());
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>
        /// Escape brings up the quit box. No closes it again, and no quit is requested.
        /// </summary>
        [Fact]
        public void EscapeAsksBeforeQuittingAndNoGoesBack()
        {
            Scene.Build();
            EngineHost.Run(60);
            Host.Execute("key Escape");
            Assert.Contains("\"是否退出游戏？\"", Host.Tree());
            Host.Execute("click MessageBox.ClickButtonNo");
            Assert.DoesNotContain("是否退出游戏", Host.Tree());
            Assert.False(EngineHost.QuitRequested);
        }

        [Fact]
        public void ConfirmingTheQuitBoxEndsTheGame()
        {
            // QuitGame kills its process, so the example runs in one of its own
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
            { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            // The child reads the same prefs file as this test, so it starts from this test's
            // state.
            start.Environment["PLAYERPREFS_PATH"] = prefsFile;
            using Process p = Process.Start(start);
            // All commands are sent at once, one per line. The second tree and quit only run if
            // the process survives ClickButtonYes.
            p.StandardInput.WriteLine("run 60\nkey Escape\ntree\nclick MessageBox.ClickButtonYes\ntree\nquit");
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Contains("是否退出游戏", output);
            Assert.DoesNotContain("errors logged", output);        // it never got to its own end
        }
    }
}
