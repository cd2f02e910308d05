/*
 * Shows a heart count in the top-left, with a '*'-prefixed label, and hands the count to
 * Anchor_LT_heart, which toggles the icons and this object's root. AddHp increments
 * PlayerManager.ins.iHeart and redraws through DrawHeart.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class AnchorLT2 : MonoBehaviour
{
	public GameObject objAnchorLT2;
	public AnchorLT2 anchorLT2;
	public UILabel label_num;

	public GameObject obj1; //默认状态
	
	public enum Enum_LT_TYPE
	{
		None,
		Heart,
	}
	
	public Enum_LT_TYPE stateScript = Enum_LT_TYPE.None;


	public Anchor_LT_heart anchor_heart;
	public int numMax = 3;
	
	// Use this for initialization
	void Start ()
	{
		// The count label starts hidden; both enum cases show the default obj1.
		label_num.gameObject.SetActive(false);

		switch (stateScript)
		{
			case Enum_LT_TYPE.None:
				obj1.SetActive(true);
				break;
			case Enum_LT_TYPE.Heart:
				obj1.SetActive(true);
				break;
		}

	}
	
	//红心开启状态下时
	private Enum_ItemID itemType_Hp = Enum_ItemID.HPItem;
	
	/// <summary>
	/// Nothing is redrawn when no PlayerManager exists or when num is 0 or below. A zero count
	/// therefore never reaches ChangeNum from here, and the last shown value stays.
	/// </summary>
	private void QieHuan_Heart(int num)
	{
		if (PlayerManager.ins != null)
		{
			if (num > 0)
			{
				
				label_num.text = "*" + num;
				anchor_heart.ChangeNum(num);
			}
		}
	}

	public void DrawLevel()
	{
	}

	public void DrawHeart()
	{
	}

	//按键位置的中做  加血
	public void DrawHeart(int curr)
	{
		//--这里 画出 {血量值}
		QieHuan_Heart(curr);
	}

	public void HideHeart(bool b)
	{
		objAnchorLT2.SetActive(b);
	}
	
	
	public void DrawChengJiu()
	{
		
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
	}
	

}
