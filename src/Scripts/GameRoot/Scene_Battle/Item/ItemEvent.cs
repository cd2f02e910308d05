/*
 * Runs the event nodes bound to one item. SetEvent picks them from a shared list by index, and
 * RunEvent fires those whose condition holds, passing one counter through them all.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using dradevan.Event;

namespace dradevan.Item
{
    public class ItemEvent : MonoBehaviour
    {
        public List<EventNode> listEvent = new List<EventNode>();


        // Use this for initialization
        // ------------------------------------
        void Start()
        {

        }

        /// <summary>
        /// 执行事件
        /// </summary>
        /// <param name="num">用于标记是否奖励额外的能量豆</param>
        public void RunEvent(ref int num)
        {
            //--- （1）、如果当前不处于默认的视图模式，不响应本次的事件 ---
            if (GameMainBLL.viewModel != default(Enum_ViewModel))
            {
                // Only the enum's default view model runs events; any other view model leaves num
                // untouched.
                return;
            }

            //--- （2）、逐条查询符合条件的事件并执行相应的动作 ---
            EventNode node = null;
            for (int i = 0; i < listEvent.Count; i++)
            {
                node = listEvent[i];
                if (node.CheckCondition())
                {
                    // num is passed by reference, so a change made by one action is seen by the
                    // actions after it and by the caller.
                    node.DoAction(ref num, gameObject);
                }
            }
        }

        /// <summary>
        /// 从全局事件中取出指定绑定编号的事件信息，并取出副本储存在当前组件
        /// </summary>
        /// <param name="eventIndex">事件绑定编号列表</param>
        public void SetEvent(short[] eventIndex, List<EventNode> list)
        {
            listEvent.Clear();

            EventNode node = null;
            for (int i = 0; i < eventIndex.Length; i++)
            {
                // Indices with no match are skipped, and an index listed twice adds the same node
                // twice, so its action runs twice per RunEvent.
                node = list.FirstOrDefault(n => n.iIndex == eventIndex[i]);
                if (node != null)
                {
                    listEvent.Add(node);
                }
            }
        }
    }
}
