/*
 * Places a copy of the chosen prefab into the map being edited. It then tags the copy with an
 * ME_ItemNodeUsed that records the prefab name and the middle road.
 */
using UnityEngine;

namespace dradevan.UI
{
    /// <summary>
    /// 地图编辑器: 把物件列表里点中的 Prefab 放进正在编辑的地图 (与 ME_ItemNodeUsed.Deserialize 加载物件的方式相同)
    /// </summary>
    public class MapEditorManager : MonoBehaviour
    {
        public GameObject objItemParent;   //正在编辑的物件组

        public void AddItem(GameObject objPrefab)
        {
            GameObject objWork = Instantiate(objPrefab) as GameObject;
            // With no item group assigned, the copy goes under this manager's own transform.
            // Position and scale are then reset relative to whichever parent was chosen.
            objWork.transform.parent = objItemParent != null ? objItemParent.transform : transform;
            objWork.transform.localPosition = Vector3.zero;
            objWork.transform.localScale = Vector3.one;
            ME_ItemNodeUsed node = objWork.AddComponent<ME_ItemNodeUsed>();
            // Uses the prefab's name, not the clone's, which Unity suffixes with "(Clone)".
            node.SetPrefabName(objPrefab.name);
            node.road = ME_ItemNodeUsed.Enum_Road.Middle;
        }
    }
}
