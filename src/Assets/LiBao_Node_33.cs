/*
 * Plain field container for one gift pack, with no methods.
 */
using UnityEngine;

public class LiBao_Node_33
{
	public int iType;
	public string[] iconName;
	public string[] textName;
	public int[] num;
	public int id;
	public int money;
	public string enum_name;
	public string textLock;
	public int itemNum;
}
