/*
 * Base class for the masked number wrappers: a subclass stores its real value plus iCode. Every
 * fifth call to CheckOperateTime flips the sign of iCode and re-masks the stored value through
 * ChangeKey, so the stored number changes while the value read back does not.
 */
using UnityEngine;

/// <summary>
/// 加密父类
/// 
/// 目前有:类中有，普通的int类型和float类型...
/// 
/// 时间间隔换 异或值
/// </summary>



public class Encryption_Parent
{
    private const int iChangeKeyTime = 5;

    public delegate void ValueChange();

    protected int iCode;
    private int iOperateTime = 0;

    public ValueChange OnValueChange;

    /// <summary>
    /// Example: iCode 32167 and stored 32177 (real value 10) become iCode -32167 and stored -32157,
    /// which still reads back as 10.
    /// </summary>
    protected void ChangeKey(ref int iValue)
    {
        //还原求出实际值
        iValue -= iCode;
        //修改 密码
        iCode *= -1;
        //加密 再存储
        iValue += iCode;
    }
    protected void ChangeKey(ref float fValue)
    {
        //还原求出实际值
        fValue -= iCode;
        //修改 密码
        iCode *= -1;
        //加密 再存储
        fValue += iCode;
    }

    protected void CheckOperateTime(ref int iValue)
    {
        if (AddOperateTime())
        {
            ChangeKey(ref iValue);
        }
    }
    protected void CheckOperateTime(ref float fValue)
    {
        if (AddOperateTime())
        {
            ChangeKey(ref fValue);
        }
    }

    protected bool AddOperateTime()
    {
        iOperateTime++;
        if (iOperateTime % iChangeKeyTime == 0)
        {
            iOperateTime = 0;
            return true;
        }
        return false;
    }
}
