/*
 * Generates and validates activation codes for many code types. A code value is an index into a
 * linear congruential sequence plus a per-type offset. That value is written as eight base-32
 * digits in a custom 32-character alphabet, shuffled by a fixed position permutation and prefixed
 * with a one-character head for its type; AnHuiTai_1 has no head. Validation undoes each step: the
 * head selects the type, the body is unshuffled and read back as a number, the quotient must match
 * the type, and the remainder is searched for among the first needingNum[type] sequence values.
 * nSizeOfRand_Cur is shared state that each check or file generation sets from needingNum before
 * it walks the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using dradevan.Tools;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class ActivationSequenceData
{

    #region///New_Data
    protected  ulong   ulMultipleNum           =   64u;
    protected  ulong   ulBase                  =   17179869184u;
    /// <summary>
    /// ulBase__ is added to every sequence value, and ulBase__ + ul_c is the width of one type's
    /// slot. A value v of type t therefore encodes as v + 8589934592 + 15059627823 × (t − 1).
    /// </summary>
    protected  ulong   ulBase__                =   8589934592u;
    /// <summary>
    /// Multiplier, increment and modulus of NextNum. Every sequence value is below ul_c, and ul_a ×
    /// (ul_c − 1) + ul_b is about 1.44e18, below ulong's maximum of about 1.84e19, so the step
    /// cannot overflow.
    /// </summary>
    private    ulong   ul_a                    =   223092871  ;
    private    ulong   ul_b                    =   304250263527211;
    private    ulong   ul_c                    =   6469693231 ; ////2536472966+3933220265

    /// <summary>
    /// Count of sequence values TestEqual generates; no other method reads it.
    /// </summary>
    private int ulSizeOfRand = 8192;
    /// <summary>
    /// ulSeed_Zero seeds TestEqual.
    /// </summary>
    private ulong ulSeed_Zero = 646969323;
    /// <summary>
    /// Index 0 of every type's sequence, used both when writing codes and when checking them.
    /// </summary>
    private ulong ulSeed_Cur_140913 = 646969323;

    /// <summary>
    /// How many indices (0 to n − 1) the type being handled uses. It holds whatever the last
    /// validation or WriteToTXT_ByType call set.
    /// </summary>
    private int nSizeOfRand_Cur = 100;

    /// <summary>
    /// Code count per type. It is read with the indexer, so a type with a head but no entry here
    /// throws KeyNotFoundException during validation.
    /// </summary>
    private SortedList<Enum_ActivationSequenceType, int> needingNum = new SortedList<Enum_ActivationSequenceType, int>();
    /// <summary>
    /// Head character per type. GetActivationType finds the type by value, so heads must stay
    /// distinct. The empty head of AnHuiTai_1 is never looked up, because that type is recognised
    /// by length 8.
    /// </summary>
    private SortedList<Enum_ActivationSequenceType, string> strHead = new SortedList<Enum_ActivationSequenceType, string>();
    #endregion

    public ActivationSequenceData()
    {
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_XinShou_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_AnHuiTai_1, 1);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_360_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_A_100, 100);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_B_100, 100);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_C_100, 100);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_D_100, 100);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_E_100, 100);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Super360_10000, 10000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ChaoZhi_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TuHao_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TeQuan_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ShuangKuai_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuaiGan_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_360NewPlayer_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_360Only_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ErTongJie_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_DuanWuJie_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KaiJu_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BinFen_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_XiaRi_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KaiXin_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_HuanLe_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_HuanXiang_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_JiSu_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ChongCi_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuangBiao_50000, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Role_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_LittleRole_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_F_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_G_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_H_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_I_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ZhuanShu_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ZhuanXiang_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_DingZhi_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_wifi_30000, 30000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_JiaRi_1, 1);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ChaoHang_10000, 10000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TuCao_10000, 10000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TeQuan2_5w, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TeQuan3_5w, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ShuangKuai2_5w, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ShuangKuai3_5w, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuaiGan2_5w, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuaiGan3_5w, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Gold, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_ShuxingLevelMax, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_RoleLevelMax, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond6, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond12, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond18, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond30, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond60, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond120, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Nvchongke, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Dama, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Lgn, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Dabai, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Xihanan, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Newgirl, 50000);
        needingNum.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Tu, 50000);

        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_XinShou_30000, "A");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_AnHuiTai_1, string.Empty);
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_360_50000, "B");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_A_100, "C");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_B_100, "D");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_C_100, "E");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_D_100, "F");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_E_100, "G");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Super360_10000, "H");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ChaoZhi_30000, "I");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TuHao_30000, "J");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TeQuan_30000, "K");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ShuangKuai_30000, "L");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuaiGan_30000, "M");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_360NewPlayer_50000, "N");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_360Only_50000, "O");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ErTongJie_50000, "P");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_DuanWuJie_50000, "Q");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KaiJu_50000, "R");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BinFen_50000, "S");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_XiaRi_50000, "T");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KaiXin_50000, "U");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_HuanLe_50000, "V");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_HuanXiang_50000, "W");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_JiSu_50000, "X");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ChongCi_50000, "Y");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuangBiao_50000, "Z");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Role_30000, "9");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_LittleRole_30000, "8");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_F_30000, "7");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_G_30000, "6");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_H_30000, "5");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_I_30000, "4");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ZhuanShu_30000, "3");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ZhuanXiang_30000, "2");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_DingZhi_30000, "1");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_wifi_30000, "a");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_JiaRi_1, "b");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ChaoHang_10000, "c");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TuCao_10000, "d");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TeQuan2_5w, "e");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_TeQuan3_5w, "f");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ShuangKuai2_5w, "g");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_ShuangKuai3_5w, "h");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuaiGan2_5w, "i");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_KuaiGan3_5w, "j");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Gold, "k");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_ShuxingLevelMax, "l");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_RoleLevelMax, "m");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond6, "n");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond12, "o");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond18, "p");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond30, "q");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond60, "r");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_BuChang_Diamond120, "s");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Nvchongke, "t");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Dama, "u");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Lgn, "v");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Dabai, "w");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Xihanan, "x");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Newgirl, "y");
        strHead.Add(Enum_ActivationSequenceType.ASType_NSNSDuiHuan_Unlock_Tu, "z");
    }

    #region///New_Func
    /// <summary>
    /// Returns the code's type and sets iIndex to its position in that type's sequence (0 for the
    /// first code written). On any failure it returns None and leaves iIndex unchanged.
    /// </summary>
    public Enum_ActivationSequenceType IsOurActivation(string strAct, ref int iIndex)
    {
        string strActRegular = string.Empty;
        Enum_ActivationSequenceType eASType = this.GetActivationType(ref strActRegular, strAct);
        if (eASType != Enum_ActivationSequenceType.None && this.IsOurActivation(strActRegular, eASType, ref iIndex))
        {
            return eASType;
        }
        else
        {
            return Enum_ActivationSequenceType.None;
        }
    }

    /// <summary>
    /// An 8-character code is always AnHuiTai_1, with the whole string as its body. A 9-character
    /// code uses its first character as head and the rest as body. Any other length gives None, and
    /// null input throws.
    /// </summary>
    private Enum_ActivationSequenceType GetActivationType(ref string strActRegular, string strAct)
    {
        strActRegular = strAct;
        if (strAct.Length == 8)
        {
            return Enum_ActivationSequenceType.ASType_NSNSDuiHuan_AnHuiTai_1;
        }
        if (strAct.Length == 9)
        {
            string strHeadAct = strAct.Substring(0, 1);
            strActRegular = strAct.Substring(1, 8);
            // IndexOfValue gives the position in the key-sorted list, and Keys at that position is
            // the matching type. The comparison is case-sensitive, so "a" and "A" select different
            // types.
            int iIndexInHeadList = strHead.IndexOfValue(strHeadAct);
            if (iIndexInHeadList >= 0 && iIndexInHeadList < strHead.Count)
            {
                return strHead.Keys[iIndexInHeadList];
            }
            else
            {
                return Enum_ActivationSequenceType.None;
            }
        }
        else
        {
            return Enum_ActivationSequenceType.None;
        }
    }

    private bool IsOurActivation(string strAct, Enum_ActivationSequenceType eASType, ref int iIndex)
    {
        // The length guard matters because ExchangeChatInString leaves strActRegular empty on
        // other lengths, and the loop below would then index past it.
        if (strAct.Length != 8)
        {
            return false;
        }
       
        string strActRegular = string.Empty;
        // false applies the inverse of the permutation used when writing, which restores the digit
        // order BigNumToString produced.
        this.ExchangeChatInString(strAct, ref strActRegular, false);

        ulong actValue = 0;
        // Reads the body as base 32, first character most significant. Since '1' is 0 and 'W' is
        // 1, "1111111W" gives 1 and "111111W1" gives 32; eight digits stay below 32^8 = 2^40.
        for (int iLetter = 0; iLetter < 8; iLetter++)
        {
            actValue *=  32;
            ulong ulLetterValue = this.StringToNum(strActRegular[iLetter]);
            // Characters outside the alphabet map to 99999 and reject the code at once. Lowercase
            // letters, '0', 'L', 'O' and 'Z' are not in the alphabet.
            if (ulLetterValue > 31)
            {
                return false;
            }
            actValue += ulLetterValue;

        }
        // Sets the shared count before the search, so the range checked is this type's.
        this.nSizeOfRand_Cur = needingNum[eASType];
        return this.IsOurActivation(actValue, eASType, ref iIndex);
    }

    private bool IsOurActivation(ulong numActivation, Enum_ActivationSequenceType eASType, ref int iIndex)
    {
        // 8589934592 + 6469693231 = 15059627823 values per type.
        ulong _dynamicBase = ulBase__ + ul_c;
        // The quotient is type − 1, because within a type the offset v + ulBase__ is always below
        // _dynamicBase.
        ulong ulTypeBig = numActivation / _dynamicBase;
        if (( int)eASType != ((int)ulTypeBig + 1))
        {
            return false;
        }
        // Worked case: type 1 with the seed 646969323 encodes to 9236903915. Then 9236903915 /
        // 15059627823 = 0, which means type 1, and the remainder minus 8589934592 = 646969323
        // equals the seed, so the index is 0.
        ulong ulReal = (numActivation % (_dynamicBase));
        // A remainder below ulBase__ wraps to a huge ulong. No sequence value equals it, so such
        // codes fail.
        ulReal -= ulBase__;
        if (ulReal == ulSeed_Cur_140913)
        {
            iIndex = 0;
            return true;
        }
        ulong ulTheNum = ulSeed_Cur_140913;
        // Linear search with no increment clause, because NextNum advances iIndexNum. After the
        // k-th step it equals k + 1, and the reported index is k. Indices 1 to nSizeOfRand_Cur − 1
        // are checked, so with a count of 1 only the seed matches.
        for (int iIndexNum = 1; iIndexNum < nSizeOfRand_Cur; )
        {
            ulTheNum = NextNum(ulTheNum, ref iIndexNum);
            if (ulReal == ulTheNum)
            {
                iIndex = iIndexNum - 1;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// One step (ul_a × v + ul_b) mod ul_c. It also bumps the caller's loop counter, and each loop
    /// calling it relies on that to end.
    /// </summary>
    private ulong NextNum(ulong theNum, ref int theIndex)
    {
        theIndex = theIndex + 1;
        return (ul_a * theNum + ul_b) % ul_c;
    }
    /// <summary>
    /// Generates the seed plus 8191 successors and counts the distinct values among them. A result
    /// of 8192 means no value repeats within that range. It uses only locals and never touches
    /// nSizeOfRand_Cur.
    /// </summary>
    public int TestEqual()
    {
        ulong numIndex = ulSeed_Zero;

        SortedList<ulong, ulong> inSpec = new SortedList<ulong, ulong>();
        inSpec[numIndex] = numIndex;
        for (int iIndex = 1; iIndex < this.ulSizeOfRand; )
        {
            numIndex = NextNum(numIndex, ref iIndex);
            inSpec[numIndex] = numIndex;
        }
        return inSpec.Count;
    }

    /// <summary>
    /// 按类型生成
    /// </summary>
    public void WriteToTXT_ByType(Enum_ActivationSequenceType eASType)
    {
        // Output goes to streamingAssetsPath/<type name>.txt, which is overwritten.
        string strPath = Application.streamingAssetsPath;
        string strFile = Path.Combine(strPath, eASType.ToString());
        strFile += ".txt";

        // Must be set before WriteByType, whose loop length reads it.
        nSizeOfRand_Cur = needingNum[eASType];
        StreamWriter sw = new StreamWriter(strFile);
        string strData = string.Empty;
        this.WriteByType(ref strData, eASType);
        sw.Write(strData);
        sw.Close();
        Debug.Log("激活码生成好了");
    }

    /// <summary>
    /// Emits the seed as index 0, then nSizeOfRand_Cur − 1 successors. The file thus holds
    /// needingNum[type] codes in index order, the same order validation reports through iIndex.
    /// </summary>
    private void WriteByType(ref string strData, Enum_ActivationSequenceType eASType)
    {
        ulong numIndex = this.ulSeed_Cur_140913;
        WriteOneByType(numIndex, ref strData, eASType);
        for (int iIndex = 1; iIndex < this.nSizeOfRand_Cur; )
        {
            numIndex = NextNum(numIndex, ref iIndex);
            WriteOneByType(numIndex, ref strData, eASType);
        }
    }

    private void WriteOneByType(ulong theNum, ref string strData, Enum_ActivationSequenceType eASType)
    {
        // Reverses the decoding in IsOurActivation: first shift into the type's slot, then add the
        // type offset.
        ulong ulTemp = theNum + this.ulBase__;
        // For type 3 the offset is 2 × 15059627823 = 30119255646.
        ulTemp += (ulBase__ + ul_c) * (ulong)((int)eASType - 1);
        string bigstr = BigNumToString(ulTemp);
 
        string utstr = string.Empty;
        // true makes output position i take input position map(i), so "ABCDEFGH" becomes
        // "ECFHDBAG".
        this.ExchangeChatInString(bigstr, ref utstr, true);
        utstr = strHead[eASType] + utstr;
        int iIndex = 0;
        // Every generated code is round-tripped through validation. A mismatch is only logged, and
        // the code is still written.
        if (this.IsOurActivation(utstr, ref iIndex) != eASType)
        {
            Debug.LogError("程序错误");
        }
        // All codes build up in one string, each followed by a CRLF line break, before the single
        // write.
        strData += utstr;
        strData += "\r\n";
    }

    /// <summary>
    /// Always produces eight digits, most significant first, padded with '1' (digit 0). Any part of
    /// theNum at or above 32^8 is not represented.
    /// </summary>
    private string BigNumToString(ulong theNum)
    {
        ulong temp = theNum;
        string[] strArr = new string[8];
        for (int iIndex = 0; iIndex < 8; ++iIndex)
        {
            strArr[iIndex] = this.NumToString(temp % 32);
            temp /= 32;
        }
        return strArr[7] + strArr[6] + strArr[5] + strArr[4] + strArr[3] + strArr[2] + strArr[1] + strArr[0];
    }

    /// <summary>
    /// Maps each of the 32 alphabet characters to its digit value. NumToString holds the same pairs
    /// in the other direction, so the two tables must change together.
    /// </summary>
    private ulong StringToNum(char letter)
    {
        ulong ulRet = 0;
        switch (letter)
        {
            case '1':
                ulRet = 0;
                break;
            case 'W':
                ulRet = 1;
                break;
            case 'B':
                ulRet = 2;
                break;
            case 'P':
                ulRet = 3;
                break;
            case 'H':
                ulRet = 4;
                break;
            case 'E':
                ulRet = 5;
                break;
            case '6':
                ulRet = 6;
                break;
            case '3':
                ulRet = 7;
                break;
            case 'F':
                ulRet = 8;
                break;
            case 'G':
                ulRet = 9;
                break;
            case 'D':
                ulRet = 10;
                break;
            case 'S':
                ulRet = 11;
                break;
            case '4':
                ulRet = 12;
                break;
            case '7':
                ulRet = 13;
                break;
            case '9':
                ulRet = 14;
                break;
            case 'C':
                ulRet = 15;
                break;
            case 'N':
                ulRet = 16;
                break;
            case 'X':
                ulRet = 17;
                break;
            case 'V':
                ulRet = 18;
                break;
            case 'R':
                ulRet = 19;
                break;
            case 'U':
                ulRet = 20;
                break;
            case 'Y':
                ulRet = 21;
                break;
            case 'A':
                ulRet = 22;
                break;
            case 'J':
                ulRet = 23;
                break;
            case 'K':
                ulRet = 24;
                break;
            case '8':
                ulRet = 25;
                break;
            case 'M':
                ulRet = 26;
                break;
            case '2':
                ulRet = 27;
                break;
            case '5':
                ulRet = 28;
                break;
            case 'T':
                ulRet = 29;
                break;
            case 'I':
                ulRet = 30;
                break;
            case 'Q':
                ulRet = 31;
                break;

            default:
                Debug.LogError("遭遇不认识的字母");
                ulRet = 99999;
                break;
        }
        return ulRet;
    }

    /// <summary>
    /// Returns an empty string for values above 31. BigNumToString never passes one, since it takes
    /// each digit modulo 32.
    /// </summary>
    private string NumToString(ulong num)
    {
        ulong ulNum = num;
        if (ulNum >= 0 && ulNum <= 31)
        {
            switch (ulNum)
            {
                case 0:
                    return "1";
                case 1:
                    return "W";
                case 2:
                    return "B";
                case 3:
                    return "P";
                case 4:
                    return "H";
                case 5:
                    return "E";
                case 6:
                    return "6";
                case 7:
                    return "3";
                case 8:
                    return "F";
                case 9:
                    return "G";
                case 10:
                    return "D";
                case 11:
                    return "S";
                case 12:
                    return "4";
                case 13:
                    return "7";
                case 14:
                    return "9";
                case 15:
                    return "C";
                case 16:
                    return "N";
                case 17:
                    return "X";
                case 18:
                    return "V";
                case 19:
                    return "R";
                case 20:
                    return "U";
                case 21:
                    return "Y";
                case 22:
                    return "A";
                case 23:
                    return "J";
                case 24:
                    return "K";
                case 25:
                    return "8";
                case 26:
                    return "M";
                case 27:
                    return "2";
                case 28:
                    return "5";
                case 29:
                    return "T";
                case 30:
                    return "I";
                case 31:
                    return "Q";
                default:
                    break;
            }
        }
        Debug.LogError("数据错误，没在0-31之间");
        return string.Empty;
    }

    /// <summary>
    /// On a length other than 8 it logs and returns without touching strOut.
    /// </summary>
    private void ExchangeChatInString(string strIn, ref string strOut, bool bChangeForTXT)
    {
        if (strIn.Length != 8)
        {
            Debug.LogError("字符串长度不为8");
            return;
        }
        strOut = string.Empty;
        for (int iIndex = 0; iIndex < 8; ++iIndex)
        {
            strOut += strIn[this.ExchangeStation(iIndex, bChangeForTXT)];
        }
    }

    /// <summary>
    /// The true table is a permutation of 0–7 and the false table is its inverse, e.g. true sends
    /// output 0 to input 4 and false sends output 4 to input 0. Applying true then false returns
    /// the original string. Changing one table without the other, or changing either, makes codes
    /// written earlier fail validation.
    /// </summary>
    private int ExchangeStation(int iIndex, bool bChangeForTXT)
    {
        if (iIndex < 0 || iIndex > 7)
        {
            Debug.LogError("很意外的错误啊");
            return -1;
        }
        if (bChangeForTXT)
        {
            switch (iIndex)
            {
                case 0:
                    return 4;
                case 1:
                    return 2;
                case 2:
                    return 5;
                case 3:
                    return 7;
                case 4:
                    return 3;
                case 5:
                    return 1;
                case 6:
                    return 0;
                case 7:
                    return 6;
                default:
                    Debug.LogError("很意外的错误啊");
                    return -1;
            }
        }
        switch (iIndex)
        {
            case 4:
                return 0;
            case 2:
                return 1;
            case 5:
                return 2;
            case 7:
                return 3;
            case 3:
                return 4;
            case 1:
                return 5;
            case 0:
                return 6;
            case 6:
                return 7;
            default:
                Debug.LogError("很意外的错误啊");
                return -1;
        }
    }
    #endregion
}
