/*
 * Drives the stage-selection screen. On Start it restores the current and highest reached stage
 * from PlayerPrefs, parses per-stage unlock-star thresholds, places the StageMover at a preset
 * position for the current stage, and builds one stage-node prefab per slot in arrStageNode,
 * pairing slot i with the i-th key of the reward table. Clicking a stage checks its star count,
 * updates which node is marked current, saves the choice and hands off to rootStatic to show the
 * stage. A glow object travels along a NodeParent's path using a distance table built by
 * SetGuangxianMove and read each frame by UpdateGX_Eff. The tower and cloud intro tweens chain
 * through end callbacks named by string and finish in ShowTheRoad.
 */
using System;
using System.Collections.Generic;
using dradevan.Tools;
using UnityEngine;
using Object = UnityEngine.Object;

public class NSNSSelectStageRoot_Dynamic : MonoBehaviour
{

    /// <summary>
    /// Set in Start, so it points to the most recently started instance.
    /// </summary>
    public static NSNSSelectStageRoot_Dynamic ins;

    //关卡ID	0  表示没有   
    private int id;
    public NSNSSelectStageRoot_Static rootStatic;

    public GameObject[] arrStageNode;
    public GameObject[] arrStageRoad;
    public GameObject[] arrStageCloud;
    public StagePaizi[] arrStagePaizi;
    private int[] posBig = new int[] { -750, -375, 20, 390, 775 };
    /// <summary>
    /// Indexed by GetPosID_InSelectStage, which returns 0 to 5, so this needs at least six entries.
    /// </summary>
    public Vector3[] arrStagePos;
    [HideInInspector]
    public GameObject SelectStage_02;

    [HideInInspector]
    public string poolName = Enum_PoolName.SelectStage.ToString();
    public float fInterval = 20;

    public StageMover stageMover;
    public SelectStageRoot scriptSelectStageRoot;

    //记录玩家选择的关卡  Module/Circle 的碰撞事件会将 这个值设置成 非-1
    [HideInInspector]
    public int iPressNode = -1;

    public Transform transStarTarget;
    public Camera camera3D;
    public Camera cameraDrag;
    public Transform transStarMoveParent;

    private Vector3 posTower;
    private Vector3 posLeftCloud;
    private Vector3[] posRightCloud = new Vector3[2];
    public GameObject objTower;
    public Vector3 posTower_localTmp;
    public float fTimeShowTower = 1f;
    public GameObject objLeftCloud;
    public Vector3 posLeftCloud_localTmp;
    public float fTimeShowLeftCloud = 0.5f;
    public GameObject[] objRightCloud;
    public Vector3[] posRightCloud_localTmp;
    public float fTimeShowRightCloud = 0.5f;
    public float fTimeStarBlowOut = 0.3f;
    public float fTimeStarFly = 0.4f;
    /// <summary>
    /// PlayerPrefs keys for the current and highest stage; a stored 0, which is also what a missing
    /// key reads as, means "not saved" and falls back to stage 1.
    /// </summary>
    private string keyStage = "keyStage";
    private string keyStageMax = "keyStageMax";

    //指向需要解锁的 node 
    private NSNSSelectStageNode110 nodeNeedUnlock;

    private float fScaleRoadExtend = 1f;
    public GameObject theCover;
    [HideInInspector]
    public static bool bJustFinish = false;

    //进入动态关卡时 这个值变为非0，代表下一个关卡
    [HideInInspector]
    public static int iNextStage = -1;

    private UISprite spCurRoad;

    public GameObject objGuangxian;
    /// <summary>
    /// Slot k holds the star threshold for stage k+1, filled by InitUnlockStarsData; stages with no
    /// entry stay 0.
    /// </summary>
    public int[] arrUnlockStars;
    private bool bRoadExtend = false;
    /// <summary>
    /// Seconds for one pass along the glow path; an equal idle period follows before the next pass.
    /// </summary>
    public float fTime_Circle = 0.8f;
    private Transform[] effGX_Path;
    private float fGX_TimeCur;
    /// <summary>
    /// Cumulative path distance at each point, normalised so the first point is 0 and the last is
    /// 1.
    /// </summary>
    private float[] fScale_Path;

    [HideInInspector]
    public static int iNumOldStar = -1;
    [HideInInspector]
    public static int iNumNewStar = -1;
    [HideInInspector]
    public static bool bNewPingJi = false;
    [HideInInspector]
    public static bool bNewStar = false;
    // Use this for initialization
    void Start()
    {
        ins = this;

        GodBLL.SetRenderSetting(Enum_RenderSetting.SelectStage);

        AllowUI_Input(true);

        // GetInt returns 0 for a missing key, so 0 doubles as "never saved".
        if (PlayerPrefs.GetInt(keyStage) != 0)
        {
            ConstValue.iStageIndex = PlayerPrefs.GetInt(keyStage);
        }
        else
        {
            ConstValue.iStageIndex = 1;
        }

        if (PlayerPrefs.GetInt(keyStageMax) != 0)
        {
            ConstValue.iStageIndexMax = PlayerPrefs.GetInt(keyStageMax);
        }
        else
        {
            ConstValue.iStageIndexMax = 1;
        }

        InitUnlockStarsData();

        // This local shadows the id field and only picks the mover's starting position.
        int id = GetPosID_InSelectStage(ConstValue.iStageIndex);
        stageMover.Initial(arrStagePos[id]);

        // The key order of the reward table decides which stage fills which slot; the table needs
        // at least as many keys as there are slots, or list[i] throws.
        List<int> list = new List<int>(GodBLL.publicData.List_JiangLi_Stage.Keys);
        for (int i = 0; i < arrStageNode.Length; i++)
        {
            CreateStageNode(i, list[i]);
        }

        bJustFinish = false;

        InitTeach();

        // Starting at two full periods means the first UpdateGX_Eff takes the wrap branch: it
        // hides the glow, resets it to the path start and reactivates it 0.61 s later. For
        // example, with 0.8 s per pass the timer starts at 1.6.
        fGX_TimeCur = 2 * fTime_Circle;
    }

    public void AllowUI_Input(bool bAllow)
    {
        // The cover blocks UI input while input is disallowed.
        bool bCoverActive = !bAllow;
        if (theCover != null)
        {
            theCover.SetActive(bCoverActive);
        }
        dradevan.Tools.Debug.Log("滚动结束---bCoverActive : " + bCoverActive);

        if (!bCoverActive && ConstValue.isMenuEnterLess)
        {
            // The flag is cleared before the click so endless mode opens only once.
            ConstValue.isMenuEnterLess = false;
            scriptSelectStageRoot.ClickWuJinMoShi();
        }
    }

    /// <summary>
    /// Last step of the intro chain. It shows the road and swaps stageMover for the component on
    /// SelectStage_02, then reinitialises it with the current stage, the highest stage and the
    /// spacing.
    /// </summary>
    private void ShowTheRoad()
    {
        if (SelectStage_02 == null)
        {
            return;
        }
        if (!SelectStage_02.activeSelf)
        {
            SelectStage_02.SetActive(true);
        }
        stageMover = SelectStage_02.GetComponent<StageMover>();
        stageMover.Initial(ConstValue.iStageIndex, ConstValue.iStageIndexMax, fInterval);
    }

    private void ShowTheTower()
    {
        // Each tween names the next method by string and calls it on this object, giving the order
        // tower, right clouds, left cloud, road. Renaming any of these methods breaks the chain.
        iTween_Move.Method_EndCall3(posTower, fTimeShowTower, objTower, this.gameObject, "ShowTheRightCloud");
    }

    private void ShowTheLeftCloud()
    {
        ConstValue.iStageFinished = -1;
        iTween_Move.Method_EndCall3(posLeftCloud, fTimeShowLeftCloud, objLeftCloud, this.gameObject, "ShowTheRoad");
    }

    private void ShowTheRightCloud()
    {
        iTween_Move.Method_EndCall3(posRightCloud[0], fTimeShowRightCloud, objRightCloud[0], this.gameObject, "ShowTheLeftCloud");
        // The second cloud passes an empty callback, so only the first one moves the chain on.
        iTween_Move.Method_EndCall3(posRightCloud[1], fTimeShowRightCloud, objRightCloud[1], this.gameObject, string.Empty);
    }

    private void PlayTowerCloud()
    {
        // The final layout positions must be saved before the pieces are moved to their *_localTmp
        // start positions, because the tweens move them back to these.
        posTower = objTower.transform.localPosition;
        posLeftCloud = objLeftCloud.transform.localPosition;
        posRightCloud[0] = objRightCloud[0].transform.localPosition;
        posRightCloud[1] = objRightCloud[1].transform.localPosition;

        objTower.transform.localPosition = posTower_localTmp;
        objLeftCloud.transform.localPosition = posLeftCloud_localTmp;
        objRightCloud[0].transform.localPosition = posRightCloud_localTmp[0];
        objRightCloud[1].transform.localPosition = posRightCloud_localTmp[1];

        // The road stays hidden until ShowTheRoad reactivates it at the end of the chain.
        SelectStage_02.SetActive(false);
        ShowTheTower();
    }

    public void ClickStage(int id)
    {
        this.id = id;

        // Zero lit stars for this stage blocks entry. The OK-only message box is stored as the
        // mover's popup window.
        int lightCount = ConstValue.prefab_StageStar_fenjie[id];

        if (lightCount == 0)
        {
            UnityEngine.Transform mesageBox = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "必须先通过前一关哦~~", null, null);
            MessageBox.SetMessageBox(mesageBox, MessageBox.Enum_ButtonFlash.None, "返回", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
            stageMover.m_input.popWindow = mesageBox;
            return;
        }

        if (ConstValue.iStageIndex != id)
        {
            List<int> list = new List<int>(GodBLL.publicData.List_JiangLi_Stage.Keys);
            // The previous current stage must be a key in the reward table, so its slot can be
            // found and told to drop its current marker.
            int index_ArrStageNode = list.IndexOf(ConstValue.iStageIndex);
            arrStageNode[index_ArrStageNode].GetComponentInChildren<NSNSSelectStageNode110>().ChangeStageCur();
            iNextStage = id;

            ConstValue.iStageIndex = id;
        }

        // The choice is saved even when the clicked stage is already current.
        PlayerPrefs.SetInt(keyStage, id);
        PlayerPrefs.Save();

        //点击页面跳转前将标记位设置成  非无尽模式
        ConstValue.isEndless = false;

        // Needs the id field set above, because OnEnterGame passes it to StartShowView.
        OnEnterGame();
    }

    private void OnEnterGame()
    {
        this.rootStatic.StartShowView(this.id);
    }
    public void ClickBack()
    {
        dradevan.Tools.Debug.Log("点击返回主页");
        // This root is destroyed only when the main menu prefab was created.
        Transform tran = ConstTools.NewPrefab(Enum_PrefabName.MainMenuRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.God.ToString());
        if (tran)
        {
            Destroy(this.gameObject);
        }
    }
    public void ClickMission()
    {

    }

    private void CreateStageNode(int iStage_InArrStageNode, int iStageIndex)
    {
        if (arrStageNode[iStage_InArrStageNode].transform.childCount > 0)
        {
            // DestroyImmediate removes the old node at once, so the new prefab becomes the slot's
            // only child.
            UnityEngine.Object.DestroyImmediate(arrStageNode[iStage_InArrStageNode].transform.GetChild(0).gameObject);
        }

        Transform tform = ObjectManager.LoadPrefab("SelectStage", "NSNS110_StageNode", arrStageNode[iStage_InArrStageNode].transform);
        GameObject objStage = tform.gameObject;
        // For example, stage 12 gives "StageNode_12".
        objStage.name = "StageNode_" + iStageIndex.ToString();

        objStage.transform.parent = this.arrStageNode[iStage_InArrStageNode].transform;
        objStage.transform.localPosition = Vector3.zero;
        objStage.transform.localRotation = Quaternion.identity;
        objStage.transform.localScale = Vector3.one;

        NSNSSelectStageNode110 stageNS = objStage.transform.GetComponent<NSNSSelectStageNode110>();
        // The NodeParent lives on the slot object that the node is parented to.
        stageNS.nodeParent = stageNS.transform.parent.GetComponent<NodeParent>();
        if (stageNS.objEffParent.transform.childCount > 0)
        {
            UnityEngine.Object.DestroyImmediate(stageNS.objEffParent.transform.GetChild(0).gameObject);
        }
        stageNS.SetStageName(iStageIndex, this);

        UIDragCamera uicam = objStage.transform.GetComponent<UIDragCamera>();
    }

    public void UnPressNode()
    {
        if (iPressNode == -1)
        {
            return;
        }
        // This name has no underscore, unlike CreateStageNode's names; for example, iPressNode 4
        // looks for "StageNode4" under SelectStage_02.
        string selStage = "StageNode" + iPressNode.ToString();

        SelectStage_02.transform.FindChild(selStage).GetComponent<SelectStageNode>().UnPress();
    }

    private void InitUnlockStarsData()
    {
        // Entries are comma-separated "stage#stars" pairs. For example, "1#0,3#9" sets slot 0 to 0
        // and slot 2 to 9.
        string[] arrTmp = ConstValue.strUnlockStageStar.Split(',');
        arrUnlockStars = new int[GodBLL.publicData.List_JiangLi_Stage.Count];

        //初始化数组数值都配置成 0
        for (int i = 0; i < arrUnlockStars.Length; i++)
        {
            arrUnlockStars[i] = 0;
        }

        if (arrTmp != null)
        {
            // Reads at most one entry per table stage. int.Parse throws on a non-numeric part, and
            // keepTwo[1] fails if an entry has no '#'.
            for (int i = 0, count = Mathf.Min(arrUnlockStars.Length, arrTmp.Length); i < count; i++)
            {
                string[] keepTwo = arrTmp[i].Split('#');
                int index = int.Parse(keepTwo[0]) - 1;
                // A stage number beyond the table is skipped.
                if (index >= arrUnlockStars.Length)
                {
                    continue;
                }
                arrUnlockStars[index] = int.Parse(keepTwo[1]);
            }
        }
    }

    private void InitCloud()
    {
        //初始化显示云朵个数
        int icount = ConstValue.iStageIndexMax;
        // Hides one cloud per full ten stages past stage 1. For example, max 25 gives (24)/10 = 2,
        // hiding clouds 0 and 1; max 10 gives 0.
        icount = (icount - 1) / 10;
        for (int i = 0; i < icount; i++)
        {
            arrStageCloud[i].SetActive(false);
        }
    }

    public void AutoUnlockStage()
    {
        if (nodeNeedUnlock != null)
        {
            nodeNeedUnlock.AutoUnlockStage();
            nodeNeedUnlock = null;
        }
    }

    //解锁后 直接跳到下一关的逻辑会 干扰目前的 解锁计数逻辑
    public void ClearNeedUnlock()
    {
        nodeNeedUnlock = null;
    }

    private void InitTeach()
    {

        //第三关升级界面教学
        string keyKeyTeachUpgradeProperty = Enum_PlayerPrefsKey.KeyTeachUpgradeProperty.ToString();
        // Despite its name, this holds the star count of entry 3 in prefab_StageStar_fenjie.
        int curStageIndex = ConstValue.prefab_StageStar_fenjie[3];
        string keyTeach = Enum_PlayerPrefsKey.KeyTeachUpgradeProperty.ToString();
        int valueTeach = ConstTools.GetPlayerPrefsState(keyTeach);
        // The upgrade lesson shows only when that count is exactly 9, the lesson has not been
        // marked, attribute 2 is at level 0 and the gold exceeds the level-0 ScoreBonus cost. The
        // early return means at most one lesson shows per visit.
        if (curStageIndex == 9 && valueTeach != 1)
        {
            //属性未升级且金币足够升级时，显示升级教学
            int level = CommonPropertyManager.Get_Level_ShuXing(2);
            if (level == 0 && GodBLL.publicData.attrJinBi > CommonPropertyManager.Get_Money_LevelUp(Enum_CommonProperty.eCommon_ScoreBonus, 0))
            {
                GodBLL.ins.ShowTeach_SpanPanel(Enum_TeachGroup.UpgradeProperty);
                //已经显示
                ConstTools.SetPlayerPrefsState(keyTeach, 1);
                return;
            }
        }

        //开启手势教学
        keyTeach = Enum_PlayerPrefsKey.KeyTeach_OpenGesture.ToString();
        valueTeach = ConstTools.GetPlayerPrefsState(keyTeach);
        int cur = ConstValue.prefab_StageStar_fenjie[8];
        // The gesture lesson needs a star count for entry 8 that is neither 0 nor 9.
        if (cur != 0 && cur != 9 && valueTeach != 1)
        {
            GodBLL.ins.ShowTeach_SpanPanel(Enum_TeachGroup.EnterShoushi);
            //已经显示
            ConstTools.SetPlayerPrefsState(keyTeach, 1);
        }
    }

    void Update()
    {
        // This runs only after a path has been set. While the glow is hidden the timer stops,
        // until TmpActiveGX shows it again.
        if (objGuangxian != null && fScale_Path != null && objGuangxian.activeSelf)
        {
            UpdateGX_Eff();
        }
    }

    public void SetGuangxianMove(NodeParent nodeP)
    {
        // A missing path or a path with one point leaves nothing to travel, so the glow is hidden.
        if (nodeP == null || nodeP.myPath.Length <= 1)
        {
            objGuangxian.SetActive(false);
            return;
        }

        objGuangxian.SetActive(true);

        effGX_Path = nodeP.myPath;
        fScale_Path = new float[nodeP.myPath.Length];
        fScale_Path[0] = 0;
        float totalValue = 0;
        for (int i = 1; i < nodeP.myPath.Length; i++)
        {
            totalValue += (nodeP.myPath[i].position - nodeP.myPath[i - 1].position).magnitude;
            fScale_Path[i] = totalValue;
        }
        // The last entry is excluded so the divisor stays the total length while the others are
        // scaled. For example, legs of 3 and 1 give [0,3,4], which becomes [0,0.75,1].
        for (int i = 1; i < nodeP.myPath.Length - 1; i++)
        {
            fScale_Path[i] /= fScale_Path[nodeP.myPath.Length - 1];
        }
        // The last entry is forced to exactly 1.
        fScale_Path[nodeP.myPath.Length - 1] = 1;
    }

    private void UpdateGX_Eff()
    {
        fGX_TimeCur += Time.deltaTime;
        // Each cycle lasts two periods: the first is movement and the second is a wait.
        if (fGX_TimeCur > fTime_Circle && fGX_TimeCur < 2 * fTime_Circle)
        {
            //等待
        }
        else if (fGX_TimeCur > 2 * fTime_Circle)
        {
            //特效结束
            fGX_TimeCur -= 2 * fTime_Circle;
            objGuangxian.SetActive(false);
            objGuangxian.transform.localPosition = effGX_Path[0].localPosition;
            Invoke("TmpActiveGX", 0.61f);
            return;
        }
        //当前特效实际进度
        float fValue = fGX_TimeCur / fTime_Circle;
        for (int i = 1; i < fScale_Path.Length; i++)
        {
            if (fValue > fScale_Path[i])
            {
                continue;
            }
            fValue = (fValue - fScale_Path[i - 1]) / (fScale_Path[i] - fScale_Path[i - 1]);
            objGuangxian.transform.localPosition = Vector3.Lerp(effGX_Path[i - 1].localPosition, effGX_Path[i].localPosition, fValue);
            break;
        }
    }
    private void TmpActiveGX()
    {
        objGuangxian.SetActive(true);
    }

    /// <summary>
    /// Maps a stage number to one of six mover positions, with separate bands for numbers up to 99,
    /// up to 999 and above. For example, 14 gives 2, 109 gives 3 and 1003 gives 2.
    /// </summary>
    private int GetPosID_InSelectStage(int iStageIndex)
    {
        if (iStageIndex <= 99)
        {
            if (iStageIndex <= 5)
            {
                return 0;
            }
            else if (iStageIndex <= 10)
            {
                return 1;
            }
            else if (iStageIndex <= 16)
            {
                return 2;
            }
            else if (iStageIndex <= 21)
            {
                return 3;
            }
            else if (iStageIndex <= 26)
            {
                return 4;
            }
            else
            {
                return 5;
            }
        }
        else if (iStageIndex <= 999)
        {
            if (iStageIndex <= 102)
            {
                return 0;
            }
            else if (iStageIndex <= 105)
            {
                return 1;
            }
            else if (iStageIndex <= 108)
            {
                return 2;
            }
            else if (iStageIndex <= 110)
            {
                return 3;
            }
            else if (iStageIndex <= 113)
            {
                return 4;
            }
            else
            {
                return 5;
            }
        }
        else
        {
            if (iStageIndex <= 1001)
            {
                return 0;
            }
            else if (iStageIndex <= 1002)
            {
                return 1;
            }
            else if (iStageIndex <= 1003)
            {
                return 2;
            }
            else if (iStageIndex <= 1004)
            {
                return 3;
            }
            else if (iStageIndex <= 1005)
            {
                return 4;
            }
            else
            {
                return 5;
            }
        }
    }

    public void ActiveHandAfterRENWU()
    {
        // Shows only the bare hand on stage 3's node.
        ActiveHand(3, true);
    }
    public void ActiveHandForZQDN()
    {
        // Shows the full hand group on stage 101's node.
        ActiveHand(101, false);
    }

    private void ActiveHand(int iStageID, bool bOnlyHand)
    {
        List<int> list = new List<int>(GodBLL.publicData.List_JiangLi_Stage.Keys);
        int index_ArrStageNode = list.IndexOf(iStageID);
        NSNSSelectStageNode110 node = arrStageNode[index_ArrStageNode].GetComponentInChildren<NSNSSelectStageNode110>();
        node.objHand.SetActive(true);
        if (bOnlyHand)
        {
            // In hand-only mode every child of objHand is hidden and objOnlyHand is shown instead.
            for (int i = 0; i < node.objHand.transform.childCount; i++)
            {
                node.objHand.transform.GetChild(i).gameObject.SetActive(false);
            }
            node.objOnlyHand.SetActive(true);
        }
    }

    public StagePaizi GetStagePaizi(int iStageIndex)
    {
        // Returns the first sign whose stage matches, or null if none does.
        foreach (StagePaizi obj in arrStagePaizi)
        {
            if (obj.iStageIndex == iStageIndex)
            {
                return obj;
            }
        }
        return null;
    }
}
