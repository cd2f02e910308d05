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

        public virtual void Dispose()
        {
            UnityEngine.EngineHost.Reset();
            if (File.Exists(prefsFile)) File.Delete(prefsFile);
        }
    }
}
