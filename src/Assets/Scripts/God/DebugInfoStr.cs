/// <summary>
/// 启动过程的调试信息输出
/// </summary>
public class DebugInfoStr
{
    private static DebugInfoStr ins;

    /// <summary>
    /// Creates the single instance on the first call and returns it on every call after that.
    /// </summary>
    public static DebugInfoStr Singleton()
    {
        if (ins == null)
        {
            ins = new DebugInfoStr();
        }
        return ins;
    }

    public void AddDebugInfo(string info)
    {
        // Each message gets a "[DebugInfo] " prefix before going to the project's log.
        dradevan.Tools.Debug.Log("[DebugInfo] " + info);
    }
}
