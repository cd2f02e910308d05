/*
 * Fills one icon cell's sprites and labels, either from a DaoJu_Node_33 entry at 110×110 or from a
 * row of PublicData.arrRoleAttr at 72×112. The caller picks the overload. No overload re-activates
 * an object that another overload hid on the same cell.
 */
using UnityEngine;

public class V2_Icon_Node_CS : MonoBehaviour
{
    public UISprite sprite_icon;
    public UISprite sprite_icon_bg;
    public UISprite sprite_icon_bg2;
    public UILabel label_icon_name;
    public UILabel label_icon_num;

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// 初始化节点显示数据（道具节点）
    /// </summary>
    /// <param name="node"></param>
    /// <param name="num"></param>
    public  void InitData_Icon_Node(DaoJu_Node_33 node, int num)
    {
        sprite_icon.width = 110;
        sprite_icon.height = 110;
        sprite_icon.spriteName = node.iconName;
        sprite_icon_bg.spriteName = node.iconName_bg;
        sprite_icon_bg2.spriteName = GodBLL.ins.LoadIconBg(node.iconName_bg);
        label_icon_name.text = node.textName;
        label_icon_num.text = num.ToString();
    }

    /// <summary>
    /// 设置节点的文字是否可见
    /// </summary>
    /// <param name="b"></param>
    public void Set_Label_Name_Visble(bool b)
    {
        label_icon_name.gameObject.SetActive(b);
    }


    /// <summary>
    /// 初始化节点显示数据（动物节点）
    /// </summary>
    /// <param name="node"></param>
    public void InitData_ChongKe_Node(int iForm,DaoJu_Node_33 node)
    {
        sprite_icon.width = 72;
        sprite_icon.height = 112;
        // iForm must be a valid row of arrRoleAttr, or the array access throws. Column 2 gives the
        // sprite name, and column 1 gives the text added after the fixed prefix below.
        sprite_icon.spriteName = PublicData.arrRoleAttr[iForm,2];
        sprite_icon_bg.spriteName = "icon_bg_1";
        sprite_icon_bg2.gameObject.SetActive(false);
        label_icon_name.text = "解锁:\n" + PublicData.arrRoleAttr[iForm, 1];
        label_icon_num.gameObject.SetActive(false);

    }

    /// <summary>
    /// Unlike the two-argument overload, this one takes the background, name and count from the
    /// node. It does not re-show sprite_icon_bg2 or label_icon_num if the two-argument overload hid
    /// them on this cell earlier.
    /// </summary>
    public void InitData_ChongKe_Node(int iForm,DaoJu_Node_33 node, int num)
    {
        sprite_icon.width = 72;
        sprite_icon.height = 112;
        sprite_icon.spriteName = PublicData.arrRoleAttr[iForm,2];
        sprite_icon_bg.spriteName = node.iconName_bg;
        sprite_icon_bg2.spriteName =GodBLL.ins.LoadIconBg(node.iconName_bg) ;
        label_icon_name.text = node.textName;
        label_icon_num.text = num.ToString();
    }
}
