/*
 * Stage-select HUD. Start publishes the static ins, attaches button effects, and fills the next
 * star reward, head portrait, red markers, menu music and ranking. Each popup button opens a view
 * under GodBLL.ins.obiUI_2 and stores it in root.stageInput.popWindow. Some buttons also set
 * GodBLL.ins.Call_DelegatePublic to SetRenWu_ChengJiu, so the markers are recomputed when a popup
 * such as the mission screen closes. ReversalTweenValue toggles the slide-out menu.
 */
using UnityEngine;
using dradevan.Tools;
using System.Text;

public class V2_UIRoot_SelectStage_View_CS : MonoBehaviour
{
    public GameObject objRT;

    public GameObject objCenter;
    public GameObject objUp;
    public UILabel labelStarNum;

    public UISprite spriteIconBorder;
    public UISprite spriteIcon;

    public UILabel labelItemName;

    public GameObject objStarParent;

    public GameObject obj_DaoJu;
    public UILabel label_DaoJu_Num;

    /// <summary>
    /// icon 框 第二层.
    /// </summary>
    public UISprite spriteIconBorder_2;

    [HideInInspector]
    public NSNSSelectStageRoot_Static root;

    public TweenPosition[] arrTweenPosition;
    public TweenAlpha tweenAlpha;

    public GameObject obj_Key_Wujin;
    public GameObject obj_Key_ShouShi;
    public UISprite sprite_head;

    public GameObject objShoushiHand;

    public GameObject objShuxingHongdian;

    public UILabel labelPaiMing;

    private int iOpenState;

    // Use this for initialization
    void Start()
    {
        ins = this;


        #region

        GameObject obj22 = ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_wujin.ToString(), obj_Key_Wujin.transform);
        obj22.transform.localPosition = new Vector3(-4, -8, 0);

        GameObject objSS = ConstTools.NewPrefab_Effect("Eff_UI_ShouShiTuBiao", obj_Key_ShouShi.transform);
        objSS.transform.localPosition = new Vector3(0, 5, 0);
        objSS.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        #endregion

        InitStarInfo();

        string strPicName = string.Empty;

        // When formType_NSNS equals the EnumLength member, the portrait comes from the role type
        // as "head_" plus its name; otherwise it comes from column 2 of the form's row in
        // arrRoleAttr.
        if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength)
        {
            strPicName = "head_" + GodBLL.roleType_NSNS.ToString();
        }
        else
        {
            strPicName = PublicData.arrRoleAttr[(int)GodBLL.formType_NSNS, 2];
        }
        sprite_head.spriteName = strPicName;

        SetRenWu_ChengJiu();

        #region
        if (SoundManager.ins != null)
        {
            SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);
        }
        #endregion 
        InitTeach();

        // The attribute red marker shows whenever ePropertyType is anything other than
        // Enum_CommonProperty.Length; Click_ShouShi hides it.
        if (V2_UIRoot_ShuXingView_CS.ePropertyType != Enum_CommonProperty.Length)
        {
            objShuxingHongdian.SetActive(true);
        }
        else
        {
            objShuxingHongdian.SetActive(false);
        }

        if (labelPaiMing != null)
        {
            labelPaiMing.text = PaiHangMgr.Singleton().selfPaiMing.ToString();
        }
    }


    public static V2_UIRoot_SelectStage_View_CS ins = null;


    /// <summary>
    /// 处理关卡奖励消息. 如果 为空的话.应该不显示这个奖励图标栏.
    /// </summary>
    private void InitStarInfo()
    {
        // A null next-open node hides the whole reward panel.
        Read_Data_Node readDataNode = V2_UIRoot_StarOpen_View_CS.GetNextOpen();

        if (readDataNode == null)
        {
            objStarParent.SetActive(false);
            return;
        }


        // The label shows stars earned over the stars required in field [2], e.g. 12 earned and
        // "30" required gives "12/30".
        StringBuilder sbStarNum = new StringBuilder();
        sbStarNum.Append(ConstValue.starGetAll);
        sbStarNum.Append("/");
        sbStarNum.Append(readDataNode.strStageStarData[2]);

        labelStarNum.text = sbStarNum.ToString();

        string strName = readDataNode.strStageStarData[3];
        dradevan.Tools.Debug.Log(strName + "  " + readDataNode.strStageStarData[5]);

        obj_DaoJu.SetActive(false);

        // The icon is reset to 80×80 on every call because one branch below changes its size.
        spriteIcon.width = 80;
        spriteIcon.height = 80;

        // Field [3] decides the layout. "k" or an empty name means an item reward: the item id is
        // the part of field [6] before '*', and the count is the part of field [7] before '*'.
        if (strName.Equals("k") || string.IsNullOrEmpty(strName))
        {
            obj_DaoJu.SetActive(true);

            string jiangli = readDataNode.strStageStarData[6];
            string[] arr1 = jiangli.Split('*');

            int itemID = int.Parse(arr1[0]);
            spriteIcon.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName(itemID);


            spriteIconBorder.spriteName = GodBLL.publicData.Get_JiangLi_DaoJu_IconName_bg(itemID);

            jiangli = readDataNode.strStageStarData[7];

            label_DaoJu_Num.text = jiangli.Split('*')[0];

            spriteIconBorder_2.spriteName = GodBLL.ins.LoadIconBg(spriteIconBorder.spriteName);

            labelItemName.text = GodBLL.publicData.Get_JiangLi_DaoJu_Name_CHN(itemID);
        }
        else if (strName.Equals("无尽积分"))
        {
            obj_DaoJu.SetActive(true);

            // The icon is "Wujin" when field [5] is "k"; otherwise field [5] is used as the sprite
            // name.
            if (readDataNode.strStageStarData[5].Equals("k"))
            {
                spriteIcon.spriteName = "Wujin";
            }
            else
            {
                spriteIcon.spriteName = readDataNode.strStageStarData[5];
            }

            string jiangli = readDataNode.strStageStarData[7];
            label_DaoJu_Num.text = jiangli;
            labelItemName.text = strName;
        }
        else if (strName.Equals("解锁冲客"))
        {
            obj_DaoJu.SetActive(false);
            // Field [7] is a row index into arrRoleAttr, and the icon is switched to a 53×82
            // portrait size.
            spriteIcon.spriteName = PublicData.arrRoleAttr[int.Parse(readDataNode.strStageStarData[7]), 2];

            spriteIcon.width = 53;
            spriteIcon.height = 82;
            labelItemName.text = strName;
        }
        else
        {
            spriteIcon.spriteName = readDataNode.strStageStarData[5];
            labelItemName.text = strName;
        }
    }

    public void Click_WuJin()
    {
        root.ClickWuJinMoShi();
    }

    public void Click_ShouShi()
    {
        objShuxingHongdian.SetActive(false);

        int iStar = ConstValue.prefab_StageStar_fenjie[8];
        string keyTeach = Enum_PlayerPrefsKey.KeyTeach_OpenGesture.ToString();

        int iResult = ConstTools.GetPlayerPrefsState(keyTeach);

        // A value of 0 or 9 at prefab_StageStar_fenjie[8] leaves gesture mode locked and shows the
        // message box. Any other value marks the gesture teaching key, advances teaching and
        // enters the gesture stage.
        if (!(iStar == 0 || iStar == 9))
        {
            if (iResult != 1)
            {
                ConstTools.SetPlayerPrefsState(keyTeach, 1);
            }
        }
        else
        {
            Transform tranTiShi = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "通过第8关开启手势模式", null, null);

            MessageBox.SetMessageBox(tranTiShi, MessageBox.Enum_ButtonFlash.None, "返回", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);

            return;
        }


        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }

        root.ClickGestureStage();
    }



    public void Click_ZhuYe()
    {
        GodBLL.ins.LoadMainMenu();
    }

    public void Click_ShuXing()
    {
        Transform tranNewView = GodBLL.ins.Click_Push_ShuXing_View();
        root.stageInput.popWindow = tranNewView;

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep_AfterFrame();
        }
    }

    public void Click_GengDuo()
    {
        ReversalTweenValue(arrTweenPosition);

        if (TeachBLL.ins != null)
        {

            TeachBLL.ins.NextStep();

        }
    }

    public void Click_RenWu()
    {
        Transform tranNewView = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_MissionView.ToString(),
            Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform, null, null);

        root.stageInput.popWindow = tranNewView;

        // The mission screen's DestroyMyself calls this callback once, so the red markers are
        // redrawn when it closes.
        GodBLL.ins.Call_DelegatePublic = SetRenWu_ChengJiu;

        ReversalTweenValue(arrTweenPosition);

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }

    }

    public void Click_ChengJiu()
    {
        Transform tranNewView = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_ChengJiu_View.ToString(),
            Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform, null, null);

        root.stageInput.popWindow = tranNewView;

        GodBLL.ins.Call_DelegatePublic = SetRenWu_ChengJiu;

        ReversalTweenValue(arrTweenPosition);
    }

    public void Click_PaiHangBang()
    {
        Transform tranNewView = ChangeView.ShowView(Enum_PrefabName.PaiHangUiRoot.ToString(),
            Enum_PrefabType.UI, GodBLL.ins.obiUI_2.transform, null, null);

        root.stageInput.popWindow = tranNewView;

        ReversalTweenValue(arrTweenPosition);
    }

    public void Click_XingJi()
    {
        Transform tranNewView = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_XingJi_View.ToString(),
            Enum_PrefabType.UI_V2, GodBLL.ins.obiUI_2.transform, null, null);

        root.stageInput.popWindow = tranNewView;

        GodBLL.ins.Call_DelegatePublic = SetRenWu_ChengJiu;
    }

    /// <summary>
    /// Shows at most one marker: the mission marker wins whenever both checks are true, and the
    /// achievement marker shows only when the mission check is false.
    /// </summary>
    private void SetRenWu_ChengJiu()
    {
        bool bIsRenWuShu = GodBLL.publicData.IsTanHao_RenWu();
        bool bIsChengJiuShu = GodBLL.publicData.IsTanHao_ChengJiu();

        objRenWu.SetActive(false);
        objChengJiu.SetActive(false);

        if (bIsRenWuShu)
        {
            objRenWu.SetActive(true);
            objChengJiu.SetActive(false);
        }
        else
        {
            if (bIsChengJiuShu)
            {
                objRenWu.SetActive(false);
                objChengJiu.SetActive(true);
            }
        }
    }

    public GameObject objRenWu;
    public GameObject objChengJiu;

    public void Click_ChaKan()
    {

    }

    public void Click_TiShi_Open()
    {
        objCenter.SetActive(true);
    }

    public void Click_TiShi_Close()
    {
        objCenter.SetActive(false);
    }

    /// <param name="arr"></param>
	void ReversalTweenValue(TweenPosition[] arr)
	{
		if (arr != null)
		{
			Vector3 vecTemp;

			for (int i = 0; i < arr.Length; i++)
			{
				if (arr[i] != null)
				{
					// The tween is disabled before resetting so that enabling it again replays it
					// from the new start value.
					arr[i].enabled = false;
					
					vecTemp = arr[i].from;
					arr[i].from = arr[i].to;
					arr[i].to = vecTemp;

					arr[i].ResetToBeginning();
					arr[i].enabled = true;
				}
			}
		}
		
        if (tweenAlpha != null)
		{
			tweenAlpha.enabled = false;

            float fTemp = tweenAlpha.from;
            tweenAlpha.from = tweenAlpha.to;
            tweenAlpha.to = fTemp;

            tweenAlpha.ResetToBeginning();

			tweenAlpha.enabled = true;
		}
	}

    #region

    private void InitTeach()
    {
    }
    #endregion
}
