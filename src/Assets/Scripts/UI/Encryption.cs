using UnityEngine;

using dradevan.Tools;


/// <summary>
/// 静态-加密算法
/// </summary>
public class Encryption
{
    /// <summary>
    /// 基础的用于生成key的数组,用位数最大来做基准。4-32bit int
    /// </summary>
    private static int[] arrKeys = { 11111111, 22222222, 33333333, 44444444, 10042348, 21153459, 32264570, 43375681, 35598655, 46709766, 57820877, 68931988, 40195919, 51307030, 62418141, 73529252 };


    /// <summary>
    /// 用bit来记录下标。创建key
    /// 
    /// 有规律的。不是随机的,完全可以使用加法。这样速度会很快。---可以和取值相同
    /// 但是 不用加法是为了 使程序结构较清楚，免得被算法搞得比较混乱
    /// </summary>
    /// <param name="index">先空着，取出来的时候就有值了</param>
    /// <returns>key</returns>
    public static int CreateKey(ref int index)
    {
        // i goes 3, then 2, then is doubled to 4, so baseNum here always equals the 4 used in
        // GetKeyByIndex.
        int i = 3;
        int temp = ConstTools.RandomInRange(0, i);
        i--;
        int temp1 = ConstTools.RandomInRange(0, i);
        i <<= 1; //放大2倍
        // temp goes in the high byte and temp1 in the low byte. For example, temp=1 and temp1=2
        // give index 0x0102 = 258.
        index = ((temp << 8) & 0xFF00) | (temp1 & 0x00FF); //拼图出来 准备返回 int-32bit
        return GetKey(temp, temp1, i);//公式算出不同的下标的 key
    }


    /// <summary>
    /// 解密函数
    /// 
    /// 用上面产生的那个index来求得key
    /// </summary>
    /// <param name="keyIndex"></param>
    /// <returns></returns>
    public static int GetKeyByIndex(int keyIndex)
    {
        // Only the low 8 bits of each byte are kept. The index must be one made by CreateKey, or
        // the array lookup in GetKey can go out of range.
        int tempIndex = (keyIndex >> 8) & 0x00FF;
        int tempIndex1 = keyIndex & 0x00FF;
        int i = 4;
        return GetKey(tempIndex, tempIndex1, i);//公式算出不同的下标的 key
    }


    /// <summary>
    /// 这也是解密函数
    /// 内部公式函数，创建key需要的值取出来操作一下
    /// </summary>
    /// <param name="tempIndex"></param>
    /// <param name="tempIndex1"></param>
    /// <param name="baseNum"></param>
    /// <returns></returns>
    private static int GetKey(int tempIndex, int tempIndex1, int baseNum)
    {
        // With baseNum 4, the middle lookup is (tempIndex1+1)*4 + (3-tempIndex). For example,
        // tempIndex=1 and tempIndex1=2 give 3*4+2 = 14, which must stay below arrKeys.Length (16).
        int key = (arrKeys[tempIndex] + (arrKeys[3] << 1) + arrKeys[(tempIndex1 + 1) * baseNum + (baseNum - 1 - tempIndex)] - ((arrKeys[2] << 1) + arrKeys[1]));
        
        return key;
    }


    /// <summary>
    /// 用于加法后的数据,用于解密
    /// </summary>
    /// <param name="num">数据</param>
    /// <param name="key">钥匙</param>
    /// <param name="delta">增量</param> 
    /// <returns>解密后的结果</returns>
    public static int AddAndSub(int num, int key, int delta)
    {
        // XOR is its own inverse, so the first XOR yields the plain value, the operation runs on
        // it, and the second XOR re-encodes it. int overflow wraps in an unchecked context.
        num ^= key;
        num += delta;
        num ^= key; //要加回来的
        return num;
    }

    /// <summary>
    /// 用于乘法后的数据,用于解密
    /// </summary>
    /// <param name="num">数据</param>
    /// <param name="key">钥匙</param>
    /// <param name="otherNum">乘以的 数</param> 
    /// <returns>解密后的结果</returns>
    public static int ChengFa(int num, int key, int otherNum)
    {
        num ^= key;
        num *= otherNum;
        num ^= key;
        return num;
    }

    /// <summary>
    /// 用于除法后的数据,用于解密
    /// </summary>
    /// <param name="num">数据</param>
    /// <param name="key">钥匙</param>
    /// <param name="otherNum">除以的 数</param> 
    /// <returns>解密后的结果</returns>
    public static int ChuFa(int num, int key, int otherNum)
    {
        num ^= key;
        // An otherNum of zero throws DivideByZeroException. Integer division truncates toward
        // zero.
        num /= otherNum;
        num ^= key;
        return num;
    }

    /// <summary>
    /// 通过传入的num和key 进行异或,得到结果
    /// </summary>
    /// <param name="num"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static int Encode(int num, int key)
    {
        // Encode and Decode are the same XOR, so either one undoes the other with the same key.
        return num ^ key;
    }


    /// <summary>
    /// 通过传入的num和key 进行异或,得到结果
    /// </summary>
    /// <param name="num"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static int Decode(int num, int key)
    {
        return num ^ key;
    }

}
