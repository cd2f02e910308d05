using UnityEngine;

/// <summary>
/// 加密数据类
/// 
/// 自动加密,自动解密
/// </summary>
public class EncryptionData
{
    //以下这两个 iKeyIndex 与key 应该配对存储，不要单独存储
    //这两个变量，需要这样存储,一个用于查看存储状态,两个用于计算
    protected int iKeyIndex = 0;
    protected int iKey = 0;

    /// <summary>
    /// 创建key
    /// </summary>
    protected void CreateKey()
    {
        // Fills iKeyIndex and iKey together. Store iKeyIndex so the matching key can be rebuilt
        // later through GetKeyByIndex.
        iKey = Encryption.CreateKey(ref iKeyIndex);
    }

    /// <summary>
    /// 根据 index 求得 key
    /// </summary>
    /// <param name="index">已经有的数据序号，通过比较，资源里面先到65535的数值</param>
    protected void GetKeyByIndex(int index)
    {
        // Restores both halves of the pair from a saved index. The index must come from
        // Encryption.CreateKey.
        iKeyIndex = index;
        iKey = Encryption.GetKeyByIndex(index);
    }

    /// <summary>
    /// 解码-反异或-求出实际值
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    protected int Decode(int num)
    {
        return Encryption.Decode(num, iKey);
    }

    /// <summary>
    /// 编码-异或-求出存储值
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    protected int Encode(int num)
    {
        return Encryption.Encode(num, iKey);
    }

}
