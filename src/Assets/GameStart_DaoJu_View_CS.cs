/*
 * Builds the pre-game item panel in one of two modes, chosen by enumEnterTypeView when Start runs.
 * Start sets the clip region, buttons and first-row offset, then InitData builds one row per
 * qualifying shop entry in GodBLL.publicData, and currency labels are filled. In 无尽开局 mode a
 * stored start effect is restored from PlayerPrefs, and Click_Ran can reroll it for 1000
 * attrJinBi. In 游戏运行界面 mode rows call back into HideAll, which opens the small shop, or
 * DestroyMyself. Every close path ends in Click_X, which fires event_Key_X, clears the delegates
 * and Footprint_CS, then destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;
using GameRanking.Pack;
using System;
using Debug = dradevan.Tools.Debug;

public class GameStart_DaoJu_View_CS : MonoBehaviour
{
	public delegate void EnterGame();
	public delegate void Event_Key_X();
	public delegate void Event_Key_OK();
	public enum Enum_EnterTypeView
	{
		无尽开局,
		游戏运行界面
	}

	public GameObject objParent2;
	/// <summary>
	/// Y position of the first row; Start resets it per mode (238 or 243) before InitData reads it.
	/// </summary>
	int off_y_2 = 238;

	public GameObject objDaoJuLine;
	public UIPanel panel_Middle;

	public EnterGame OnEnterGame;
	[HideInInspector]
	public Transform selectStage;
	public UILabel label_text;
	public UILabel label_zuanshi;
	public UILabel label_jinbi;
	private int indexRanStart;
	public GameObject obj_ksyx;

	List<ShangCheng_DaoJu_Node> list_Node = new List<ShangCheng_DaoJu_Node>();

	public GameObject obj_jxyx;

	public Event_Key_X event_Key_X;
	public Event_Key_OK event_Key_OK;

	[HideInInspector]
	public Enum_EnterTypeView enumEnterTypeView;

	public GameObject obj_zhekou;
	public UISprite sprite_biaozhi;
	private bool isHave_ZheKou = false;

	void Start()
	{
		switch (enumEnterTypeView)
		{
		case Enum_EnterTypeView.无尽开局:
				
			GodBLL.publicData.enumStartGameEffect = Enum_StartGame_Effect.None;
				
			objDaoJuLine.SetActive (true);
			off_y_2 = 238;

			RefreshClip_1 ();

			obj_ksyx.SetActive (true);
			obj_jxyx.SetActive (false);

			// Only present after an earlier Click_Ran saved an index; otherwise the effect stays
			// None as set above.
			if (PlayerPrefs.HasKey (Enum_PlayerPrefsKey.KeyRan_GameEndlessStart.ToString ())) {
					
				int indexStart = PlayerPrefs.GetInt (Enum_PlayerPrefsKey.KeyRan_GameEndlessStart.ToString ());

				string sss = ((Enum_StartGame_Effect)indexStart).ToString ();

				label_text.text = sss;

				GodBLL.publicData.enumStartGameEffect = ((Enum_StartGame_Effect)indexStart);

			}
			break;
		case Enum_EnterTypeView.游戏运行界面:
			objDaoJuLine.SetActive (false);
			off_y_2 = 243;

			RefreshClip_2 ();

			obj_ksyx.SetActive (false);
			obj_jxyx.SetActive (true);
			break;
		}

		// Runs after the mode branch because it depends on off_y_2 and enumEnterTypeView set
		// there.
		InitData ();	

		DrawZuanShi ();
	}

	private void DrawZuanShi()
	{
		label_zuanshi.text = GodBLL.publicData.attrGouYu.ToString ();

		label_jinbi.text = GodBLL.publicData.attrJinBi.ToString ();
	}

	void RefreshClip_1()
	{
		
		panel_Middle.transform.localPosition = new Vector3 (0f, 0f, 0f);
		panel_Middle.clipOffset = new Vector2 (0f, 0f);
		// NGUI reads this as centre x, centre y, width, height: here the clip is centred 91 units
		// lower and 490 tall, against 670 tall at the origin in RefreshClip_2.
		panel_Middle.baseClipRegion = new Vector4 (0f, -91f, 1080f, 490f);
		panel_Middle.Refresh ();
	}

	void RefreshClip_2()
	{
		panel_Middle.transform.localPosition = new Vector3 (0f, 0f, 0f);
		panel_Middle.clipOffset = new Vector2 (0f, 0f);
		panel_Middle.baseClipRegion = new Vector4 (0f, 0f, 1080f, 670f);
		panel_Middle.Refresh ();
	}

	void InitData()
	{
		list_Node.Clear ();

		for (int ii = 0; ii < GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB.Count; ii++) {

			// Only entries whose third field is "1" get a row; field 0 holds the item id, and
			// int.Parse throws if it is not numeric.
			if (GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB[ii].strStageStarData[2].Equals("1")) {
				int id = int.Parse (GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB [ii].strStageStarData [0]);

				DaoJu_Node_33 sss = GodBLL.publicData.Get_DaoJu_Node (id);

				string prefabName = "DaoJuLine new 7 daoju";
				Transform GoInstantiate = ConstTools.LoadNewPrefab (prefabName, Enum_PrefabType.UI, objParent2.transform);
				// Spacing uses the number of rows already added, not ii, so skipped entries leave
				// no gap: in 无尽开局 the third row sits at 238 - 2 * 180 = -122.
				GoInstantiate.localPosition = new Vector3 (0f, off_y_2 - (float)(list_Node.Count * 180), 0f);	
				GoInstantiate.localScale = Vector3.one;	
				GoInstantiate.name = "shangcheng_daoju_" + ii;

				ShangCheng_DaoJu_Node node = GoInstantiate.GetComponent<ShangCheng_DaoJu_Node> ();
				node.index = ii;

				node.InitGameStartNode (sss);
				// 无尽开局 rows only ask for a count refresh, while 游戏运行界面 rows can open the shop or
				// close this view.
				switch (enumEnterTypeView) {
				case Enum_EnterTypeView.无尽开局:
					node.enumEnterType = ShangCheng_DaoJu_Node.Enum_EnterType.无尽开局;
					node.OnDrawNum = DrawNum;
					break;
				case Enum_EnterTypeView.游戏运行界面:
					node.enumEnterType = ShangCheng_DaoJu_Node.Enum_EnterType.游戏运行;
					node.OnCallBack = HideAll;
					node.OnGameRun = DestroyMyself;
					break;
				}	


				list_Node.Add (node);
			}
		}

		Load_ZheKou ();
	}

	void HideAll()
	{
		// Registers this view in Footprint_CS and hides it instead of destroying it, so ShowAll
		// can bring it back when the shop calls OnCallBackShangCheng.
		Footprint_CS.Clear ();
		Footprint_CS.isOpenFoot = true;
		Footprint_CS.PressIn (base.gameObject);
		base.gameObject.SetActive (false);
	
		Transform tr = ConstTools.NewPrefab (Enum_PrefabName.ShangCheng_Small_UIRoot.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
		if (tr) {
			tr.localPosition = new Vector3 (-6000, 6000, 0f);
			ShangCheng_Small_UIRoot_CS shangcheng_small_root_cs = tr.GetComponent<ShangCheng_Small_UIRoot_CS> ();
			shangcheng_small_root_cs.InitShangChengData (ShangCheng_Small_UIRoot_CS.Enum_ShangChengType.游戏运行界面);

			shangcheng_small_root_cs.OnCallBackShangCheng = ShowAll;
		}
	}

	void DrawNum()
	{
		if (list_Node != null) {
			for (int ii = 0; ii < list_Node.Count; ii++) {
				list_Node [ii].RefreshLableNum ();
			}
		}


		DrawZuanShi ();
	}

	void ShowAll()
	{
		Debug.LogError ("ShowAll----Footprint_CS.isOpenFoot: "+Footprint_CS.isOpenFoot);
		// Only reactivates the Footprint_CS popup while isOpenFoot is still true, then refreshes
		// counts that a purchase may have changed.
		if (Footprint_CS.isOpenFoot) {	

			Footprint_CS.Popup().obj.SetActive(true);

			DrawNum ();
		}
	}

	void DestroyMyself()
	{
		// event_Key_OK fires before Click_X, so the OK listener runs while the view still exists;
		// Click_X then fires event_Key_X as well.
		if (event_Key_OK != null) {
			event_Key_OK ();
		}
		Debug.LogError ("DestroyMyself------GameMainBLL.ins.uiRootBLL: "+GameMainBLL.ins.uiRootBLL);
		Click_X ();
	}

	void DestroyAll()
	{
		// Opens the big shop on its 钻石界面 page, destroys the parent of selectStage, then closes
		// this view; nothing happens when selectStage is null or the prefab fails to load.
		if (selectStage != null) {		

			Transform tr = ConstTools.NewPrefab (Enum_PrefabName.ShangCheng_Big_UIRoot.ToString (), Enum_PrefabType.UI,Enum_PoolName.UI.ToString());
			if (tr) {			

				tr.GetComponent<ShangCheng_Big_UIRoot_CS> ().EnumShowType = ShangCheng_Big_UIRoot_CS.Enum_ShowType.钻石界面;

				DestroyImmediate (selectStage.parent.gameObject);

				Click_X ();
			}			
		}
	}

	public void Click_X()
	{
		if (event_Key_X != null) {
			event_Key_X ();
		}
		// Delegates are dropped before DestroyImmediate so this object keeps no references to
		// outside handlers.
		OnEnterGame = null;
		event_Key_X = null;
		event_Key_OK = null;
		Footprint_CS.Clear ();
		DestroyImmediate (base.gameObject);
	}

	public void Click_Enter()
	{		
		Debug.Log ("----------Click_Enter: "+GodBLL.publicData.enumStartGameEffect.ToString()+"   enumEnterTypeView: "+enumEnterTypeView);
        switch (enumEnterTypeView)
        {
            // Only 无尽开局 starts the game; both modes then close the view.
            case Enum_EnterTypeView.无尽开局:                
                if (OnEnterGame != null)
                {
                    OnEnterGame();
                }
                break;
            case Enum_EnterTypeView.游戏运行界面:                
                break;
        }

        Click_X();
	}

	public void Click_Ran()
	{
		// Rolling costs 1000 attrJinBi; with less, a gift pack view is pushed instead and its
		// right key refreshes the counts.
		if (GodBLL.publicData.attrJinBi >= 1000) {
			
			indexRanStart = ConstTools.RandomInRange (0,5);
			GodBLL.publicData.enumStartGameEffect = (Enum_StartGame_Effect)indexRanStart;

			label_text.text = GodBLL.publicData.enumStartGameEffect.ToString ();

			Debug.Log ("Click_Ran: " + GodBLL.publicData.enumStartGameEffect.ToString () + "        金币 -1000");

			// Saved so the next Start in 无尽开局 shows the same effect.
			PlayerPrefs.SetInt (Enum_PlayerPrefsKey.KeyRan_GameEndlessStart.ToString (), indexRanStart);
			PlayerPrefs.Save ();

			GodBLL.publicData.JinBi_Cut (1000);

			DrawNum ();
		} else {
			
			new_LiBaoView_CS libao = GodBLL.publicData.Click_LiBao_Push_2 (Read_Data_33.Enum_ID_LiBao.超值大礼包);
			libao.event_Key_Right = DrawNum;
		}
	}

	void Load_ZheKou()
	{
		// 八折活动 shows sprite zhekou_1 and 五折活动 shows zhekou_3; any other value hides the badge.
		if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.八折活动) {
			isHave_ZheKou = true;
			sprite_biaozhi.spriteName = "zhekou_1";		
		} else if (GodBLL.ins.enum_ZheKou == GodBLL.Enum_ZheKou.五折活动) {
			isHave_ZheKou = true;
			sprite_biaozhi.spriteName = "zhekou_3";		
		} else {
			isHave_ZheKou = false;
		}
		
		obj_zhekou.SetActive (isHave_ZheKou);
	}
}
