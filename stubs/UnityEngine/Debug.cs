// Stand-in for the Unity engine: UnityEngine.Debug, logs to the console with a level prefix. Host-facing:
// Debug.ErrorCount / Debug.LastError (LogError and LogException calls), Debug.Out (where Log/LogWarning go, default stdout).
using System;
using System.IO;
using System.Threading;

namespace UnityEngine
{
    public static class Debug
    {
        static int errorCount;
        public static int ErrorCount => errorCount;
        public static string LastError { get; private set; }
        public static TextWriter Out; // null: Console.Out

        public static void Log(object message) => (Out ?? Console.Out).WriteLine("[Log] " + message);
        public static void LogWarning(object message) => (Out ?? Console.Out).WriteLine("[Warning] " + message);
        public static void LogError(object message) => Error("[Error] " + message);
        public static void LogException(Exception e) => Error("[Exception] " + e);
        public static void Assert(bool condition) { if (!condition) Error("[Assert] Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Error("[Assert] " + message); }

        static void Error(string line)
        {
            Interlocked.Increment(ref errorCount);
            LastError = line;
            Console.Error.WriteLine(line);
        }
    }
}
