/*
 * Releases assets listed on the component when its object is destroyed: each non-null material and
 * texture goes to Resources.UnloadAsset, and both lists are emptied afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("BTB/UnloadRes")]
public class UnloadRes : MonoBehaviour
{
    public List<Material> listMaterials;
    public List<Texture> listTextrue;

    // Use this for initialization
    void Start()
    {

    }

    void OnDestroy()
    {
        int iCount = 0;
        int i = 0;
        //清除
        if (listMaterials != null)
        {
            iCount = listMaterials.Count;
            for (i = 0; i < iCount; i++)
            {
                // Null entries are skipped, and a null list skips its whole loop.
                if (listMaterials[i] != null)
                {
                    Resources.UnloadAsset(listMaterials[i]);
                }
            }
        }

        if (listTextrue != null)
        {
            iCount = listTextrue.Count;
            for (i = 0; i < iCount; i++)
            {
                if (listTextrue[i] != null)
                {
                    Resources.UnloadAsset(listTextrue[i]);
                }
            }
        }

        // Clearing comes only after both loops, dropping the lists' references to the assets just
        // unloaded.
        if (listMaterials != null)
        {
            listMaterials.Clear();
        }
        if (listTextrue != null)
        {
            listTextrue.Clear();
        }
    }
}
