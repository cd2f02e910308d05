/*
 * Shows an activity word panel when ActiveCharacterShow is called. It snaps the panel to posStart
 * and picks the normal or gray sprite for each word. It then moves the panel to posEnd over
 * fTimeMove and names WaitFor as the callback. WaitFor schedules MyDisappear, which fades alpha to
 * 0, and DistroyAlpha then rewinds the fade and puts the panel back at posStart. Start must run
 * before a show, because the word IDs are only filled in there.
 */
using UnityEngine;
using dradevan.Tools;

public class HuoDong_UI_Manager : MonoBehaviour {

    public UISprite[] sprWord_n;
    public UISprite[] sprWord_xe;
    public GameObject objHuodong_n;
    public GameObject objHuodong_xe;
    private TweenAlpha alpha;
    private Vector3 posStart = new Vector3(0, 70, 0);
    /// <summary>
    /// The slide goes from y 70 to y -290, which is 360 units downward.
    /// </summary>
    private Vector3 posEnd = new Vector3(0, -290, 0);
    public float fTimeMove = 0.5f;
    public float fTimeDelay = 1f;
    public float fTimeDisappear = 2f;
    private string[] strWordID_n = new string[4]; //业火小字的
    private string[] strWordSprite_n = new string[4]; //业火小字的
    /// <summary>
    /// This suffix is appended to a sprite name to get its gray version.
    /// </summary>
    private string strWordGray = "_gray";
    private string[] strWordID_xe = new string[3]; //小儿能的
    private string[] strWordSprite_xe = new string[3]; //小儿能的

    #region  生命周期
    void Start()
    {
        strWordID_n[0] = "60005";
        strWordID_n[1] = "60006";
        strWordID_n[2] = "60007";
        // Index 3 reuses the ID and sprite of index 1.
        strWordID_n[3] = "60006";
        strWordSprite_n[0] = "huodong_1";
        strWordSprite_n[1] = "huodong_2";
        strWordSprite_n[2] = "huodong_3";
        strWordSprite_n[3] = "huodong_2";
        strWordID_xe[0] = "60008";
        strWordID_xe[1] = "60009";
        strWordID_xe[2] = "60010";
        strWordSprite_xe[0] = "huodong_5";
        strWordSprite_xe[1] = "huodong_6";
        strWordSprite_xe[2] = "huodong_7";
    }

    void OnEnable()
    {

    }

    public void ActiveCharacterShow()
    {
        // Snapping to posStart first means every move begins from the same point, wherever the
        // last show left the panel.
        this.transform.localPosition = posStart;
        InitCharacterColor();

        //    执行动作
        iTween_Move.Method_EndCall3(posEnd, fTimeMove, this.gameObject, this.gameObject, "WaitFor");
    }

    void WaitFor()
    {
        // Invoke calls the method by name after fTimeDelay seconds.
        Invoke("MyDisappear", fTimeDelay);
    }

    void MyDisappear()
    {
        if (alpha == null)
        {
            // The tween is created on first use and reused on later shows.
            alpha = this.gameObject.AddComponent<TweenAlpha>();
        }
        alpha.enabled = true;
        alpha.duration = fTimeDisappear;
        alpha.from = 1;
        alpha.to = 0;
        alpha.style = UITweener.Style.Once;
        // When the fade finishes, DistroyAlpha rewinds the tween and puts the panel back at the
        // start.
        alpha.AddOnFinished(DistroyAlpha);
    }

    void DistroyAlpha()
    {
        if (alpha != null)
        {
            // Rewinding and disabling keeps the tween idle until MyDisappear enables it again.
            alpha.ResetToBeginning();
            alpha.enabled = false;
        }
        this.transform.localPosition = posStart;
    }

    #endregion

    #region 方法
    /// <summary>
    /// 显示的对应的是否开启  和怪兽马态相关
    /// </summary>
    private void InitCharacterColor()
    {
        if (ConstValue.attrStageMode == Enum_StageMode.普通关卡)
        {
            objHuodong_n.SetActive(true);
            objHuodong_xe.SetActive(false);
            for (int i = 0; i < strWordID_n.Length; i++)
            {
                int num = GodBLL.publicData.Activity_GetWordNum(strWordID_n[i]);
                if (i == 3) //最终的神火 仅在第五层后面进行统计
                {
                    // Because index 3 shares its ID with index 1, a count of 1 lights word 2 but
                    // turns to 0 here, so the last word stays gray until the count reaches 2.
                    num--;
                }

                if (num > 0)
                {
                    sprWord_n[i].spriteName = strWordSprite_n[i];
                }
                else
                {
                    // A count of zero or below gives, for example, "huodong_1_gray".
                    sprWord_n[i].spriteName = strWordSprite_n[i] + strWordGray;
                }
            }
        }
        else if (ConstValue.attrStageMode == Enum_StageMode.答题模式 || ConstValue.attrStageMode == Enum_StageMode.无尽模式)
        {
            objHuodong_n.SetActive(false);
            objHuodong_xe.SetActive(true);
            for (int i = 0; i < strWordID_xe.Length; i++)
            {
                int num = GodBLL.publicData.Activity_GetWordNum(strWordID_xe[i]);

                if (num > 0)
                {
                    sprWord_xe[i].spriteName = strWordSprite_xe[i];
                }
                else
                {
                    sprWord_xe[i].spriteName = strWordSprite_xe[i] + strWordGray;
                }
            }
        }
        else
        {
            // In any other mode, both groups keep whatever visibility and sprites they already
            // had.
            ConstTools.LogError("一定是哪里发生了不对的事情…….");
        }
    }
    #endregion
}
