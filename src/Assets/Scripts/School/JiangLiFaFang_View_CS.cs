/*
 * Shows the reward from the previous ranking period. Init_Data_JiangLiFaFang fills the labels and
 * loads the shared background, and ClickX closes that background and destroys the view.
 */
using UnityEngine;

public class JiangLiFaFang_View_CS : MonoBehaviour
{
    /// <summary>
    /// 0: 标题 1：上期奖池   2：奖励数量  
    /// </summary>
    public UILabel[] label_info;
    /// <summary>
    /// 管理背景图片
    /// </summary>
    private V2_UIRoot_BeiJing_CS beijing;

    void Start()
    {
     
    }

    /// <summary>
    /// 领取上期奖池
    /// </summary>
    /// <param name="result">奖池、奖励数量与排名数据</param>
    public void Init_Data_JiangLiFaFang(int[] result)
    {
        // result needs at least four entries: [0] goes to the pool label, [2] to the count label,
        // and [3] is the rank shown in the title.
        label_info[1].text = result[0].ToString();
        label_info[2].text = result[2].ToString();
        label_info[0].text = "您在上期排行榜的排名为:" + result[3].ToString();
        if(GodBLL.ins != null && GodBLL.ins.anchorRT != null)
        {
            GodBLL.ins.anchorRT.DrawGouYu();
        }
        beijing = GodBLL.ins.Load_Public_BackGround(5, transform);
        beijing.Set_Box(true);
    }

    public void ClickX()
    {
       
        // beijing is set only in Init_Data_JiangLiFaFang, so that method must run before this one.
        beijing.Click_X();
        Destroy(this.gameObject);
        
    }
}
