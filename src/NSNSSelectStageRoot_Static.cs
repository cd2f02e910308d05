/*
 * Handles the stage-selection screen's buttons. These enter a level, open the endless,
 * treasure-hunt and gesture modes, show gift packs, and open the task and achievement views. Start
 * spawns a companion view, gives it a reference back to this root, and after a delay may show a
 * star-open or notice popup. Many handlers record the view they open in stageInput.popWindow.
 * Entering a game spawns the pooled loading root and then destroys this screen's parent object. A
 * gift-pack countdown keeps its start time in PlayerPrefs and refreshes itself once per second
 * through a coroutine.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using UnityEngine;
using PathologicalGames;
using dradevan;
using dradevan.Item;
using dradevan.Tools;

public class NSNSSelectStageRoot_Static : MonoBehaviour
{
    public SelectStageRoot ssR;
    string keyStage = "keyStage";
    /// <summary>
    /// Seconds that ShowStarViewDealy waits before it checks for a star or notice popup.
    /// </summary>
    public float fShowStarViewDaly = 1;

	public NSNSSelectStageRoot_Dynamic rootDynamic;

	public AnchorRT2 anchorRT2;
	public GameObject objUI;

	public UILabel label_daojishi;
	/// <summary>
	/// PlayerPrefs key that stores the countdown's start time as a DateTime string.
	/// </summary>
	string strKey = "KeyCreatTime_LiBao";
	/// <summary>
	/// Length of one countdown cycle; the deadline is always the start time plus this many minutes.
	/// </summary>
	int addMinutes = 5;
	DateTime dateTimeGame_libao;
	/// <summary>
	/// Moment the countdown reaches zero, for example start 10:00 gives deadline 10:05.
	/// </summary>
	DateTime dateTimeGame_libao_need;
	public GameObject obj_LiBao_TiYan;
	string dateDiff;
	GameObject objParent;
	public UILabel labStarNum;
	public StageInput stageInput;
    public static dradevan.Item.Enum_ItemID_Endless ID_Endless = dradevan.Item.Enum_ItemID_Endless.None;

    void Start()
    {
	    // The delay coroutine runs alongside the view spawn below, so the popup check happens
	    // after the companion view exists.
	    StartCoroutine( ShowStarViewDealy(fShowStarViewDaly) );

		UnityEngine.Transform trans1 = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_SelectStage_View.ToString(), Enum_PrefabType.UI_V2, transform);
		// Places the companion view at a fixed far local offset of (5000, 5000).
		trans1.localPosition = new Vector3 (5000, 5000, 0);

		V2_UIRoot_SelectStage_View_CS scrip1 = trans1.GetComponent<V2_UIRoot_SelectStage_View_CS> ();
		scrip1.root = this;
	}

    IEnumerator ShowStarViewDealy(float delay)
    {
        yield return new WaitForSeconds(delay);
		// While a tutorial instance exists, no star or notice popup is shown.
		if (TeachBLL.ins != null) //新手不显示
        {
            yield break;
        }
		// Star-completion open data takes priority; only when there is none does the notice view
		// get checked.
		Read_Data_Node node = V2_UIRoot_StarOpen_View_CS.GetOpenOrNoticeData(Read_Data_Node.Enum_StarOpen_Type.完成星级);
		if (node != null) {
			stageInput.popWindow = V2_UIRoot_StarOpen_View_CS.ShowView (node, Read_Data_Node.Enum_StarOpen_Type.完成星级);
		} else {
 			stageInput.popWindow = V2_UIRoot_StarOpen_View_CS.CheckNoticeView ();
		}
    }

    public void OnEnterGame()
    {
        string path = ConstTools.GetPrefabPath(Enum_PrefabName.BigLoadingRoot.ToString(), Enum_PrefabType.UI);
        GameObject obj_ = Resources.Load(path) as GameObject;
        if (obj_)
        {
            Transform trans = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(obj_.transform);
            LoadArrData();
            ConstValue.isScreenTouch = false;

			if(stageInput != null){
				stageInput.popWindow = obj_.transform;
			}
        }
		if (GodBLL.ins.button_cs)
        {
            GameObject.DestroyImmediate(GodBLL.ins.button_cs.gameObject);
        }
        // Removes the whole selection hierarchy, including this component, at once rather than at
        // the end of the frame.
        GameObject.DestroyImmediate(this.gameObject.transform.parent.gameObject);
        ResNode rn = new ResNode("SelectStage");
        rn.OnDestroy();
        ResNode rn1 = new ResNode("SelectStage1");
        rn1.OnDestroy();
        ResNode rn2 = new ResNode("MainMenu");
        rn2.OnDestroy();
    }

    public void StartShowView(int id)
    {
        if (GodBLL.missionData != null)
        {
            GodBLL.missionData.ResetNoAddUpMissionData();
        }
        if (ConstValue.isEndless)
        {
            OnEnterGame();
        }
        else
        {
            Transform trans = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_StageStart_View.ToString(), Enum_PrefabType.UI_V2);
			if(stageInput != null){
				stageInput.popWindow = trans;
			}
			V2_UIRoot_StageStart_View_CS scrip = trans.GetComponent<V2_UIRoot_StageStart_View_CS>();
            scrip.OnEnterGame = OnEnterGame;
            scrip.Init_V2_UIRoot_StageStart_View(id);
        }
    }

    void LoadArrData()
    {
    }


    public void ClickBack()
    {
        dradevan.Tools.Debug.Log("点击返回主页");
        GodBLL.ins.OtherViewReturnMianMenu();
		if (Footprint_CS.isOpenFoot) 
		{
			Footprint_CS.Clear();
		}
    }

    public void ClickLiBao_TiYan()
    {
        new_LiBaoView_CS scrip = GodBLL.publicData.Click_LiBao_Push_2(Read_Data_33.Enum_ID_LiBao.新手礼包);
        if (scrip != null)
        {
            scrip.OnCallBack_LiBao = CallBack_TiYan;
			if(stageInput != null){
				stageInput.popWindow = scrip.transform;
			}
		}
    }

    void CreatTimeLiBao()
    {
        bool isHadInfo = PlayerPrefs.HasKey(strKey);
        if (isHadInfo)
        {
            dateTimeGame_libao = DateTime.Parse(PlayerPrefs.GetString(strKey));
            dateTimeGame_libao_need = dateTimeGame_libao.AddMinutes(addMinutes);
        }
        else
        {
            dateTimeGame_libao = System.DateTime.Now;
            dateTimeGame_libao_need = dateTimeGame_libao.AddMinutes(addMinutes);
            PlayerPrefs.SetString(strKey, dateTimeGame_libao.ToString());
            PlayerPrefs.Save();
        }
    }

    void CallBack_TiYan()
    {
        obj_LiBao_TiYan.SetActive(false);
    }

    void DaoJiShi_TiYan()
    {
        int temp1;
        int temp2;
        DateTime dateTime = System.DateTime.Now;//当前时间
        TimeSpan timeSpan = dateTime.Subtract(dateTimeGame_libao_need);
        // Seconds is the seconds component of the span (-59 to 59), not its total length.
        int seconds = timeSpan.Seconds;//相差秒数
        if (seconds > 0)
        {
            dateTimeGame_libao = System.DateTime.Now;
            dateTimeGame_libao_need = dateTimeGame_libao.AddMinutes(addMinutes);
            PlayerPrefs.SetString(strKey, dateTimeGame_libao.ToString());
            PlayerPrefs.Save();
			DaoJiShi_TiYan();
        }
        else
        {
            // Example: now 10:03:20, deadline 10:05:00 gives a span of -1:40. Seconds is -40, so
            // the label shows 1 minute 40 seconds.
            temp2 = Math.Abs(timeSpan.Minutes);
            temp1 = Math.Abs(timeSpan.Seconds);

            dateDiff = temp2 + "分" + temp1 + "秒";
            label_daojishi.text = dateDiff;
            // Delay_LiBao waits one second and calls back into this method, which makes the
            // refresh loop repeat every second.
            StartCoroutine("Delay_LiBao");
        }
    }

    IEnumerator Delay_LiBao()
    {
        yield return new WaitForSeconds(1.0f);
        DaoJiShi_TiYan();
    }

    public void ClickXunBaoMoShi()
    {
        string key = Enum_PlayerPrefsKey.KeyXunbaoState.ToString();
        if (ConstTools.GetPlayerPrefsState(key) != 1 && ConstValue.iStageIndexMax <= 5)//最大关卡时该解锁显示无进按钮
        {
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "要经历些考验才能寻宝哟~\n先通过[ff0000]第五关[-]吧~", null, null);
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "返回", "", "UI_anniu_05", "UI_anniu_05_2");
            return;
        }

        Transform trans1 = ConstTools.NewPrefab(Enum_PrefabName.BaoXiangModel.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (trans1)
        {
            trans1.transform.localPosition = new Vector3(1234f, 4321f, 0f);
            // The treasure model triggers the same teardown as a normal stage entry.
            trans1.GetComponent<BaoXiangModel_CS>().OnEnterGame = OnEnterGame;//点击进入游戏的回调

			if(stageInput != null){
				stageInput.popWindow = trans1;
			}
		}

		if ( ConstValue.isUITeachModel && TeachBLL.ins != null) {
			TeachBLL.ins.NextStep ();
		}
    }
		
    public void ClickWuJinMoShi()
    {
		if (!ConstTools.IsOpenMode_Endless ()) {
			Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "请获取更多的星级来解锁无尽模式~~", null, null);
			MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "返回", "", "UI_anniu_05", "UI_anniu_05_2");
			return;
		}

		string prefabPath = "V2_UIRoot_WuJin_Start_View";
		Transform trans1 = ChangeView.ShowView(prefabPath, Enum_PrefabType.UI_V2,parent: GodBLL.ins.obiUI_2.transform);

        if (trans1 != null)
        {
            trans1.transform.localPosition = new Vector3(-6000, 6000, 0);
			V2_UIRoot_WuJin_Start_View_CS scrip1 = trans1.GetComponent<V2_UIRoot_WuJin_Start_View_CS>();
			scrip1.OnEnterGame = Event_EnterGame;

            scrip1.selectStage = this.transform;
			if(stageInput != null){
				stageInput.popWindow = trans1;
			}

			if (TeachBLL.ins != null) {
				TeachBLL.ins.NextStep ();
			}
        }
    }

	public void ClickGestureStage()
	{
        // EnumLength marks that no form has been chosen yet, so gesture mode cannot start.
        if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength)
        {
			Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "请先选择您的冲客~~", null, null);
			MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "返回", "", "UI_anniu_05", "UI_anniu_05_2");
			return;
		}
		else {
			ConstValue.enumLoadStageMode = Enum_StageMode.手势模式;
			OnEnterGame ();
		}
	}

	/// <summary>
	/// Endless entry sets the endless mode and flags, spawns the loading root and destroys the
	/// parent. Unlike OnEnterGame, it does nothing when the prefab fails to load, and it releases
	/// no ResNode groups.
	/// </summary>
	void Event_EnterGame(){
		string path = ConstTools.GetPrefabPath(Enum_PrefabName.BigLoadingRoot.ToString(), Enum_PrefabType.UI);
		GameObject obj_ = Resources.Load(path) as GameObject;
		if (obj_)
		{
			ConstValue.enumLoadStageMode = Enum_StageMode.无尽模式;
			Transform trans = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(obj_.transform);
			ConstValue.isEndless = true;
			ConstValue.isScreenTouch = false;

			GameObject.DestroyImmediate (this.gameObject.transform.parent.gameObject);
		}
	}

	public GameObject objEyes;
	/// <summary>
	/// The eyes object is shown only while the endless button is held down.
	/// </summary>
	public void OnPressWujin()
	{
		objEyes.SetActive (true);
	}
	public void UnPressWujin()
	{
		objEyes.SetActive (false);
	}

    //---------------------
    public void UnlockEndless(List<object> nothing)
	{
	}

    void PayForUnlockEndless(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            string key = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
            PlayerPrefs.SetInt(key, 2);
            PlayerPrefs.Save();
        }
        ClickWuJinMoShi();
    }

	//---------------------

	void SetRenWu_ChengJiu()
	{
		// At most one badge is shown, and the task badge takes priority. When both flags are true,
		// only objRenWu is active.
		bool b1 = GodBLL.publicData.IsTanHao_RenWu ();
		bool b2 = GodBLL.publicData.IsTanHao_ChengJiu ();

		objRenWu.SetActive (false);
		objChengJiu.SetActive (false);

		if (b1) {
			objRenWu.SetActive (true);
			objChengJiu.SetActive (false);
		} else if (b2) {
			objRenWu.SetActive (false);
			objChengJiu.SetActive (true);
		}
	}

	public GameObject objRenWu;

	public void Click_RenWu()
	{
		// The tutorial advances only when the mission view actually spawned.
		Transform trans1 = ConstTools.NewPrefab (Enum_PrefabName.V2_UIRoot_MissionView.ToString(), Enum_PrefabType.UI_V2, Enum_PoolName.UI.ToString());
		if (trans1) {
			if (TeachBLL.ins != null) {//新手
				TeachBLL.ins.NextStep ();
			}
		}
	}

	public GameObject objChengJiu;

	public void Click_ChengJiu()
	{
		Transform trans1 = ConstTools.NewPrefab (Enum_PrefabName.ChengJiuUiRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
		// After the achievement view opens, the achievement push starts and this screen's parent
		// is removed with a deferred Destroy.
		if (trans1) {
			//设置成就按钮为未点击状态
			GodBLL.publicData.liBaoPushBLL.StartPush(LiBaoPushBLL.Enum_ViewType.成就);
			if (this.transform.parent!=null) {
				GameObject.Destroy (this.transform.parent.gameObject);
			}
		}
	}

	public void ClickShenMiLiBao_1()
	{
		// The two secret gift buttons differ only in the index passed, 1 or 2.
		ShenMi_View_UIRoot_CS scrip = GodBLL.publicData.Click_LiBao_ShenMi_Push (1);
		if (stageInput != null) {
			stageInput.popWindow = scrip.transform;
		}
	}

	public void ClickShenMiLiBao_2()
	{
		ShenMi_View_UIRoot_CS scrip = GodBLL.publicData.Click_LiBao_ShenMi_Push (2);
		if (stageInput != null) {
			stageInput.popWindow = scrip.transform;
		}
	}


	//----------
	public GameObject obj_Key_Wujin;
	public GameObject obj_Key_XunBao;
	public GameObject obj_Key_ShouShi;
	public GameObject obj_wujinHand;
	public GameObject obj_xunbaoHand;
	public int iInitHand;
}
