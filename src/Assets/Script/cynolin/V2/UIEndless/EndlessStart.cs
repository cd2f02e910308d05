/*
 * Runs a prop draw for endless mode. BeginRun picks a target slot and its item id, then Update
 * moves a highlight across seven heads, one step each time fInterval elapses. Every iChange steps
 * the interval grows, and once it passes fLimitInterval the final phase stops on the target head
 * and shows the final effect. Click2 then enters the game through ssRoot.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class EndlessStart : MonoBehaviour 
{
    public GameObject[]    arrHead;
    public PerDaoJu[]      per;
    EndlessStart           endless;
    public UILabel         label_text;
    public float           fTimeShinning = 1f;

    public SelectStageRoot ssRoot;

    public float        fStartInterval_Min;     // 间隔基础值
    public float        fStartInterval_Max;     
    public float        fIntervalAdding;        // 间隔增加值
    public int          iMinChange;             // 出现间隔增加的次数随机数
    public int          iMaxChange;    
    public float        fLimitInterval;         // 间隔时间上限
    public int          iAimHead = 6;           // 选中的第几个位置
    /// <summary>
    /// num, arrIndex and arrUnIndex all assume seven heads, so arrHead and each
    /// Text.arrItemText_Endless row need at least seven entries.
    /// </summary>
    public int          validCount = 7;         // 可用的头像数量

    float fInterval;
    int   iChange;
    float fTimeAccumulate;
    int   iStepAccumulate;

    public GameObject objEffectSteping; // 刚开始运行的特效
    public GameObject objEffectFinal;   // 选中之后的特效

    bool bFinal;
    bool bFinish;
    int  iHead;
    int  iCurHero;

    /// <summary>
    /// arrIndex maps a step position to a head index. arrUnIndex is its inverse, so
    /// arrUnIndex[arrIndex[i]] == i.
    /// </summary>
    int[] arrIndex = new int[7];
    int[] arrUnIndex = new int[7];

    int num = 7;
    Enum_ItemID selectId;

    public BoxCollider Key1;
    public BoxCollider Key2;
    public BoxCollider Key3;
	// Use this for initialization
	void Start () 
    {
	}

    void SetBox(bool b)
    {
        Key1.gameObject.SetActive(b);
        Key2.gameObject.SetActive(b);
        Key3.gameObject.SetActive(b);
    }

    void BeginRun()
    {
        SetBox(true);
        for (int i = 0; i < per.Length; i++)
        {
            per[i].Init(endless, i);
        }

        // The float overload of Random.Range includes both ends. The int overload excludes its
        // maximum, so the +1 makes iMaxChange reachable.
        fInterval = Random.Range(fStartInterval_Min, fStartInterval_Max);
        iChange = Random.Range(iMinChange, iMaxChange + 1);
        fTimeAccumulate = 0;
        iStepAccumulate = 0;

        iHead = 0;
        objEffectSteping.transform.localPosition = arrHead[iHead].transform.localPosition;

        objEffectFinal.SetActive(false);
        bFinal = false;
        bFinish = false;

        iAimHead = ConstTools.RandomInRange(0,6);

        Debug.Log("    iAimHead = " + iAimHead);
        // The item id is parsed from row 3 at the target column. A non-numeric entry makes
        // int.Parse throw.
        selectId = (Enum_ItemID)(int.Parse(Text.arrItemText_Endless[3, iAimHead]));
        objEffectSteping.SetActive(true);
        objEffectFinal.SetActive(false);
        ReplaceIndex();
    }

	// Update is called once per frame
	void Update () 
    {
            // Each step resets the accumulator to 0 instead of subtracting fInterval, so at most
            // one step happens per frame.
            if (bFinish)
            {
                return;
            }

            if (!bFinal)
            {
                fTimeAccumulate += Time.deltaTime;
                if (fTimeAccumulate > fInterval)
                {
                    FinishOneStep();
                }
            }
            else
            {
                fTimeAccumulate += Time.deltaTime;
                if (fTimeAccumulate > fInterval)
                {
                    FinishOneStep_Final();
                }
            }
	}

    void FinishOneStep()
    {
        fTimeAccumulate = 0;
        // The modulo keeps iHead within 0..6. For example, 6 wraps to 0.
        iHead = (iHead + 1) % num;
        objEffectSteping.transform.localPosition = arrHead[arrIndex[iHead]].transform.localPosition;

        iStepAccumulate++;

        // The label is read at iHead, not through arrIndex.
        label_text.text = Text.arrItemText_Endless[2, iHead];

        if (iStepAccumulate == iChange)
        {
            ChangeInterval();
        }
    }

    void ChangeInterval()
    {
        iStepAccumulate = 0;
        // The growth scales with iChange. For example, with fInterval 0.05, fIntervalAdding 0.01
        // and iChange 3, the interval becomes 0.08 every three steps until it exceeds
        // fLimitInterval.
        fInterval += fIntervalAdding * iChange;

        if (fInterval > fLimitInterval)
        {
            fInterval = fLimitInterval;
            bFinal = true;// 进入减速阶段
        }
    }

    void FinishOneStep_Final()
    {
        fTimeAccumulate = 0;
        iHead = (iHead + 1) % num;
        objEffectSteping.transform.localPosition = arrHead[arrIndex[iHead]].transform.localPosition;
        label_text.text = Text.arrItemText_Endless[2, iHead];

        // Because arrUnIndex inverts arrIndex, this test holds when arrIndex[iHead] == iAimHead.
        // That is when the highlight sits on the target head.
        if (iHead == arrUnIndex[iAimHead])
        {
            objEffectFinal.SetActive(true);
            objEffectSteping.SetActive(false);
            objEffectFinal.transform.localPosition = arrHead[arrIndex[iHead]].transform.localPosition;

            bFinish = true;

            Debug.Log("iHead: " + iHead + "    selectId == " + selectId);
            SetBox(true);
        }
    }

    void RandomIndex()
    {
        for (int i = 0; i < num; i++)
        {
            arrIndex[i] = i;
        }

        // Builds the inverse of arrIndex, which the stop test in FinishOneStep_Final relies on.
        for (int i = 0; i < num; i++)
        {
            arrUnIndex[arrIndex[i]] = i;  // 未换位之前的数组中的第几个，移动后就是第几个  
        }
    }

    void ReplaceIndex()
    {
        RandomIndex();

        Vector3[] tPos = new Vector3[num];
        for (int i = 0; i < num; i++)
        {
            tPos[i] = arrHead[i].transform.localPosition;
        }

        // Each head arrHead[arrIndex[i]] is moved to the position that head i held before.
        for (int i = 0; i < num; i++)
        {
            arrHead[arrIndex[i]].transform.localPosition = tPos[i];
        }
    }

    #region 点击事件
    public void Click1()
    {
        Debug.Log("Click1-------抽取道具");
        BeginRun();
    }

    public void Click2()
    {
        Debug.Log("选取的道具  selectId = " + selectId);

        // Enters the game only when ssRoot is assigned. Otherwise this view stays open.
        if (ssRoot != null)
        {
            ConstValue.isEndless = true;
            ssRoot.OnEnterGame();
            Destroy(gameObject);
        }
    }

    public void Click3()
    {
        Destroy(gameObject);
    }
    #endregion
}
