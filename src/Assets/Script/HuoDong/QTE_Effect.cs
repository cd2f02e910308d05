/*
 * Spawns the named UI effect under this object's parent at local (0, 220, 0).
 */
using UnityEngine;
using dradevan.Tools;

public class QTE_Effect : MonoBehaviour
{

    void Start()
    {
        GameObject obj = ConstTools.NewPrefab_Effect("Eff_UI_JiLuYi", this.transform.parent);
        obj.transform.localPosition = new Vector3(0, 220, 0);
    }
}
