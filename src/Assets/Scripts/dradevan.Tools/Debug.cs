/*
 * Forwards Log, LogWarning and LogError unchanged to UnityEngine.Debug, so files that alias Debug
 * to this class keep the same calls and the same output.
 */
namespace dradevan.Tools
{
    /// <summary>
    /// 游戏自己的日志入口 (using Debug = dradevan.Tools.Debug;), 交给 UnityEngine.Debug 输出
    /// </summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            UnityEngine.Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            UnityEngine.Debug.LogError(message);
        }
    }
}
