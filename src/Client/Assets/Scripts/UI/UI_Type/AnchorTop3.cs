/*
 * Top anchor for a heart count and for the item bar's HP-item label. AddHp plays a one-shot effect
 * under obj4, increments PlayerManager.ins.iHeart, and then redraws both the 'x'-prefixed count
 * and the item label.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class AnchorTop3 : MonoBehaviour
{
	public GameObject objAnchorTop3;
	public AnchorTop3 anchorTop3;
	public UILabel label_num;
	public UILabel label_level;

	public GameObject obj1; //默认状态
	public GameObject obj2;
	public GameObject obj3;
	public GameObject obj4;
	public GameObject obj5;
	
	
	public enum Enum_LT_TYPE
	{
		None,
		Heart,
		Level,
		ChengJiu,
		Heart_Add,
	}
	
	public Enum_LT_TYPE stateScript = Enum_LT_TYPE.None;
	
	// Use this for initialization
	void Start ()
	{
		// Every case is empty, so stateScript has no effect at start.
		switch (stateScript)
		{
			case Enum_LT_TYPE.None:
				break;
			case Enum_LT_TYPE.Heart:

				break;
			case Enum_LT_TYPE.Level:

				break;
			case Enum_LT_TYPE.ChengJiu:
				
				break;
			case Enum_LT_TYPE.Heart_Add:

				break;
			default:
				break;
		}
	}
	
	//红心开启状态下时
	private Enum_ItemID itemType_Hp = Enum_ItemID.HPItem;

	//按键位置的中做  加血
	public void DrawHeart(int curr)
	{
		//--这里 画出 {血量值}
		this.label_num.gameObject.SetActive(true);
		this.label_num.text = "x"+curr;
		
	}

	public void HideHeart(bool b)
	{
		objAnchorTop3.SetActive(b);
	}

	public void ClickAdd()
	{
		//购买多少个血?
		int curr=GodBLL.publicData.GetItemNum(itemType_Hp);
		
		Debug.Log("点击左上的 加号   加血   curr = "+curr);

	}

	//--------底部道具的血
	public void DrawHeart_DaoJu()
	{
		
		//生产的 每个道具的数值  从数据库中读取获得

		if (GameMainBLL.ins != null && null != GameMainBLL.ins.uiRootBLL)
		{

			//出来  道具栏中  购买的次数	这两个关系之前是  一个数组 进行协调   现在直接 写对应关系
			if (GodBLL.publicData != null)
			{
				// Reached only inside a stage whose UI root and public data exist; otherwise the
				// item label is left unchanged.
				int iNumHpItem = GodBLL.publicData.GetItemNum(Enum_ItemID.HPItem);	//这是购买的次数 ,没有购买为0

				// Negative counts become 0. Counts up to 999 are shown as numbers at font size 26,
				// and anything larger shows '∞' at size 36, so 1000 becomes ∞.
				if (iNumHpItem <= 0)
				{
					iNumHpItem = 0;
				}
				
				if (iNumHpItem <= 999)
				{
					GameMainBLL.ins.uiRootBLL.label_daoju_right[0].gameObject.GetComponent<UILabel>().fontSize = 26;
					GameMainBLL.ins.uiRootBLL.label_daoju_right[0].text = iNumHpItem + string.Empty;

				}
				else
				{
					GameMainBLL.ins.uiRootBLL.label_daoju_right[0].gameObject.GetComponent<UILabel>().fontSize = 36;
					GameMainBLL.ins.uiRootBLL.label_daoju_right[0].text = "∞";
				}
			}
		
		}
	}
	private void AddHp()
	{
		InitFlash();
		PlayerManager.ins.iHeart++;
		DrawHeart(PlayerManager.ins.iHeart);
		DrawHeart_DaoJu();
	}
	
	void InitFlash()
	{
		//设置特效
		if (obj4)
		{
			// Only runs when obj4 is assigned. The prefab is loaded from Resources on every call,
			// parented under obj4 at local (80, 0, 0) with unit scale, and started through
			// EffectAnim5.Init.
			GameObject prefabError = (GameObject)Resources.Load("Prefabs/Effect/Effect_StageStarBomb");
			GameObject item = Instantiate(prefabError, Vector3.zero, Quaternion.identity) as GameObject;
			
			if (item != null)
			{
				item.transform.parent = obj4.transform;
				item.transform.localPosition = new Vector3(80, 0, 0);
				item.transform.localScale = new Vector3(1, 1, 1);
				
				item.SetActive(true);
				
				item.transform.GetComponent<EffectAnim5>().Init();
			}
		}
	}
	

}
