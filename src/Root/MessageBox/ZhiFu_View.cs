/*
 * Fills a payment dialog with the name and price of one pay-code item, then shows or hides the
 * dialog's own GameObject. InitData_ZhiFu stores the code, looks up its price in SomeCode.arrRMB
 * using the enum's integer value, writes green-tagged labels and activates the object. ClickX and
 * ClickOK both just deactivate it.
 */
using UnityEngine;
using dradevan;
using dradevan.Tools;

public class ZhiFu_View : MonoBehaviour {
    public UILabel label_mingCheng;
    public UILabel label_gongYingShang;
    public UILabel label_shangPin;
    public UILabel label_jiaGe;
    public UILabel label_shuLiang;
    public UILabel label_zhiFuJinE;

    int ID;//支付 编号
    int jiaGe;//支付 价格
    string shangPin;//商品名称

    SomeCode.Enum_PayCodeType ID_SomeCode = SomeCode.Enum_PayCodeType.冲关大礼包;
    // Use this for initialization
    void Start () {
		
	}
	
	/// <summary>
    /// 支付界面的 初始化： 商品的信息
	/// </summary>
	/// <param name="ID_SomeCode"></param>
	public void InitData_ZhiFu(SomeCode.Enum_PayCodeType ID_SomeCode)
    {
        if (string.IsNullOrEmpty(ID_SomeCode.ToString()))
        {
            return;
        }
        this.ID_SomeCode = ID_SomeCode;
        shangPin = ID_SomeCode.ToString();
        // The enum's integer value is the array index, so a code outside arrRMB's bounds throws
        // here before any label is changed.
        jiaGe = SomeCode.arrRMB[(int)ID_SomeCode];

        label_shangPin.text = ConstValue.strColor_green + shangPin + "[-]";
        label_jiaGe.text = ConstValue.strColor_green + jiaGe + "[-]元";
        label_zhiFuJinE.text = ConstValue.strColor_green + jiaGe + "[-]元";

        ShowHideSelf(true);
    }
    void ShowHideSelf(bool show)
    {
        this.gameObject.SetActive(show);
    }
    public void ClickX()
    {
        ShowHideSelf(false);
    }
    public void ClickOK()
    {
        ClickX();
    }
}
