/*
 * Shows the in-game shop window. Start loads background style 3, creates one node per
 * Dic_Shop_Game_Data row under obj_Middle, and displays attrJinBi and attrGouYu. Nodes call
 * Draw_JinBi_ZuanShi after purchases and Click_X to close, which also resumes the game.
 */
using UnityEngine;

public class V2_UIRoot_ShopGame_View_CS : MonoBehaviour
{
	/// <summary>
	/// A reference to this view, passed to every node. Nodes null-check it before refreshing the
	/// balances.
	/// </summary>
	public V2_UIRoot_ShopGame_View_CS v2_UIRoot_ShopGame_View_CS;

	public GameObject obj_Root_Parent;
	public GameObject obj_Middle;
	public UIScrollBar bar;

	private V2_UIRoot_BeiJing_CS beijing;

	public UILabel label_jinbi;
	public UILabel label_zuanshi;

	/// <summary>
	/// 商城刷新事件--在游戏中购买东西
	/// </summary>
	public delegate void CallBack_InGame();
	/// <summary>
	/// A node invokes this once after a type 1 or 2 purchase and then clears it.
	/// </summary>
	public CallBack_InGame OnCallBack_InGame;
	
	void Start()
	{
		beijing = GodBLL.ins.Load_Public_BackGround(3,obj_Root_Parent.transform);
		beijing.Set_Box(true);
		Init_Data_LieBiao();
		bar.value = 0;
		Draw_JinBi_ZuanShi();
	}
	/// <summary>
	/// 绘制金币和钻石
	/// </summary>
	public void Draw_JinBi_ZuanShi()
	{
		label_jinbi.text = GodBLL.publicData.attrJinBi.ToString();
		label_zuanshi.text = GodBLL.publicData.attrGouYu.ToString();
	}
	
	private void Init_Data_LieBiao()
	{
		string name = "V2_UIRoot_ShopGame_View_Node";
		// Keys 1..Count are read and missing keys are skipped. The "00" format names the nodes
		// "01", "02" and so on, while 12 stays "12".
		for(int i=1;i<=GodBLL.publicData.Dic_Shop_Game_Data.Count;i++)
		{
			
			Read_Data_Node data = null;
			if(GodBLL.publicData.Dic_Shop_Game_Data.TryGetValue(i,out data))
			{
				Transform panel = dradevan.Tools.ConstTools.LoadNewPrefab(name,Enum_PrefabType.UI_V2,obj_Middle.transform);
				
				panel.name = i.ToString("00");
				
				V2_UIRoot_ShopGame_View_Node_CS node_cs = panel.GetComponent<V2_UIRoot_ShopGame_View_Node_CS>();
				if(node_cs!=null)
				{
					node_cs.InitData_ShopGame_View_Node_CS(v2_UIRoot_ShopGame_View_CS,data);
				}
			}
		}
		UIGrid grid = obj_Middle.GetComponent<UIGrid>();
		if(grid!=null)
		{
			grid.repositionNow = true;
		}
	}

	/// <summary>
	/// 销毁自己
	/// </summary>
	public void Click_X()
	{
		if(beijing!=null)
		{
			beijing.Click_X();
		}
		// Resume is called on every close, whichever path led here.
		GameMainBLL.ins.Resume();//让游戏继续
		if(gameObject!=null)
		{
			Destroy(gameObject);
		}
	}

}
