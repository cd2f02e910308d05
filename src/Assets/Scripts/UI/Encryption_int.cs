/*
 * Integer counterpart of Encryption_float: iValue holds the real value plus iCode, and reading
 * subtracts it. Each write counts toward the base-class key flip before the new value is stored
 * and OnValueChange is raised.
 */
using UnityEngine;




public class Encryption_int : Encryption_Parent
{
    private int iValue = 0;


    public Encryption_int() : base()
    {
        iCode = 32167;  //随机默认值
        attrValue = 0;
    }
    public Encryption_int(int startValue) : base()
    {
        iCode = 32167;  //随机默认值
        attrValue = startValue;
    }


    /// <summary>
    /// 获取值时候会自动解密，设置值的时候会自动加密
    /// </summary>
    public int attrValue
    {
        get
        {
            return (iValue - iCode);
        }
        set
        {
            CheckOperateTime(ref iValue);

            iValue = value + iCode; //永远都是相反的数值
            if(OnValueChange != null)
            {
                OnValueChange();
            }
        }
    }
}
