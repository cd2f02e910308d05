using UnityEngine;
using dradevan;
using dradevan.Item;

/// <summary>
/// 打开界面的时候出发 服务器的监听 如果存在补偿 则显示界面 反之 隐藏界面
/// </summary>
public class UI_FuWuQi_BuChang_CS : MonoBehaviour
{
    /// <summary>
    /// 左侧按钮显示的文本 砖石
    /// </summary>
    public UILabel label_zuanshi;
    /// <summary>
    /// 中间按钮显示的文本 金币
    /// </summary>
    public UILabel label_jinbi;
    /// <summary>
    /// 显示 服务器的提示文本
    /// </summary>
    public UILabel label_text;
    /// <summary>
    /// 砖石
    /// </summary>
    int iZuanShi = 0;
    /// <summary>
    /// 金币
    /// </summary>
    int iJinBi = 0;
    /// <summary>
    /// 按钮背景
    /// </summary>
    V2_UIRoot_BeiJing_CS beijing;
	// Use this for initialization
	void Start () {
	}

    #region 对外操作

    /// <summary>
    /// 初始化 来自于总界面
    /// </summary>
    /// <param name="str_text">提示文本</param>
    /// <param name="iZuanShi">砖石</param>
    /// <param name="iJinBi">金币</param>
    public void InitDataServer(string str_text, int iZuanShi, int iJinBi)
    {
        this.iZuanShi = iZuanShi;
        this.iJinBi = iJinBi;
        label_text.text = str_text;
        label_zuanshi.text = iZuanShi.ToString();
        label_jinbi.text = iJinBi.ToString();
        // The background is created here and closed in Click_OK, so Click_OK needs this to have
        // run first.
        beijing = GodBLL.ins.Load_Public_BackGround(5, transform);
        beijing.Set_Box(true);
    }

    /// <summary>
    /// 点击确定 领取补偿之后 将孩子删除
    /// </summary>
    public void Click_OK()
    {
        // Only positive amounts are granted. Zero leaves the stored totals untouched.
        if (iZuanShi > 0)
        {
            int iTrue_Zuanshi_add = 0;
            GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, iZuanShi, true, ref iTrue_Zuanshi_add);
        }
        if (iJinBi > 0)
        {
            GodBLL.publicData.JinBi_Add(iJinBi);
        }
        // Redraws the currency counters only when the runtime anchor exists.
        if (GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.DrawGouYu();
            GodBLL.ins.anchorRT.DrawJinBi();
        }
        // Closes the background before this panel is removed.
        beijing.Click_X();
        if (gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }
    #endregion
}
