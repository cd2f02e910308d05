/*
 * Forwards an NGUI click on this collider to its assigned stage node.
 */
using UnityEngine;

public class NodeCollider : MonoBehaviour {

	public NSNSSelectStageNode110 node;

	void OnClick()
	{
		node.OnClick ();
	}

}
