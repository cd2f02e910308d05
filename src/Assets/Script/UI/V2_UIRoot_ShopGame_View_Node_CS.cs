/*
 * Handles one in-game shop item. InitData_ShopGame_View_Node_CS stores the owner view and the
 * item, then builds the icon and the price label from columns 5 and 6. Click_GouMai branches on
 * type_huobi: 1 deducts with JinBi_Cut, 2 checks attrGouYu and deducts, 3 starts a 福利礼包 payment,
 * and 4 does nothing. When the balance is short a payment flow runs, and its success callback
 * credits the currency and calls Click_GouMai again to retry with the new balance. A completed
 * purchase ends in CloseView.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class V2_UIRoot_ShopGame_View_Node_CS : MonoBehaviour
{

	private V2_UIRoot_ShopGame_View_CS v2_UIRoot_ShopGame_View_CS;

	public GameObject obj_Icon;
	public UISprite sprite_Key_icon;
	public UILabel label_miaoshu;
	public UILabel label_jiage;

	private int iValue_jiage;//该价格该写什么类型的价格
	private int type_huobi;//是 [钻石]/[金币]/[人民币]    （currencyType）

	private SomeCode.Enum_PayCodeType ID_SomeCode;
	private DaoJu_Node_33 daoju_node;
	private int iValue_ZuanShi;
	



	void Start()
	{
		
	}
	/// <summary>
	/// 加载数据
	/// </summary>
	/// <param name="v2_UIRoot_ShopGame_View_CS">商城界面.</param>
	/// <param name="node">Node.</param>
	public void InitData_ShopGame_View_Node_CS(V2_UIRoot_ShopGame_View_CS v2_UIRoot_ShopGame_View_CS,Read_Data_Node node)
	{
		this.v2_UIRoot_ShopGame_View_CS = v2_UIRoot_ShopGame_View_CS;
		daoju_node = node.daoJu_Node_33;
		//加载物品的图标
		label_miaoshu.text = node.daoJu_Node_33.text_miaoShu.Replace("\\n"," ");

		Transform icon_Trans =  dradevan.Tools.ConstTools.LoadNewPrefab("V2_Icon_Node",Enum_PrefabType.UI_V2,obj_Icon.transform);
		// The icon prefab is scaled to 0.8 to fit the slot.
		icon_Trans.localScale = new Vector3(0.8f,0.8f,1);
		icon_Trans.GetComponent<V2_Icon_Node_CS>().InitData_Icon_Node(node.daoJu_Node_33,1);


		// Resets the icon to 50x50, and case 3 then narrows it to 35.
		sprite_Key_icon.width = 50;
		sprite_Key_icon.height = 50;
		type_huobi = int.Parse(node.strStageStarData[5]);//该价格的类型是
		
		string str = string.Empty;
		switch(type_huobi)
		{
		case 1:
			sprite_Key_icon.spriteName = "jinbi";
			break;
		case 2:
			sprite_Key_icon.spriteName = "TB_baoshi";
			break;
		case 3:
			// Types 3 and 4 add the "元" suffix, so a price of 6 shows as "6元".
			str = "元";
			sprite_Key_icon.spriteName = "rmb";
			sprite_Key_icon.width = 35;
			break;
		case 4:
			str = "元";
			sprite_Key_icon.spriteName = "rmb";
			break;
		}

		iValue_jiage = int.Parse(node.strStageStarData[6]);//价格数值
		StringBuilder sb = new StringBuilder();
		sb.Append(iValue_jiage);
		sb.Append(str);
		label_jiage.text = sb.ToString();
	}

	/// <summary>
	/// 购买按钮
	/// </summary>
	public void Click_GouMai()
	{
		dradevan.Tools.Debug.Log("type_huobi: "+type_huobi+"   价格: "+iValue_jiage + "  5位数ID: "+daoju_node.itemId);
		switch(type_huobi)
		{
		case 1:
			// When JinBi_Cut returns false, the player is offered a 金币5000 purchase instead.
			if(GodBLL.publicData.JinBi_Cut(iValue_jiage))
			{
				///如果是扣游戏中的钱，不增加玩家对应的道具。直接使用道具都可以。
				///直接购买的是2烬火，5快速完成攻击，和带钻石购买的3，5
				GodBLL.publicData.Save_DaoJu_InGame(daoju_node.itemId);
				CloseView();
			}
			else
			{
				ClickAdd_MessageBox();
			}
			break;
		case 2:
			///钻石的的价格是需要消耗的价格，不直接增加玩家道具。
			///钻石不足时打开钻石购买。
			if(iValue_jiage<=GodBLL.publicData.attrGouYu)
			{
				// Deducts only after the balance check above, so this never asks for more than
				// attrGouYu.
				GodBLL.publicData.Change_Num_XiaoZuanShi(-iValue_jiage,true);

				GodBLL.publicData.Save_DaoJu_InGame(daoju_node.itemId);
				CloseView();
			}
			else
			{
				string str = string.Empty;
				// Fills ID_SomeCode, the prompt text and iValue_ZuanShi. iValue_ZuanShi is
				// credited if the payment succeeds.
				GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(iValue_jiage,ref ID_SomeCode,ref str,ref iValue_ZuanShi);
				dradevan.Tools.Debug.Log(ID_SomeCode+"  钻石不足  购买的钻石>>>>>>>>>>>>>>>>> "+iValue_ZuanShi);
				Transform confirmBoxTrans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close,str
				                                                              ,TiShi_GouMai,null);
				MessageBox.SetMessageBox_2(confirmBoxTrans,MessageBox.Enum_Word_Type.购买,MessageBox.Enum_Word_Type.None,MessageBox.Enum_Word_Type.中键背景);
			}
			break;
		case 3:
			///打开礼包支付，支付完成之后刷新数值，然后关闭界面
			PayALL.Pay_New_Give_LiBao(SomeCode.Enum_PayCodeType.福利礼包,new PayALL.CallBack(CallPayCallBack_29),true);
			break;
		case 4:
			break;
		}
		// Runs after every branch. Unity's Destroy takes effect at the end of the frame, so the
		// labels can still be updated after CloseView.
		if(v2_UIRoot_ShopGame_View_CS!=null)
		{
			//刷新金币钻石数量
			v2_UIRoot_ShopGame_View_CS.Draw_JinBi_ZuanShi();
		}
	}
	/// <summary>
	/// 关闭界面
	/// </summary>
	private void CloseView()
	{
		// OnCallBack_InGame fires only for types 1 and 2, so the 福利礼包 path closes without it.
		if(type_huobi == 1||type_huobi==2)
		{
			if(v2_UIRoot_ShopGame_View_CS.OnCallBack_InGame !=null)
			{
				v2_UIRoot_ShopGame_View_CS.OnCallBack_InGame();
				v2_UIRoot_ShopGame_View_CS.OnCallBack_InGame = null;
			}
		}
		// Closing through the owner also closes the background and resumes the game.
		v2_UIRoot_ShopGame_View_CS.Click_X();
	}
	
	/// <summary>
	/// 支付返回方法
	/// </summary>
	/// <param name="result">Result.</param>
	private void CallPayCallBack_29(List<object> list,Enum_PayResult result)
	{
		if(result == Enum_PayResult.Success)
		{
			if(GodBLL.ins.anchorRT!=null)
			{
				GodBLL.ins.anchorRT.DrawJinBi();//回来绘制金币
				GodBLL.ins.anchorRT.DrawGouYu();//回来绘制钻石
			}

			v2_UIRoot_ShopGame_View_CS.Draw_JinBi_ZuanShi();
			//关闭界面
			CloseView();
		}
	}
	/// <summary>
	/// 购买钻石
	/// </summary>
	private void TiShi_GouMai()
	{
		GodBLL.publicData.Click_Push_ZuanShi(ID_SomeCode,new PayALL.CallBack(CallPayCallBack_ZuanShi));
	}

	private void CallPayCallBack_ZuanShi(List<object> list,Enum_PayResult result)
	{
		if(result == Enum_PayResult.Success)
		{
			//为玩家的道具增加对应的数值
			GodBLL.publicData.Change_Num_XiaoZuanShi(iValue_ZuanShi,true);

			if(GodBLL.ins.anchorRT!=null)
			{
				GodBLL.ins.anchorRT.DrawGouYu();//回来绘制钻石
			}
			v2_UIRoot_ShopGame_View_CS.Draw_JinBi_ZuanShi();
			
			// Retries the purchase with the new balance. If the balance is still short, the
			// shortfall prompt appears again.
			Click_GouMai();//递归从新扣钱
		}
	}

	
	/// <summary>
	/// 开启提示框-扣除金币时候
	/// </summary>
	private void ClickAdd_MessageBox()
	{
		Transform confirmBoxTrans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close,"是否[00ff00]2元[-]购买[00ff00]5000金币[-]"
		                                                              ,Push_MessageBox,null);
		MessageBox.SetMessageBox_2(confirmBoxTrans,MessageBox.Enum_Word_Type.购买,MessageBox.Enum_Word_Type.None,MessageBox.Enum_Word_Type.中键背景);
	}
	/// <summary>
	/// 点击购物金币
	/// </summary>
	private void Push_MessageBox()
	{
		//提示消耗2快充值金币
		GodBLL.publicData.Click_Push_JinBi(SomeCode.Enum_PayCodeType.金币5000,new PayALL.CallBack(CallPayCallBack_JinBi));
	}

	private void CallPayCallBack_JinBi(List<object> list,Enum_PayResult result)
	{
		if(result == Enum_PayResult.Success)
		{
			//第三方已经确认成功，所以直接增加金币，不需要判断第三方发送返回的结果。
			GodBLL.publicData.is_popupLabel = true;//等回来刷新金币
			// The 5000 matches both the 金币5000 pay code and the prompt text.
			GodBLL.publicData.ChangeItemNum(dradevan.Item.Enum_ItemID.XiaoJinBi,5000);
			//购物结束、最后再尝试购买商品。
			Click_GouMai();
		}
	}

}
