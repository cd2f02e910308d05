/*
 * Logs the names of colliders entering and leaving this object's triggers and takes no other
 * action.
 */
using UnityEngine;
using dradevan.Tools;
using dradevan.Item;

/// <summary>
/// 角色碰撞类
/// </summary>
public class PlayerCollider : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
	}
    /// <summary>
    /// Unity calls this when another collider enters a trigger on this object.
    /// </summary>
    public void OnTriggerEnter(Collider colliderObj)
    {
        dradevan.Tools.Debug.Log("PlayerCollider:OnTriggerEnter " + colliderObj.name);
        
    }

    public void OnTriggerExit(Collider colliderObj)
    {
        dradevan.Tools.Debug.Log("PlayerCollider:OnTriggerExit " + colliderObj.name);
    }
}
