/*
 * Drives one daily-mission row. InitData stores the condition, view and skip cost, then picks one
 * of three displays: the obj_ZheDang cover if the reward was already taken, objKey3 if the
 * condition is finished, or objKey2 with a coloured cost. ClickOver_JiangLi pays the coin reward,
 * marks and saves the claim, and adds an extra reward chosen by missionView.num_Mission_PerDay.
 * ClickOver_SDK spends attrGouYu to skip the mission when the balance covers the cost. Otherwise
 * it opens a purchase box, and the chain runs TuiSongLiBao, then Click_Push_ZuanShi, then
 * CallPayCallBack_ZuanShi. InitData must run before any click handler, because con and missionView
 * are only set there.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class MissionNode_New : MonoBehaviour
{
	public TweenScale tp;

	private V2_UIRoot_MissionView_CS missionView;

	private MissionCondition con;

	public GameObject objKey2;

	public GameObject objKey3;

	public GameObject objXiaoHao;

	public UILabel label_name;

	public UILabel label_miaoshu;

	public UILabel label_jinbi;

	public UILabel label_item;

	public UILabel label_xiaohao;

	public GameObject[] objIconLabel;

	public UILabel[] label_jinbi_new;

	public UISprite icon;

	public UISprite iconbg;

	public GameObject obj_ZheDang;

	private int index;

	private int itemID;

	private int itemNum;

	private int iJinBi_xiaohao;

	private int iZuanShi_XiaoHao;

	/// <summary>
	/// Filled by ref in ClickOver_SDK's purchase branch. It is the amount added when that payment
	/// succeeds.
	/// </summary>
	private int iValue_ZuanShi;

	/// <summary>
	/// Starts as None and is set by Click_Get_ZuanShi_ID_SomeCode before TuiSongLiBao passes it on,
	/// so the message box must come from ClickOver_SDK.
	/// </summary>
	private SomeCode.Enum_PayCodeType someCode = SomeCode.Enum_PayCodeType.None;

	private void Start()
	{
	}

	public void InitData(int index, MissionCondition con, V2_UIRoot_MissionView_CS missionView, bool isNewed)
	{
		this.index = index;
		this.con = con;
		this.missionView = missionView;
		iJinBi_xiaohao = con.iJinBi_XiaoHao;
		iZuanShi_XiaoHao = con.iZuanShi_XiaoHao;
		int value = this.missionView.PerDay_GetLingQu(this.index);
		Debug.LogError(index + "    是否本条每日任务已经领取 iValue: " + value + " attrLingQu: " + con.attrLingQu);
		// A claimed reward wins over the finished state. Show_ZheDang(true) hides objKey2, objKey3
		// and objXiaoHao together.
		if (con.attrLingQu)
		{
			Show_ZheDang(b: true);
		}
		else
		{
			obj_ZheDang.SetActive(false);
			if (con.attrFinish)
			{
				objKey2.SetActive(false);
				objKey3.SetActive(true);
				objXiaoHao.SetActive(false);
			}
			else
			{
				objKey2.SetActive(true);
				objKey3.SetActive(false);
				// The cost label is only coloured in the unfinished state, because only that state
				// shows it.
				Refresh_Color_JinBi();
			}
		}
		label_name.text = con.strName;
		label_miaoshu.text = con.strDescription + "  " + GodBLL.missionData.GetMissionState(con);
		// Only the first entries of label_jinbi_new and objIconLabel are used, so both arrays need
		// at least one element.
		label_jinbi_new[0].text = ConstValue.strColor_yellow + con.iAwardMoney + "[-]";
		objIconLabel[0].SetActive(true);
	}

	public void Refresh_Color_JinBi()
	{
		// Yellow when the balance covers the skip cost, red otherwise. For example, a balance of 5
		// against a cost of 10 shows red.
		if (GodBLL.publicData.attrGouYu >= iZuanShi_XiaoHao)
		{
			label_xiaohao.text = ConstValue.strColor_yellow + iZuanShi_XiaoHao + "[-]";
		}
		else
		{
			label_xiaohao.text = ConstValue.strColor_red + iZuanShi_XiaoHao + "[-]";
		}
	}

	private void CallPayCallBack(List<object> list, Enum_PayResult result)
	{
		if (result == Enum_PayResult.Success)
		{
			ClickOver_JiangLi();
		}
		else
		{
			Debug.Log("----------------购买失败");
		}
	}

	public void ClickOver_JiangLi()
	{
		GodBLL.publicData.JinBi_Add(con.iAwardMoney);
		GodBLL.ins.anchorRT.DrawJinBi();
		// The coin is always added, but the analytics event is only sent for amounts above zero.
		if (con.iAwardMoney > 0)
		{
			CountTools.UM_EarnCoin(con.iAwardMoney, Umeng.GA.BonusSource.任务奖励);
		}
		// The flag is set in memory first, then the per-index claim and the mission data are
		// saved.
		con.attrLingQu = true;
		missionView.PerDay_SaveLingQu(index, 1);
		GodBLL.missionData.SaveMissionData(false);
		// With value 1 this adds 10 xiaozuanshi, and with value 2 one Revive_2. Any other value
		// gives no extra reward.
		if (missionView.num_Mission_PerDay == 1)
		{
			GodBLL.publicData.Change_Num_XiaoZuanShi(10, true);
		}
		else if (missionView.num_Mission_PerDay == 2)
		{
			GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive_2, 1);
		}
		Show_ZheDang(b: true);
		missionView.Line_Act(missionView.num_Mission_PerDay);
	}

	/// <summary>
	/// The cover and the three other objects always take opposite visibility.
	/// </summary>
	private void Show_ZheDang(bool b)
	{
		obj_ZheDang.SetActive(b);
		objKey2.SetActive(!b);
		objXiaoHao.SetActive(!b);
		objKey3.SetActive(!b);
	}

	public void ClickOver_SDK()
	{
		if (GodBLL.publicData.attrGouYu >= iZuanShi_XiaoHao)
		{
			CountTools.UM_Buy(CountTools.Enum_BuyType.跳过任务, 1, iZuanShi_XiaoHao);
			int beiYongType_ = 0;
			// The cost is removed by passing it as a negative amount. Only after that is the
			// normal reward path run.
			GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, -iZuanShi_XiaoHao, false, ref beiYongType_);
			GodBLL.ins.anchorRT.DrawGouYu();
			ClickOver_JiangLi();
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EarnItem);
		}
		else
		{
			string text = string.Empty;
			// text, someCode and iValue_ZuanShi are all filled by ref for the message box that
			// follows.
			GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(iZuanShi_XiaoHao, ref someCode, ref text, ref iValue_ZuanShi);
			Transform transform = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, text, TuiSongLiBao);
			MessageBox.SetMessageBox_2(transform, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
		}
	}

	private void CallPayCallBack_ZuanShi(List<object> list, Enum_PayResult result)
	{
		if (result == Enum_PayResult.Success)
		{
			int beiYongType_ = 0;
			// The diamonds are added, then the view re-colours the cost labels of every row it
			// owns through Event_Key_Right.
			GodBLL.publicData.Change_Num_ZuanShi(Enum_ItemID.xiaozuanshi, iValue_ZuanShi, true, ref beiYongType_);
			Event_Key_Right();
			if (GodBLL.ins.anchorRT != null)
			{
				GodBLL.ins.anchorRT.DrawGouYu();
			}
		}
	}

	private void Event_Key_Right()
	{
		missionView.RefreshColorJinBi();
	}

	private void TuiSongLiBao()
	{
		GodBLL.publicData.Click_Push_ZuanShi(someCode, CallPayCallBack_ZuanShi);
	}

	public void ClickGo()
	{
		Transform transform = ConstTools.NewPrefab(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
		Debug.Log("OnEnterGame------------------->" + transform);
		// Unity's object-to-bool conversion is used, so the view is only destroyed when the prefab
		// was created.
		if ((bool)transform)
		{
			Object.DestroyImmediate(missionView.gameObject);
		}
	}
}
