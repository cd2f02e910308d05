using System.Collections.Generic;

/// <summary>
/// 启动过程的调试信息记录 (按顺序保存并输出)
/// </summary>
public class DebugInfoStr
{
    private static DebugInfoStr ins;
    public readonly List<string> listInfo = new List<string>();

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
        listInfo.Add(info);
        dradevan.Tools.Debug.Log("[DebugInfo] " + info);
    }
}
