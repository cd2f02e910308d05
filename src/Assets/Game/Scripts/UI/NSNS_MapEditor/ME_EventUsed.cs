/*
 * Saves and restores an editor object's start-hidden flag and its attached events as XML
 * attributes. Serialize writes StartHide and a pipe-joined list of event iIndex values.
 * Deserialize reads them back and looks up each index among the EventNode objects in the scene, so
 * those nodes must already exist when it runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace dradevan.Common
{
    /// <summary>
    /// 地图编辑器: 物件开始时是否隐藏, 以及挂在物件上的事件 (游戏里由 ItemEvent 按编号找回 EventNode)
    /// </summary>
    public class ME_EventUsed : MonoBehaviour
    {
        public bool isStartHide;
        public List<EventNode> listEvent = new List<EventNode>();

        public void Serialize(XmlDocument doc, XmlElement root)
        {
            XmlAttribute attr = doc.CreateAttribute("StartHide");
            attr.Value = isStartHide.ToString();
            root.Attributes.Append(attr);
            attr = doc.CreateAttribute("EventIndex");
            // Null entries are skipped. Three events with indices 4, 7 and 9 give "4|7|9", and an
            // empty list gives an empty string.
            attr.Value = string.Join("|", listEvent.Where(n => n != null).Select(n => n.iIndex.ToString()).ToArray());
            root.Attributes.Append(attr);
        }

        /// <summary>
        /// 读回隐藏状态, 事件按编号从场景里的 EventNode 找回
        /// </summary>
        public void Deserialize(XmlElement root)
        {
            // A missing attribute reads as false, but a present non-boolean value makes bool.Parse
            // throw.
            isStartHide = root.HasAttribute("StartHide") && bool.Parse(root.GetAttribute("StartHide"));
            listEvent.Clear();
            string data = root.GetAttribute("EventIndex");
            if (string.IsNullOrEmpty(data))
            {
                return;
            }
            EventNode[] arrNode = FindObjectsOfType<EventNode>();
            foreach (string s in data.Split('|'))
            {
                // A piece that is not an integer, such as the empty piece in "4||7", makes
                // int.Parse throw. An index with no matching node in the scene is dropped without
                // notice.
                int index = int.Parse(s);
                EventNode node = arrNode.FirstOrDefault(n => n.iIndex == index);
                if (node != null)
                {
                    listEvent.Add(node);
                }
            }
        }
    }
}
