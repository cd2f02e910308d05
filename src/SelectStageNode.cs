/*
 * Builds one stage button on the selection map from global stage tables indexed by stage number
 * minus one. SetStageName must run first, because it stores the stage number and root that clicks,
 * star effects and border checks read. StarFly_OneByOne schedules each new star's shine and flight
 * through TimeCounter, and the three-star border is shown afterwards. Press and click swap the
 * background to a pressed sprite, then either report a locked stage or forward the click to
 * root.ClickStage.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using dradevan;
using dradevan.Tools;

public class SelectStageNode : MonoBehaviour 
{
	public UILabel labelStageName;
	public UISprite spriteEnemyIcon;
	public UISprite spriteBackgroundIcon;
	
	SelectStageRoot_new root;
	
	/// <summary>
	/// Index i matches the second dimension of ConstValue.arrStageStar.
	/// </summary>
	public GameObject[] listStar = new GameObject[3];
	public GameObject objStarsParent;
	
	public UISprite spriteLock;
	public GameObject objArrow;
	public GameObject objBossBorder;
	public GameObject objNormalBorder;
	
	/// <summary>
	/// True unless the stage's enemy type is 1 or 2.
	/// </summary>
	bool bBossStage = false;
	int iUnlockStars;
	string strBackgroundName;
	
	/// <summary>
	/// 1-based stage number, -1 until SetStageName sets it.
	/// </summary>
	int iStageIndexNode = -1;
	
	void Start () 
	{
	}
	
	public void SetStageName(int stage, SelectStageRoot_new root_)
	{	
		// Stage 1 maps to index 0 in every table.
		int index = stage - 1;
		byte bEnemyType = (byte)0;
		
		InitBorder();
		
		if (spriteEnemyIcon != null)
		{
			// An out-of-range index falls back to the icon "SelectStage_1" with type 1, which
			// counts as a normal stage.
			if (index >= 0 && index < ConstValue.arrStageIconType.Length)
			{
				StringBuilder strIconName = new StringBuilder();
				strIconName.Append("SelectStage_");
				strIconName.Append(ConstValue.arrStageIconType[index]);
				
				spriteEnemyIcon.spriteName = strIconName.ToString();
				bEnemyType = ConstValue.arrStageIconType[index];
			}
			else
			{
				spriteEnemyIcon.spriteName = "SelectStage_1";
				bEnemyType = (byte)1;
			}
			
			spriteEnemyIcon.MakePixelPerfect();
			
			for (int i = 0; i < 3; ++i)
			{
				if (ConstValue.arrStageStar[index,i])
				{
					listStar[i].SetActive(true);
				}
				else
				{
					listStar[i].SetActive(false);
				}
			}
		}
		
		bool isBoss = true;
		
		// Types 1 and 2 are normal stages; every other type marks a boss stage.
		if (bEnemyType == (byte)1 || bEnemyType == (byte)2)
			isBoss = false;
		
		bBossStage = isBoss;
		
		if (spriteBackgroundIcon != null)
		{
			string str;
			if (index >= 0 && index < ConstValue.arrBackgroundType.Length)
			{
				str = ConstValue.arrStrBG[ConstValue.arrBackgroundType[index]];
			}
			else
			{
				str = ConstValue.arrStrBG[0];
			}
			
			if (isBoss)
			{
				// A boss stage uses the background name with "_boss" appended.
				str += "_boss";
			}
			spriteBackgroundIcon.spriteName = str;
			spriteBackgroundIcon.MakePixelPerfect();
			// Kept so that pressing and releasing can restore the unpressed sprite.
			strBackgroundName = str;
		}
		
		
		if (objArrow != null)
		{
			objArrow.SetActive(isBoss);
		}
		
		bool isLocked = false;

		if (spriteLock != null)
		{
			if (isLocked)
			{
				iUnlockStars = root_.arrUnlockStars[index];
				if (isBoss)
				{
					spriteLock.SetDimensions(246, 180);
				}
				else
				{
					spriteLock.SetDimensions(246, 146);
				}
			}
			// With isLocked false, the lock sprite is hidden and the star parent is shown.
			spriteLock.gameObject.SetActive(isLocked);
		}
		
		if (objStarsParent != null)
		{
			objStarsParent.SetActive(!isLocked);
		}
		
		if (labelStageName != null && root_ != null)
		{
			StringBuilder strStageName = new StringBuilder();
			strStageName.Append("第.");
			strStageName.Append(stage);
			strStageName.Append("关.");
			labelStageName.text = strStageName.ToString();
			// The stage number and root are stored only in this branch.
			iStageIndexNode = stage;
			root = root_;
			
			if (isBoss)//boss偏移
			{
				Vector3 v3Rpos = labelStageName.transform.localPosition;
				v3Rpos.y += 30;
				labelStageName.transform.localPosition = v3Rpos;
			}
			
			ResetBorder();
		}
		else
		{
			dradevan.Tools.Debug.Log("严重的错误！！.");
		}

		SelectStageTeach (stage);
	}

	//初始化第一行的关卡 新手引导
	void SelectStageTeach(int stage)
	{
		// Stage 1 keeps its TeachInfo and enables it with the root's child camera. Every other
		// stage removes its TeachInfo component.
		if (stage == 1) 
		{
			TeachInfo info = this.GetComponent<TeachInfo> ();
			if (info != null) 
			{
				info.enabled = true;
				info.cameraSelf = root.transform.GetComponentInChildren<Camera> ();
			}
		} 
		else 
		{
			TeachInfo info = this.GetComponent<TeachInfo> ();
			if (info != null) 
			{
				GameObject.DestroyObject (info);
			}
		}
	}

	public void StarFly(int index)
	{
		if (index >= 0 && index < listStar.Length)
		{
			Transform starMove = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarMove", root.transStarMoveParent);
			if (starMove != null)
			{
				Vector3 v3Start = listStar[index].transform.position;
				Vector3 v3PosStar = root.camera3D.WorldToScreenPoint(v3Start);
				Vector3 v3 = root.cameraUI.ScreenToWorldPoint(v3PosStar);
				v3.z = 0f;
				
				starMove.position = v3;
				
				Vector3 v3Local = starMove.localPosition;
				v3Local.z = 0;
				starMove.localPosition = v3Local;
				starMove.localScale = Vector3.one;

				iTweenTools tools = starMove.GetComponent<iTweenTools>();
				if (tools != null)
				{
					tools.v3Move = root.transStarTarget.position;
					tools.isLocal = false;
					tools.OnMoveOver = OnStarMoveOver;
					
					tools.Run();
				}
			}
		}
	}

	/// <summary>
	/// TimeCounter overload; something[0] holds the boxed star index.
	/// </summary>
	public void StarFly(List<object> something)
	{
		StarFly((int)something[0]);
	}

	void OnStarMoveOver(Transform trans)
	{
		Transform starBomb = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarBomb", trans.parent);
		if (starBomb != null)
		{
			starBomb.localPosition = trans.localPosition;
			starBomb.localScale = Vector3.one;
		}
		
		ObjectManager.Destroy(root.poolName, trans, 0);
	}

	void OnStarShinning(List<object> something)
	{
		Transform trans = (Transform)something[0];
		trans.gameObject.SetActive(true);
		Transform starBomb = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarBomb", trans.parent);
		if (starBomb != null)
		{
			starBomb.localPosition = trans.localPosition;
			starBomb.localScale = Vector3.one;
			Vector3 v3 = starBomb.localPosition;
			v3.z = 0f;
			starBomb.localPosition = v3;
		}
	}
	
	public float StarFly_OneByOne(float fTimeBlowOut, float fTimeFly)
	{
		float fTimeBegin = 0.1f;
		bool isNoNewStar = true;
		
		InitBorder();
		
		for (int i = 0; i < 3; ++i)
		{
			if (ConstValue.arrNewStars[i])
			{
				isNoNewStar = false;
				
				List<object> liObj = new List<object>();
				liObj.Add(listStar[i].transform);
				
				TimeCounter.AddTimeData(fTimeBegin, OnStarShinning, liObj, false);
				
				fTimeBegin += fTimeBlowOut;
				
				// The star stays hidden until OnStarShinning shows it again.
				listStar[i].SetActive(false);
				
				List<object> liObj2 = new List<object>();
				liObj2.Add(i);
				
				TimeCounter.AddTimeData(fTimeBegin, StarFly, liObj2, false);
				
				fTimeBegin += fTimeFly;
				
				// Clearing the flag stops a later call from replaying this star.
				ConstValue.arrNewStars[i] = false;
			}
		}
		
		if (!isNoNewStar && fTimeBegin > fTimeFly)
		{
			TimeCounter.AddTimeData(fTimeBegin - fTimeFly, ResetBorder, null, false);
		}
		else
		{
			ResetBorder();
		}
		
		return fTimeBegin;
	}
	
	void ResetBorder(List<object> nothing)
	{
		ResetBorder();
	}
	
	void ResetBorder()
	{
		int iStageIndex = iStageIndexNode - 1;
		bool isStar3 = true;//3星
		for (int i = 0; i < 3; ++i)
		{
			if (!ConstValue.arrStageStar[iStageIndex, i])
			{
				isStar3 = false;
			}
		}
		
		if (!isStar3)
		{
			return;
		}
		
		if (bBossStage)
		{
			objBossBorder.SetActive(true);
		}
		else
		{
			objNormalBorder.SetActive(true);
		}
	}
	
	void InitBorder()
	{
		objBossBorder.SetActive(false);
		objNormalBorder.SetActive(false);
	}
	
	void OnClick()
	{
		spriteBackgroundIcon.spriteName = strBackgroundName;
		root.iPressNode = -1;
		
		if (iStageIndexNode > ConstValue.iStageIndexMax)
		{
			root.SelectStage_02.GetComponent<StageInput>().popWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "解锁本关卡需完成上一关卡", null, null);
			return;
		}

		root.ClickStage(iStageIndexNode);

		if (TeachBLL.ins != null) {
			TeachBLL.ins.NextStep ();
		}
	}
	
	void OnPress(bool bPress)
	{
		if (bPress)
		{
			spriteBackgroundIcon.spriteName = strBackgroundName + "_2";
			root.iPressNode = iStageIndexNode;
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.UI_ButtonClick);
			
		}
	}
	
	public void UnPress()
	{
		spriteBackgroundIcon.spriteName = strBackgroundName;
		root.iPressNode = -1;
	}
	
	void UnlockStage(List<object> nothing)
	{
		UnlockStage();
	}
	
	void UnlockStage()
	{
		if (spriteLock != null)
		{
			UISpriteAnimation scrip = spriteLock.GetComponent<UISpriteAnimation>();
			if (scrip != null)
			{
				scrip.pixelPerfect = false;
				scrip.enabled = true;
			}
		}
	}

	void PayForUnlock_(List<object> nothing)
	{

	}
	
	void PayForUnlockStage(List<object> nothing, Enum_PayResult result)
	{
		if (result == Enum_PayResult.Success)
		{
			UnlockStage();
		}
	}

	public void AutoUnlockStage()
	{
	}
}
