using UnityEngine;
using dradevan.Item;
using Debug=dradevan.Tools.Debug;

/// <summary>
/// One buff icon; remaining time is read from uiRoot every frame rather than counted down here.
/// </summary>
public class BuffUI : MonoBehaviour
{
    //===================== 用于用户buff 自动释放========================
    public BuffUI buffUi;
    GameUIRootBLL uiRoot;
    Enum_ItemSingleEffect ebuff;

    //显示view
    public GameObject obj;
   
	public UISprite spriteIcon;
    public UISprite spriteIconCD;
	public TweenPosition tp;
    
    //剩余时间
    public float timeLess;
    //用于做总时间
    public float timeFinal;
    //================================================================

    private float fillAmountLess;
    /// <summary>
    /// 控制 每个buff 变成第几级
    /// </summary>
    public string buffName;
    /// <summary>
    /// 顺序排
    /// </summary>
    public int indexPos;

    /// <summary>
    /// 冲刺 辅助
    /// </summary>
    public int iChongCi;

	// Use this for initialization
	void Start ()
	{
		
	}

    bool isTimeStart;

    /// <summary>
    /// 初始化每个UI 即将生成的图标
    /// </summary>
    /// <param name="index">索引，数组</param>
    /// <param name="v3Pos">位置</param>
    /// <param name="ebuff">buff 类型</param>
    /// <param name="times">释放时间</param>
    public void Init(GameUIRootBLL uiRoot ,int index,Vector3 v3Pos, Enum_ItemSingleEffect ebuff, float  times   )
    {
        this.uiRoot = uiRoot;
        this.ebuff = ebuff;

		transform.localPosition = v3Pos;

		tp.from = v3Pos;
		// Slides from v3Pos to x -70 at the same height.
		tp.to = new Vector3(-70, v3Pos.y, 0);

        // iChongCi must be set before Init; e.g. 200 gives sprite "KaiJu200". It is reset below so
        // the next Init uses the buff name.
        if (iChongCi > 0)
            buffName = "KaiJu" + iChongCi;
        else
            buffName = (ebuff.ToString());

        SetBuffName(buffName);
        gameObject.SetActive(true);

        obj.SetActive(true);

        timeLess = times;
        timeFinal = times;

        iChongCi = 0;

        //启动时间
        isTimeStart = true;
    }

    /// <summary>
    /// icon 切换
    /// </summary>
    /// <param name="name"></param>
    public void SetBuffName(string name)
    {
        spriteIcon.spriteName = name;
        spriteIconCD.spriteName = name;
        spriteIconCD.fillAmount = 0;
    }


    //==============================================================
    // Update is called once per frame
    void Update()
    {
        if (isTimeStart)
        {
            timeLess = uiRoot.GetReleaseTime(ebuff);

            // Fill is the elapsed fraction, e.g. timeFinal 10 and timeLess 4 give 0.6; times of 0
            // gives NaN.
            spriteIconCD.fillAmount = ((timeFinal - timeLess) / timeFinal);

            //时间到
            if (timeLess <= 0)
            {
                isTimeStart = false;
                //UI icon 释放
                Del();
            }
        }
    }

    //buff 释放
    public void Del()
    {
        // Del also releases the uiRoot flag for buffUi; DelMyself only destroys.
        uiRoot.ResetBoolBuff(buffUi);

        DelMyself();
    }

    //移除自己
    public void DelMyself()
    {
        if (gameObject)
        {
            isTimeStart = false;
            GameObject.Destroy(this.gameObject);
        }
    }
}
