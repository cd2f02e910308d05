/*
 * Writes a transform's position and rotation onto an XML element as one float attribute per
 * component. Position uses X, Y and Z, and the quaternion uses RotateX to RotateW.
 */
using System.Xml;
using UnityEngine;

namespace dradevan.Common
{
    /// <summary>
    /// 地图编辑器: 物件位置/旋转写成 XML 属性 (ME_ItemNodeUsed.Deserialize 按同样的名字读回)
    /// </summary>
    public static class ME_ItemCopyTools
    {
        public static void SavePosition(XmlDocument doc, XmlElement root, Vector3 pos)
        {
            SetAttr(doc, root, "X", pos.x);
            SetAttr(doc, root, "Y", pos.y);
            SetAttr(doc, root, "Z", pos.z);
        }

        public static void SaveRotation(XmlDocument doc, XmlElement root, Quaternion rotate)
        {
            SetAttr(doc, root, "RotateX", rotate.x);
            SetAttr(doc, root, "RotateY", rotate.y);
            SetAttr(doc, root, "RotateZ", rotate.z);
            SetAttr(doc, root, "RotateW", rotate.w);
        }

        static void SetAttr(XmlDocument doc, XmlElement root, string name, float value)
        {
            XmlAttribute attr = doc.CreateAttribute(name);
            // float.ToString follows the current culture, so the decimal separator in the saved
            // text depends on the machine's locale.
            attr.Value = value.ToString();
            root.Attributes.Append(attr);
        }
    }
}
