/*
 * Spins objPointer to a randomly chosen prize region and stops it there. ClickStart gets the
 * region index from zp and turns its angle range into a negative target angle, final_curr. It then
 * splits the travel at two points weighted by fScaleOf_123. Update drives rota_z through three
 * phases: state 1 at 15 degrees per standard frame, state 2 at 35, and state 7 decelerating.
 * Pointer then snaps to the target, and StopPointer restores the start button; isCicked blocks
 * further clicks until that reset.
 */
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class UI_ZhuanPan_CS : MonoBehaviour
{
	public TweenRotation tr;           //转盘上指针的选择动画
	
	/// <summary>
	/// Length of one standard frame in seconds. Update scales every step by deltaTime divided by
	/// this, so with 0.02 and a 0.02 s frame the scale is 1.
	/// </summary>
	public float fSettime_InFrame=0.02f;
	/// <summary>
	/// Speed, in degrees per standard frame, that the deceleration phase ramps down to and never
	/// drops below.
	/// </summary>
	public float fSpeed_End=1f;
	/// <summary>
	/// Base travel in degrees before the region offset; 6840 is 19 full turns.
	/// </summary>
	public float fMainRoute=6840;
	public GameObject objPointer;      //转盘上指针的GameObject
	public GameObject objKeyStart;     //点击开始旋转指针的GameObject


	private int index;                 //转盘指针中最终获得的区域的序列
	public ZhuanPanUiRoor_CS zp;
	

	private float angle_curr;          //旋转指针停止下来时指针所在的绝对z轴角度
	
	private float x_min;
	private float x_max;

	private bool isCicked;
	
	/// <summary>
	/// Weights of the three phases' shares of the travel; three entries are expected. With {1,1,1}
	/// and final_curr at -6840, the phase boundaries fall at -2280 and -4560.
	/// </summary>
	public float[] fScaleOf_123;
	//  重写 参数
	private float final_curr;
	private float fFirstRoute_pos; 
	private float fSecondRoute_pos;
	
	private float rota_z;
	/// <summary>
	/// 0 is idle, 1 slow spin, 2 fast spin, 7 deceleration; any value above 0 makes Update rotate
	/// the pointer.
	/// </summary>
	private int i_state=0;
	private int i_num=0;
	private float f_Step=30;
	private float f_Step_off= 0;
	private float fAccel_InSetFrame=1f;
	
	
	// Use this for initialization
	void Start ()
	{
		InitStart();
		Transform objEffectTShowMaxSpeed = ConstTools.NewPrefab_Effect("Eff_UI_choujiang_GO", objKeyStart.transform).transform;
		
		objEffectTShowMaxSpeed.transform.localPosition=new Vector3(0,-30,0);
	}
	
	
	private void InitStart()
	{
		tr.enabled = false;
		isCicked = false;
		Set_Key_Go_ShowHide(true);
	}
	
	private void Set_Key_Go_ShowHide(bool b)
	{
		objKeyStart.SetActive(b);
		zp.objGo_2.SetActive(!b);
	}
	
	public void ClickStart()
	{
		if (!isCicked)
		{
			if (zp.isMayChouJiang)
			{
				zp.isMayChouJiang = false;
				zp.Next_ChouJiang();
				
				zp.InitRan(ref index);	//初始化 选择一个抽奖区域,传出区域序列 index
				zp.SetEffectPos(index);	//根据这个区域index 设置闪光的地方
				
				// InitRan hands back a one-based index, and SetEffectPos above received that
				// value. From here on index is the zero-based row into fRangeAngle, and
				// StopPointer passes this zero-based value to ShowEffect.
				index--;	// 中奖区域的最小-最大 两个角度
				
				x_min = zp.fRangeAngle[index, 0];
				x_max = zp.fRangeAngle[index, 1];
				
				// Row 0 lands within 20 degrees either side of the base travel instead of using
				// its range. Other rows keep a 5 degree margin inside their range: 60..120 gives
				// an offset between 65 and 115, so final_curr lies between -6955 and -6905.
				if (index == 0)
				{
					final_curr = -fMainRoute - ConstTools.RandomInRange(-20,20);
				}
				else
				{
					final_curr = -fMainRoute - ConstTools.RandomInRange((int)x_min+5, (int)x_max-5);
				}
				
				if (null==fScaleOf_123 || fScaleOf_123.Length!=3)
				{
					UnityEngine.Debug.LogError("严重错误");
				}
				
				fFirstRoute_pos = (fScaleOf_123[0]/(fScaleOf_123[0]+fScaleOf_123[1]+fScaleOf_123[2])) * final_curr;
				fSecondRoute_pos = ((fScaleOf_123[0]+fScaleOf_123[1])/(fScaleOf_123[0]+fScaleOf_123[1]+fScaleOf_123[2])) * final_curr;
				

				Debug.LogError("点击开始旋转指针"+"x_min: " + x_min + "  x_max: " + x_max + "指针停留区域0序列:" + index);
				Set_Key_Go_ShowHide(false);
				isCicked = true;

				f_Step_off = 0;
				
				i_state = 1;
				i_num = 1;
				rota_z = 0;
				f_Step = 30;

				zp.obj_choujiang_xiaohao.SetActive(false);
			}
			else
			{
				zp.Click_ShowTishi();
			}
		}
		else
		{
			Debug.Log("已经启动旋转指针了");
		}
	}

	private void StopPointer()
	{
		zp.ShowEffect(index);						//显示指针中间形成光环 
		zp.PiaoZi();								//奖励飘字
		InitStart();
	}
	
	// Update is called once per frame
	void Update ()
	{

		float fff = 1 / fSettime_InFrame *  Time.deltaTime;		// 标准时间
		
		if (i_state > 0)
		{
			i_num++;
			if (i_state == 1)
			{
				rota_z -= 15 * fff;
				if (rota_z < fFirstRoute_pos)
				{
					i_num = 1;
					i_state = 2;
				}
			}
			else if (i_state == 2)
			{
				rota_z -= 35 * fff;
				if (rota_z < fSecondRoute_pos)
				{
					i_num = 1;
					i_state = 7;
					
					// Assumes a linear slowdown from 35 to fSpeed_End, so the average speed is
					// their mean. aa1 is then the number of standard frames needed, and
					// fAccel_InSetFrame is the drop per frame. With 2280 degrees left and an end
					// speed of 1, aa1 is about 126.7 and the drop about 0.268.
					float fff1 = Mathf.Abs(final_curr)-Mathf.Abs(rota_z);		// 需要运动的距离
					
					f_Step = 35;
					float aa1 = fff1/(f_Step+fSpeed_End)*2;
					
					fAccel_InSetFrame=((f_Step-fSpeed_End)/aa1);
					Debug.LogError(i_num+" >>>>最高速度完结 开始减速<<<<"+"rota_z: "+rota_z + "  final_curr:"+final_curr + "  step_num: " + aa1+ "  f_Step:"+f_Step+ "  f_Step_off:"+f_Step_off+"  剩余的距离: "+fff1);
				}
			}
			else if (i_state == 7)
			{
				// Speed is clamped at fSpeed_End, so the pointer keeps creeping forward until
				// Pointer sees it reach final_curr.
				f_Step -= fAccel_InSetFrame*fff;
				if (f_Step < fSpeed_End)
				{
					f_Step  =fSpeed_End;
				}
				rota_z -= (f_Step*fff);
				Pointer();
			}
			objPointer.transform.eulerAngles = new Vector3(0f, 0f, rota_z);
		}
	}
	
	private void Pointer()
	{
		// Any overshoot is discarded by snapping to final_curr, so the resting angle is exactly
		// the chosen one. Clearing i_state stops Update's rotation before StopPointer re-enables
		// the start button.
		if (rota_z <= final_curr)
		{
			Debug.Log(i_num+" <<<"+"rota_z: "+rota_z + " final_curr: "+final_curr + "  f_Step:"+f_Step+ "  f_Step_off:"+f_Step_off);
			rota_z = final_curr;
			i_num = 0;
			i_state = 0;
			f_Step = 30;
			StopPointer();
		}
	}
}
