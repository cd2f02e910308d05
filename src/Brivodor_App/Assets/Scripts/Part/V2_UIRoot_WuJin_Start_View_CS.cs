/*
 * Runs the screen shown before an endless-mode run. Start loads the shared background, restores
 * the saved random start effect, and builds one row component per shop item whose third data
 * column is "1". Each row's OnDrawNum points back to DrawNum, so a purchase in any row refreshes
 * every row's count and the currency display. Click_Ran spends 1000 coins to roll and save a start
 * effect, or offers a coin purchase when coins are short. Click_Enter and the other close paths
 * all end in Click_X, which fires event_Key_X, clears every delegate, closes the background and
 * destroys the screen.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Item;
using dradevan.Tools;
using static SomeCode;
using Debug = dradevan.Tools.Debug;

public class V2_UIRoot_WuJin_Start_View_CS : MonoBehaviour
{
    /// <summary>
    /// Parent under which InitData creates the item rows.
    /// </summary>
    public GameObject objParent2;
    public GameObject objDaoJuLine;
    public GameObject objRT;
    public UIPanel panel_Middle;
    public delegate void EnterGame();
    public EnterGame OnEnterGame;

    [HideInInspector]
    public Transform selectStage;


    public UILabel label_text;
    private int indexRanStart;

    public GameObject obj_ksyx;
    public GameObject obj_jxyx;
    /// <summary>
    /// Called by Click_X just before all delegates are cleared.
    /// </summary>
    public Event_Key_X event_Key_X;
    /// <summary>
    /// Called only by DestroyMyself, before it closes the screen.
    /// </summary>
    public Event_Key_OK event_Key_OK;
    public delegate void Event_Key_X();
    public delegate void Event_Key_OK();

    /// <summary>
    /// Set in Start and closed by Click_X together with this screen.
    /// </summary>
    private V2_UIRoot_BeiJing_CS beijing;

    [HideInInspector]
    public Enum_EnterTypeView enumEnterTypeView = Enum_EnterTypeView.无尽开局;

    /// <summary>
    /// Filled by InitData and walked by DrawNum to refresh each row's owned count.
    /// </summary>
    private List<V2_UIRoot_WuJin_Start_View_Node_CS> list_Node = new List<V2_UIRoot_WuJin_Start_View_Node_CS>();
	// Use this for initialization
    public enum Enum_EnterTypeView
    {
        无尽开局,
        游戏运行界面,
    }
	void Start () {
        beijing = GodBLL.ins.Load_Public_BackGround(2, transform);
        beijing.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.粉红色题眉, true);

        switch (enumEnterTypeView)
        {
            case Enum_EnterTypeView.无尽开局:
                // The effect is reset before the saved value is read, so with no saved key the run
                // starts with None and the label keeps its prefab text.
                GodBLL.publicData.enumStartGameEffect = Enum_StartGame_Effect.None;
                objDaoJuLine.SetActive(true);
                // Top y position for the first item row; InitData offsets every later row from it.
                off_y_2 = 148;
                RefreshClip_1();
                obj_ksyx.SetActive(true);
                obj_jxyx.SetActive(false);
                if (PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyRan_GameEndlessStart.ToString()))
                {
                    int type = PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyRan_GameEndlessStart.ToString());
                    // The saved int is cast straight back to the enum, and its member name becomes
                    // the label text.
                    Enum_StartGame_Effect enum_StartGame_Effect = (Enum_StartGame_Effect)type;
                    string text = enum_StartGame_Effect.ToString();
                    label_text.text = text;
                    GodBLL.publicData.enumStartGameEffect = enum_StartGame_Effect;
                }
                break;
            case Enum_EnterTypeView.游戏运行界面:
                break;
        }

        // InitData runs after the mode switch, because each row's callback wiring depends on
        // enumEnterTypeView.
        InitData();
        DrawZuanShi();
	}

    private void DrawZuanShi()
    {
        // Redraws the two currency displays in the top-right anchor; DrawNum and the purchase
        // paths reuse this.
        GodBLL.ins.anchorRT.DrawGouYu();
        GodBLL.ins.anchorRT.DrawJinBi();
    }
    void RefreshClip_1()
    {
        panel_Middle.transform.localPosition = new Vector3(0, 0, 0);
        panel_Middle.clipOffset = new Vector2(0, 0);
        // Clip region centered at (0, -80), 700 wide and 620 tall. RefreshClip_2 instead uses a
        // center of (0, 0) and a height of 670.
        panel_Middle.baseClipRegion = new Vector4(0, -80 , 700, 620);
        panel_Middle.Refresh();
    }
    void RefreshClip_2()
    {
        panel_Middle.transform.localPosition = new Vector3(0, 0, 0);
        panel_Middle.clipOffset = new Vector2(0, 0);
        panel_Middle.baseClipRegion = new Vector4(0,0, 700, 670);
        panel_Middle.Refresh();
    }
    private int off_y_2 = 148;
    void InitData()
    {
        list_Node.Clear();
        for (int i = 0; i < GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB.Count; i++)
        {
            // Only items whose third column equals "1" get a row; the first column is parsed as
            // the item id.
            if (GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB[i].strStageStarData[2].Equals("1"))
            {
                int itemId = int.Parse(GodBLL.publicData.list_ShangCheng_DaoJu_Data_NB[i].strStageStarData[0]);
                DaoJu_Node_33 node = GodBLL.publicData.Get_DaoJu_Node(itemId);
                Debug.Log("无尽开始---商城出售ID:" + itemId + "  node:" + node);

                string strPrefabName = "V2_UIRoot_WuJin_Start_View_Node";
                Transform prefabTransform = ConstTools.LoadNewPrefab(strPrefabName, Enum_PrefabType.UI_V2, objParent2.transform);
                // Spacing uses the count of rows already created, not the source index, so skipped
                // items leave no gaps. The third accepted row sits at 148 - 2*170 = -192.
                prefabTransform.localPosition = new Vector3(-10, off_y_2 - list_Node.Count * 170, 0);
                prefabTransform.localScale = Vector3.one;
                // The name uses the source index i, so row names can skip numbers where items were
                // filtered out.
                prefabTransform.name = "WuJin_Start_Node_" + i;
                V2_UIRoot_WuJin_Start_View_Node_CS uiRootStartView = prefabTransform.GetComponent<V2_UIRoot_WuJin_Start_View_Node_CS>();
                uiRootStartView.index = i;
                uiRootStartView.InitGameStartNode(node);
                switch (enumEnterTypeView)
                {
                    case Enum_EnterTypeView.无尽开局:
                        uiRootStartView.enumEnterType = V2_UIRoot_WuJin_Start_View_Node_CS.Enum_EnterType.无尽开局;
                        // Only the endless-start mode wires a row's purchase refresh back to
                        // DrawNum.
                        uiRootStartView.OnDrawNum = DrawNum;
                        break;
                    case Enum_EnterTypeView.游戏运行界面:
                        break;
                }
                list_Node.Add(uiRootStartView);
            }
		}
	}
    void HideAll()
    {
    }
    void DrawNum()
    {
        if (list_Node != null)
        {
            for (int i = 0; i < list_Node.Count; i++)
            {
                list_Node[i].RefreshLableNum();
            }
        }
        DrawZuanShi();
    }
    /// <summary>
    /// Reopens the footprint popup and refreshes the counts only when Footprint_CS.isOpenFoot is
    /// set.
    /// </summary>
    void ShowAll()
    {
        Debug.LogError("ShowAll----Footprint_CS.isOpenFoot: " + Footprint_CS.isOpenFoot);
        if (Footprint_CS.isOpenFoot)
        {
            Footprint_CS.Popup().obj.SetActive(true);
            DrawNum();
        }
	}
    /// <summary>
    /// Fires the OK event first, then closes through Click_X, which also fires event_Key_X.
    /// </summary>
    void DestroyMyself()
    {
        if (event_Key_OK != null)
        {
            event_Key_OK();
        }
        Debug.LogError("DestroyMyself------GameMainBLL.ins.uiRootBLL: " + GameMainBLL.ins.uiRootBLL);
        Click_X();
	}

    void DestroyAll()
    {
        // Nothing happens unless selectStage was assigned. The shop UI opens on its diamond page,
        // and only when it loads are selectStage's parent and this screen destroyed.
        if (selectStage != null)
        {
            Transform uiRoot = ConstTools.NewPrefab(Enum_PrefabName.ShangCheng_Big_UIRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            if (uiRoot)
            {
                uiRoot.GetComponent<ShangCheng_Big_UIRoot_CS>().EnumShowType = ShangCheng_Big_UIRoot_CS.Enum_ShowType.钻石界面;
                Destroy(selectStage.parent.gameObject);
                Click_X();
            }
        }
    }

    public void Click_X()
    {
        // Listeners are called before the delegates are nulled, so they still run once. Later
        // Click_X or DestroyMyself calls reach no stale listeners.
        if (event_Key_X != null)
        {
            event_Key_X();
        }

        OnEnterGame = null;
        event_Key_X = null;
        event_Key_OK = null;
        Footprint_CS.Clear();

        beijing.Click_X();
        Destroy(gameObject);
    }
    public void Click_Enter()
    {
        Debug.Log("----------Click_Enter: " + GodBLL.publicData.enumStartGameEffect + "   enumEnterTypeView: "+enumEnterTypeView);
        // Only the endless-start mode starts the game; both modes then close the screen.
        switch (enumEnterTypeView)
        {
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
        // The balance check allows exactly 1000 coins; for example, 1500 coins leaves 500 after
        // the roll.
        if (GodBLL.publicData.attrJinBi >= 1000)
        {
            //随机开局
            indexRanStart = ConstTools.RandomInRange(0, 5);
            GodBLL.publicData.enumStartGameEffect = (Enum_StartGame_Effect)indexRanStart;
            label_text.text = GodBLL.publicData.enumStartGameEffect.ToString();
            Debug.Log("Click_Ran: " + GodBLL.publicData.enumStartGameEffect + "        金币 -1000");
            // The rolled index is saved, so the next Start restores the same effect and label.
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyRan_GameEndlessStart.ToString(), indexRanStart);
            PlayerPrefs.Save();
            GodBLL.publicData.JinBi_Cut(1000);
            DrawNum();
        }
        else 
        {
            // When coins are short, a purchase message box opens with PushView as its callback.
            Transform uiRootTrans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, "是否[00ff00]2元[-]购买[00ff00]5000金币[-]", PushView);
            MessageBox.SetMessageBox_2(uiRootTrans, MessageBox.Enum_Word_Type.购买, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.中键背景, MessageBox.Enum_Word_Type.None);
        }
    }
    void PushView()
    {
        GodBLL.publicData.Click_Push_JinBi(Enum_PayCodeType.金币5000, CallBack_JinBi);
    }
    /// <summary>
    /// Only Enum_PayResult.Success adds the 5000 small coins and refreshes; any other result leaves
    /// balances unchanged.
    /// </summary>
    void CallBack_JinBi(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            //刷新界面
            GodBLL.publicData.is_popupLabel = true;
            GodBLL.publicData.ChangeItemNum(Enum_ItemID.XiaoJinBi, 5000);
            DrawNum();
        }
    }
}
