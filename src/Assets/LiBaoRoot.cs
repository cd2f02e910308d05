/*
 * Drives a gift pack window and pauses the game while it exists: Awake turns Game_Running into
 * Game_UI_Pause and OnDestroy turns it back. Init stacks one prefab row per entry in
 * GodBLL.publicData.list_DaoJu_LiBao. A successful pay callback runs GetLiBaoData, which refreshes
 * currency labels and, for the LIBAO_ID_TIYAN and LIBAO_ID_YUANDAN types, restores the previous
 * bottom view and destroys the window.
 */
using UnityEngine;
using dradevan.Item;
using GameRanking.Pack;
using System.Collections.Generic;
using dradevan.Tools;

public class LiBaoRoot : MonoBehaviour
{
	public const int LIBAO_ID_TUHAO = 0;
	public const int LIBAO_ID_CHAOZHI = 1;
	public const int LIBAO_ID_GANEN = 2;
	public const int LIBAO_ID_JIHUOMA = 3;
	public const int LIBAO_ID_TIYAN = 4;
	public const int LIBAO_ID_YUANDAN = 5;

	public GameObject objWin;
	public UILabel labelNameLiBao;

	/// <summary>
	/// Compared in ReturnBack against the LIBAO_ID_ constants to decide whether the window closes
	/// itself after a purchase.
	/// </summary>
	private int typeLiBao;
	public GameUIRootBLL uiRoot;
	public DaoJuUiRoot djRoot;
	public bool isMainMenu = false;
	public bool  isGaming = false;

	public UIScrollBar scroll_bar3;
	public GameObject objPanel2;

	void Awake()
	{
		if (GodBLL.gameState == Enum_GameState.Game_Running) {
			GodBLL.gameState = Enum_GameState.Game_UI_Pause;
		}
	}

	void OnDestroy()
	{
		// Restores only if still paused, so a state set elsewhere meanwhile is not overwritten.
		if (GodBLL.gameState == Enum_GameState.Game_UI_Pause) {
			GodBLL.gameState = Enum_GameState.Game_Running;
		}
	}

	void Start()
	{
	}

	public void Init()
	{
		scroll_bar3.value = 0f;

		int count = GodBLL.publicData.list_DaoJu_LiBao.Count;

		GameObject prefab = Resources.Load ("Prefabs/UI/DaoJuLine new 3 liBao") as GameObject;
		for (int ii = 0; ii < count; ii++) {
			GameObject go = Instantiate (prefab,new Vector3(0, 0,0), Quaternion.identity) as GameObject;
			go.transform.parent = objWin.transform;			
			go.transform.name = "libao_" + ii;
			// Rows are spaced 180 units down from y 202, so row 2 sits at -158.
			go.transform.localPosition = new Vector3 (0, 202 - ii * 180, 0);
			go.transform.localScale = Vector3.one;
		}
	}

	public void Init(int type)
	{
	}

	void Save_LiBao_Data()
	{
	}

	public void InitLiBaoNode(Enum_ItemID libao,int index)
	{

	}		

	private string GetLiBao_new(int ii,Enum_ItemID libaoId,int len)
	{
		string need_3 = "";

		return need_3;
	}

	void GetLiBaoData()
	{		
		Save_LiBao_Data ();

		labelNameLiBao.text = "获得以下物品";

		SetButtonActive (false);

		if (uiRoot != null) {
			GodBLL.ins.anchorRT.DrawJinBi ();
			uiRoot.DrawLeft_num ();
			uiRoot.DrawRB_num ();
		}
		if (djRoot != null) {
			GodBLL.ins.anchorRT.DrawJinBi ();
		}

		if (ReturnBack ()) {
			isMainMenu = false;
			ClickDestroy ();
		}
	}

	void SetButtonActive(bool b)
	{
	}

	public void ClickDestroy()
	{		
		if(gameObject)
		{
			Destroy (gameObject);
		}
	}

	public void ClickGet()
	{
		ClickDestroy ();
	}

	bool ReturnBack()
	{
		if (typeLiBao == LIBAO_ID_TIYAN || typeLiBao == LIBAO_ID_YUANDAN) {
			GodBLL.viewButtom = GodBLL.viewButtom_old;
			// SelectStage calls HideShow2; any other restored view calls HideShow(true).
			if (GodBLL.viewButtom == Enum_viewButtom.SelectStage) {
				GodBLL.ins.button_cs.HideShow2 ();
			} else {
				GodBLL.ins.button_cs.HideShow (true);
			}
			return true;
		}
		return false;
	}

	public void Click1()
	{
		GodBLL.ins.LoadMainMenu ();
		ClickDestroy ();
	}

	public void Click2()
	{
	}

	void CallPayCallBack_LiBao(List<object> list,Enum_PayResult result)
	{
		if (result == Enum_PayResult.Success) {

			GetLiBaoData ();
		}
	}
}
