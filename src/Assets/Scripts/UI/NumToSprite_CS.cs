/*
 * Shows a number as a row of digit sprites: each character of the number's text, followed by the
 * chosen enum member's name, becomes the sprite name of one uSprite, so 7 with _s gives "7_s".
 * SetNum, SetNum_Game and SetNum_JieSuan put the last character in uSprite[0] and work backwards,
 * while the two SetNum_NormalOrder methods go front to back. Slots past the digit count are
 * hidden, except in SetNum, which destroys them. SetNum can also size a UIGrid and place
 * objLastIndex after it repositions, and SetNum_NormalOrder can shift the whole object from the
 * position recorded by SetPostion.
 */
using UnityEngine;

public class NumToSprite_CS : MonoBehaviour
{
    public enum Enum_NumNameType
    {
        _a,
        _s,
        _d,
        _c,
        _b,
        _e,
        _g,
        _j,
    }
    private Enum_NumNameType enum_numType;
    public int num;
    public UISprite[] uSprite;
    public UIGrid grid;
    public bool isGrid;
    public GameObject objLastIndex;
    private float off_w = 0;
    public bool isOneNum;
    public bool isMovePostion;

    void Start()
    {

    }

    public void SetNum(int num, Enum_NumNameType type)
    {
        string temps = string.Empty;
        enum_numType = type;

        for (int i = 0; i < uSprite.Length; i++)
        {
            uSprite[i].gameObject.SetActive(true);
        }

        {
            temps = num.ToString();
            int index = temps.Length;
            int j = index - 1;
            // Needs uSprite.Length to be at least the number of characters, or indexing throws.
            // Example: 305 fills slots 0, 1 and 2 with "5", "0" and "3"; a negative number puts a
            // "-" sprite name in the last used slot.
            for (int i = 0; i < index; i++)
            {
                string num1 = temps.Substring(j, 1);
                uSprite[i].spriteName = num1 + enum_numType.ToString();
                uSprite[i].MakePixelPerfect();
                j--;
            }

            for (int i = 0; i < uSprite.Length; i++)
            {
                if (i < index)
                {
                    continue;
                }
                // Unused slots are destroyed immediately rather than hidden.
                DestroyImmediate(uSprite[i].gameObject);
            }
        }

        if (isGrid && grid != null)
        {
            grid.cellWidth = GetWidth(type);
            // off_w is half a cell and is used by AfterGrid as an extra gap; _s gives cellWidth 40
            // and off_w 20.
            off_w = grid.cellWidth / 2;
            grid.enabled = true;
            grid.onReposition = AfterGrid;
        }

    }

    /// <summary>
    /// 不制作，数字 单位(正序--顺序)
    /// </summary>
    /// <param name="num"></param>
    public void SetNum_NormalOrder_NoMake(int num, Enum_NumNameType type)
    {
        string temps = string.Empty;
        enum_numType = type;

        //----
        for (int i = 0; i < uSprite.Length; i++)
        {
            // Every slot is activated first, so slots hidden by an earlier, longer number are
            // shown again before the loop decides.
            uSprite[i].gameObject.SetActive(true);
        }

        temps = num.ToString();
        int index = temps.Length;
        //
        int floatIndex = 0;
        int lastIndex = 0;
        for (int i = 0; i < uSprite.Length; i++)
        {
            if (i < index)
            {
                string validNum = temps.Substring(floatIndex, 1);
                // Same forward fill as SetNum_NormalOrder, but without MakePixelPerfect, so the
                // sprites keep their current size.
                uSprite[i].spriteName = validNum + enum_numType.ToString();
                lastIndex = i;
                floatIndex++;
            }
            else
            {
                uSprite[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 制作，数字单位(正序--顺序)
    /// </summary>
    /// <param name="num"></param>
    /// <param name="type"></param>
    public void SetNum_NormalOrder(int num, Enum_NumNameType type)
    {
        if (isOneNum)
        {
            for (int i = 0; i < uSprite.Length; i++)
            {
                uSprite[i].gameObject.SetActive(false);
            }

            // With isOneNum only the last slot is used, and it takes the whole number, so 12 with
            // _b names a single sprite "12_b".
            uSprite[uSprite.Length - 1].gameObject.SetActive(true);

            uSprite[uSprite.Length - 1].spriteName = num + type.ToString();
            uSprite[uSprite.Length - 1].MakePixelPerfect();
            return;
        }

        string temps = string.Empty;
        enum_numType = type;

        for (int i = 0; i < uSprite.Length; i++)
        {
            uSprite[i].gameObject.SetActive(true);
        }

        {
            temps = num.ToString();
            int index = temps.Length;
            //
            int floatIndex = 0;
            int lastIndex = 0;
            for (int i = 0; i < uSprite.Length; i++)
            {
                if (i < index)
                {
                    string validNum = temps.Substring(floatIndex, 1);
                    uSprite[i].spriteName = validNum + enum_numType.ToString();
                    uSprite[i].MakePixelPerfect();
                    lastIndex = i;
                    floatIndex++;
                }
                else
                {
                    uSprite[i].gameObject.SetActive(false);
                }
            }

            if (isMovePostion)
            {
                // Slides right by one cell per unused slot, measured from v3_old: with 5 slots, 42
                // and _d, the x offset is (5 - 2) × 30 = 90. SetPostion must run first, or v3_old
                // is still the zero vector.
                float off_x = (uSprite.Length - index) * GetWidth(type);
                transform.localPosition = new Vector3(v3_old.x + off_x, v3_old.y, v3_old.z);
            }
        }
      
    }

    /// <summary>
    /// 主界面游戏区的 金币和砖石
    /// （倒序 ，数字在右，单位在左）
    /// </summary>
    /// <param name="num"></param>
    /// <param name="type"></param>
    public void SetNum_Game(int num, Enum_NumNameType type)
    {
        //------------
        if (isOneNum)
        {
            for (int i = 0; i < uSprite.Length; i++)
            {
                uSprite[i].gameObject.SetActive(false);
            }
            // Needs at least two slots: slot 0 shows the number and slot 1 shows a fixed "0"
            // sprite of the same type.
            uSprite[0].gameObject.SetActive(true);
            uSprite[1].gameObject.SetActive(true);
            //width:50 height:35
            uSprite[1].spriteName = "0" + type.ToString();
            uSprite[1].MakePixelPerfect();
            uSprite[0].spriteName = num + type.ToString();
            uSprite[0].MakePixelPerfect();
            return;
        }

        string temps = string.Empty;
        enum_numType = type;

        //----
        for (int i = 0; i < uSprite.Length; i++)
        {
            uSprite[i].gameObject.SetActive(true);
        }

        temps = num.ToString();
        int index = temps.Length;
        //
        int j = index - 1;
        for (int i = 0; i < uSprite.Length; i++)
        {
            if (i < index)
            {
                string num1 = temps.Substring(j, 1);
                uSprite[i].spriteName = num1 + enum_numType.ToString();
                uSprite[i].MakePixelPerfect();
                j--;
            }
            else
            {
                uSprite[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 库存界面金币的±数字
    /// （正序,带有最后一个符号 ！ 需要在写一个function）
    /// </summary>
    /// <param name="num"></param>
    /// <param name="type"></param>
    public void SetNum_JieSuan(float num, Enum_NumNameType type)
    {
        string temps = string.Empty;
        enum_numType = type;

        for (int i = 0; i < uSprite.Length; i++)
        {
            uSprite[i].gameObject.SetActive(true);
        }

        // The float's text follows the current culture's format, so where the decimal point is a
        // period, 2.5 fills slots 0, 1 and 2 with "5", "." and "2".
        temps = num.ToString();
        int index = temps.Length;
        int j = index - 1;
        for (int i = 0; i < uSprite.Length; i++)
        {
            if (i < index)
            {
                string num1 = temps.Substring(j, 1);
                uSprite[i].spriteName = num1 + enum_numType.ToString();
                uSprite[i].MakePixelPerfect();
                j--;
            }
            else
            {
                uSprite[i].gameObject.SetActive(false);
            }
        }
    }

    public void SetPostion()
    {
        // Records the current local position as the base for SetNum_NormalOrder's isMovePostion
        // shift.
        v3_old = transform.localPosition;
    }
    Vector3 v3_old;
    /// <summary>
    /// 菜刀合并后走.
    /// </summary>
    private void AfterGrid()
    {
        if (uSprite[0] != null && objLastIndex != null)
        {
            // Puts objLastIndex one sprite width plus off_w (truncated to int) to the right of
            // uSprite[0]. With uSprite[0] at x 0, a 30-wide objLastIndex and off_w 20, it lands at
            // x 50.
            float _x = uSprite[0].transform.localPosition.x + (objLastIndex.GetComponent<UISprite>().width + (int)off_w);
            Vector3 vOld = objLastIndex.transform.localPosition;
            objLastIndex.transform.localPosition = new Vector3(_x, vOld.y, vOld.z);
        }
    }



    private int GetWidth(Enum_NumNameType type)
    {
        // Cell width for each sprite set, used for grid cells and position shifts; any value
        // outside the listed members gives 40.
        switch (type)
        {
            case Enum_NumNameType._a:
                //width:96 height:29
                return 80;

            case Enum_NumNameType._s:
                //width:38 height:42
                return 40;

            case Enum_NumNameType._d:
                //width:28 height:51
                return 30;

            case Enum_NumNameType._c:
                //width:42 height:45
                return 38;
            case Enum_NumNameType._b:
                //width:70 height:42
                return 70;
            case Enum_NumNameType._e:
                //width:20 height:42
                return 20;
            case Enum_NumNameType._g:
                //width:24 height:42
                return 10;
            case Enum_NumNameType._j:
                //width:36 height:42
                return 35;
            default:
                return 40;
        }
    }
}
