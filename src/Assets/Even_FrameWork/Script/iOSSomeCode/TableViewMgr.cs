/*
 * Shows one page of the shop at a time. The chosen page is kept in a static field, so reopening
 * the shop shows the page last picked.
 */
using UnityEngine;

/// <summary>
/// iOS 商店的页签: 钻石(勾玉) / 金币
/// </summary>
public class TableViewMgr : MonoBehaviour
{
    public enum Enum_TableIdx
    {
        idx_GY,
        idx_JB,
    }
    public static Enum_TableIdx showTableIdx = Enum_TableIdx.idx_GY;   //商店打开时显示的页

    public GameObject[] objTables = new GameObject[0];   //每页的内容, 按 Enum_TableIdx 排

    void OnEnable()
    {
        clickBtn(showTableIdx);
    }

    public void clickBtn(Enum_TableIdx idx)
    {
        showTableIdx = idx;
        for (int i = 0; i < objTables.Length; i++)
        {
            // For example, idx_JB is 1, so objTables[1] is shown and every other entry is hidden.
            objTables[i].SetActive(i == (int)idx);
        }
    }
}
