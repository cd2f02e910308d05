/*
 * Creates empty "Event" objects that carry an EventNode, and keeps the most recently awakened
 * manager as the shared instance used as a fallback parent.
 */
using UnityEngine;

namespace dradevan.Data
{
    /// <summary>
    /// 事件管理：生成挂在地物下的事件节点
    /// </summary>
    public class EventManager : MonoBehaviour
    {
        public static EventManager ins = null;

        void Awake()
        {
            ins = this;
        }

        public static EventNode CreateEvent(Transform parent)
        {
            GameObject obj = new GameObject("Event");
            // With no parent given, the event hangs under the manager's transform; with no manager
            // either, it stays at the scene root.
            obj.transform.parent = parent != null ? parent : (ins != null ? ins.transform : null);
            return obj.AddComponent<EventNode>();
        }
    }
}
