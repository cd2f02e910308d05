/*
 * Shows one purchasable row in the shop list. Init_V2_UIRoot_ShangCheng_View_Node reads the row's
 * item and its strStageStarData columns to set the icon, amount, price style and bonus badge, and
 * stores the owner view and the row index. Click_Select passes the index, the row and the type
 * column back to the owner's SelectOne, which handles highlighting and buying.
 */
using UnityEngine;
/// <summary>
/// 商城界面的节点
/// </summary>
public class V2_UIRoot_ShangCheng_RMB_View_Node_CS : MonoBehaviour 
{
    //-------public------
   
    public GameObject obj_Kuang;
    public UILabel label_num;
    public UILabel label_xiaohao;
    public UISprite sprite_icon;
	public UISprite sprite_icon_bg;
	public UISprite sprite_icon_bg2;
	public UISprite sprite_xiaohao;
	public GameObject obj_youhui;
	public UILabel label_youhui;
    
    [HideInInspector]
	public bool isOpened;
    //-------public------
	private V2_UIRoot_ShangCheng_RMB_View_CS shangcheng_node_cs;
	[HideInInspector]
	public int i_Index_Node;
	
	private DaoJu_Node_33 node;

	private int ID_5 = 0;
	private int i_JiaGe = 0;
	/// <summary>
	/// Comes from column 5. Value 1 shows 金币 pricing, 2 shows 钻石 pricing with any discount applied,
	/// and any other value shows a price in 元.
	/// </summary>
	private int i_Type = 0;
	private int i_num_value = 0;//价格
	private int i_num_jiacheng = 0;//赠送的钻石
	
	private Read_Data_Node read_Data_Node;

	public UILabel label_zhekou;
	public GameObject obj_zhekou;
	

    void Start()
    {

    }
    public void Init_V2_UIRoot_ShangCheng_View_Node(V2_UIRoot_ShangCheng_RMB_View_CS shangcheng_node_cs,int index,Read_Data_Node read_Data_Node)
    { 
		this.shangcheng_node_cs = shangcheng_node_cs;
		i_Index_Node = index;
		this.read_Data_Node = read_Data_Node;
        node               = read_Data_Node.daoJu_Node_33;
		ID_5			   = node.itemId;
        sprite_icon.spriteName = node.iconName; 	
		sprite_icon_bg.spriteName = node.iconName_bg;
		sprite_icon_bg2.spriteName = GodBLL.ins.LoadIconBg(node.iconName_bg);

		i_Type			= int.Parse(read_Data_Node.strStageStarData[5]);
		i_JiaGe			= int.Parse(read_Data_Node.strStageStarData[6]);
		i_num_value		= int.Parse(read_Data_Node.strStageStarData[3]);

		label_num.text = i_num_value.ToString();

		if(i_Type == 1)
		{
			sprite_xiaohao.spriteName = "jinbi";
			label_xiaohao.text = i_JiaGe.ToString();
		}
		else if(i_Type == 2)
		{
			sprite_xiaohao.spriteName = "TB_baoshi";
			///价格参与折扣
			///----------------
			bool iszhekou = false;
			string str_zhekou = string.Empty;
			Color color_Vlaue = Color.black;
			UILabel.Effect effect_Vlaue = UILabel.Effect.None;
			Color color_BianKuang = Color.black;
			// As in the owner, Get_Data_ZheKou can rewrite i_JiaGe by ref. Here that only changes
			// the displayed price.
			GodBLL.ins.Get_Data_ZheKou(ref iszhekou,ref str_zhekou,ref i_JiaGe,ref color_Vlaue,ref effect_Vlaue,ref color_BianKuang);
			if(iszhekou)
			{
				label_zhekou.text = str_zhekou;
			}
			obj_zhekou.SetActive(iszhekou);
			label_xiaohao.effectStyle = effect_Vlaue;
			label_xiaohao.effectColor = color_BianKuang;
			label_xiaohao.color = color_Vlaue;
			///----------------//
			label_xiaohao.text = i_JiaGe.ToString();
		}
		else
		{
			sprite_xiaohao.spriteName = "rmb";
			label_xiaohao.text = i_JiaGe.ToString()+"元";
			
			// The rmb sprite is sized 33x47 in this branch only.
			sprite_xiaohao.width = 33;
			sprite_xiaohao.height = 47;
		}

		string str_add = read_Data_Node.strStageStarData[4];
		// A value of "k", an empty value, null or "0" hides the badge, and anything else is parsed
		// as the bonus. The owner may already have forced this column to "0".
		if(str_add.Equals("k")||string.IsNullOrEmpty(str_add)||str_add.Equals("0"))
		{
			obj_youhui.SetActive(false);
		}
		else
		{
			i_num_jiacheng = int.Parse(str_add);
			obj_youhui.SetActive(true);
			// The "\n" puts the bonus number on a second line under "送".
			label_youhui.text = "送\n"+str_add;
		}
        // Every node starts with its selection frame off.
        Set_Select_Kuang(false);
    }

   
    public void Set_Select_Kuang(bool b)
    {
        obj_Kuang.SetActive(b); 
    }
	/// <summary>
	/// 选择之后 点击确认
	/// </summary>
	public void Click_Select()
	{
		// The owner highlights this node and fills its detail panel from the same row.
		shangcheng_node_cs.SelectOne(i_Index_Node,read_Data_Node,i_Type);
	}

	private void PushView()
	{
		// Starts a 金币5000 payment, and CallBack_JinBi adds 5000 on success.
		GodBLL.publicData.Click_Push_JinBi(SomeCode.Enum_PayCodeType.金币5000,new PayALL.CallBack(CallBack_JinBi));
	}

	private void CallBack_JinBi(System.Collections.Generic.List<object> list,Enum_PayResult result)
	{
			if(result == Enum_PayResult.Success)
			{
				//第三方已经确认成功，所以直接增加金币，不需要判断第三方发送返回的结果。
				GodBLL.publicData.JinBi_Add(5000);
				GodBLL.ins.anchorRT.DrawJinBi();
			}
	}



}
