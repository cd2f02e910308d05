/*
 * Drives the small shop page in one of two modes, chosen by isView_JinBi before InitShangChengData
 * is called. In gold mode it widens the clip region and copies GodBLL.ins.ShangCheng_JinBi_Data
 * into a local list, without building any nodes. In diamond mode it refills the static
 * ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng with enabled rows. It then sets up the one-time
 * offer banner in Init_Show_HuiKui and rebuilds one ShangCheng_Node per row in Init_Show_Node.
 * Purchases come back through Refresh_IsFirst_ShouChong or a full rebuild, and Click_Key and
 * DestroyMyself close the page and clear the shared list.
 */
using UnityEngine;
using dradevan.Tools;
using static SomeCode;
using System.Collections.Generic;
using dradevan.Item;
/// <summary>
/// 页面 商城小图标
/// </summary>
public class ShangCheng_Small_UIRoot_CS : MonoBehaviour {

	public GameObject objParent2 ;

    /// <summary>
    /// Handed to every node in Init_Show_Node as its owner. Nodes read isFirst_ShouChong and call
    /// Refresh_IsFirst_ShouChong through it, so it must reference a live small shop.
    /// </summary>
    public ShangCheng_Small_UIRoot_CS shangcheng_cs;

	public UILabel labe_rmb;
	public UILabel label_zuanshi_huikui;

		public GameObject objTittle2;

		public UIPanel panel_Middle;

	[HideInInspector]
	public bool isFirst_ShouChong = false;
	[HideInInspector]
	public bool isOnly_Show_GouMai = false;

    [HideInInspector]
    public bool isView_JinBi = false;

    /// <summary>
    /// Each row holds clip offset x, y and clip width, height. Row 0 is used while the one-time
    /// banner is shown; row 1 is used without it and in gold mode.
    /// </summary>
    int[,] clip_rect = new int[,]{
        {0,-116,1080,460},
        {0,-15,1080,660}
};
    int iValue_num;
	int iValue_rmb;

	List<ShangCheng_Node> List_node_cs = new List<ShangCheng_Node>();
    Enum_ShangChengType type;
    public CallBackShangCheng OnCallBackShangCheng;

    public enum Enum_ShangChengType { 
        None=0,
        游戏运行界面,
        其他静态界面,
        长度数量
    }

    public delegate void CallBackShangCheng();

    /// <summary>
    /// Static, so it is shared by all instances. It is not cleared in DestroyMyself and therefore
    /// runs on each close.
    /// </summary>
    public static CallBackShangCheng OnCallBack_OnDestroy_Once = null; 

    /// <summary>
    /// 商城-金币数据
    /// </summary>
    List<string[]> List_Data_ShangCheng_JinBi = new List<string[]>();

	void Start () {
	}

    /// <summary>
    /// Y position of the first node: 215 when the banner is hidden, 0 when it is shown. Each
    /// following node sits 200 lower.
    /// </summary>
    int off_y = 0;
   
    public void InitShangChengData(Enum_ShangChengType type) {
        this.type = type; 

        if (isView_JinBi) {
            off_y = 215;
            panel_Middle.clipOffset = new Vector2(  clip_rect[1, 0] , clip_rect[1, 1]);
            panel_Middle.baseClipRegion = new Vector4(0f, 0f, clip_rect[1, 2], clip_rect[1, 3]);
            panel_Middle.Refresh();

            List_Data_ShangCheng_JinBi.Clear();
            for (int i = 0; i <GodBLL.ins.ShangCheng_JinBi_Data.GetLength(0); i++) {
                string[] arr = new string[GodBLL.ins.ShangCheng_JinBi_Data.GetLength(1)];
                for (int j = 0; j < GodBLL.ins.ShangCheng_JinBi_Data.GetLength(1); j++) {
                    arr[j] = GodBLL.ins.ShangCheng_JinBi_Data[i, j];
                }
                List_Data_ShangCheng_JinBi.Add(arr);
            }



            string strlog = "DaoJuLine new 6 jinbi";
            int len = List_Data_ShangCheng_JinBi.Count;
            ConstTools.Log("金币小商城---len: " + len);

        } else {
            
            isFirst_ShouChong = GodBLL.ins.isFirst_ShouChong();
            dradevan.Tools.Debug.LogError("是否首次充值: " + isFirst_ShouChong);
            ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng.Clear();
            // Starts at row 1 because row 0 holds the one-time offer read by Init_Show_HuiKui.
            // Only rows whose column 5 is "1" are listed.
            for (int i = 1; i < GodBLL.ins.ShangCheng_ZuanShi_Data.GetLength(0); i++) {
                if (GodBLL.ins.ShangCheng_ZuanShi_Data[i, 5].Equals("1")) {

                    string[] arr = new string[GodBLL.ins.ShangCheng_ZuanShi_Data.GetLength(1)];
                    for (int j = 0; j < GodBLL.ins.ShangCheng_ZuanShi_Data.GetLength(1); j++) {
                        arr[j] = GodBLL.ins.ShangCheng_ZuanShi_Data[i, j];
                    }
                    ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng.Add(arr);
                }
            }
            // Init_Show_HuiKui must run first because it sets off_y, which Init_Show_Node uses for
            // node positions.
            Init_Show_HuiKui();
            Init_Show_Node();
            dradevan.Tools.Debug.LogError("显示回馈:" + isOnly_Show_GouMai + "  显示首充: " + isFirst_ShouChong + "    钻石:" +
                         iValue_num + "  RMB:" + iValue_rmb);
        }
	  
	}

	public void Init_Show_HuiKui(){
			isOnly_Show_GouMai = GodBLL.ins.isFirst_HuiKui();//是否显示回馈
		objTittle2.SetActive(isOnly_Show_GouMai);

		panel_Middle.transform.localPosition = Vector3.zero;
		if (isOnly_Show_GouMai) {

			// From row 0, column 3 is the diamonds granted and column 2 is the price shown.
			iValue_num = int.Parse(GodBLL.ins.ShangCheng_ZuanShi_Data[0, 3]);
			label_zuanshi_huikui.text =  iValue_num.ToString ();
			iValue_rmb = int.Parse(GodBLL.ins.ShangCheng_ZuanShi_Data[0, 2]);
            labe_rmb.text = iValue_rmb.ToString();

                off_y = 0;
                panel_Middle.clipOffset = new Vector2(  clip_rect[0, 0], clip_rect[0, 1]);
                panel_Middle.baseClipRegion = new Vector4(0f, 0f, clip_rect[0, 2], clip_rect[0, 3]);
                panel_Middle.Refresh();

		} else {
                off_y = 215;
                panel_Middle.clipOffset = new Vector2(  clip_rect[1, 0], clip_rect[1, 1]);
                panel_Middle.baseClipRegion = new Vector4(0f, 0f, clip_rect[1, 2], clip_rect[1, 3]);
                panel_Middle.Refresh();
        }
		dradevan.Tools.Debug.LogError ("  一次购买: " + isOnly_Show_GouMai);
	}

	void Init_Show_Node(){
        string str_test = "DaoJuLine new 5 zuanshi";
        int len = ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng.Count;
		List_node_cs.Clear (); 
        // Children are removed from the last backwards with DestroyImmediate, so the remaining
        // indices stay valid during the loop.
        for (int i = objParent2.transform.childCount - 1; i >= 0; i--) {
			DestroyImmediate (objParent2.transform.GetChild (i).gameObject);
		}
		for (int i = 0; i < len; i++) {
				UnityEngine.Transform trans = ConstTools.LoadNewPrefab (str_test, Enum_PrefabType.UI, objParent2.transform);
				// Example: with off_y 215, node 0 sits at 215, node 1 at 15 and node 2 at -185.
				trans.localPosition = new Vector3 (0, off_y- i * 200, 0);
				trans.localScale = Vector3.one;
				trans.name = "shangcheng_" + i;
				ShangCheng_Node cs = trans.GetComponent<ShangCheng_Node> ();
				cs.index = i;
                cs.InitShangChengNode(shangcheng_cs);
				List_node_cs.Add (cs);
		}
	}
		public  void Refresh_IsFirst_ShouChong(){
		isFirst_ShouChong = GodBLL.ins.isFirst_ShouChong();
		dradevan.Tools.Debug.LogError ("首次充值: " + isFirst_ShouChong);
        int len = List_node_cs.Count;
        for (int i = 0; i < len; i++) {
            // Recomputes each node's total with the re-read flag. Nodes built by Init_Show_Node
            // have shangcheng_cs set, so ZuanShi_Num can read the owner.
            List_node_cs[i].ZuanShi_Num();
        }
	}

    /// <summary>
    /// 回馈 购买
    /// </summary>
	public void Click_GouMai(){

                dradevan.Tools.Debug.Log( "  钻石:" + iValue_num + "  RMB:" + iValue_rmb);


        switch (type) {
            case Enum_ShangChengType.游戏运行界面: break;
            case Enum_ShangChengType.其他静态界面:
                break;
        }

                // The one-time offer is charged with the 钻石500 code whatever the type is. The
                // amount credited is iValue_num from row 0.
                PayALL.Pay_New_ZuanShi(Enum_PayCodeType.钻石500, CallPayCallBack, null);
    }

    void CallPayCallBack(List<object> list, Enum_PayResult result) {
        if (result == Enum_PayResult.Success) {
            //给钻石
            int back = 0;
            GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, iValue_num, true, ref back);
            // Saved before Init_Show_HuiKui and Init_Show_Node run, so their re-read of
            // isFirst_HuiKui() sees the purchase and the banner and node layout are redone.
            GodBLL.ins.SaveOnce_HuiKui();
            if (GodBLL.ins.anchorRT != null) {
                GodBLL.ins.anchorRT.DrawGouYu();
            }
            Init_Show_HuiKui();
            Init_Show_Node();
        } else {
            dradevan.Tools.Debug.Log("---------------钻石-购买失败");
        }
    }

	public void Click_Key(){  
        switch (type) { 
            case Enum_ShangChengType.游戏运行界面:
                break;
            case Enum_ShangChengType.其他静态界面:
                break;
        }

        // This per-instance callback runs before destruction; DestroyMyself then clears it.
        if (OnCallBackShangCheng != null) {
            OnCallBackShangCheng();
        }

        DestroyMyself();
	}

    public void DestroyMyself() { 
        // Unity's overloaded bool check is false once the object is destroyed, so a repeated call
        // does nothing.
        if (gameObject) {
            if (OnCallBack_OnDestroy_Once != null) {
                OnCallBack_OnDestroy_Once();//每次关闭之后调用
            }
            
                DestroyImmediate (gameObject);
            // Cleared because the list is static and shared with the nodes and the big shop.
            ShangCheng_Big_UIRoot_CS.List_Data_ShangCheng.Clear();

            OnCallBackShangCheng = null;
        }
    }

 

}
