/*
 * Draws one gift-pack row and handles its purchase. Init fills the name, the price text and the
 * pay code, and creates one icon per contained item. Click_GouMai starts payment with
 * Pay_CallBack. On success, Pay_CallBack redraws the currency and fires OnBuyXinShouTeHui once.
 */
using UnityEngine;
using static SomeCode;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class V2_UIRoot_LiBao_LieBiao_View_Node_CS : MonoBehaviour 
{
    public GameObject obj_Icons;

    public UIGrid grid;

    DaoJu_Node_33 node33;

    public delegate void BuyXinShouTeHui(GameObject obj);
    public BuyXinShouTeHui OnBuyXinShouTeHui;

    //礼包、钻石与金币数量 文本内容
    public UILabel label_text;
    public UILabel label_rmb;

    public UISprite sprite_bg;
    private Enum_PayCodeType someCode = Enum_PayCodeType.None;
    public void Init_Data_LiBao_LieBiao_View_Node(DaoJu_Node_33 node)
    {
		node33 = node;

        // id_libao and num_libao are read with the same index, so num_libao must have at least as
        // many entries.
        int iSize = node33.id_libao.Length;

        label_text.text = node33.textName;

        // The price comes from itemId's enum name, while the pay code below comes from textName.
        string strCode = ((Read_Data_33.Enum_ID_LiBao)node33.itemId).ToString();
        label_rmb.text = "超值优惠 现价" + ConstValue.strColor_green + SomeCode.GetPrice(SomeCode.StringCN_To_Enum(strCode)) + "[-]元";

        someCode = SomeCode.StringCN_To_Enum(node.textName);

        string strNode = "V2_Icon_Node";
        for (int i = 0; i < iSize; ++i)
        {
            // int.Parse throws on a non-numeric entry.
            int ID_5 = int.Parse(node33.id_libao[i]);
            DaoJu_Node_33 daoju = GodBLL.publicData.Get_DaoJu_Node(ID_5);

            Transform t = ConstTools.LoadNewPrefab(strNode, Enum_PrefabType.UI_V2, obj_Icons.transform);
            t.name = i.ToString("000");
            t.localScale = new Vector3(0.7f, 0.7f, 1f); 

            V2_Icon_Node_CS icon_Node = t.GetComponent<V2_Icon_Node_CS>();

            // Trial items pass the first '*'-separated part of roleType_level as a number.
            // Example: "3*x" gives 3.
            if (GodBLL.publicData.Is_In_ShiYong_ID_5(ID_5))
            {
                icon_Node.InitData_ChongKe_Node(int.Parse(daoju.roleType_level.Split('*')[0]), daoju, node33.num_libao[i]);
            }
            else if (ID_5 == 999)
            {
                // 和通行证金币是一样的 显示的时候 中间没有问号
                icon_Node.InitData_ChongKe_Node(node33.num_libao[i], daoju);
            }
            else
            {
                icon_Node.InitData_Icon_Node(daoju, node33.num_libao[i]);
            }
        }

        // Repositioned once, after every icon has been created.
        grid.repositionNow = true;
    }


    public void Click_GouMai()
    {
        Debug.Log(someCode);
        PayALL.Pay_New_Give_LiBao(someCode, Pay_CallBack, true);
    }

    private void Pay_CallBack(System.Collections.Generic.List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            GodBLL.ins.anchorRT.DrawGouYu();
            GodBLL.ins.anchorRT.DrawJinBi();

            if (OnBuyXinShouTeHui != null)
            {
                OnBuyXinShouTeHui(gameObject);
                // Cleared after use, so a second successful purchase does not hide the row again.
                OnBuyXinShouTeHui = null;
            }
        }
    }

	// Use this for initialization
	void Start () 
    {
	
	}
}
