/*
 * Gift screen whose back button spawns the main menu prefab from the God pool and then closes
 * itself.
 */
using UnityEngine;
using Debug = dradevan.Tools.Debug;

public class LiBaoUiRoot : MonoBehaviour
{

    void Start()
    {

    }

    public void ClickBack()
    {
        Debug.Log("鐐瑰嚮杩斿洖涓婚〉");
        Transform trans=dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.MainMenuRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.God.ToString());
        // The screen is destroyed only when the menu prefab was created, so a failed load leaves
        // it open.
        if (trans)
        {
            Destroy(this.gameObject);
        }
    }
}
