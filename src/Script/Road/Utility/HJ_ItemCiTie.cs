/*
 * On trigger entry, checks whether the collider's ItemTrigger points to an item node with ID
 * XiaoJinBi. If so, and that node has an ItemFly, it is set to fly to the player; every other
 * collider is ignored.
 */
using UnityEngine;
using dradevan;

namespace dradevan.Item {
	public class HJ_ItemCiTie : MonoBehaviour {

		public HJ_ItemCiTie()
		{
		}


		void Start() {

		}

		#region 碰撞检测
		public void OnTriggerEnter(Collider colliderObj) {
			ItemTrigger itemTrigger = colliderObj.GetComponent<ItemTrigger>();
			if (itemTrigger && itemTrigger.itemNode && itemTrigger.itemNode.itemID == Enum_ItemID.XiaoJinBi) {
				ItemFly itemFly = itemTrigger.itemNode.GetComponent<ItemFly>();
				if (itemFly) {
					itemFly.Set(Enum_ItemFlyType.FlyToPlayer, itemTrigger.itemNode);
				}
			}
		}
		#endregion




	}
}
