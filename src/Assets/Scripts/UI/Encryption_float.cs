/*
 * Holds a float masked as value plus iCode, and the getter subtracts iCode. The setter lets the
 * base class flip the key first, then stores the new value with the current iCode and raises
 * OnValueChange. attrIntValue casts the real value to int, dropping the fraction.
 */
using UnityEngine;


//和 Encryption_int 一样



public class Encryption_float : Encryption_Parent
{
    private float fValue = 0;

    public Encryption_float() : base()
    {
        iCode = 32167;  //随机默认值
        attrValue = 0;
    }
    public Encryption_float(float startValue) : base()
    {
        iCode = 32167;  //随机默认值
        attrValue = startValue;
    }

    public float attrValue
    {
        get
        {
            return fValue - iCode;
        }
        set
        {
            CheckOperateTime(ref fValue);

            fValue = value + iCode; //永远都是相反的数值
            if (OnValueChange != null)
            {
                OnValueChange();
            }
        }
    }

    public int attrIntValue
    {
        get
        {
            return (int)(fValue - iCode);
        }
    }
}
