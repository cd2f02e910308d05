/*
 * A single shared filter: it keeps only letters and digits, lowercases them invariantly, then
 * checks for any listed word as a substring. Any hit gives true.
 */
using System.Collections.Generic;
using System.Text;

// 敏感词过滤：名字去掉空白和符号、转小写后，含有词表中的任何一个词就不能用
public class CensorWorldFilter
{
    private static CensorWorldFilter ins = null;
    public static CensorWorldFilter singleton()
    {
        if (ins == null)
            ins = new CensorWorldFilter();
        return ins;
    }

    private readonly List<string> words = new List<string>
    {
        "fuck", "shit", "bitch", "asshole", "cunt", "dick", "nigger", "admin", "gm", "客服", "官方", "管理员",
        "操你", "草你", "艹", "妈的", "他妈", "傻逼", "煞笔", "sb", "装逼", "贱人", "婊子", "鸡巴", "屌", "滚蛋", "去死",
        "色情", "黄色", "裸体", "做爱", "强奸", "赌博", "毒品", "冰毒", "海洛因", "枪支",
    };

    public bool hasCensorWorld(string str)
    {
        // Null or empty names pass.
        if (string.IsNullOrEmpty(str))
            return false;
        StringBuilder sb = new StringBuilder(str.Length);
        foreach (char c in str)
        {
            // Example: "A d-min" becomes "admin" and matches.
            if (char.IsLetterOrDigit(c))
                sb.Append(char.ToLowerInvariant(c));
        }
        string name = sb.ToString();
        foreach (string word in words)
        {
            if (name.Contains(word))
                return true;
        }
        return false;
    }
}
