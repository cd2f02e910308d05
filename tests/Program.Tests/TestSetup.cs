using System;
using System.IO;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Program.Tests
{
    /// Each test starts from an empty scene and its own PlayerPrefs file.
    public abstract class GameTest : IDisposable
    {
        protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs_" + Guid.NewGuid().ToString("N") + ".txt");

        protected GameTest()
        {
            UnityEngine.PlayerPrefs.UseFile(prefsFile);
            UnityEngine.EngineHost.Reset();
            MessageBox.isShow = false;       // a box left open by an earlier test
        }

        /// A returning player (version saved, first hero chosen, stages up to stageMax open) starts to the main menu.
        protected static GodBLL StartReturningPlayer(int stageMax = 1)
        {
            if (Environment.GetEnvironmentVariable("GAME_SERVER_URL") == null) Example.Host.StartServer();
            UnityEngine.PlayerPrefs.SetFloat(Enum_PlayerPrefsKey.KeyVersion.ToString(), dradevan.Tools.ConstValue.version);
            UnityEngine.PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeySelectRoleFirst.ToString(), 0);
            dradevan.Tools.ConstTools.SetPlayerPrefsState("keyStageMax", stageMax);
            GodBLL god = Example.Scene.Build();
            UnityEngine.EngineHost.Run(80);
            return god;
        }

        public virtual void Dispose()
        {
            UnityEngine.EngineHost.Reset();
            if (File.Exists(prefsFile)) File.Delete(prefsFile);
        }
    }
}
