/*
 * On start, takes this object's own mesh material instance and clones camera c at its pose.
 */
using UnityEngine;

public class xxx : MonoBehaviour
{
    public Camera c;
    private Material m;

    public RenderTexture t;

    void Start ()
    {
        m = GetComponent<MeshRenderer>().material;
        Instantiate(c,c.transform.position,c.transform.rotation);
    }

}
