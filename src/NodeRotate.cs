/*
 * Each frame, resets this object's rotation and tilts it about the left axis by an offset derived
 * from its squared distance to the drag camera, clamped at zero.
 */
using UnityEngine;

public class NodeRotate : MonoBehaviour {

	public NodeRotate() {}

    void Update()
    {
        float fDistance = (transform.position - transform.parent.parent.GetComponent<NSNSSelectStageNode110>().root.cameraDrag.transform.position).sqrMagnitude;

        float fOffset_1 = -((float)Mathf.PI / 20) * (fDistance - 17.5F) / 13;//总角度减去18度的 13度

        if (fOffset_1 > 0)
            fOffset_1 = 0;

        transform.localRotation = Quaternion.identity;

        transform.Rotate(Vector3.left, -fOffset_1);
    }

}
