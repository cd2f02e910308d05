/*
 * Shows the pressed look of the chosen page, then tells the nearest ShangCheng_Big_UIRoot_CS above
 * which page to switch to.
 */
using UnityEngine;

namespace GameRanking.Pack
{
    /// <summary>
    /// 商城的页签按钮(按下/抬起): 按下一页, 通知商城界面 ReceiveButtonEvent 切换
    /// </summary>
    public class ButtonControllerUpDown : MonoBehaviour
    {
        public enum EnumShangChengViewIndex
        {
            道具界面,
            钻石界面,
            金币界面,
        }

        public GameObject[] objButtonDown = new GameObject[0];   //每页按下的样子, 按 EnumShangChengViewIndex 排

        public void Button_Down(EnumShangChengViewIndex viewIndex)
        {
            for (int i = 0; i < objButtonDown.Length; i++)
            {
                // Only the matching index is shown. For example, 金币界面 (2) shows entry 2 and hides
                // 0 and 1.
                objButtonDown[i].SetActive(i == (int)viewIndex);
            }
            // The page index goes by SendMessage to the ReceiveButtonEvent method.
            GetComponentInParent<ShangCheng_Big_UIRoot_CS>().SendMessage("ReceiveButtonEvent", viewIndex);
        }
    }
}
