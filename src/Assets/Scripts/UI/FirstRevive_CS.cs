/*
 * Runs a timing revive panel in which a pointer tweens back and forth and the player stops it,
 * reviving in place if its rotation angle falls inside a window that widens with the level.
 * Restart sets up the level and labels, ClickStartPoint starts the tweens, and ClickStop judges
 * the angle. On success a three-second countdown ends in Click3, which revives in place. On
 * failure a result panel appears and ClickGiveUp moves on to the next view, with an optional
 * payment that raises the level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class FirstRevive_CS : MonoBehaviour
{
	/// <summary>
	/// One-shot guard, so Click3 acts only once.
	/// </summary>
	private bool isClicked = true;

	public GameObject objClose;

	public GameObject objPointer;

	public ZhiZhen_CS zz;

	public TweenPosition tp;

	public TweenRotation tr;

	public int index_Block;

	/// <summary>
	/// Allowed angle window per level as {max, min}, so level 1 gives -8..8 and level 5 gives
	/// -32..32.
	/// </summary>
	private float[,] posMinMax = new float[,]
	{
		{
			8f,
			-8f
		},
		{
			14f,
			-14f
		},
		{
			19f,
			-19f
		},
		{
			24f,
			-24f
		},
		{
			32f,
			-32f
		}
	};

	public float timeMove;

	public GameObject obj_ok;

	public GameObject obj_no;

	public float z_curr;

	private float x_curr;

	private float x_min;

	private float x_max;

	private float fSpeed = 0.4f;

	private bool isok;

	private int iLevel = 1;

	public GameObject[] obj_lvtiao;

	private UISprite[] spriteBlock;

	public GameObject objTZ;

	public GameObject objGB;

	public GameObject objKS;

	public GameObject objFH;

	public GameObject objWin;

	public GameObject objActView;

	public GameObject obj_wei_ManJi;

	public GameObject obj_yi_ManJi;

	public GameObject obj_KeyLeft;

	public UILabel label_rmb;

	public UILabel label_text;

	public UILabel label_daojishi;

	/// <summary>
	/// Countdown seconds. While it is 1 or more, ClickGiveUp does nothing but log.
	/// </summary>
	private int i_daojishi = 3;

	private GameObject objEff;

	private V2_UIRoot_BeiJing_CS beijing;

	private int iMaxLevel;

	private void Start()
	{
		this.objActView.SetActive(true);
		this.objClose.SetActive(false);
		this.obj_no.SetActive(false);
		this.obj_ok.SetActive(false);
		this.obj_yi_ManJi.SetActive(false);
		this.obj_wei_ManJi.SetActive(false);
		this.beijing = GodBLL.ins.Load_Public_BackGround(2, base.transform);
		this.beijing.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.粉红色题眉, true);
	}

	public void Restart(int iLevel)
	{
		this.iMaxLevel = CommonPropertyManager.GetFinalMaxValue(Enum_CommonProperty.eCommon_FreeRevive);
		this.label_daojishi.text = this.i_daojishi.ToString();
		this.iLevel = iLevel;
		this.objKS.SetActive(true);
		this.objTZ.SetActive(false);
		this.objGB.SetActive(false);
		this.objFH.SetActive(false);
		for (int i = 0; i < this.obj_lvtiao.Length; i++)
		{
			this.obj_lvtiao[i].SetActive(false);
		}
		// iLevel must lie in 1..obj_lvtiao.Length, and ClickStartPoint further needs it to lie
		// within the five rows of posMinMax.
		this.index_Block = iLevel - 1;
		this.obj_lvtiao[this.index_Block].SetActive(true);
		this.tp.enabled = false;
		this.tr.enabled = false;
		this.label_rmb.text = SomeCode.GetPrice(SomeCode.Enum_PayCodeType.属性满级).ToString() + "元";
		this.label_text.text = SomeCode.Enum_PayCodeType.属性满级.ToString();
	}

	public void ClickStartPoint()
	{
		this.tp.duration = this.fSpeed;
		this.tr.duration = this.fSpeed;
		this.tp.enabled = true;
		this.tr.enabled = true;
		this.objTZ.SetActive(true);
		this.objGB.SetActive(false);
		this.objKS.SetActive(false);
		this.objFH.SetActive(false);
		this.objEff = ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_FirstRevive.ToString(), this.objWin.transform);
		this.objEff.transform.localPosition = new Vector3(0f, 44f, 0f);
		this.objEff.GetComponent<Effect_HuXi>().Init_HuXi(this.iLevel);
		this.isok = false;
		this.index_Block = this.iLevel - 1;
		this.obj_lvtiao[this.index_Block].SetActive(true);
		this.spriteBlock = new UISprite[]
		{
			this.obj_lvtiao[this.index_Block].transform.FindChild("Block 1").GetComponent<UISprite>(),
			this.obj_lvtiao[this.index_Block].transform.FindChild("Block 2").GetComponent<UISprite>()
		};
		this.spriteBlock[0].color = new Color(1f, 1f, 1f, 0.5f);
		this.spriteBlock[1].color = new Color(1f, 1f, 1f, 0.5f);
		// Column 1 is the lower bound and column 0 the upper bound.
		this.x_min = this.posMinMax[this.index_Block, 1];
		this.x_max = this.posMinMax[this.index_Block, 0];
		this.zz.gameObject.SetActive(true);
	}

	public void ClickStop()
	{
		this.z_curr = 0f;
		Vector3 vector;
		// z_curr receives the pointer's current rotation angle in degrees, which IsOk then checks.
		this.objPointer.transform.localRotation.ToAngleAxis(out this.z_curr, out vector);
		this.tr.enabled = false;
		this.tp.enabled = false;
		if (this.IsOk())
		{
			// Success starts a three-second countdown before Click3 runs.
			this.i_daojishi = 3;
			this.obj_ok.SetActive(true);
			this.objTZ.SetActive(false);
			this.objGB.SetActive(false);
			this.obj_no.SetActive(false);
			base.StartCoroutine(this.DelayDestroy());
		}
		else
		{
			// Zero lets ClickGiveUp proceed immediately from the failure panel.
			this.i_daojishi = 0;
			base.StartCoroutine(this.DelayDestroy_2());
		}
	}

	private IEnumerator DelayDestroy_2()
	{
		yield return new WaitForSeconds(1f);
		base.StopCoroutine("DelayDestroy_2");
		this.objActView.SetActive(false);
		this.objClose.SetActive(true);
		this.obj_no.SetActive(true);
		// Shows either the maxed or the not-maxed offer depending on whether this level is already
		// the highest.
		if (this.iLevel == this.iMaxLevel)
		{
			this.obj_yi_ManJi.SetActive(true);
			this.obj_wei_ManJi.SetActive(false);
		}
		else
		{
			this.obj_yi_ManJi.SetActive(false);
			this.obj_wei_ManJi.SetActive(true);
		}
		yield break;
	}

	private IEnumerator DelayDestroy()
	{
		yield return new WaitForSeconds(1f);
		this.i_daojishi--;
		this.label_daojishi.text = this.i_daojishi.ToString();
		if (this.i_daojishi < 1)
		{
			base.StopCoroutine("DelayDestroy");
			this.Click3();
		}
		else
		{
			// The coroutine restarts itself each second, so 3 counts down through 2 and 1 to 0
			// before Click3.
			base.StartCoroutine("DelayDestroy");
		}
		yield break;
	}

	public void ClickGiveUp()
	{
		Debug.LogError("ClickGiveUp");
		if (this.i_daojishi >= 1)
		{
			Debug.Log("销毁自身  加载失败界面.  3秒倒计时 不可点击");
		}
		else
		{
			GameMainBLL.ins.isMay_Entered_View = true;
			GameMainBLL.ins.LoadNextView();
			this.DestroyMyself();
		}
	}

	public void ClickUp_ChongKe()
	{
		PayALL.Pay_New(SomeCode.Enum_PayCodeType.属性满级, new PayALL.CallBack(this.CallBack_ShuXing_Full), null);
	}

	private void CallBack_ShuXing_Full(List<object> nothing, Enum_PayResult result)
	{
		if (result == Enum_PayResult.Success)
		{
			// A successful payment saves the top level, so later revives use the widest window.
			CommonPropertyManager.Save_Level_ShuXing(0, this.iMaxLevel);
			this.obj_yi_ManJi.SetActive(true);
			this.obj_wei_ManJi.SetActive(false);
		}
	}

	public void Click3()
	{
		Debug.LogError("Click3");
		if (this.isClicked)
		{
			this.isClicked = false;
			if (this.isok)
			{
				Debug.LogError("复活成功.------------成功");
				CountTools.UM_Event_Revive(true, GodBLL.GetChongkeLevel());
				this.FuHuo_YuanDi();
				this.DestroyMyself();
			}
			else
			{
				CountTools.UM_Event_Revive(false, GodBLL.GetChongkeLevel());
				this.ClickGiveUp();
			}
		}
	}

	public bool IsOk()
	{
		// Inclusive bounds; at level 2 an angle of 10 passes and 20 fails.
		if (this.z_curr >= this.x_min && this.z_curr <= this.x_max)
		{
			this.isok = true;
		}
		else
		{
			this.isok = false;
		}
		return this.isok;
	}

	/// <summary>
	/// Revives at the current spot, clears game over, and shows the resume countdown.
	/// </summary>
	private void FuHuo_YuanDi()
	{
		PlayerManager.ins.DoRevive();
		GameMainBLL.ins.isGameOver = false;
		Times_CS.ins.SetGameTime_3();
		GameMainBLL.ins.uiRootBLL.SetShow_Time_DaoJiShi(true, true);
	}

	private void DestroyMyself()
	{
		// The background is closed before this panel is destroyed immediately.
		this.beijing.Click_X();
		if (this.gameObject)
		{
			UnityEngine.Object.DestroyImmediate(this.gameObject);
		}
	}
}
