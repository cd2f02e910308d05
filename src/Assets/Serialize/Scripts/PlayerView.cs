/*
 * A trigger box stretched ahead of the player records which item nodes are in view. Nodes entering
 * on DiWu go to `listBuffer`, pickups and DiWuOther nodes go to `listBufferOther`, and each added
 * node gets OnDeleItemInViewBuffer as its removal callback. Leaving a DiWu trigger removes a node
 * and hands it to ItemManager. Death, revive and fly actions walk these lists. View modes only
 * change the box depth.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Item;

public class PlayerView : MonoBehaviour
{
    /// <summary>
    /// Current depth of the view box, set only through SetViewDistance.
    /// </summary>
    private float fViewDistance;

    //condition
    public float fViewDistance_Normal = 50.0f;
    public float fViewDistance_Huanjing = 25.0f;
    public float fViewDistance_BossFighting = 120.0f;

    private string strDiWuTag = "DiWu";
    private string strDiWuOtherTag = "DiWuOther";

    private List<dradevan.Item.ItemNode> listBuffer = new List<dradevan.Item.ItemNode>();
    private List<dradevan.Item.ItemNode> listBufferOther = new List<dradevan.Item.ItemNode>();
	void Start()
    {
        SetViewDistance(fViewDistance_Normal);
    }

    /// <summary>
    /// Assumes the collider is a BoxCollider. The box gets depth `dis` and height 100, and its
    /// centre moves to dis/2 so the box spans 0..dis ahead. Example: 50 gives size.z 50 and
    /// center.z 25.
    /// </summary>
    public void SetViewDistance(float dis)
    {
        fViewDistance = dis;

        if (collider)
        {
            BoxCollider box = collider as BoxCollider;
            Vector3 size = box.size;
            size.z = fViewDistance;
            size.y = 100.0f;
            box.size = size;

            size = box.center;
            size.z = fViewDistance / 2.0f;
            box.center = size;
        }
    }

    public void ActionAfterDead(bool clearAll = false)
    {
        // Iterating backward keeps indices valid if a node's AddToBuffer leads to
        // OnDeleItemInViewBuffer removing it from the list.
        int nIndex = 0;
        nIndex = listBuffer.Count - 1;
        for (; nIndex >= 0; nIndex--)
        {
            if (listBuffer[nIndex] != null)
            {
                listBuffer[nIndex].AddToBuffer(true);
            }
        }
        if (clearAll)//死亡的时候别的不用动(比如进入无敌态的时候），但是当重生的时候(设置成故意死亡的时候），统一清空
        {
            nIndex = listBufferOther.Count - 1;
            for (; nIndex >= 0; nIndex--)
            {
                if (listBufferOther[nIndex] != null)
                {
                    listBufferOther[nIndex].AddToBuffer(true);
                }
            }
        }
    }

    public void Action_EverythingFly(bool clearAll)
    {
        int nIndex = 0;
        nIndex = listBuffer.Count - 1;
        for (; nIndex >= 0; nIndex--)
        {
            if (listBuffer[nIndex] != null)
            {
                listBuffer[nIndex].ItemFly_Run();
            }
        }

        if (clearAll)//死亡的时候别的不用动(比如进入无敌态的时候），但是当重生的时候(设置成故意死亡的时候），统一清空
        {
            nIndex = listBufferOther.Count - 1;
            for (; nIndex >= 0; nIndex--)
            {
                if (listBufferOther[nIndex] != null)
                {
                    listBufferOther[nIndex].ItemFly_Run();
                }
            }
        }
    }

    /// <summary>
    /// With `clearEnemy` true every node in `listBuffer` is returned; with false, Enemy nodes stay.
    /// `listBufferOther` is left untouched on both branches.
    /// </summary>
    public void Revive(bool clearEnemy)
    {
        if (clearEnemy)
        {
            for (int nLoop = listBuffer.Count - 1; nLoop >= 0; nLoop--)
            {
                dradevan.Item.ItemNode node = listBuffer[nLoop];
                node.AddToBuffer();
            }
        }
        else
        {
            for (int nLoop = listBuffer.Count - 1; nLoop >= 0; nLoop--)
            {
                dradevan.Item.ItemNode itemNode = listBuffer[nLoop];
                if (itemNode.type != Enum_ItemType.Enemy)
                {
                    itemNode.AddToBuffer();
                }
            }
        }
    }

    /// <summary>
    /// Registered on each node by AddToBuffer, so a node can drop itself from whichever list holds
    /// it.
    /// </summary>
    public void OnDeleItemInViewBuffer(dradevan.Item.ItemNode node)
    {
        if (listBuffer.Contains(node))
        {
            listBuffer.Remove(node);
        }

        if (listBufferOther.Contains(node))
        {
            listBufferOther.Remove(node);
        }
    }

	public void OnTriggerEnter(Collider colliderObj)
	{
		if(GameMainBLL.ins == null)
		{
			return;
		}
		// 1 marks a DiWu tag and 2 marks DiWuOther; 0 means the collider is ignored.
		byte tagType = 0;
		if (colliderObj.tag.Equals(strDiWuTag))
		{
			tagType = 1;
		}
		else if (colliderObj.tag.Equals(strDiWuOtherTag))
		{
			tagType = 2;
		}
		if (tagType != 0)
		{
			ItemTrigger trigger = colliderObj.gameObject.GetComponent<ItemTrigger>();
			if (null == trigger || null == trigger.itemNode)
			{
				return;
			}
			ItemNode itemNode = trigger.itemNode;
			if (itemNode.type == Enum_ItemType.Collider)
			{
				return;
			}
			// Pickups and transition words go to `listBufferOther` whatever their tag.
			if (itemNode.type == Enum_ItemType.DaoJu || itemNode.type == Enum_ItemType.JinBi
				 || itemNode.type == Enum_ItemType.Arrow || Enum_ItemType.Activity_Word == itemNode.type)	//过场词语
			{
				AddToBuffer(listBufferOther, trigger);
				return;
			}
			if (trigger && itemNode)
			{
				switch (tagType)
				{
					case 1:
						AddToBuffer(listBuffer, trigger);
						break;
					case 2:
						AddToBuffer(listBufferOther, trigger);
						break;
				}
			}
		}
	}

	/// <summary>
	/// Ignores nodes already present, so repeated enters do not duplicate entries or rewire the
	/// callback.
	/// </summary>
	private void AddToBuffer(List<ItemNode> list, ItemTrigger trigger)
	{
		if (list != null && !list.Contains(trigger.itemNode))
		{
			trigger.itemNode.OnDeleItemInViewBuffer = this.OnDeleItemInViewBuffer;
			list.Add(trigger.itemNode);
		}
	}

	/// <summary>
	/// Only DiWu-tagged nodes are removed here; DiWuOther nodes leave the lists only through the
	/// callback or other code. Exits are ignored while all triggers are locked, but enters are not.
	/// </summary>
	public void OnTriggerExit(Collider colliderObj)
	{
		if(GameMainBLL.ins == null)
		{
			return;
		}
		if (GameMainBLL.ins.isLockAllTrigger)
		{
			return;
		}
        if (colliderObj.tag.Equals(strDiWuTag))
        {
            ItemTrigger trigger = colliderObj.gameObject.GetComponent<ItemTrigger>();
            ItemNode itemNode = trigger != null ? trigger.itemNode : null;
            if (itemNode != null)
            {
                // The callback is cleared first so the node no longer points back at this view.
                itemNode.OnDeleItemInViewBuffer = null;
                if (listBuffer.Contains(itemNode))
                {
                    listBuffer.Remove(itemNode);
                }
                if (listBufferOther.Contains(itemNode))
                {
                    listBufferOther.Remove(itemNode);
                }
                
                // Nodes without a group are handed back to ItemManager.
                if (!itemNode.isHaveGroup)//说明组是空的,只能利用双击杀，至于靠自己杀，是自己把自己添加到组里去的
                {
                    ItemManager.AddNode2Buff(itemNode, false, false);
                }

                // A node flagged as moving has the flag cleared and is handed to ItemManager.
                if (itemNode.isStartMove)
                {
                    itemNode.isStartMove = false;
                    ItemManager.AddNode2Buff(itemNode, false, false);
                }
			}
        }
	}

	/// <summary>
	/// The illusion, boss and normal modes use the inspector values for depth, which default to 25,
	/// 120 and 50.
	/// </summary>
	public void EnterHuanjing()
	{
        SetViewDistance(fViewDistance_Huanjing);
	}
	public void QuitHuanjing()
	{
        SetViewDistance(fViewDistance_Normal);
	}


    public void EnterBossFighting()
    {
        SetViewDistance(fViewDistance_BossFighting);
    }

    public void QuitBossFighting()
    {
        SetViewDistance(fViewDistance_Normal);
    }
}
