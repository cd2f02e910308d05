/*
 * Builds a list of selectable shop rows from GodBLL.publicData.Dic_ShangCheng_RMB_Data, shows a
 * detail panel (obj_Center) for the chosen row, and runs the purchase for that row's currency
 * type. Start loads the background and then builds the list; each kept row gets a
 * V2_UIRoot_ShangCheng_RMB_View_Node_CS keyed by its position in dic. A node's Click_Select calls
 * back into SelectOne, which stores the price, the amounts and enum_Type_HuoBi in fields.
 * Click_GouMai_Cnter reads those fields, so SelectOne must run first. Paid top-ups go through
 * Click_Push_ZuanShi and finish in CallPayCallBack_ZuanShi, which credits iValue_ZuanShi and then
 * calls GouMai_OK.
 */
using UnityEngine;
using System.Collections.Generic;

public class V2_UIRoot_ShangCheng_RMB_View_CS : MonoBehaviour
{
	public GameObject obj_Window;
	public GameObject obj_RT;
	public GameObject obj_Center;
	public UIScrollBar bar;

	private V2_UIRoot_BeiJing_CS beijing;
	/// <summary>
	/// Keys are 0..n-1 in the order of List_Data_ShangCheng_RMB, and they match each node's
	/// i_Index_Node. SelectOne depends on the keys having no gaps.
	/// </summary>
	private Dictionary<int,V2_UIRoot_ShangCheng_RMB_View_Node_CS> dic;//节点控件类
	private V2_UIRoot_ShangCheng_RMB_View_CS shangCheng_cs;

	public ViewAnimation scriptViewAnim;
	/// <summary>
	/// Holds only the rows that pass the filter in Init_Data_V2_UIRoot_Shop_View. A row's list
	/// index is also its dic key.
	/// </summary>
	private List<Read_Data_Node> List_Data_ShangCheng_RMB = new List<Read_Data_Node>(); //数据列表

	/// <summary>
	/// SelectOne casts iType into this enum. Nodes pass strStageStarData[5], so 1 maps to 金币, 2 to
	/// 钻石, 3 to 短信, 4 to 网银 and 0 to None.
	/// </summary>
	private enum Enum_Type_HuoBi
	{
		None,
		金币,
		钻石,
		短信,
		网银,
	}

	private Enum_Type_HuoBi enum_Type_HuoBi;
	public GameObject obj_zhekou;
	public UILabel label_zhekou;

	public UIGrid gridNodes;
	/// <summary>
	/// Refers to the panel of the last listed row whose column 7 is "2". It is hidden after a
	/// successful 钻石500 payment.
	/// </summary>
	private GameObject objBuyOnce;

	public UILabel label_name;
	public UILabel label_xiaohao;
	public UILabel lable_miaoshu;
	public UILabel label_youhui;
	public UISprite sprite_icon;
	public UISprite sprite_icon_bg;
	public UISprite sprite_key_icon;
	//返回事件
	public delegate void CallBack_Add();
	/// <summary>
	/// DestroyMyself invokes this callback and then clears it, so it runs at most once.
	/// </summary>
	public CallBack_Add OnCallBack_Add;		

	/// <summary>
	/// Set from column 6 in SelectOne. In the 钻石 case Get_Data_ZheKou can rewrite it by ref, so
	/// both the displayed price and the price later charged are the discounted value.
	/// </summary>
	private int i_JiaGe = 0;
	private int i_num_value = 0;
	private int i_num_value_youhui = 0;
	/// <summary>
	/// The amount credited when a payment callback succeeds. It is reset to 0 before each 钻石
	/// shortfall lookup.
	/// </summary>
	private int iValue_ZuanShi = 0;
	
	/// <summary>
	/// The pay code chosen in Click_GouMai_Cnter. TiShi_GouMai and CallPayCallBack_ZuanShi read it
	/// again later.
	/// </summary>
	private SomeCode.Enum_PayCodeType ID_SomeCode;
	private int ID_5 = 0;

	void Start()
	{
		// This is the component itself. It is handed to every node so that node's Click_Select can
		// reach SelectOne.
		shangCheng_cs = transform.GetComponent<V2_UIRoot_ShangCheng_RMB_View_CS>();
		// The detail panel stays hidden until a node is selected.
		obj_Center.SetActive(false);
		beijing = GodBLL.ins.Load_Public_BackGround(1, transform);
		beijing.Set_BeiJingGuang(false);
		beijing.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.粉红色题眉, true);
		Init_Data_V2_UIRoot_Shop_View();
		bar.value = 0;
		bar.barSize = 1;
	}

	/// <summary>
	/// 加载任务节点数据
	/// </summary>
	private void Init_Data_V2_UIRoot_Shop_View()
	{
		//清空任务编号逻辑类字典数据
		dic = new Dictionary<int, V2_UIRoot_ShangCheng_RMB_View_Node_CS>();
		dic.Clear();
		List_Data_ShangCheng_RMB.Clear();
		
		int numLength = GodBLL.publicData.Dic_ShangCheng_RMB_Data.Count;
		string Name = "V2_UIRoot_ShangCheng_RMB_View_Node";
		string starCode = "3";
		int iValue_Is_Open_System = 0;
		// Keys 1..Count are read in order and missing keys are skipped. For example, with keys
		// {1,2,4} Count is 3, so key 4 is never read.
		for(int i=1;i<numLength+1;i++)
		{
			Read_Data_Node node = null;
			if(GodBLL.publicData.Dic_ShangCheng_RMB_Data.TryGetValue(i,out node))
			{
				// When isHave_ZengSong is false, rows whose column 5 is 3 get column 4 set to "0".
				// Both the node and SelectOne then show no bonus. This edits the shared table row
				// in place.
				if(!dradevan.Tools.ConstValue.isHave_ZengSong)
				{
					iValue_Is_Open_System = int.Parse(node.strStageStarData[5]);
					if(iValue_Is_Open_System == 3)
					{
						node.strStageStarData[4] = "0";
					}
				}

				// A row with column 7 equal to "1" is always listed. A row with "2" is listed only
				// while isFirst_HuiKui returns true, and any other value is skipped. A row is also
				// dropped when Get_DaoJu_Node finds nothing for column 2.
				starCode = node.strStageStarData[7];
				if(starCode.Equals("1"))
				{
					int ID_5 = int.Parse(node.strStageStarData[2]);
					DaoJu_Node_33 daoju = GodBLL.publicData.Get_DaoJu_Node(ID_5);
					if(daoju!=null)
					{
						node.daoJu_Node_33 = daoju;
						List_Data_ShangCheng_RMB.Add(node);
					}
				}
				else if(starCode.Equals("2"))
				{
					if(GodBLL.ins.isFirst_HuiKui())
					{
						int ID_5 = int.Parse(node.strStageStarData[2]);
						DaoJu_Node_33 daoju = GodBLL.publicData.Get_DaoJu_Node(ID_5);
						if(daoju!=null)
						{
							node.daoJu_Node_33 = daoju;
							List_Data_ShangCheng_RMB.Add(node);
						}
					}
				}
			}
		}

		// If no row is kept, the method logs and returns, so no nodes are created and the grid is
		// not repositioned.
		if(List_Data_ShangCheng_RMB.Count == 0)
		{
			dradevan.Tools.Debug.LogError("货币商城数据读取btb错误");
			return;
		}
		dradevan.Tools.Debug.Log("货币商城数据====过滤后的长度====== "+List_Data_ShangCheng_RMB.Count);
		
		for(int i=0;i<List_Data_ShangCheng_RMB.Count;i++)
		{
			Transform panel = dradevan.Tools.ConstTools.LoadNewPrefab(Name,Enum_PrefabType.UI_V2,obj_Window.transform);
			panel.localScale = Vector3.one;
			panel.name = Name + "_" + i;

			V2_UIRoot_ShangCheng_RMB_View_Node_CS node_cs = panel.GetComponent<V2_UIRoot_ShangCheng_RMB_View_Node_CS>();
			// The loop index i becomes the node's i_Index_Node, and Click_Select hands it back to
			// SelectOne.
			node_cs.Init_V2_UIRoot_ShangCheng_View_Node(shangCheng_cs,i,List_Data_ShangCheng_RMB[i]);
			dic.Add(i,node_cs);

			starCode = List_Data_ShangCheng_RMB[i].strStageStarData[7];

			if(starCode.Equals("2"))
			{
				objBuyOnce = panel.gameObject;
			}
		}
		// Setting repositionNow makes the NGUI UIGrid lay out the new children on its next update.
		if(gridNodes!=null)
		{
			gridNodes.repositionNow = true;
		}
	}

	/// <summary>
	/// 选中单个
	/// </summary>
	/// <param name="index">Index.</param>
	public void SelectOne(int index,Read_Data_Node read_Data_Node,int iType)
	{
		// Turns on the selection frame for the matching index only and turns it off on every other
		// node.
		for(int i = 0; i < dic.Count; i++)
		{
			if(i == index)
			{
				dic[i].Set_Select_Kuang(true);
			}
			else
			{
				dic[i].Set_Select_Kuang(false);
			}
		}

		enum_Type_HuoBi = (Enum_Type_HuoBi) iType;

		// Column 6 is the price, column 3 the amount and column 4 the bonus. All three are parsed
		// again on every selection.
		i_JiaGe = int.Parse(read_Data_Node.strStageStarData[6]);
		i_num_value = int.Parse(read_Data_Node.strStageStarData[3]);
		i_num_value_youhui = int.Parse(read_Data_Node.strStageStarData[4]);

		// Resets the icon to 60x60 on each selection, because the 短信/网银 branch narrows it to 42.
		sprite_key_icon.width = 60;
		sprite_key_icon.height = 60;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string daojuName = read_Data_Node.daoJu_Node_33.textName;

		// Reset to black here because the 短信/网银 branch turns it white.
		label_name.color = Color.black;
		
		switch(enum_Type_HuoBi)
		{
		case Enum_Type_HuoBi.金币:
			sprite_key_icon.spriteName = "jinbi";
			label_xiaohao.text = i_JiaGe.ToString();
			lable_miaoshu.gameObject.SetActive(false);
			label_youhui.gameObject.SetActive(false);
			break;
		case Enum_Type_HuoBi.钻石:
			sprite_key_icon.spriteName = "TB_baoshi";

			///价格参与折扣
			///----------------
			bool iszhekou = false;
			string str_zhekou = string.Empty;
			Color color_Vlaue = Color.black;
			UILabel.Effect effect_Vlaue = UILabel.Effect.None;
			Color color_BianKuang = Color.black;
			// Get_Data_ZheKou fills the flag, the text and the styles through ref parameters and
			// may also change i_JiaGe.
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

			// This is NGUI colour markup: [rrggbb] starts a colour and [-] goes back to the
			// previous one. For example, a price of 10 and an amount of 500 produce
			// "[000000][1d2da7]10[-]钻石购买[3b9511]500[-]金币".
			sb.Append("[000000][1d2da7]");
			sb.Append(i_JiaGe);
			sb.Append("[-]钻石购买[3b9511]");
			sb.Append(i_num_value);
			sb.Append("[-]金币");
			lable_miaoshu.text = sb.ToString();
			// Empties the builder so the bonus text can reuse it.
			sb.Remove(0,sb.Length);
			// The bonus label is shown only for a positive bonus, and activeSelf then reflects
			// that choice.
			label_youhui.gameObject.SetActive(i_num_value_youhui>0);
			if(label_youhui.gameObject.activeSelf)
			{
				sb.Append("[000000]赠送：[3b9511]");
				sb.Append(i_num_value_youhui);
				sb.Append("[-]金币");
				label_youhui.color = Color.white;
				label_youhui.text = sb.ToString();
				sb.Remove(0,sb.Length);
			}
			break;
		case Enum_Type_HuoBi.短信:
		case Enum_Type_HuoBi.网银:
			obj_zhekou.SetActive(false);
			label_xiaohao.effectStyle = UILabel.Effect.None;//阴影文字
			label_xiaohao.color = Color.black;
				sprite_key_icon.spriteName = "rmb";
				label_xiaohao.text = i_JiaGe.ToString()+"元";
				
				sprite_key_icon.width = 42;
				sprite_key_icon.height = 60;

				sb.Append("[000000]价格：[1d2da7]");
				sb.Append(i_JiaGe);
				sb.Append("[-]元");
					lable_miaoshu.color = Color.white;
					lable_miaoshu.text = sb.ToString();
				sb.Remove(0,sb.Length);

				sb.Append("[000000][3b9511]");
				sb.Append(i_num_value);
				sb.Append("[-]钻石");
					label_name.color = Color.white;
					// Replaces the item's textName, so in these two cases label_name shows the 钻石
					// amount instead.
					daojuName = sb.ToString();
				sb.Remove(0,sb.Length);

				label_youhui.gameObject.SetActive(i_num_value_youhui>0);
				if(label_youhui.gameObject.activeSelf)
				{
					sb.Append("[000000]赠送：[3b9511]");
					sb.Append(i_num_value_youhui);
					sb.Append("[-]钻石");
					label_youhui.color = Color.white;
					label_youhui.text = sb.ToString();

					sb.Remove(0,sb.Length);
				}
				break;
		}
		sprite_icon.spriteName = read_Data_Node.daoJu_Node_33.iconName; 	
		sprite_icon_bg.spriteName = read_Data_Node.daoJu_Node_33.iconName_bg;
		label_name.text = daojuName;
		ID_5 = read_Data_Node.daoJu_Node_33.itemId;
		// The panel is activated before the popup animation starts.
		obj_Center.SetActive(true);
		//启动弹出动画
		scriptViewAnim.RunWithCallback(null);
	}
	/// <summary>
	/// 关闭
	/// </summary>
	public void Click_X()
	{
		// The background is closed before this window destroys itself and fires OnCallBack_Add.
		beijing.Click_X();
		DestroyMyself();
	}
	/// <summary>
	/// 关闭Cnter
	/// </summary>
	public void Click_Close_Cnter()
	{
		obj_Center.SetActive(false);
	}
	/// <summary>
	/// 购买Cnter
	/// </summary>
	public void Click_GouMai_Cnter()
	{
		// Hides the detail panel first. The 金币 case does nothing further.
		Click_Close_Cnter();
		
		switch(enum_Type_HuoBi)
		{
		case Enum_Type_HuoBi.金币:
			break;
		case Enum_Type_HuoBi.钻石:
			///发送钻石不够，打开第一个点钻石界面，并  将要打开第二个钻石界面界面。
			///类型传过去进行储存。

			dradevan.Tools.Debug.Log("需要钻石:"+i_JiaGe);
			iValue_ZuanShi = 0;
			// If attrGouYu covers the price, GouMai_OK deducts it straight away. Otherwise
			// Click_Get_ZuanShi_ID_SomeCode fills ID_SomeCode, the prompt text and iValue_ZuanShi,
			// and the prompt's OK button calls TiShi_GouMai.
			if(i_JiaGe<=GodBLL.publicData.attrGouYu)
			{
				GouMai_OK();
			}
			else
			{
				string str = string.Empty;
				GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(i_JiaGe,ref ID_SomeCode,ref str,ref iValue_ZuanShi);
				Transform confirmBoxTrans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close,str
				                                                              ,TiShi_GouMai,null);
				MessageBox.SetMessageBox_2(confirmBoxTrans,MessageBox.Enum_Word_Type.购买,MessageBox.Enum_Word_Type.None,MessageBox.Enum_Word_Type.中键背景);
			}
			break;
		case Enum_Type_HuoBi.短信:
		case Enum_Type_HuoBi.网银:
			dradevan.Tools.Debug.Log("RMB购买钻石:"+i_num_value+" 另外赠送:"+i_num_value_youhui);
				// The pay code is looked up by name. For example, i_num_value 500 gives "钻石500",
				// and the credited total includes the bonus, so 500 + 50 = 550.
				ID_SomeCode = SomeCode.StringCN_To_Enum("钻石"+i_num_value);
				iValue_ZuanShi = i_num_value+i_num_value_youhui;
				GodBLL.publicData.Click_Push_ZuanShi(ID_SomeCode,new PayALL.CallBack(CallPayCallBack_ZuanShi));//打开钻石界面
				break;
		}
	}

	private void TiShi_GouMai()
	{
		GodBLL.publicData.Click_Push_ZuanShi(ID_SomeCode,new PayALL.CallBack(CallPayCallBack_ZuanShi));
	}

	/// <summary>
	/// Only Success is handled. Any other result leaves balances and the list unchanged.
	/// </summary>
	private void CallPayCallBack_ZuanShi(List<object> list,Enum_PayResult result)
	{
		if(result == Enum_PayResult.Success)
		{
			// A paid 钻石500 code records SaveOnce_HuiKui, hides the column-7 "2" node and re-lays
			// the grid.
			if(ID_SomeCode == SomeCode.Enum_PayCodeType.钻石500)
			{
				GodBLL.ins.SaveOnce_HuiKui();
				if(objBuyOnce!=null)
				{
					objBuyOnce.SetActive(false);
				}
				if(gridNodes!=null)
				{
					gridNodes.repositionNow = true;
				}
			}


			// Credits the top-up before GouMai_OK runs. On the 钻石 path GouMai_OK then deducts
			// i_JiaGe, so one callback finishes the purchase. For example, price 120, balance 100
			// and top-up 200 give 300 and then 180.
			GodBLL.publicData.Change_Num_XiaoZuanShi(iValue_ZuanShi,true);

			if(GodBLL.ins.anchorRT!=null)
			{
				GodBLL.ins.anchorRT.DrawGouYu();
			}
			GouMai_OK();
		}
	}
	/// <summary>
	/// For 短信/网银 the 钻石 were already credited in the callback, so this method only redraws and
	/// closes the panel.
	/// </summary>
	private void GouMai_OK()
	{		
		switch(enum_Type_HuoBi)
		{
		case Enum_Type_HuoBi.金币:
			//等于钻石兑换金币。。没有单独的点击方式，无法调用本函数
			break;
		case Enum_Type_HuoBi.钻石:
			GodBLL.publicData.Change_Num_XiaoZuanShi(-i_JiaGe,true);
			// The flag is set before JinBi_Add adds the amount plus the bonus.
			GodBLL.publicData.is_popupLabel = true;
			GodBLL.publicData.JinBi_Add(i_num_value+i_num_value_youhui);
			break;
		case Enum_Type_HuoBi.短信:
		case Enum_Type_HuoBi.网银:
			break;
		}
		if(GodBLL.ins.anchorRT!=null)
		{
			GodBLL.ins.anchorRT.DrawGouYu();
			GodBLL.ins.anchorRT.DrawJinBi();
		}
		Click_Close_Cnter();
	}
    /// <summary>
    /// 自我销毁
    /// </summary>
    private void DestroyMyself()
    {
        //返回事件
        if (OnCallBack_Add != null)
        {
            OnCallBack_Add();
            // Cleared after the call so the callback cannot fire twice.
            OnCallBack_Add = null;
        }
        //窗体销毁
        if (gameObject)
        {
            Destroy(gameObject);
        }
    }
}
