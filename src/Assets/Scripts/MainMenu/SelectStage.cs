/*
 * Two menu components handle stage selection. SelectStageRoot_new builds the stage road: it
 * restores the current and highest stage from PlayerPrefs, parses the unlock-star table, creates
 * one StageNode per reward entry, and then either plays the tower and cloud intro or shows the
 * road at once. A stage click on the road saves the choice and calls
 * SelectStageRoot.StartShowView. StartShowView either enters the game directly in endless mode or
 * opens a start popup whose callback is OnEnterGame. OnEnterGame spawns the loading root and tears
 * the menu down. The two classes share state only through ConstValue static fields, GodBLL and the
 * PlayerPrefs key "keyStage".
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using dradevan.Tools;
using System;
using dradevan.Item;
using Debug = dradevan.Tools.Debug;



public class SelectStageRoot : MonoBehaviour {
    public SelectStageRoot ssR;
    public AnchorRT2 anchorRT2;
    public GameObject objUI;
    public GameObject selectTest;
    int id;
    GameObject objParent;
    public static Enum_ItemID_Endless ID_Endless = Enum_ItemID_Endless.None;
    public UILabel labStarNum;
    public GameObject objEyes;
	// Use this for initialization



	void Start() {

        // Needs an object named UI that is active in the scene, because Find returns null
        // otherwise and the .gameObject access then throws.
        objUI = GameObject.Find("UI").gameObject;
        // Background music starts only when a SoundManager instance exists, so the menu also runs
        // without one.
        if (SoundManager.ins != null) {
            SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);
        }
    }

    /// <summary>
    /// Puts the stage into ConstValue and PlayerPrefs under the same key that
    /// SelectStageRoot_new.Start reads back, then enters the game at once with no start popup.
    /// </summary>
    public void ClickStage(int id) {
        this.id = id;
        ConstValue.iStageIndex = id;
        PlayerPrefs.SetInt(keyStage, id);
        PlayerPrefs.Save();
        ConstValue.isEndless = false;
        OnEnterGame();
    }
     int[] posBig = new int[] { -750, -375, 20, 390, 775 };
    /// <summary>
    /// The same key is read in SelectStageRoot_new and written as a literal in OnEnterTeach_Stage1,
    /// so all three must stay equal.
    /// </summary>
    string keyStage = "keyStage";
    public StageInput stageInput;
    /// <summary>
    /// The steps run in this order: spawn the loading root, destroy button_cs and then this menu,
    /// and finally release the three named ResNodes. If the loading prefab fails to load, the spawn
    /// and the touch lock are skipped but the menu is still destroyed. The ResNode calls after
    /// DestroyImmediate still run because they do not touch this object.
    /// </summary>
    public void OnEnterGame() {
        Debug.Log("==========OnEnterGame=========="+GodBLL.roleType);
        string pathPrefab111 = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);
        GameObject goPrefab111 = Resources.Load(pathPrefab111) as GameObject;
        if (goPrefab111)
        {
            // The God pool owns the spawned loading root, and the returned Transform is not kept.
            Transform tNew = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(goPrefab111.transform);
            LoadArrData();
            ConstValue.isScreenTouch = false;
        }
        if (GodBLL.ins.button_cs)
        {

            GameObject.DestroyImmediate(GodBLL.ins.button_cs.gameObject);
        }
        GameObject.DestroyImmediate(gameObject);
        ResNode rn2 = new ResNode("SelectStage");
        rn2.OnDestroy();
        ResNode rn3 = new ResNode("SelectStage1");
        rn3.OnDestroy();
        ResNode rn4 = new ResNode("MainMenu");
        rn4.OnDestroy();
    }
    

    /// <summary>
    /// Shares the loading steps of OnEnterGame but is static, destroys neither the caller nor any
    /// ResNode, and skips LoadArrData. A form type equal to EnumLength is reset before loading.
    /// </summary>
    public static void OnEnterTeach()
    {
        // A nonzero stage index only logs an error; loading still goes ahead.
        if (ConstValue.iStageIndex != 0) { UnityEngine.Debug.LogError("Big Big Error，快来查."); }
        if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength) {
            GodBLL.ResetFormType(); 
        }
        ConstValue.isEndless = false;
        Debug.Log("==========OnEnterTeachStage==========" + GodBLL.roleType);
        string pathPrefab111 = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);
        GameObject goPrefab111 = Resources.Load(pathPrefab111) as GameObject;
        if (goPrefab111)
        {
            Transform tNew = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(goPrefab111.transform);

            ConstValue.isScreenTouch = false;
        }
        if (GodBLL.ins.button_cs)
        {

            GameObject.DestroyImmediate(GodBLL.ins.button_cs.gameObject);
        
        }
    }

    /// <summary>
    /// Forces stage 1 into ConstValue and PlayerPrefs before the loading steps shared with
    /// OnEnterTeach. It writes the key as a literal because a static method cannot read the
    /// instance field keyStage.
    /// </summary>
    public static void OnEnterTeach_Stage1()
    {
        int iStage = 1;
        ConstValue.iStageIndex = iStage;
        PlayerPrefs.SetInt("keyStage", iStage);
        PlayerPrefs.Save();
        ConstValue.isEndless = false;
        if (GodBLL.formType_NSNS == RoleData.NSNS_FormType.EnumLength)
        {
            GodBLL.ResetFormType();
        }
        Debug.Log("==========OnEnterTeachStage==========" + GodBLL.roleType);
        string pathPrefab111 = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);
        GameObject goPrefab111 = Resources.Load(pathPrefab111) as GameObject;
        if (goPrefab111)
        {
            Transform tNew = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(goPrefab111.transform);

            ConstValue.isScreenTouch = false;
        }
        if (GodBLL.ins.button_cs)
        {

            GameObject.DestroyImmediate(GodBLL.ins.button_cs.gameObject);

        }
    }

    /// <summary>
    /// Mission data is reset first on every path. In endless mode no popup is shown. Otherwise the
    /// popup is stored in stageInput.popWindow, which makes StageInput.Update ignore swipes while
    /// the popup is active, and the popup's OnEnterGame delegate continues the flow here.
    /// </summary>
    public void StartShowView()
    {
        if (GodBLL.missionData != null) { GodBLL.missionData.ResetNoAddUpMissionData(); }
        if (ConstValue.isEndless) {
            OnEnterGame();
            return;
        }
        Transform tPopWindow = ConstTools.NewPrefab(Enum_PrefabName.GameStartPauseUiRoot.ToString(), Enum_PrefabType.UI,Enum_PrefabType.UI.ToString());
        stageInput.popWindow = tPopWindow;
        tPopWindow.GetComponent<GameStartPauseView>().OnEnterGame = OnEnterGame;
    }

    void LoadArrData()
    {
    }

    /// <summary>
    /// The footprint stack is cleared only when ClickMission had opened it.
    /// </summary>
    public void ClickBack() {
        Debug.Log("点击返回主页");
        GodBLL.ins.OtherViewReturnMianMenu();

        if (Footprint_CS.isOpenFoot) {
            Footprint_CS.Clear();
        }
    }

    /// <summary>
    /// The menu is pushed onto Footprint and hidden only if the mission prefab was actually
    /// created, so a failed load leaves this menu visible.
    /// </summary>
    public void ClickMission() {
        Debug.Log("点击进入任务界面");
        Transform tMission = ConstTools.NewPrefab(Enum_PrefabName.GameMissionRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (tMission) {
            Footprint_CS.isOpenFoot = true;
            Footprint_CS.PressIn(this.gameObject);
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reads the stored endless state, which defaults to 0 when the key is missing. It then sets
    /// the load mode to the endless value and, in UI teach mode with a TeachBLL instance, advances
    /// the teaching step.
    /// </summary>
    public void ClickWuJinMoShi()
    {
        string keyEndlessState = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
        int iState = 0;
        if (PlayerPrefs.HasKey(keyEndlessState))
        { 
            iState = PlayerPrefs.GetInt(keyEndlessState);
        }
        {
            ConstValue.enumLoadStageMode = Enum_StageMode.无尽模式;
            if (ConstValue.isUITeachModel && TeachBLL.ins != null)
            {
                TeachBLL.ins.NextStep();
            }
        }
    }

    public void OnPressWujin() {
        objEyes.SetActive(true);
    }

    public void UnPressWujin() {
        objEyes.SetActive(false);
    }

    public void UnlockEndless(List<object> nothing)
    {
    }
    /// <summary>
    /// A successful payment stores state 2 under KeyEndlessState. ClickWuJinMoShi runs for every
    /// payment result, failures included.
    /// </summary>
    void PayForUnlockEndless(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            string keyEndlessState = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
            PlayerPrefs.SetInt(keyEndlessState, 2);
            PlayerPrefs.Save();
        }
        ClickWuJinMoShi();
    }
}





/// <summary>
/// Builds and animates the stage road and sends stage clicks to SelectStageRoot through
/// scriptSelectStageRoot.
/// </summary>
public class SelectStageRoot_new : MonoBehaviour
{
    int id;
    [HideInInspector]
    public GameObject SelectStage_02;
    StageMover stageMover;
    public SelectStageRoot scriptSelectStageRoot;
    public Transform transStarTarget;
    public Camera camera3D;
    public Camera cameraUI;
    public Transform transStarMoveParent;

    int[] posBig = new int[] { -750, -375, 20, 390, 775 };
    string keyStage = "keyStage";
    /// <summary>
    /// Read only in Start, where a stored 0 or a missing key both count as stage 1.
    /// </summary>
    string keyStageMax = "keyStageMax";
    [HideInInspector]
    public string poolName = Enum_PoolName.SelectStage.ToString();
    public float fInterval = 20f;
    [HideInInspector]
    public int iPressNode = -1;

    /// <summary>
    /// PlayTowerCloud fills these resting positions before it moves the objects to their _localTmp
    /// start points, and the tweens then use them as targets.
    /// </summary>
    Vector3 posTower;
    Vector3 posLeftCloud;
    Vector3[] posRightCloud = new Vector3[2];
    public GameObject objTower;
    public Vector3 posTower_localTmp;
    public GameObject objLeftCloud;
    public Vector3 posLeftCloud_localTmp;
    public GameObject[] objRightCloud;
    public Vector3[] posRightCloud_localTmp;

    public float fTimeShowTower = 1f;
    public float fTimeShowLeftCloud = 0.5f;
    public float fTimeShowRightCloud = 0.5f;
    public float fTimeStarBlowOut = 0.3f;
    public float fTimeStarFly = 0.4f;

    /// <summary>
    /// Holds the stage after a just-won stage until AutoUnlockStage or ClearNeedUnlock is called.
    /// </summary>
    SelectStageNode nodeNeedUnlock = null;

	/// <summary>
	/// Input is blocked by the cover before any setup. SelectStage_02 has to be found before
	/// CreateStageNode parents nodes under it. Stages are numbered 1 to Count, one per
	/// List_JiangLi_Stage entry.
	/// </summary>
	void Start()
    {
        GodBLL.SetRenderSetting(Enum_RenderSetting.SelectStage);

        AllowUI_Input(false);

		// GetInt returns 0 for a missing key, so 0 is treated as unset: a stored 4 restores stage
		// 4, and no key gives stage 1.
		if (PlayerPrefs.GetInt(keyStage) != 0) {
            ConstValue.iStageIndex = PlayerPrefs.GetInt(keyStage);
        } else {
            ConstValue.iStageIndex = 1;
        }
        if (PlayerPrefs.GetInt(keyStageMax) != 0) {
            ConstValue.iStageIndexMax = PlayerPrefs.GetInt(keyStageMax);
        } else {
            ConstValue.iStageIndexMax = 1;
        }


        InitUnlockStarsData();

        SelectStage_02 = transform.FindChild("SelectStage_02").gameObject;

		for (int i = 1; i <= GodBLL.publicData.List_JiangLi_Stage.Count; i++) {
			CreateStageNode(i);
        }

        // The flag is cleared after one use, so the intro plays once and later visits go straight
        // to the road.
        if (ConstValue.isPlaySelectStage)
        {
            PlayTowerCloud();
            ConstValue.isPlaySelectStage = false;
        }
        else
        {
            ShowTheRoad();
        }
    }


    public GameObject theCover;
    /// <summary>
    /// When input is allowed again and isMenuEnterLess is set, the flag is consumed and endless
    /// mode is opened once.
    /// </summary>
    public void AllowUI_Input(bool bAllow)
    {
        bool bCoverActive = !bAllow;
        theCover.SetActive(bCoverActive);
        Debug.Log("滚动结束---bCoverActive : " + bCoverActive);
        if (bCoverActive == false && ConstValue.isMenuEnterLess) {
            ConstValue.isMenuEnterLess = false;
            scriptSelectStageRoot.ClickWuJinMoShi();
        }
    }

    /// <summary>
    /// Reached either from Start or as the last intro callback. It reactivates the road that the
    /// intro hid and starts the StageMover from the current and highest stage.
    /// </summary>
    void ShowTheRoad()
    {
        if (!SelectStage_02.activeSelf)
        {
            SelectStage_02.SetActive(true);
        }

        stageMover = SelectStage_02.GetComponent<StageMover>();
        stageMover.Initial(ConstValue.iStageIndex, ConstValue.iStageIndexMax, fInterval);
    }

    /// <summary>
    /// The intro runs as a chain of tween callbacks named by string: tower, then right clouds, then
    /// left cloud, then road. These method names must stay equal to the strings.
    /// </summary>
    void ShowTheTower()
    {
        iTween_Move.Method_EndCall3(posTower, fTimeShowTower, objTower, gameObject,"ShowTheRightCloud");
    }
    void ShowTheLeftCloud()
    {
        ConstValue.iStageFinished = -1;
        iTween_Move.Method_EndCall3(posLeftCloud, fTimeShowLeftCloud, objLeftCloud, gameObject, "ShowTheRoad");
    }
    void ShowTheRightCloud()
    {
        iTween_Move.Method_EndCall3(posRightCloud[0], fTimeShowRightCloud, objRightCloud[0], gameObject, "ShowTheLeftCloud");
        // The second cloud passes no callback, so only the first right cloud moves the chain on.
        iTween_Move.Method_EndCall3(posRightCloud[1], fTimeShowRightCloud, objRightCloud[1], gameObject,string.Empty);
    }
    void PlayTowerCloud()
    {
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


    /// <summary>
    /// Saves the stage exactly like SelectStageRoot.ClickStage but goes through StartShowView, so
    /// outside endless mode the start popup opens first.
    /// </summary>
    public void ClickStage(int id)
    {
        this.id = id;
        ConstValue.iStageIndex = id;
        PlayerPrefs.SetInt(keyStage, id);
        PlayerPrefs.Save();
        ConstValue.isEndless = false;
        OnEnterGame();
    }

    void OnEnterGame()
    {
        scriptSelectStageRoot.StartShowView();
    }

    

    public void ClickBack()
    {
        Debug.Log("点击返回主页");
        // The map is destroyed only if the main menu was created, so a failed load leaves the
        // player on the map.
        Transform tMainMenu = ConstTools.NewPrefab(Enum_PrefabName.MainMenuRoot_33.ToString(), Enum_PrefabType.UI, Enum_PoolName.God.ToString());
        if (tMainMenu)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    public void ClickMission()
    {
    }

    /// <summary>
    /// Nodes zigzag down the road. x = 2 - 4*(iStage % 2) gives -2 for odd stages and 2 for even
    /// ones. y = 550 - 20*(iStage - 1), so stage 1 sits at 550 and stage 3 at 510.
    /// </summary>
    void CreateStageNode(int iStage) {
		string pathPrefab = ConstTools.GetPrefabPath("StageNode", Enum_PrefabType.UI);
		GameObject goPrefab = Resources.Load(pathPrefab) as GameObject;
		GameObject goStageNode = (GameObject)GameObject.Instantiate(goPrefab);

		goStageNode.name = "StageNode" + iStage.ToString();
		goStageNode.transform.parent = SelectStage_02.transform;

		SelectStageNode node = goStageNode.transform.GetComponent<SelectStageNode>();
        node.SetStageName(iStage,this);

        Vector3 posTmp;
        posTmp = new Vector3();
        posTmp.x = 0 - 4f * (iStage % 2) + 2f;
        posTmp.y = (550) - 20 * (iStage - 1);
        posTmp.z = -2.6f;

        goStageNode.transform.localPosition = posTmp;

        goStageNode.transform.Rotate(15, 0, 0);

        // The stage just finished plays its star flight and raises the mover's fDelay_noway to the
        // longest delay. The next stage after a finish with isWinOrFail set is held for
        // AutoUnlockStage; for example, finishing stage 3 holds stage 4. Otherwise the highest
        // stage unlocks now. The first matching case wins.
        if (iStage == ConstValue.iStageFinished)
        {
            float fLocalDelay = node.StarFly_OneByOne(fTimeStarBlowOut,fTimeStarFly);
            stageMover = SelectStage_02.GetComponent<StageMover>();
            if (fLocalDelay > stageMover.fDelay_noway) {
                stageMover.fDelay_noway = fLocalDelay;}
        }
        else if(iStage != 0 && 
            iStage == ConstValue.iStageFinished + 1 
            && iStage <= GodBLL.publicData.List_JiangLi_Stage.Count
            && ConstValue.isWinOrFail
            ){
            nodeNeedUnlock = node;
        }
        else if (iStage != 0 && iStage == ConstValue.iStageIndexMax && iStage <= GodBLL.publicData.List_JiangLi_Stage.Count) {
            node.AutoUnlockStage();
        }
	}

    public void UnPressNode() {
        if (iPressNode == -1) return;
        // Looks the node up by the same name that CreateStageNode gives it.
        string sPressNode = "StageNode" + iPressNode.ToString();
        SelectStage_02.transform.FindChild(sPressNode).GetComponent<SelectStageNode>().UnPress();
    }


    /// <summary>
    /// Index i holds the unlock stars for stage i + 1, with 0 when not listed.
    /// </summary>
    public int[] arrUnlockStars;
    /// <summary>
    /// The string is read as comma-separated "stage#stars" pairs. For example, "2#5,3#9" sets index
    /// 1 to 5 and index 2 to 9. Only the first min(array length, pair count) pairs are read, and
    /// stages beyond the array are skipped.
    /// </summary>
    void InitUnlockStarsData()
    {
        string[] strSplit = ConstValue.strUnlockStageStar.Split(new char[] { ',' });
        arrUnlockStars = new int[GodBLL.publicData.List_JiangLi_Stage.Count];
        for (int i = 0; i < arrUnlockStars.Length; i++) {
            arrUnlockStars[i] = 0;
        }
        if (strSplit != null)
        {
            for (int i = 0, imax = Mathf.Min(arrUnlockStars.Length,strSplit.Length); i < imax; i++)
            {
                string[] strSplit_2 = strSplit[i].Split(new char[] { '#' });
                int iIndex = int.Parse(strSplit_2[0]) - 1;
                if (iIndex >= arrUnlockStars.Length) { continue; }
                arrUnlockStars[iIndex] = int.Parse(strSplit_2[1]);
            }
        }
    }

    /// <summary>
    /// Unlocks at most once; the reference is cleared so a second call does nothing.
    /// </summary>
    public void AutoUnlockStage() {
        if (nodeNeedUnlock != null) {          
            nodeNeedUnlock.AutoUnlockStage();
            nodeNeedUnlock = null;
        }
    }

    public void ClearNeedUnlock() {
        nodeNeedUnlock = null;
    }
}
