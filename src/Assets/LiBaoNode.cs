/*
 * Holds one gift pack's icons, item ids, names, counts and price; the constructor sets only
 * liBaoId, id and money.
 */
using UnityEngine;
using dradevan.Item;

public class LiBaoNode
{
	public string[] iconName;
	public Enum_ItemID[] enumId;
	public int[] itemId;
	public string[] textName;
	public int[] num;
	public int id;
	public int money;
	public Enum_ItemID liBaoId;
	public string textLock;
	public int itemNum;

	public LiBaoNode(Enum_ItemID liBaoId, int id, int money)
	{
		this.liBaoId = liBaoId;
		this.id = id;
		this.money = money;
	}
}
