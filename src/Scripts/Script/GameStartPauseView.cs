/*
 * Runs the popup shown before a stage starts. Start looks up the God and UI roots by name, and
 * Init slides the panel in and fills the stage number. The button handlers then enter the stage,
 * close the popup or open the shop. OnEnterGame is supplied from outside and fires at most once,
 * because ClickButton2 clears it after the call.
 */
using UnityEngine;
using dradevan.Tools;

public class GameStartPauseView : MonoBehaviour
{
    public GameObject objCamera;
    public TweenPosition tp;
    GameObject objGod;
    GameObject objUI;
    private GameObject objPause;
    public GameObject[] button;

    public UILabel[] labelStar;

    public UILabel[] labelMission;

    public UISprite[] Icon_JiangLi;
    public UISprite[] Icon_JiangLi_bg;
    public UILabel[] Label_JiangLi;



    public VoidDelegate OnEnterGame;

    StageStar_Node ssNode;

    public GameObject[] objIcon_S;
    public BoxCollider box;
    public GameObject objKey_zhedang;
    public UILabel[] label_pingzheng; //玩家有的凭证数量
    public GameObject objStageNum;
    public GameObject obj_ZuiQiangDaNao;
    public UILabel label_stageNum;
    public UILabel label_get_PZ;
    public GameObject obj_new;
    public GameObject objHand;

    private GameObject objEffect_pz;

    void Awake()
    {
    }
    void OnDestroy()
    {
    }
    void Start()
    {
        // GameObject.Find returns null when no active object has that name, and the .gameObject
        // access would then throw, so both roots must exist when the popup starts.
        objGod = GameObject.Find(Enum_PoolName.God.ToString()).gameObject;
        objUI = GameObject.Find(Enum_PoolName.UI.ToString()).gameObject;

        objPause = gameObject;


        Init();

        GameObject newgo = ConstTools.NewPrefab_Effect("Eff_UI_YJMJ01", button[0].transform);
        newgo.transform.localScale = new Vector3(1.3f, 1.2f, 1);

        // The pointing hand appears only on stage 1 while the highest reached stage index is 1 or
        // less.
        if (1 == ConstValue.iStageIndex && ConstValue.iStageIndexMax <= 1)
        {
            objHand.SetActive(true);
        }
        else
        {
            objHand.SetActive(false);
        }
    }

    public void Init()
    {
        box.enabled = true;
        objKey_zhedang.SetActive(false);

        label_stageNum.text = ConstValue.iStageIndex.ToString();

        // List_JiangLi_Stage is indexed directly by the stage number, so it needs an entry at
        // iStageIndex.
        ssNode = GodBLL.publicData.List_JiangLi_Stage[ConstValue.iStageIndex];

        GodBLL.isGameStartView = true;
        // The tween starts one and a half screen heights below and ends at y -140.
        tp.from = new Vector3(0, -(Screen.height * 1.5f), 0);
        tp.to = new Vector3(0, -140, 0);
        tp.enabled = true;

        GetIconName();
        objStageNum.SetActive(true);
        obj_ZuiQiangDaNao.SetActive(false);
    }

    private void GetIconName()
    {
        ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_UI_PublicBiankuang.ToString(), obj_new.transform);
    }


    public void ClickButton2()
    {
        GodBLL.isGameStartView = false;
        if (null != OnEnterGame)
        {
            OnEnterGame();
            // The stage mode is set after the callback has run, so OnEnterGame still sees the
            // previous mode.
            ConstValue.enumLoadStageMode = Enum_StageMode.普通关卡;
            OnEnterGame = null;
        }

        Destroy(gameObject);

        // The teaching flow advances a step only when a TeachBLL instance exists.
        if (null != TeachBLL.ins)
        {
            TeachBLL.ins.NextStep();
        }

    }

    public void ClickButton55()
    {
        GodBLL.isGameStartView = false;
        if (null != gameObject)
        {
            Destroy(gameObject);
        }
    }

    public void ClickShop()
    {
        Footprint_CS.isOpenFoot = true;
        int iMax = objUI.transform.childCount;
        // Each UI root child is recorded with Footprint_CS.PressIn and then hidden, before the
        // shop prefab is opened under the UI pool.
        for (int i = 0; i < iMax; i++)
        {
            GameObject theObj = objUI.transform.GetChild(i).gameObject;
            Footprint_CS.PressIn(theObj);
            theObj.SetActive(false);
        }
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.ShangCheng_Big_UIRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
    }

    public delegate void VoidDelegate();
}
