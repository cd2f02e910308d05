/*
 * Customer-service panel that joins its fixed text lines into one label and closes on Click_X.
 */
using UnityEngine;

public class UI_KeFu_View_CS : MonoBehaviour
{
    public UILabel label_text;

    private string[] textKeFu = new string[]
    {
        "如遇到任何计费问题或游戏中的错误",
        "请联系客服，我们会帮助您解决",
        "[00ffff](建议优先使用QQ或邮件形式发送\n客服电话比较繁忙，联系方式如下)[-]",
        "客服QQ：10000001",
        "客服邮箱：service@gamestudio.example",
        "官方QQ群：10000002",
        "客服电话：10000000000[00ffff](9:30-18:00)[-]",
        "感谢您支持我们的运营团队"
    };

    void Start()
    {
        string str = string.Empty;
        // Each line gets a trailing newline, including the last. The [rrggbb]...[-] parts are NGUI
        // color tags.
        for (int i = 0; i < textKeFu.Length; i++)
        {
            str += textKeFu[i] + "\n";
        }
        label_text.text = str;
    }
    public void Click_X()
    {
        if (this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }
}
