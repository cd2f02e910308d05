/*
 * Builds the achievement list panel. Start re-checks achievements, loads the shared background,
 * clears leftover rows, and creates the first iInitLoadNum rows at once in Init. The LoadNode
 * coroutine then adds the remaining rows one per frame. Init and LoadNode share iLoadIndex, so
 * loading resumes where Init stopped: with 25 achievements, Init makes rows 0–9 and LoadNode makes
 * rows 10–24. Rows get aroot, not necessarily this instance, as their root. ClickX closes the
 * panel, and OnDestroy saves achievement data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dradevan.Tools;

public class AchieveRoot : MonoBehaviour
{

    public GameObject objGrid;

    /// <summary>
    /// Reference that every created AchieveLine receives as its achieveRoot.
    /// </summary>
    public AchieveRoot aroot;
    public UIPanel objPanel;
    public UILabel label_num;
    public UILabel label_num_cj;

    public GameObject objLT;
    public GameObject objRT;
    /// <summary>
    /// 一次加载数量
    /// </summary>
    private int iInitLoadNum = 10;
    /// <summary>
    /// Index of the next achievement to instantiate; it is shared between Init and LoadNode.
    /// </summary>
    private int iLoadIndex;
    private int iTotalChengJiu;
    private int iChengJiuNum;

    // 加载成就节点
    public GameObject objFlashParent;
    private string strPrefabName = "ChengJiuNode";
    /// <summary>
    /// Filled in Init from Enum_PoolName.Achieve; LoadNode relies on Init having set it first.
    /// </summary>
    private string strPoolNmae = string.Empty;

    public UIScrollBar bar;
    private V2_UIRoot_BeiJing_CS beijing;
    /// <summary>
    /// Set by an AchieveLine whose isFromAchieveRoot flag was on when its reward was claimed.
    /// </summary>
    public bool isGet;

    void Start()
    {
        GodBLL.missionData.CheckAllChengJiu(false);
        beijing = GodBLL.ins.Load_Public_BackGround(2, this.transform);
        beijing.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.主题界面, true);
        // Destroy is deferred until the end of the frame, so childCount stays stable while
        // ClearNode loops. The old rows are still present while Init adds the new ones.
        ClearNode();
        this.Init();
        this.Sort();
        // Resets the scroll bar to its start position before rows begin arriving.
        this.bar.value = 0;
        // The rest of the rows load asynchronously, so DrawChengJiu below runs before they all
        // exist.
        StartCoroutine(LoadNode());
        this.DrawChengJiu();
    }
    /// <summary>
    /// 成就初始化阶段 先加载几个节点
    /// 避免卡顿 再加载剩下的
    /// </summary>
    private void Init()
    {
        List<MissionCondition> listTemp = GodBLL.missionData.listChengJiu;
        iTotalChengJiu = listTemp.Count;

        this.strPoolNmae = Enum_PoolName.Achieve.ToString();

        Transform trans = null;
        Transform transParent = this.objGrid.transform;
        AchieveLine node = null;

        iLoadIndex = 0;
        while (iLoadIndex < iInitLoadNum)
        {
            trans = ObjectManager.LoadPrefab(strPoolNmae, strPrefabName, transParent);
            // The zero-padded name doubles as the row's ID, for example index 7 gives "0007".
            trans.name = iLoadIndex.ToString("0000");
            trans.localScale = Vector3.one;
            node = trans.GetComponent<AchieveLine>();
            if (node != null)
            {
                node.achieveRoot = this.aroot;
                node.ID = trans.name; // 设置ID
                node.Set(listTemp[iLoadIndex]);
            }
            iLoadIndex++;
        }
    }

    public void DrawChengJiu()
    {
    }

    private void ClearNode()
    {
        for (int i = 0; i < this.objGrid.transform.childCount; i++)
        {
            Destroy(this.objGrid.transform.GetChild(i).gameObject);
        }
    }

    void OnDestroy()
    {
        GodBLL.missionData.SaveChengJiuData();
    }
    /// <summary>
    /// 后续节点的加载
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadNode()
    {
        // Short delay so the first batch is displayed before more rows are instantiated.
        yield return new WaitForSeconds(0.2f);
        Transform trans = null;
        Transform transParent = this.objGrid.transform;
        AchieveLine node = null;
        List<MissionCondition> listTemp = GodBLL.missionData.listChengJiu;
        while (iLoadIndex < iTotalChengJiu)
        {
            trans = ObjectManager.LoadPrefab(strPoolNmae, strPrefabName, transParent);
            trans.name = iLoadIndex.ToString("0000");
            trans.localScale = Vector3.one;
            node = trans.GetComponent<AchieveLine>();
            if (node != null)
            {
                node.ID = trans.name; // 设置ID
                node.achieveRoot = this.aroot;
                node.Set(listTemp[iLoadIndex]);
            }
            // Asks the grid to re-layout after every added row, so the list grows visibly as rows
            // arrive.
            this.Sort();
            // Yielding a non-instruction value waits one frame. The index advances only
            // afterwards, and the row's name and ID have already been set from the current index.
            yield return false;
            iLoadIndex++;
        }
        yield return true;
    }

    void Sort()
    {
        UIGrid grid = this.objGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            // NGUI's UIGrid repositions its children on its next update when this flag is set.
            grid.repositionNow = true;
        }
    }

    public void Click3()
    {
        this.ClickX();
    }

    public void OneKeyGet()
    {
 
    }

    public void ClickX()
    {
        // The public callback is invoked once and then cleared, so it cannot fire again for a
        // later panel.
        if (GodBLL.ins.Call_DelegatePublic != null)
        {
            GodBLL.ins.Call_DelegatePublic();
            GodBLL.ins.Call_DelegatePublic = null;
        }
            
        this.beijing.Click_X();
        // Destroyed immediately rather than at frame end; OnDestroy still runs and saves
        // achievement data.
        DestroyImmediate(this.gameObject);
    }

}
