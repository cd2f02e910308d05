/*
 * Draws one reward item cell: icon, background, a second background derived from the first, the
 * count, and a check mark. Init_Data_Sign_Node also stores the index, ID and count and moves the
 * cell. The settlement variant only draws. FinishedCall fires OnCallBackAccountSign at most once.
 */
using UnityEngine;

public class V2_UIRoot_JieSuan_ShouShi_Node_CS : MonoBehaviour 
{
    public GameObject obj_gou;
    public UISprite sprite_bg;
    public UISprite sprite_icon;
    public UISprite sprite_bg2;
    public UILabel label_num;
   
    [HideInInspector]
    public int index_order_sign;

	[HideInInspector]
    public int ID_5;
    [HideInInspector]
    public int num;
    //是否已经被选取了 用来画打钩的
    [HideInInspector]
    public bool isGeted;

    public GameObject obj_zhedang;//超前的奖励道具

    public delegate void CallBackAccountSign();
    public CallBackAccountSign OnCallBackAccountSign;

    // Use this for initialization
	void Start () 
    {
	
	}

    // 初始化 奖励道具Node中的数据
    public void Init_Data_Sign_Node(int index, Vector3 v3, int ID_5, int num, bool b)
    {
        this.index_order_sign = index;
        this.ID_5 = ID_5;
        this.num = num;

        transform.localPosition = v3;

        sprite_icon.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName(ID_5);
        sprite_bg.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName_bg(ID_5);

        // Derived from sprite_bg's name, so sprite_bg must be set first.
        sprite_bg2.spriteName = GodBLL.ins.LoadIconBg(sprite_bg.spriteName);

        label_num.text = num.ToString();

        this.Set_Gou(b);
    }

    /// <summary>
    /// Keeps isGeted in step with the visible check mark.
    /// </summary>
    public void Set_Gou(bool b)
    {
        this.isGeted = b;
        obj_gou.SetActive(b);
    }

    //结算  奖励道具Node数据
    public void Init_Data_Sign_Node_Account(int ID_5, int num, bool b)
    {
        sprite_icon.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName(ID_5);
        sprite_bg.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName_bg(ID_5);

        sprite_bg2.spriteName = GodBLL.ins.LoadIconBg(sprite_bg.spriteName);

        label_num.text = num.ToString();
        // Shows the check mark without updating isGeted.
        obj_gou.SetActive(b);
    }

    public void FinishedCall()
    {
        if(OnCallBackAccountSign != null)
        {
            OnCallBackAccountSign();
            // Cleared after invoking, so later calls do nothing until a new callback is assigned.
            OnCallBackAccountSign = null;
        }
    }
}
