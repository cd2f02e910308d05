/*
 * Runs the seven-day login reward panel. Start reads the current day from PlayerPrefs and builds
 * one OneDayNode per pos row from the LOGIN_REWARD entries, which have the form "id*value".
 * Earlier days are marked as taken and the current day as available. Get grants the current day's
 * reward, then advances the saved day or sets the finished flag on day 7, and stores today's date.
 * Its message box OK sets ConstValue.isGeted and destroys the panel, which fires OnNextStep once.
 * Money display is refreshed with false on Start and with true on OnDestroy.
 */
using System;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class OneDayUiRoot : MonoBehaviour
{
	public delegate bool NextStep();

	public GameObject[] objDay_yes;

	public GameObject[] objDay_no;

	public GameObject[] objDay_icon;

	public UILabel[] objDay_label;

	public GameObject[] objKuang;

	public int iDayCurr;

	public GameObject objParent;

	public UITable tabel;

	public UIGrid grid;

	/// <summary>
	/// Seven local x,y positions, four on the top row and three below. The row count becomes len,
	/// the number of days, so objDay_yes and objDay_no need at least seven slots.
	/// </summary>
	public static int[,] pos = new int[7, 2]
	{
		{
			-165,
			80
		},
		{
			-55,
			80
		},
		{
			55,
			80
		},
		{
			165,
			80
		},
		{
			-110,
			-55
		},
		{
			0,
			-55
		},
		{
			110,
			-55
		}
	};

	public string strKey;

	/// <summary>
	/// Called at most once, from DestroyMyself, then cleared.
	/// </summary>
	public NextStep OnNextStep;

	private int len;

	private void Start()
	{
		strKey = Enum_PlayerPrefsKey.KeySavedLogin.ToString();
		string @string = PlayerPrefs.GetString(strKey);
		// When no date has been saved, KeyLoginDays is ignored and the panel starts at day 1.
		if (string.IsNullOrEmpty(@string))
		{
			iDayCurr = 1;
		}
		else
		{
			string key = Enum_PlayerPrefsKey.KeyLoginDays.ToString();
			if (PlayerPrefs.HasKey(key))
			{
				iDayCurr = PlayerPrefs.GetInt(key);
			}
			else
			{
				iDayCurr = 1;
			}
		}
		GameObject original = Resources.Load("Prefabs/UI_V2/V2_OneDayNode") as GameObject;
		len = pos.GetLength(0);
		OneDayNode oneDayNode = null;
		GameObject gameObject = null;
		bool flag = false;
		bool flag2 = false;
		for (int i = 0; i < len; i++)
		{
			gameObject = (UnityEngine.Object.Instantiate(original, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject);
			gameObject.transform.parent = objParent.transform;
			gameObject.transform.name = "day " + (i + 1);
			gameObject.transform.localPosition = new Vector3(pos[i, 0], pos[i, 1], 0f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			oneDayNode = gameObject.GetComponent<OneDayNode>();
			objDay_yes[i] = oneDayNode.objOK;
			objDay_no[i] = oneDayNode.objNoEffect;
			string[] array = GodBLL.missionData.LOGIN_REWARD[i].Split('*');
			// Id 999 unlocks a role: the second part indexes arrRoleAttr, with column 1 used as
			// the label text and column 2 as the sprite name.
			if (array[0].Equals("999"))
			{
				// For example, with iDayCurr 3, days 1 and 2 are marked taken and day 3 is the one
				// available.
				flag = i < iDayCurr - 1;
				flag2 = i == iDayCurr - 1;
				string nameCHN = PublicData.arrRoleAttr[int.Parse(array[1]), 1];
				string name = PublicData.arrRoleAttr[int.Parse(array[1]), 2];
				oneDayNode.Set(i + 1, 0, "解锁: " + nameCHN, "icon_bg_1", name, flag, flag2, isHead: true);
				continue;
			}
			bool isHead = false;
			int iId3_new = GodBLL.publicData.From_ID5_To_EnumIndex(int.Parse(array[0]));
			string text = GodBLL.missionData.LOGIN_REWARD[i];
			string[] array2 = text.Split('*');
			int num = int.Parse(array2[0]);
			string name2 = GodBLL.publicData.Get_JiangLi_DaoJu_IconName_bg(num);
			flag = i < iDayCurr - 1;
			flag2 = i == iDayCurr - 1;
			string text2 = GodBLL.publicData.Get_JiangLi_DaoJu_IconName(num);
			// This icon is replaced by a head sprite and sized as a head.
			if (text2.Equals("ShiYong_DaBai"))
			{
				text2 = "head_5";
				isHead = true;
			}
			oneDayNode.Set(i + 1, int.Parse(array[1]), GodBLL.publicData.Get_DaoJu_Name_CHN(iId3_new), name2, text2, flag, flag2, isHead);
		}
		grid.Reposition();
		ConstTools.RefreshMoney(false);
	}

	private void OnDestroy()
	{
		ConstTools.RefreshMoney(true);
	}

	public void Get()
	{
		// Nothing happens when the day is outside 1..len or the reward was already taken this
		// session.
		if (iDayCurr < 1 || iDayCurr > len || ConstValue.isGeted)
		{
			return;
		}
		objDay_yes[iDayCurr - 1].SetActive(true);
		objDay_no[iDayCurr - 1].SetActive(false);
		// Day 7 sets a separate finished flag and leaves KeyLoginDays unchanged.
		if (iDayCurr == 7)
		{
			PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeySavedLogin_Overed_7.ToString(), 1);
		}
		else
		{
			PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyLoginDays.ToString(), iDayCurr + 1);
		}
		string text = GodBLL.missionData.LOGIN_REWARD[iDayCurr - 1];
		string[] array = text.Split('*');
		int num = int.Parse(array[0]);
		int num2 = int.Parse(array[1]);
		if (num == 999)
		{
			string nameCHN = PublicData.arrRoleAttr[num2, 1];
			string yesString = "解锁: " + nameCHN;
			GodBLL.ins.UnlockTheRole((RoleData.NSNS_FormType)num2);
			Transform transform = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, yesString, OnButtonYesEvent1);
			MessageBox.SetMessageBox(transform, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
			GodBLL.missionData.AddOtherCount(CollectData.Enum_CountType.SignInNum, 1);
			// The date is written after the unlock and the sign-in count. Start only checks
			// whether this string is empty.
			PlayerPrefs.SetString(strKey, DateTime.Now.Date.ToShortDateString());
			PlayerPrefs.Save();
		}
		else
		{
			int num3 = GodBLL.publicData.From_ID5_To_EnumIndex(num);
			Enum_ItemID enum_ItemID = (Enum_ItemID)num3;
			Debug.Log("index_old = " + num3 + "   id = " + enum_ItemID);
			string nameItem = ConstValue.GetNameItem(enum_ItemID);
			string shortDateString = DateTime.Now.Date.ToShortDateString();
			// The date is saved before the grant below. The trial-item error return skips the
			// grant and the message box, but keeps the saved date.
			PlayerPrefs.SetString(strKey, shortDateString);
			PlayerPrefs.Save();
			bool flag = GodBLL.ins.IsZuanShi(num);
			bool flag2 = GodBLL.publicData.Is_In_ShiYong_ID_5(num);
			int beiYongType_ = 0;
			int value_ = 0;
			// Trial items are checked first, then diamonds; all other ids change the item count by
			// num2.
			if (flag2)
			{
				string arg_ = string.Empty;
				// arg_ is expected as "formType*formIndex", and value_ holds the effect amount.
				GodBLL.publicData.Get_JiangLi_DaoJu_Times_Level_ShiYong(num, ref arg_, ref value_);
				if (string.IsNullOrEmpty(arg_))
				{
					Debug.LogError("试用道具 错误!!");
					return;
				}
				string[] array2 = arg_.Split('*');
				RoleData.NSNS_FormType form_ = (RoleData.NSNS_FormType)int.Parse(array2[0]);
				int formIndex_ = int.Parse(array2[1]);
				GodBLL.publicData.Set_JiangLi_FormType(form_, formIndex_, value_);
				PopupLabelBLL.ShowEarnItem(Vector3.zero, ConstValue.GetNameItem(enum_ItemID), num2.ToString(), ConstValue.GetPngNameItem(enum_ItemID));
			}
			else if (flag)
			{
				// beiYongType_ is filled by ref and shown later as the diamonds received.
				GodBLL.publicData.Change_Num_ZuanShi((Enum_ItemID)num3, num2, true, ref beiYongType_);
			}
			else
			{
				GodBLL.publicData.ChangeItemNum((Enum_ItemID)num3, num2);
			}
			CountTools.UM_OtherJiangLi(enum_ItemID, num2, 0, Umeng.GA.BonusSource.登陆奖励);
			string msg = string.Empty;
			if (flag)
			{
				msg = "获得道具: " + ConstValue.strColor_green + nameItem + "[-] x" + num2 + "\n 获得钻石:" + beiYongType_;
			}
			else if (flag2)
			{
				// The description's "X" is replaced by the trial effect amount.
				string text2 = GodBLL.publicData.Get_DaoJu_MiaoShu_Text(num3).Replace("X", value_.ToString());
				msg = "获得道具: " + ConstValue.strColor_green + nameItem + "[-] x" + num2 + "\n 效果: " + text2;
			}
			else
			{
				msg = "获得道具: " + ConstValue.strColor_green + nameItem + "[-] x" + num2 + "\n 效果: " + GodBLL.publicData.Get_DaoJu_MiaoShu_Text(num3);
			}
			GodBLL.ins.anchorRT.DrawGouYu();
			GodBLL.ins.anchorRT.DrawJinBi();
			GodBLL.missionData.AddOtherCount(CollectData.Enum_CountType.SignInNum, 1);
			Transform transform2 = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, msg, OnButtonYesEvent1);
			MessageBox.SetMessageBox(transform2, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
		}
	}

	private void OnButtonYesEvent1()
	{
		ConstValue.isGeted = true;
		DestroyMyself();
	}

	private void Del()
	{
		ConstValue.isGeted = true;
		DestroyMyself();
	}

	public void DestroyMyself()
	{
		// The callback runs before the destroy and is cleared first-come, so a second
		// DestroyMyself call does not repeat it.
		if (OnNextStep != null)
		{
			OnNextStep();
			OnNextStep = null;
		}
		if (base.gameObject != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
