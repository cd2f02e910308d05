/*
 * Tracks opened GameObjects as a static, shared stack. PressIn appends a StackObj tagged with the
 * next value of index_current. Popup removes and returns the entry whose index equals
 * index_current and steps the counter back. Clear resets the counter, the list and the isOpenFoot
 * flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class Footprint_CS {

    public static bool isOpenFoot = false;
    public static int index_current = 0;//打开过的界面数量
    public static List<StackObj> ListStackObj = new List<StackObj>();
    public static StackObj stackObj;
    /// <summary>
    /// 压栈
    /// </summary>
    /// <param name="obj"></param>
    public static void PressIn(GameObject obj) {
        // The counter is bumped before use, so the first push after Clear gets index 1.
        index_current++;
        ListStackObj.Add(new StackObj(obj, index_current, obj.name));
    }
    /// <summary>
    /// 出栈
    /// </summary>
    public static StackObj Popup() {
        // Reset first so that a search finding no matching index returns null instead of the
        // previous pop.
        stackObj = null;
        if (ListStackObj.Count == 0) {
            // An empty stack also resets the counter and the flag before returning null.
            Clear();
            dradevan.Tools.Debug.Log("ListStackObj.Count < 0................err~~~~~~~~~~~~");
            return null;
        }
        for (int i = 0; i < ListStackObj.Count; i++) {
            if (ListStackObj[i].index == index_current) {
                index_current--;
                stackObj = ListStackObj[i];
                ListStackObj.Remove(ListStackObj[i]);
                break;
            }
        }
        return stackObj;
    }
    /// <summary>
    /// 打印 当前栈中的数据
    /// </summary>
    public static void PrintObjData() {
        for (int i = 0; i < ListStackObj.Count; i++) {
            dradevan.Tools.Debug.Log("-------------" + ListStackObj[i].index + "  name = " + ListStackObj[i].name_obj);
        }
    }
    /// <summary>
    /// 重置栈
    /// </summary>
    public static void Clear() {
        isOpenFoot = false;
        index_current = 0;
        ListStackObj.Clear();
    }

    /// <summary>
    /// 获得当前list中，元素的数量
    /// </summary>
    public static int GetLength()
    {
        return ListStackObj.Count;
    }
}
/// <summary>
/// 用于压站的对象
/// </summary>
public class StackObj {

    public GameObject obj;
    public int index;//索引
    public string name_obj = string.Empty;

    public StackObj(GameObject obj, int index, string str) {
        this.obj = obj;
        this.index = index;
        name_obj = str;
    }
}
