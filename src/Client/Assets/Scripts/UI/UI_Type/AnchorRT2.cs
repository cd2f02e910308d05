/*
 * Top-right currency bar for gold and gems. Awake and OnEnable publish the most recently woken or
 * enabled instance through the static ins. Start always shows the Android group, hides the iOS
 * one, and enables the gold and gem groups according to stateScript. Values are either written
 * directly by the parameterless DrawJinBi and DrawGouYu or animated through the RunningLaber
 * fields when running labels are enabled. The add buttons open a shop view or a purchase prompt,
 * and the paired add_1/add_2 objects swap while the shop view is open.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class AnchorRT2 : MonoBehaviour
{
	/// <summary>
	/// Gold credited after a successful purchase. The prompt text in ClickAdd_JinBi carries its own
	/// literal amount and does not follow this value.
	/// </summary>
	[HideInInspector]public const int iJinBi_JiFeiDian= 5000 ;
	public GameObject objAnchorRT2;
	
	public AnchorRT2 anchorRT2;
	public UILabel label_jinbi;
	public UILabel label_zunashi;
	public UILabel label_ios_jinbi;
	
	public GameObject objJinbi;
	public GameObject objGouyu;
	public GameObject objAdd;
	public GameObject objJinBiAdd;
	
	public enum Enum_RT_TYPE
	{
		None,
		
		JinBi,
		JinBi_GouYu,
		JinBi_GouYu_NoAddBtn,
		BaoShi,
	}
	
	public Enum_RT_TYPE stateScript = Enum_RT_TYPE.None;
	
	
	private RunningLaber runningJB;
	private RunningLaber runningGY;
	public bool enableRunningLable;
	
	public static AnchorRT2 ins=null;

	
	//android 平台
	public GameObject objIos;
	public GameObject objAndroid;
	
	public UILabel label_android_jinbi;
	public UILabel label_android_zunashi;
	
	public GameObject objAndroid_jinbi;
	public GameObject objAndroid_zuanshi;
	
	public GameObject objAndroid_add_1_zs;
	public GameObject objAndroid_add_2_zs;
	public GameObject objAndroid_add_1_jb;
	public GameObject objAndroid_add_2_jb;
	
	
	void Awake()
	{
		ins = this;
		SetAdd_Show(true);
	}
	

	void Start()
	{
		
		//初始化 跑马灯类
		float x = 0;

		// Running labels are enabled only when GameMainBLL.ins does not exist.
		enableRunningLable = GameMainBLL.ins == null;

		objAndroid.SetActive(true);
		objIos.SetActive(false);

		switch (stateScript)
		{
		case Enum_RT_TYPE.None:
			break;
		case Enum_RT_TYPE.JinBi:
			objAndroid_jinbi.SetActive(true);
			objAndroid_zuanshi.SetActive(false);
			
			break;
		case Enum_RT_TYPE.JinBi_GouYu:
			
			objAndroid_jinbi.SetActive(true);
			objAndroid_zuanshi.SetActive(true);
			
			break;
		case Enum_RT_TYPE.JinBi_GouYu_NoAddBtn:
			break;
		case Enum_RT_TYPE.BaoShi:
			break;
		}

		if (enableRunningLable)
		{
			initRunningLable();
		}
	}
	
	
	
	

	/// <summary>
	/// The add_1 and add_2 objects are always in opposite states; true shows the add_1 pair.
	/// </summary>
	public void SetAdd_Show(bool isShow)
	{
		objAndroid_add_1_zs.SetActive(isShow);
		objAndroid_add_2_zs.SetActive(!isShow);
		objAndroid_add_1_jb.SetActive(isShow);
		objAndroid_add_2_jb.SetActive(!isShow);
	}

	
	private void initRunningLable()
	{
	}

	void OnEnable()
	{
		ins = this;
		if (GodBLL.publicData != null)
		{
			// Each time the bar is enabled, both counters animate from 0 to the stored values.
			// This is skipped while public data is null.
			DrawGouYu(0, GodBLL.publicData.attrGouYu, false, 0.5f);
		}

		if (GodBLL.publicData != null)
		{
			DrawJinBi(0, GodBLL.publicData.attrJinBi, false, 0.5f);
		}
		
	}

	//从某个数字 跑到另外一个数字
	public void DrawJinBi(int from, int to, bool jump, float t)
	{
		// Both guards return silently, so nothing is drawn while running labels are off or
		// runningJB is null.
		if (!enableRunningLable)
		{
			return;
		}

		if (null == runningJB)
		{
			return;
		}
		
		if (jump)
		{
			runningJB.run(from, to, t);

		}
		else
		{
			runningJB.runWithoutJump(from, to, t);
		}
	}
	
	public void DrawJinBi()
	{
		// Inside a stage, the stage money value replaces the saved gold total. Values of 0 or
		// below are shown as 0, so -5 displays as 0.
		int num = GodBLL.publicData.attrJinBi;
		if (GameMainBLL.ins != null)
		{
			num = GameMainBLL.ins.iStageMoney.attrValue;
		}
		if (label_jinbi != null)
		{
			if (num <= 0)
			{
				num = 0;
			}
			
			label_jinbi.text = num.ToString();
		}

		if (label_android_jinbi != null)
		{
			if (num <= 0)
			{
				num = 0;
			}
			
			label_android_jinbi.text = num.ToString();
		}
	}

	//从某个数字 跑到另外一个数字
	public void DrawGouYu(int from, int to, bool jump, float t)
	{
		if (!enableRunningLable)
		{
			return;
		}
		if (null == runningGY)
		{
			return;
		}
		
		if (jump)
		{
			
			runningGY.run(from, to, t);
		}
		else
		{
			runningGY.runWithoutJump(from, to, t);
		}
	}
	
	public void DrawGouYu()
	{
		// Same rule as DrawJinBi, using the stage gem value.
		int num = GodBLL.publicData.attrGouYu;
		if (GameMainBLL.ins != null)
		{
			num = GameMainBLL.ins.iStageGem.attrValue;
		}
		if (label_zunashi != null)
		{
			if (num <= 0)
			{
				num = 0;
			}
			
			label_zunashi.text = num.ToString();
		}

		if (label_android_zunashi != null)
		{
			if (num <= 0)
			{
				num = 0;
			}
			
			label_android_zunashi.text = num.ToString();
		}
	}
	
	public void ClickAdd_ZuanShi()
	{
		GodBLL.ins.V2_Clear_UI_2_ALL();
		
		// The shop view is spawned under obiUI_2 at (-6000, 6000). OnCallBack_Add is set to
		// Show_ZuanShi_Add, so the gem add buttons flip back when the view calls it.
		Transform t = ConstTools.LoadNewPrefab(Enum_PrefabName.V2_UIRoot_ShangCheng_RMB_View.ToString(), Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform);
		if (t)
		{
			objAndroid_add_1_zs.SetActive(false);
			objAndroid_add_2_zs.SetActive(true);

			t.localPosition = new Vector3(-6000, 6000f, 0f);
			t.GetComponent<V2_UIRoot_ShangCheng_RMB_View_CS>().OnCallBack_Add = Show_ZuanShi_Add;
		}
	}

	private void Show_ZuanShi_Add()
	{
		objAndroid_add_1_zs.SetActive(true);
		objAndroid_add_2_zs.SetActive(false);
	}

	public void ClickAdd_JinBi()
	{
		// Confirming the prompt runs PushView, which requests the payment. Only a Success result
		// credits XiaoJinBi and redraws the gold label.
		Transform t = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, "是否[00ff00]2元[-]购买[00ff00]"+"5000金币"+"[-]", PushView);
		
		MessageBox.SetMessageBox_2(t, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
	}
	
	private void PushView()
	{
		GodBLL.publicData.Click_Push_JinBi(SomeCode.Enum_PayCodeType.金币5000, CallPayCallBack_JinBi);
	}

	private void CallPayCallBack_JinBi(List<System.Object> list, Enum_PayResult result)
	{
		if (result == Enum_PayResult.Success)
		{
			GodBLL.publicData.is_popupLabel = true;
			GodBLL.publicData.ChangeItemNum(Enum_ItemID.XiaoJinBi, iJinBi_JiFeiDian);
			DrawJinBi();
		}
	}
	
	private void Event_Key_Right()
	{
	}

	
	
	private void ClickAdd( GameObject button)
	{

		// Ignored while the game root reports running. Otherwise the gem tab opens through ShopMgr
		// if it exists, else through ProductionsMoneyMgr.
		if (GameRootBLL.isRunning())
		{
			return;
		}
		
		if (ShopMgr.ins)
		{
			ShopMgr.ins.tableViewMgr.clickBtn(TableViewMgr.Enum_TableIdx.idx_GY);
		}
		else
		{
			ProductionsMoneyMgr.singleton().showIosShopCB(TableViewMgr.Enum_TableIdx.idx_GY);
		}

	}

	private void ClickAddJB(GameObject button)
	{

		if (GameRootBLL.isRunning())
		{
			return;
		}
		if (ShopMgr.ins)
		{
			ShopMgr.ins.tableViewMgr.clickBtn(TableViewMgr.Enum_TableIdx.idx_JB);
		}
		else
		{
			ProductionsMoneyMgr.singleton().showIosShopCB(TableViewMgr.Enum_TableIdx.idx_JB);
		}

	}

	private void ClosePause()
	{
		Debug.Log("ClosePause 跳过 暂停界面  跳过3秒倒计时--------------这里添加 购买钻石的数量 或者 是界面");
		// Relies on GameMainBLL.ins existing; there is no null check.
		GameMainBLL.ins.JumpDaoJiShi();
	}

}
