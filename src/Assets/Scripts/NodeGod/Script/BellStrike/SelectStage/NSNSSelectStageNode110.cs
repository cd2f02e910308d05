/*
 * Drives one stage button on the stage-select map: SetStageName reads the stage's mode and star
 * state from GodBLL, shows the matching locked or unlocked art, stars and guide hand, then places
 * the current-stage marker effect. SetStageName must run before the other methods, because it sets
 * root and iStageIndexNode, which OnClick, StarFly and the jump sequence read. The marker lives in
 * the static transCurStage and its pending timer in the static iKeyMove_StageEff, so all nodes
 * share one marker. OpenNewStage_New_Step1 to Step4 move that marker from the finished stage to
 * root.iNextStage, with a 0.5 second TimeCounter delay between steps.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using dradevan.Tools;


public class NSNSSelectStageNode110 : MonoBehaviour
{
	public UISprite spriteEnemyIcon;// 敌将图标
	public UISprite spriteBackgroundIcon;// 背景图标

	[HideInInspector]
    public NSNSSelectStageRoot_Dynamic root;
    /// <summary>
    /// Indexed by star number, 0 to 2; SetStageName turns on the first N entries for a star state
    /// of N.
    /// </summary>
    public GameObject[] listStar = new GameObject[3];
	/// <summary>
	/// Shine objects for stars earned in the last play, lit by NewStar.
	/// </summary>
	public GameObject[] listStarShine = new GameObject[3];
	public GameObject objStarsParent;
	public UISprite spriteLock;// 锁定
	public GameObject objArrow;

	public GameObject objBossBorder;// boss外框
	public GameObject objNormalBorder;// 普通关卡外框

	private bool bBossStage;

	/// <summary>
	/// Stage id this node shows; -1 until SetStageName runs, and used as the key into
	/// List_JiangLi_Stage by OnClick.
	/// </summary>
	private int iStageIndexNode = -1;

	private int iUnlockStars;

	public GameObject objLockedNormal;
	public GameObject objLockedZQDN;
	public GameObject objLockedXunbao;
	public GameObject objNormal;
	public GameObject objZQDN;
	public GameObject objXunBao;

	public UILabel labelStageIndex;

	public GameObject objEffParent;

	public UILabel[] labelPass;
	public GameObject[] abandon;

	public UISprite spriteTeachText;

	[HideInInspector]
	public NodeParent nodeParent;

	private Transform transPaizi;
	
	public GameObject objHand;
	public GameObject objOnlyHand;
	/// <summary>
	/// Shared by every node, so only one marker effect exists on the map; each loader destroys the
	/// old one before creating its own.
	/// </summary>
	public static Transform transCurStage;
	
	private string strBackgroundName;

	/// <summary>
	/// TimeCounter key of the pending marker step, or -1 when none is scheduled; it is cleared
	/// before each new step so an older delayed step cannot fire later.
	/// </summary>
	public static int iKeyMove_StageEff = -1;
	void Start()
	{
		
	}
	public void SetStageName(int stage, NSNSSelectStageRoot_Dynamic root_)
	{
		// Each visual group is first hidden, so a reused node shows only the state chosen below.
		Enum_StageMode kMode = (Enum_StageMode)GodBLL.publicData.Get_StageType(stage);

		objLockedNormal.SetActive (false);
		objLockedZQDN.SetActive (false);
		objLockedXunbao.SetActive (false);
		objNormal.SetActive (false);
		objZQDN.SetActive (false);
		objXunBao.SetActive (false);
		labelStageIndex.gameObject.SetActive (false);
		objStarsParent.SetActive (false);

		int iItemState = -1;
		try{
			// A failed lookup is mapped to -1, which takes the same no-stars path as a locked
			// stage.
			iItemState = GodBLL.ins.GetPrefab_StageStar(stage);
		}catch(Exception)
		{
			iItemState = -1;
			ConstTools.LogError("严重错误XXXXXXXX");
		}
		iStageIndexNode = stage;
		root = root_;
		if(iItemState == 0)
		{
			// 未解锁状态
			switch(kMode)
			{
			case Enum_StageMode.普通关卡:
				{
					// 普通关卡
					objLockedNormal.SetActive (true);
				}
				break;
			case Enum_StageMode.答题模式:
				{
					// 正确递念
					objLockedZQDN.SetActive (true);
				}
				break;
			case Enum_StageMode.寻宝模式:
				{
					// 寻宝模式
					objLockedXunbao.SetActive(true);
				}
				break;
			}
		}
		else
		{
			labelStageIndex.gameObject.SetActive (true);
			// Top colour is always white; the bottom colour depends on the mode, and 寻宝模式 leaves
			// gradientBottom at whatever it already was.
			labelStageIndex.applyGradient = true;
			labelStageIndex.gradientTop = new Color (1, 1, 1);
			labelStageIndex.text = GodBLL.publicData.List_JiangLi_Stage [stage].strStageStarData [1];
			switch(kMode)
			{
			case Enum_StageMode.普通关卡:
			{
				// 普通关卡
				objNormal.SetActive(true);
				labelStageIndex.gradientBottom = new Color(85/255f, 1, 66/255f);
			}
				break;
			case Enum_StageMode.答题模式:
			{
				// 正确递念
				objZQDN.SetActive(true);
				labelStageIndex.gradientBottom = new Color(0, 1, 1);
			}
				break;
			case Enum_StageMode.寻宝模式:
			{
				// 寻宝模式
				objXunBao.SetActive(true);
			}
				break;
			}
		}

		// The abandon objects are hidden only for locked or failed stages.
		if(iItemState == -1 || iItemState == 0)
		{
            objStarsParent.SetActive(false);
			foreach(GameObject item in abandon)
			{
				item.SetActive(false);
			}
		}
		else if(root_ != null)
        {
            // Stars are only turned on here; stars above the count keep the state they already
            // had.
            if (iItemState == 1)
            {
                listStar[0].SetActive(true);
                objStarsParent.SetActive(true);
            }
            else if (iItemState == 2)
            {
                listStar[0].SetActive(true);
                listStar[1].SetActive(true);
                objStarsParent.SetActive(true);
            }
            else if (iItemState == 3)
            {
                listStar[0].SetActive(true);
                listStar[1].SetActive(true);
                listStar[2].SetActive(true);
                objStarsParent.SetActive(true);
            }
			transPaizi = null;
			if(transPaizi != null)
			{
				transPaizi.localPosition = Vector3.zero;
				transPaizi.localRotation = Quaternion.identity;
				transPaizi.GetComponent<StagePaizi>().labelPaizi.text = stage.ToString();
			}
			if(Enum_StageMode.普通关卡 != kMode && Enum_StageMode.答题模式 != kMode)
			{
				ConstTools.LogError("那啥啥啥肯定是有问题的.");
			}
			
			if(dradevan.Tools.ConstValue.iStageIndexMax == stage && iItemState != 9)
			{
				dradevan.Tools.Debug.LogError("那啥啥错了吗？");
			}
			// For state 9 the star row is hidden again after the star switches above, so those
			// stages show no stars.
			if(iItemState == 9)
			{
				objStarsParent.SetActive(false);
			}
        }
        else
        {
            dradevan.Tools.Debug.Log("严重的错误！！.");
		}
		// The marker effect runs after the hand and shine setup. Just after a finish, the finished
		// stage's node starts the jump sequence. Otherwise the node of ConstValue.iStageIndex
		// loads the idle marker directly.
		SelectStageTeach(stage);
		PreSelectStageEffect (stage);
		if (NSNSSelectStageRoot_Dynamic.bJustFinish && ConstValue.iStageFinished == stage){
			OpenNewStage_New_Step1 ();
			return;
		}

		if(!NSNSSelectStageRoot_Dynamic.bJustFinish && ConstValue.iStageIndex == stage){
			LoadEff_StageNow ();
			return;
		}
	}
	void SelectStageTeach(int stage)
	{
		// Stage 2 shows the hand only while its entry in prefab_StageStar_fenjie is 9 and the
		// stage-2 teach key is not 1; OnClick sets that key, so the hand is shown until the player
		// first taps stage 2.
		if(2 == stage)
		{
			int iMyValue = ConstValue.prefab_StageStar_fenjie[2];
			string strKey = Enum_PlayerPrefsKey.KeyTeachStage2nd.ToString();
			int iPlayerPrefsValue = ConstTools.GetPlayerPrefsState(strKey);
			
			if(9 == iMyValue && iPlayerPrefsValue != 1)
			{
				objHand.SetActive(true);
			}
			else
			{
				objHand.SetActive(false);
			}
		}
		else if(1001 == stage)
		{
			int iMyValue = ConstValue.prefab_StageStar_fenjie[1001];
			if(9 == iMyValue)
			{
				objHand.SetActive(true);
			}
			else
			{
				objHand.SetActive(false);
			}
		}
		else
		{
			objHand.SetActive(false);
		}
	}
	void PreSelectStageEffect(int stage)
	{
		// Nothing is done while a TeachBLL instance exists. bNewStar is reset after use, so only
		// the node of the finished stage plays the shine, once.
		if (TeachBLL.ins != null)
			return;
		if(NSNSSelectStageRoot_Dynamic.bNewStar && ConstValue.iStageFinished == stage)
		{
			NewStar();
			NSNSSelectStageRoot_Dynamic.bNewStar = false;
		}
	}
	void OpenNewStage()
	{
		Transform trans = ObjectManager.LoadPrefab("SelectStage", "Eff_Role_xuanguan_guangbao", nodeParent.transform);
		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.identity;
	}
	void NewPingJi()
	{
		Enum_StageMode kMode = (Enum_StageMode)GodBLL.publicData.Get_StageType(iStageIndexNode);
	}
	void NewStar()
	{
		// Lights the newly earned stars only. For example, with iNumOldStar 1 and iNumNewStar 3,
		// indices 1 and 2 shine.
		for(int i = NSNSSelectStageRoot_Dynamic.iNumOldStar; i < NSNSSelectStageRoot_Dynamic.iNumNewStar; i++)
		{
			listStarShine[i].SetActive(true);
		}
	}

	public void ChangeStageCur()
	{
		// Only the first child of the effect parent is destroyed before the jump sequence
		// restarts.
		if(this.objEffParent.transform.childCount > 0)
		{
			UnityEngine.Object.DestroyImmediate(this.objEffParent.transform.GetChild(0).gameObject);
		}
		OpenNewStage_New_Step1 ();
	}
	void OpenNewStage_New_Step1()
	{
		// Stops any scheduled step and removes the shared marker, so the take-off effect replaces
		// it instead of stacking with it.
		if (iKeyMove_StageEff != -1) {
			TimeCounter.ClearTimeData(iKeyMove_StageEff);
			iKeyMove_StageEff = -1;
		}
		if (transCurStage != null) {
			GameObject.DestroyImmediate(transCurStage.gameObject);
		}
		transCurStage = ObjectManager.LoadPrefab ("SelectStage", "Eff_Scene_ren_qitiao", objEffParent.transform);
		GameObject go = transCurStage.gameObject;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;

		// Step2 runs 0.5 seconds later through the TimeCounter callback.
		iKeyMove_StageEff = TimeCounter.SetTimeData (iKeyMove_StageEff, 0.5f, OpenNewStage_New_Step2);
		
	}
	void OpenNewStage_New_Step2(List<object> nothing)
	{
			
		// Finds the next node by the position of root.iNextStage among the table keys. This
		// assumes arrStageNode follows the same order as the keys, and that iNextStage is a key,
		// since IndexOf gives -1 otherwise.
		List<int> keys = new List<int> (GodBLL.publicData.List_JiangLi_Stage.Keys);
		int iIndexNext = keys.IndexOf (NSNSSelectStageRoot_Dynamic.iNextStage);
		NSNSSelectStageNode110 nodeNext = root.arrStageNode [iIndexNext].transform.GetChild (0).GetComponent<NSNSSelectStageNode110> ();

		nodeNext.OpenNewStage_New_Step3 ();
	}
	/// <summary>
	/// Runs on the next stage's node, so the landing effect is parented under that node, and Step4
	/// later swaps it for the idle effect there.
	/// </summary>
	public void OpenNewStage_New_Step3()
	{
		if (iKeyMove_StageEff != -1) {
			TimeCounter.ClearTimeData(iKeyMove_StageEff);
			iKeyMove_StageEff = -1;
		}
		if (transCurStage != null) {
			GameObject.DestroyImmediate(transCurStage.gameObject);
		}
		transCurStage = ObjectManager.LoadPrefab ("SelectStage", "Eff_Scene_ren_luoxia", objEffParent.transform);
		GameObject go = transCurStage.gameObject;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;

		iKeyMove_StageEff = TimeCounter.SetTimeData (iKeyMove_StageEff, 0.5f, OpenNewStage_New_Step4);
	}

	void OpenNewStage_New_Step4(List<object> nothing)
	{
		LoadEff_StageNow ();
	}

	void LoadEff_StageNow()
	{
		// Same cleanup as the other steps, so calling this directly also cancels a jump still in
		// progress.
		if (iKeyMove_StageEff != -1) {
			TimeCounter.ClearTimeData(iKeyMove_StageEff);
			iKeyMove_StageEff = -1;
		}
		if(transCurStage != null){
			GameObject.DestroyImmediate(transCurStage.gameObject);
		}
		transCurStage = ObjectManager.LoadPrefab ("SelectStage", "Eff_Scene_ren_daiji", objEffParent.transform);
		GameObject go = transCurStage.gameObject;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
	}

	public void StarFly(int index)
	{
		// Indices outside 0 to 2 are ignored, so a bad scheduled index does nothing.
		if(index < 0 || index >= listStar.Length)
		{
			return;
		}
		Transform trans_;
		trans_ = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarMove", root.transStarMoveParent);
		if(trans_ != null)
		{

			Vector3 vEnd = listStar[index].transform.position;
			// The star's position is converted through camera3D to screen space and then through
			// cameraDrag back to world space. The flying effect, created under
			// transStarMoveParent, then appears over the star on screen, with z flattened to 0.
			Vector3 vEnd_scrren = root.camera3D.WorldToScreenPoint(vEnd);		
			Vector3 vEndworld = root.cameraDrag.ScreenToWorldPoint(vEnd_scrren);
			vEndworld.z = 0;
			trans_.position = vEndworld;
			Vector3 vPos__ = trans_.localPosition;
			vPos__.z = 0;
			trans_.localPosition = vPos__;
			trans_.localScale = Vector3.one;
			iTweenTools iTween_ = trans_.GetComponent<iTweenTools>();
			if(iTween_ != null)
			{
				iTween_.v3Move = root.transStarTarget.position;
				iTween_.isLocal = false;
				// When the tween ends, OnStarMoveOver replaces the flier with a burst effect.
				iTween_.OnMoveOver = new iTweenTools.MoveOver(OnStarMoveOver);
				iTween_.Run();
			}

		}

	}
	/// <summary>
	/// Wrapper with the callback shape TimeCounter needs; the first item must be a boxed int star
	/// index.
	/// </summary>
	public void StarFly(List<object> something)
	{
		this.StarFly((int)something[0]);
	}
	void OnStarMoveOver(Transform trans)
	{
		Transform trans_;
		trans_ = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarBomb", trans.parent);
		if(trans_ != null)
		{
			trans_.localPosition = trans.localPosition;
			trans_.localScale = Vector3.one;
		}
		// The flier goes back to root's pool at once, after the burst has taken its local
		// position.
		ObjectManager.Destroy(root.poolName, trans, 0f);
	}
	void OnStarShinning(List<object> something)
	{
		// The first item must be the star Transform. The star is reactivated with a burst on top
		// of it, which brings back the star that StarFly_OneByOne hid.
		Transform trans = (Transform)something [0];
		trans.gameObject.SetActive(true);
		Transform trans_;
		trans_ = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarBomb", trans.parent);
		if(trans_ != null)
		{
			trans_.localPosition = trans.localPosition;
			trans_.localScale = Vector3.one;
			Vector3 vz = trans_.localPosition;
			vz.z = 0;
			trans_.localPosition = vz;
		}
	}
	/// <summary>
	/// For each star flagged in ConstValue.arrNewStars, schedules a shine, then a fly, and clears
	/// the flag. For example, with blow-out 0.3, fly 0.5 and stars 0 and 2 new, star 0 shines at
	/// 0.1 and flies at 0.4, and star 2 shines at 0.9 and flies at 1.2. ResetBorder runs at 1.2 and
	/// the method returns 1.7. With no new stars it returns 0.1 and resets at once.
	/// </summary>
	public float StarFly_OneByOne(float fTimeBlowOut, float fTimeFly)
	{
		float fTime = 0.1f;
		bool bCommon = true;
		InitBorder();
		for(int i = 0; i < 3; i++)
		{
			if(ConstValue.arrNewStars[i])
			{
				bCommon = false;
				List<object> something = new List<object>();
				something.Add (listStar[i].transform);
				TimeCounter.AddTimeData(fTime, OnStarShinning, something);
				fTime += fTimeBlowOut;
				// Hidden until OnStarShinning reactivates it at its scheduled time.
				listStar[i].SetActive(false);
				something = new List<object>();
				something.Add(i);
				TimeCounter.AddTimeData(fTime, StarFly, something);
				fTime += fTimeFly;
				ConstValue.arrNewStars[i] = false;
			}
		}
		if(bCommon == false && fTime > fTimeFly)
		{
			TimeCounter.AddTimeData(fTime - fTimeFly, ResetBorder);
		}
		else
		{
			ResetBorder();
		}
		return fTime;
	}
	void ResetBorder(List<object> nothing)
	{
		ResetBorder();
	}
	void ResetBorder()
	{
	}
	void InitBorder()
	{
		objBossBorder.SetActive(false);
		objNormalBorder.SetActive(false);
	}
	public void OnClick()
	{
		dradevan.Tools.Debug.Log("当前总星数=" + ConstValue.starGetAll);
		if(objHand.activeSelf)
		{
			objHand.SetActive(false);
		}
		if(2 == iStageIndexNode)
		{
			string strKey = Enum_PlayerPrefsKey.KeyTeachStage2nd.ToString();
			int iPlayerPrefsValue = ConstTools.GetPlayerPrefsState(strKey);
			if(iPlayerPrefsValue != 1)
			{
				ConstTools.SetPlayerPrefsState(strKey, 1);
			}
		}
		int iNeedStar = 0;
		// An empty entry or "k" in column 11 means no star requirement.
		string strNeedStar = GodBLL.publicData.List_JiangLi_Stage[iStageIndexNode].strStageStarData[11];
		if(!String.IsNullOrEmpty(strNeedStar) && strNeedStar != "k")
		{
			iNeedStar = int.Parse(strNeedStar);
		}
		if(ConstValue.starGetAll < iNeedStar)
		{
			Transform box;
			// Stage 4 alone passes TeachZQDN as both box callbacks.
			if(iStageIndexNode != 4)
			{
				box = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "该关卡需要" + iNeedStar + "个星星开启\n当星星不足时\n可以重新进行不足三星的关卡", null, null);
			}
			else
			{
				box = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "该关卡需要" + iNeedStar + "个星星开启\n当星星不足时\n可以重新进行不足三星的关卡", TeachZQDN, TeachZQDN);
			}
			MessageBox.SetMessageBox_2(box, MessageBox.Enum_Word_Type.立即前往, MessageBox.Enum_Word_Type.返回,
			                           MessageBox.Enum_Word_Type.左键背景_1, MessageBox.Enum_Word_Type.右键背景_1);
			return;
		}
		int iFenJieType = 0;
		// Reads the same column 11 as the star requirement. A stage with a positive requirement
		// the player meets shows the unlocked box once, and the PlayerPrefs key built from
		// KeyStageUnlock_ and the stage id then marks it as seen.
		string strInfo = GodBLL.publicData.List_JiangLi_Stage[iStageIndexNode].strStageStarData[11];
		if(!String.IsNullOrEmpty(strInfo) && strInfo != "k")
		{
			iFenJieType = int.Parse(strInfo);
		}
		if(iFenJieType > 0 && !PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyStageUnlock_ + "" + iStageIndexNode))// prefab_stagestar
		{
			// OnClick is passed as the box callback. If it is called, the key below is already
			// saved, so that second pass reaches root.ClickStage.
			Transform trans  = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "关卡已解锁！", OnClick, null);
			PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyStageUnlock_ + "" + iStageIndexNode, 1);

			PlayerPrefs.Save();
			StagePaizi p = root.GetStagePaizi(iStageIndexNode);
			if(p != null)
			{
				p.gameObject.SetActive(false);
			}
			return;
		}

		root.ClickStage(iStageIndexNode);
		// During a tutorial, the stage click also advances the tutorial step.
		if(TeachBLL.ins != null)
		{
			TeachBLL.ins.NextStep();
		}
	}
	void OnPress(bool bPress)
	{
	}
	public void UnPress()
	{
	}
	void UnlockStage(List<object> nothing)
	{
		UnlockStage();
	}
	void UnlockStage()
	{
		if(spriteLock != null)
		{
			// Turning on the lock sprite's animation is what plays the unlock; nothing happens if
			// the sprite or the animation component is missing.
			UISpriteAnimation anim = spriteLock.GetComponent<UISpriteAnimation>();
			if(anim != null)
			{
				anim.pixelPerfect = false;
				anim.enabled = true;
			}
		}
	}
	void PayForUnlock_(List<object> nothing)
	{
	}
	void PayForUnlockStage(List<object> nothing, Enum_PayResult result)
	{
		// Any result other than Success leaves the lock as it is.
		if (result == Enum_PayResult.Success)
		{
			UnlockStage();
		}
	}
	public void AutoUnlockStage()
	{
	}
	void TeachZQDN()
	{
		this.root.ActiveHandForZQDN();
	}
}
