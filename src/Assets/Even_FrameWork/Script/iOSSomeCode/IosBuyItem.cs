/*
 * Holds one row of the iOS shop: the nested itemData carries its product id, icon and text
 * strings, and the showKey1 flag.
 */
using UnityEngine;

/// <summary>
/// iOS 商店的一行商品
/// </summary>
public class IosBuyItem : MonoBehaviour
{
    public class itemData
    {
        public bool showKey1;           //显示"首冲送"
        public string str_productId;
        public string str_iconItem;
        public string str_iconMoney;
        public string str_txtDesc;
        public string str_txtRmb;
        public string str_txtMoney;
    }
}
