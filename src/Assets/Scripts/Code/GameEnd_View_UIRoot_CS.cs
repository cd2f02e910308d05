/*
 * Runs an end-of-game gift popup with two layouts: obj_root_1 for the 神秘礼包 and 隐藏奖励 views, and
 * obj_root_2 for buying an item pack with diamonds in the four shortage views. The caller assigns
 * OnCallBack_Event_Get and OnCallBack_Event_X, then calls InitData_View. For 隐藏奖励, Type_YinCang
 * picks the reward kind up front, ClickBox reveals the box, and Click_Get then grants items,
 * spends diamonds or starts a payment. Prices come from the i_ZuanShi_XiaoHao row chosen by
 * i_index_array. Every finished grant or purchase, and Click_X, ends in DestroyMeself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dradevan;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class GameEnd_View_UIRoot_CS : MonoBehaviour
{
	public GameObject obj_root_1;

	public GameObject obj_root_2;
	public UILabel label_root_2_old;
	public UILabel label_root_2_curr;
	public UILabel label_root_2_zuanshi;
	public UILabel label_root_2_text_miaoshu;
	public UILabel label_root_2_num;
	public UISprite sprite_root_2_icon;
	/// <summary>
	/// Guards ClickBox so the box opens only once per InitData_View; InitData_View resets it to
	/// false.
	/// </summary>
	private bool isClickBoxed;
	public GameEnd_View_UIRoot_CS.EnumViewType enumViewType;
	public GameObject obj_shuoming;
	public GameObject obj_GetKey;
	public UISprite sprite_icon;
	public UILabel label_text;
	/// <summary>
	/// Reward panels picked by index in HideShow_View: 0 and 1 are set by literal calls, and 2 to 4
	/// come straight from EnumType_Index_YinCang values in Data_Ran.
	/// </summary>
	public GameObject[] obj_view_2;
	public GameObject obj_zhekou;
	public UILabel label_zuanshi_old_2;
	/// <summary>
	/// Reward kind decided once in Type_YinCang and read again at click and payment time; Data_Ran
	/// forces it to 隐藏奖励_随机.
	/// </summary>
	private GameEnd_View_UIRoot_CS.EnumType_YinCang enumType_YinCang = GameEnd_View_UIRoot_CS.EnumType_YinCang.None;
	private List<GameEnd_View_UIRoot_CS.EnumType_Index_YinCang> List_Data_Ran = new List<GameEnd_View_UIRoot_CS.EnumType_Index_YinCang>();
	/// <summary>
	/// The entry Data_Ran drew from List_Data_Ran; YinCang_SuiJi_GouMai uses it to choose between a
	/// diamond purchase and a paid gift.
	/// </summary>
	private GameEnd_View_UIRoot_CS.EnumType_Index_YinCang enumType_Index_YinCang = GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.None;
	/// <summary>
	/// Holds the gift pay code from GetSomeCode, but LiHe_GouMai overwrites it by ref with the
	/// diamond top-up code when diamonds run short.
	/// </summary>
	private SomeCode.Enum_PayCodeType someCode = SomeCode.Enum_PayCodeType.None;
	public GameEnd_View_UIRoot_CS.CallBack_Event OnCallBack_Event_Get;
	public GameEnd_View_UIRoot_CS.CallBack_Event OnCallBack_Event_X;
	/// <summary>
	/// Row of GodBLL.ins.i_ZuanShi_XiaoHao, where column 0 is shown as the original price and
	/// column 1 is the base current price. It must be set before Set_root_2 or RefreshZuanShi reads
	/// it.
	/// </summary>
	private int i_index_array;
	private int iValue_XinShou;
	/// <summary>
	/// Diamonds credited after a successful top-up payment, filled by
	/// Click_Get_ZuanShi_ID_SomeCode.
	/// </summary>
	private int iValue_ZuanShi;
	private int id_5;
	/// <summary>
	/// Final diamond cost after any discount, set by Click_Get or YinCang_SuiJi_GouMai just before
	/// LiHe_GouMai reads it.
	/// </summary>
	private int i_xiaohao;

	private void Start()
	{
		// Both effects are parented under obj_GetKey, so they appear and disappear with it.
		ConstTools.NewPrefab_Effect("Eff_UI_YJMJ02", this.obj_GetKey.transform);
		ConstTools.NewPrefab_Effect("Eff_UI_lijigoumai_huo", this.obj_GetKey.transform);
	}

	private void Set_root_2(bool b)
	{
		this.obj_root_2.SetActive(b);
		// The discount marker and the old price label are touched only while activity 107 exists.
		// The label shows column 1 of the current row, so i_index_array has to be correct before
		// this call.
		if (Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_107))
		{
			this.obj_zhekou.SetActive(b);
			this.label_zuanshi_old_2.text = GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1].ToString();
		}
	}

	public void InitData_View(GameEnd_View_UIRoot_CS.EnumViewType enumViewType)
	{
		// Writes this flag every time the view opens, not only the first time.
		PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyLiBaoTiYan.ToString(), 1);
		PlayerPrefs.Save();
		this.iValue_XinShou = 1;
		this.isClickBoxed = false;
		this.enumViewType = enumViewType;
		// The four shortage views go straight to the diamond pack layout. Every other view shows
		// the box layout and waits for ClickBox.
		if (enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.守护不足界面 || enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.冲刺不足界面 || enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.记录仪不足 || enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.能量瓶不足)
		{
			// Relies on EnumViewType values 3 to 6 being contiguous: 守护不足界面 (3) gives row 0, and
			// 记录仪不足 (5) gives row 2, the same row GetID_5_Ran gives 随机_记录仪.
			this.i_index_array = (int)(enumViewType - GameEnd_View_UIRoot_CS.EnumViewType.守护不足界面);
			this.id_5 = this.GetID_5();
			this.obj_root_1.SetActive(false);
			this.Set_root_2(true);
			this.obj_GetKey.SetActive(true);
			this.RefreshZuanShi();
		}
		else
		{
			this.obj_root_1.SetActive(true);
			this.Set_root_2(false);
			if (enumViewType != GameEnd_View_UIRoot_CS.EnumViewType.神秘礼包)
			{
				if (enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.隐藏奖励)
				{
					this.obj_shuoming.SetActive(true);
					this.label_text.text = "关卡结束后\n有机会获得隐藏奖励";
					// Only picks the reward kind here; the concrete random reward is drawn later,
					// when the box is clicked.
					this.Type_YinCang();
				}
			}
			else
			{
				this.obj_shuoming.SetActive(true);
				this.label_text.text = "神秘礼包\n可以在关卡内获得";
			}
			// Passing -1 matches no index, so every reward panel starts hidden.
			this.HideShow_View(-1);
			this.obj_GetKey.SetActive(false);
		}
	}

	/// <summary>
	/// Same layout switch as the shortage branch of InitData_View, but GetID_5_Ran also sets
	/// i_index_array. It has to run first so Set_root_2 and RefreshZuanShi read the right price
	/// row.
	/// </summary>
	private void InitData_View_Ran(GameEnd_View_UIRoot_CS.EnumType_Index_YinCang type)
	{
		this.id_5 = this.GetID_5_Ran(type);
		this.obj_root_1.SetActive(false);
		this.Set_root_2(true);
		this.obj_GetKey.SetActive(true);
		this.RefreshZuanShi();
	}

	private void Data_Ran()
	{
		this.List_Data_Ran.Clear();
		// Fills the pool with enum values 2 to 8 (seven entries), which is why those values must
		// stay contiguous.
		for (int i = 2; i < 9; i++)
		{
			this.List_Data_Ran.Add((GameEnd_View_UIRoot_CS.EnumType_Index_YinCang)i);
		}
		int index = ConstTools.RandomInRange(0, this.List_Data_Ran.Count - 1);
		this.enumType_Index_YinCang = this.List_Data_Ran[index];
		this.enumType_YinCang = GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_随机;
		// Values 5 to 8 turn into a diamond-priced item pack in the obj_root_2 layout. Values 2 to
		// 4 become a paid gift whose panel index equals the enum value.
		switch (this.enumType_Index_YinCang)
		{
		case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_守护:
		case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_冲刺:
		case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_记录仪:
		case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_能量瓶:
			this.InitData_View_Ran(this.enumType_Index_YinCang);
			break;
		default:
			GodBLL.publicData.is_popupLabel = true;
			this.GetSomeCode();
			this.HideShow_View((int)this.List_Data_Ran[index]);
			break;
		}
	}

	private void GetSomeCode()
	{
        // Values with no case here, including the four item entries, leave someCode unchanged.
        switch (this.enumType_Index_YinCang)
        {
            case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.第一关_新手特惠:
                this.someCode = SomeCode.Enum_PayCodeType.新手特惠;
                break;
            case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_复活大礼包:
                this.someCode = SomeCode.Enum_PayCodeType.复活大礼包;
                break;
            case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_优惠礼包:
                this.someCode = SomeCode.Enum_PayCodeType.优惠礼包;
                break;
            case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_福利礼包:
                this.someCode = SomeCode.Enum_PayCodeType.福利礼包;
                break;
        }
	}

	private void HideShow_View(int index)
	{
		for (int i = 0; i < this.obj_view_2.Length; i++)
		{
			if (i == index)
			{
				this.obj_view_2[i].SetActive(true);
			}
			else
			{
				this.obj_view_2[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Checks the purchase flag again at click time: once the 新手特惠 offer is bought, a random reward
	/// is drawn instead of showing panel 1.
	/// </summary>
	private void FirstStage()
	{
		bool flag = PlayerPrefsManager.LiBao_IsBuy_XinShouTeHui();
		if (flag)
		{
			this.Data_Ran();
		}
		else
		{
			this.HideShow_View(1);
		}
	}

	private void Type_YinCang()
	{
		// Stage 1 gives the teaching reward until it has been earned. Stages 1 and 2 then give the
		// 第一关 offer until it is bought. Later stages roll for it while unbought.
		if (ConstValue.iStageIndex == 1)
		{
			if (PlayerPrefsManager.LiBao_IsEarn_TeachLiBao())
			{
				if (PlayerPrefsManager.LiBao_IsBuy_XinShouTeHui())
				{
					this.enumType_YinCang = GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_随机;
				}
				else
				{
					this.enumType_YinCang = GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_第一关;
				}
			}
			else
			{
				this.enumType_YinCang = GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_教学关;
			}
		}
		else if (ConstValue.iStageIndex == 2)
		{
			if (PlayerPrefsManager.LiBao_IsBuy_XinShouTeHui())
			{
				this.enumType_YinCang = GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_随机;
			}
			else
			{
				this.enumType_YinCang = GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_第一关;
			}
		}
		else if (PlayerPrefsManager.LiBao_IsBuy_XinShouTeHui())
		{
			this.enumType_YinCang = GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_随机;
		}
		else
		{
			// A roll below 70 picks the 第一关 offer; any other roll gives a random reward.
			int num = ConstTools.RandomInRange(0, 100);
			if (num < 70)
			{
				this.enumType_YinCang = GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_第一关;
			}
			else
			{
				this.enumType_YinCang = GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_随机;
			}
		}
	}

	private void RefreshZuanShi()
	{
		// The colour compares owned diamonds with the undiscounted column-1 price, so under a
		// discount the label can show red even when the purchase would succeed.
		if (GodBLL.publicData.attrGouYu >= GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1])
		{
			this.label_root_2_zuanshi.text = "您当前拥有[00ff00]" + GodBLL.publicData.attrGouYu + "[-]钻石";
		}
		else
		{
			this.label_root_2_zuanshi.text = "您当前拥有[ff0000]" + GodBLL.publicData.attrGouYu + "[-]钻石";
		}
		if (this.id_5 != 0)
		{
			// text_piaoZi holds two integers joined by '*': the item node id, then the count. A
			// value "A*3" shows that node's name followed by "x3"; int.Parse throws if either part
			// is not an integer.
			string[] array = GodBLL.publicData.Get_DaoJu_Node_33_From_ID_5(this.id_5).text_piaoZi.Split(new char[]
			{
				'*'
			});
			int num = int.Parse(array[0]);
			int num2 = int.Parse(array[1]);
			DaoJu_Node_33 daoJu_Node_ = GodBLL.publicData.Get_DaoJu_Node(num);
			Debug.Log("ID_5_new " + num + "   id_5: " + this.id_5 + "   node_new: " + daoJu_Node_);
			this.label_root_2_text_miaoshu.text = daoJu_Node_.text_miaoShu;
			this.label_root_2_num.text = daoJu_Node_.textName + "x" + num2;
			this.sprite_root_2_icon.spriteName = daoJu_Node_.iconName;
			this.label_root_2_old.text = "原价[ffff00]" + GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 0] + "[-]钻石";
			int num3 = GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1];
			// Integer maths: a base of 45 gives 45*8/10 = 36 under 八折活动 and 45/2 = 22 under 五折活动.
			// Click_Get and YinCang_SuiJi_GouMai repeat this rule and must stay in step with it.
			if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.八折活动)
			{
				num3 = GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1] * 8 / 10;
			}
			else if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.五折活动)
			{
				num3 = GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1] / 2;
			}
			this.label_root_2_curr.text = "现在只需[a4f97f]" + num3 + "[-]钻石";
		}
	}

	private void Click_LiBao_ShenMi()
	{
		this.obj_GetKey.SetActive(true);
		this.obj_shuoming.SetActive(false);
		this.HideShow_View(0);
	}

	private void Click_LiBao_YinCang()
	{
		this.obj_GetKey.SetActive(true);
		switch (this.enumType_YinCang)
		{
		case GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_第一关:
			this.FirstStage();
			break;
		case GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_随机:
			this.Data_Ran();
			break;
		case GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_教学关:
			this.HideShow_View(0);
			break;
		}
		this.obj_shuoming.SetActive(false);
	}

	/// <summary>
	/// Does nothing for views other than 神秘礼包 and 隐藏奖励, apart from setting the guard and playing
	/// the sound.
	/// </summary>
	public void ClickBox()
	{
		if (this.isClickBoxed)
		{
			return;
		}
		this.isClickBoxed = true;
		if (this.enumViewType != GameEnd_View_UIRoot_CS.EnumViewType.神秘礼包)
		{
			if (this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.隐藏奖励)
			{
				this.Click_LiBao_YinCang();
			}
		}
		else
		{
			this.Click_LiBao_ShenMi();
		}
		SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EatItem);
	}

	private void CallPayCallBack_ZuanShi(List<object> list, Enum_PayResult result)
	{
		// Failed or cancelled payments are ignored and the popup stays open.
		if (result == Enum_PayResult.Success)
		{
			if (this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.隐藏奖励)
			{
				GodBLL.publicData.Change_Num_XiaoZuanShi(this.iValue_ZuanShi, true);
				this.RefreshZuanShi();
			}
			else if (this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.守护不足界面 || this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.冲刺不足界面 || this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.记录仪不足 || this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.能量瓶不足)
			{
				// After a top-up in a shortage view, Click_Get runs again so the purchase
				// continues with the new balance. In 隐藏奖励 the player must press get again.
				GodBLL.publicData.Change_Num_XiaoZuanShi(this.iValue_ZuanShi, true);
				this.RefreshZuanShi();
				this.Click_Get();
			}
		}
	}

	private void CallPayCallBack_Get(List<object> list, Enum_PayResult result)
	{
		if (result == Enum_PayResult.Success)
		{
			if (this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.隐藏奖励)
			{
				switch (this.enumType_YinCang)
				{
				case GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_第一关:
					Debug.Log("<<<<<<<<<<隐藏奖励_第一关>>>>保存成功>>>>");
					if (this.OnCallBack_Event_Get != null)
					{
						this.OnCallBack_Event_Get();
					}
					// Marks the offer as bought only after the callback has run, and the object is
					// destroyed right after.
					PlayerPrefsManager.LiBao_Buy_XinShouTeHui();
					this.DestroyMeself();
					break;
				case GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_随机:
					Debug.Log("<<<<<<<<<<<<<<<<<<<<<<隐藏奖励_随机>>>>保存成功>>>>");
					if (this.OnCallBack_Event_Get != null)
					{
						this.OnCallBack_Event_Get();
					}
					// The purchase flag is set only when the stored pay code is 新手特惠.
					if (this.someCode == SomeCode.Enum_PayCodeType.新手特惠)
					{
						PlayerPrefsManager.LiBao_Buy_XinShouTeHui();
					}
					this.DestroyMeself();
					break;
				}
			}
		}
	}

	public void Click_Get()
	{
		// 神秘礼包 has no get action here; its panel is only revealed by ClickBox.
		if (this.enumViewType != GameEnd_View_UIRoot_CS.EnumViewType.神秘礼包)
		{
			if (this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.隐藏奖励)
			{
				switch (this.enumType_YinCang)
				{
				// The teaching reward is free: it grants one JiLuYi, one Revive_2 and 300 gold,
				// then records it as earned so Type_YinCang skips it from then on.
				case GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_教学关:
					GodBLL.publicData.ChangeItemNum_ShowPopupLabel(dradevan.Item.Enum_ItemID.JiLuYi, 1, true);
					GodBLL.publicData.ChangeItemNum_ShowPopupLabel(dradevan.Item.Enum_ItemID.Revive_2, 1, true);
					GodBLL.publicData.is_popupLabel = true;
					GodBLL.publicData.JinBi_Add(300);
					if (this.OnCallBack_Event_Get != null)
					{
						this.OnCallBack_Event_Get();
					}
					PlayerPrefsManager.LiBao_Earn_TeachLiBao();
					this.DestroyMeself();
					break;
				case GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_第一关:
					// Only starts the payment; the grant and close happen in CallPayCallBack_Get
					// on success.
					PayALL.Pay_New_Give_LiBao(SomeCode.Enum_PayCodeType.新手特惠, new PayALL.CallBack(this.CallPayCallBack_Get), true);
					break;
				case GameEnd_View_UIRoot_CS.EnumType_YinCang.隐藏奖励_随机:
					Debug.LogError(string.Concat(new object[]
					{
						"看这里----enumType_Index_YinCang: ",
						this.enumType_Index_YinCang,
						"   i_index_array: ",
						this.i_index_array
					}));
					this.YinCang_SuiJi_GouMai();
					break;
				}
			}
			else if (this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.守护不足界面 || this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.冲刺不足界面 || this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.记录仪不足 || this.enumViewType == GameEnd_View_UIRoot_CS.EnumViewType.能量瓶不足)
			{
				this.i_xiaohao = GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1];
				if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.八折活动)
				{
					this.i_xiaohao = GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1] * 8 / 10;
				}
				else if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.五折活动)
				{
					this.i_xiaohao = GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1] / 2;
				}
				// An id_5 of 0 means the view has no pack, so nothing is bought.
				if (this.id_5 != 0)
				{
					this.LiHe_GouMai();
				}
			}
		}
	}

	private void YinCang_SuiJi_GouMai()
	{
		// The four item entries are bought with diamonds. The other entries go through a real
		// payment with the pay code from GetSomeCode.
		if (this.enumType_Index_YinCang == GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_守护 || this.enumType_Index_YinCang == GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_冲刺 || this.enumType_Index_YinCang == GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_记录仪 || this.enumType_Index_YinCang == GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_能量瓶)
		{
			this.i_xiaohao = GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1];
			if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.八折活动)
			{
				this.i_xiaohao = GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1] * 8 / 10;
			}
			else if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.五折活动)
			{
				this.i_xiaohao = GodBLL.ins.i_ZuanShi_XiaoHao[this.i_index_array, 1] / 2;
			}
			if (this.id_5 != 0)
			{
				this.LiHe_GouMai();
			}
		}
		else
		{
			PayALL.Pay_New_Give_LiBao(this.someCode, new PayALL.CallBack(this.CallPayCallBack_Get), true);
		}
	}

	private void LiHe_GouMai()
	{
		// With enough diamonds, items are granted, diamonds deducted and the popup closed in one
		// go.
		if (GodBLL.publicData.attrGouYu >= this.i_xiaohao)
		{
			Debug.Log(string.Concat(new object[]
			{
				(GameEnd_View_UIRoot_CS.EnumViewType)(this.id_5 + this.enumViewType),
				" 界面-----钻石足够---直接购买--",
				this.i_xiaohao
			}));
			this.Save_LiHe(this.id_5, this.i_xiaohao);
			GodBLL.publicData.Change_Num_XiaoZuanShi(-this.i_xiaohao, true);
			this.RefreshZuanShi();
			if (this.OnCallBack_Event_Get != null)
			{
				this.OnCallBack_Event_Get();
			}
			this.DestroyMeself();
		}
		else
		{
			Debug.Log(string.Concat(new object[]
			{
				"守护不足界面-----钻石不足----弹出计费点--",
				this.i_xiaohao,
				"  需要判断 要购买的 钻石数量 是 二者之差:",
				this.i_xiaohao - GodBLL.publicData.attrGouYu
			}));
			string text = string.Empty;
			// The shortfall is cost minus balance: a cost of 36 with 20 owned asks for 16. The
			// call fills someCode, the message text and iValue_ZuanShi by ref, and the OK button
			// then runs TuiSong_ZuanShi.
			GodBLL.publicData.Click_Get_ZuanShi_ID_SomeCode(this.i_xiaohao - GodBLL.publicData.attrGouYu, ref this.someCode, ref text, ref this.iValue_ZuanShi);
			Transform transform = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, text, new MessageBox.ButtonYesEvent1(this.TuiSong_ZuanShi), null);
			MessageBox.SetMessageBox_2(transform, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
		}
	}

	private int GetID_5()
	{
		// Returns 0 for any view outside the four shortage views, and RefreshZuanShi and Click_Get
		// then skip the pack.
		switch (this.enumViewType)
		{
		case GameEnd_View_UIRoot_CS.EnumViewType.守护不足界面:
			return 30039;
		case GameEnd_View_UIRoot_CS.EnumViewType.冲刺不足界面:
			return 30054;
        case GameEnd_View_UIRoot_CS.EnumViewType.记录仪不足:
			return 30038;
        case GameEnd_View_UIRoot_CS.EnumViewType.能量瓶不足:
			return 30037;
		}
		return 0;
	}

	/// <summary>
	/// Besides returning the pack id, sets i_index_array to the matching shortage row (0 to 3), so
	/// the random item rewards share prices with the shortage views.
	/// </summary>
	private int GetID_5_Ran(GameEnd_View_UIRoot_CS.EnumType_Index_YinCang type)
	{
		switch (type)
		{
		case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_守护:
			this.i_index_array = 0;
			return 30039;
		case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_冲刺:
			this.i_index_array = 1;
			return 30054;
		case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_记录仪:
			this.i_index_array = 2;
			return 30038;
		case GameEnd_View_UIRoot_CS.EnumType_Index_YinCang.随机_能量瓶:
			this.i_index_array = 3;
			return 30037;
		}
		return 0;
	}

	private void TuiSong_ZuanShi()
	{
		GodBLL.publicData.Click_Push_ZuanShi(this.someCode, new PayALL.CallBack(this.CallPayCallBack_ZuanShi));
	}

	public void Click_X()
	{
		if (this.OnCallBack_Event_X != null)
		{
			this.OnCallBack_Event_X();
		}
		this.DestroyMeself();
	}

	private void DestroyMeself()
	{
		// Clears both delegates before destroying, so no later call can fire a caller callback on
		// a dead view.
		this.OnCallBack_Event_Get = null;
		this.OnCallBack_Event_X = null;
		// Unity's overloaded bool check skips the destroy if the object is already gone.
		if (base.gameObject)
		{
			UnityEngine.Object.DestroyImmediate(base.gameObject);
		}
	}

	private void Save_LiHe(int id_5_send, int iZuanShi_XiaoHao)
	{
		int num = 0;
		int num2 = 0;
		// Grants only when id_5_send is a gift-box id that unpacks into a nonzero item and count.
		// Otherwise nothing is granted, even though LiHe_GouMai still deducts the diamonds.
		if (GodBLL.publicData.Is_In_LiHe_ID_5(id_5_send))
		{
			GodBLL.publicData.From_NewItemGroup_To_Item(GodBLL.publicData.Get_DaoJu_Node(id_5_send), ref num, ref num2);
			if (num != 0 && num2 != 0)
			{
				GodBLL.publicData.ChangeItemNum_ShowPopupLabel((dradevan.Item.Enum_ItemID)GodBLL.publicData.From_ID5_To_EnumIndex(num), num2, true);
				// anchorRT may be null, for example when no gold or diamond display is present, so
				// the redraw is skipped then.
				if (GodBLL.ins.anchorRT != null)
				{
					GodBLL.ins.anchorRT.DrawJinBi();
					GodBLL.ins.anchorRT.DrawGouYu();
				}
			}
		}
	}

	public delegate void CallBack_Event();

	/// <summary>
	/// Values are used as ints: Data_Ran casts 2 to 8 into this type and passes them to
	/// HideShow_View as panel indexes. Renumbering breaks both uses.
	/// </summary>
	private enum EnumType_Index_YinCang
	{
		None = -1,
		教学关 = 0,
		第一关_新手特惠 = 1,
		随机_福利礼包 = 2,
		随机_复活大礼包 = 3,
		随机_优惠礼包 = 4,
		随机_守护 = 5,
		随机_冲刺 = 6,
		随机_记录仪 = 7,
		随机_能量瓶 = 8,
		Endlegth = 9
	}

	private enum EnumType_YinCang
	{
		None = -1,
		隐藏奖励_教学关 = 0,
		隐藏奖励_第一关 = 1,
		隐藏奖励_随机 = 2
	}

	/// <summary>
	/// Values 3 to 6 must stay contiguous and in this order for the row maths in InitData_View.
	/// </summary>
	public enum EnumViewType
	{
		None = 0,
		神秘礼包 = 1,
		隐藏奖励 = 2,
		守护不足界面 = 3,
		冲刺不足界面 = 4,
		记录仪不足 = 5,
		能量瓶不足 = 6
	}
}
