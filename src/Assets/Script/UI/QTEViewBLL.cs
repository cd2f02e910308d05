/*
 * Runs one memory-quiz round. InitAndShow builds or copies a list of direction questions and shows
 * their arrows, Update hides the arrows after fShowTime seconds, and each EatArrow call answers
 * the next question in order. Finish scores the round once, counting unanswered questions as
 * wrong, and stores the outcome in isPrevQTEWin. On a win in endless mode it also adds score, and
 * it then hands control back to the player and the game timer. isActive guards the round, so
 * answers and repeated Finish calls outside a round are ignored.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Tools;

/// <summary>
/// QTE（记忆答题）界面：按等级出一串方向题，题目显示 fShowTime 秒后隐藏（要记住），
/// 主角依次吃路上的箭头作答；答完或到达终点时结算，全对（或复活强制）为胜
/// </summary>
public class QTEViewBLL : MonoBehaviour
{
    /// <summary>一道题：正确方向与左右两个可选箭头</summary>
    public class QTENode
    {
        public Enum_Direction answer;
        public Enum_Direction arrowLeft;
        public Enum_Direction arrowRight;
    }

    /// <summary>记忆训练的引导（显示提示面板）</summary>
    public static bool bTeachJLY = false;

    public GameObject objRoot;
    public GameObject objTeachJLY;
    /// <summary>题目箭头，按题序</summary>
    public UISprite[] arrSpriteArrow = new UISprite[0];
    public float fShowTime = 2f;
    public int iMaxLevel = 6;
    /// <summary>无尽模式每答对一题的得分</summary>
    public int iScoreEach = 100;

    [HideInInspector]
    public bool isPrevQTEWin = false;

    private List<QTENode> listNode = new List<QTENode>();
    private int iAnswered;
    private int iWrong;
    private bool isActive = false;
    private bool isPause = false;
    private bool isForceWin = false;
    private float fShowLeft;
    private Vector3 v3QTEPosition;

    void Awake()
    {
        if (objRoot != null)
        {
            objRoot.SetActive(false);
        }
    }

    /// <summary>
    /// 开始一轮 QTE：list 为空时随机出 level 道题
    /// </summary>
    public void InitAndShow(int level, Vector3 colliderPosition, List<QTENode> list)
    {
        v3QTEPosition = colliderPosition;
        listNode.Clear();
        if (list != null && list.Count > 0)
        {
            listNode.AddRange(list);
        }
        else
        {
            // Takes the direction count from the enum's Length member, but never fewer than two,
            // so a wrong direction can always be picked.
            int dirCount = Mathf.Max((int)Enum_Direction.Length, 2);
            // The question count is clamped to 1..iMaxLevel. With iMaxLevel 6, level 0 gives one
            // question and level 9 gives six.
            for (int i = 0; i < Mathf.Clamp(level, 1, iMaxLevel); i++)
            {
                QTENode node = new QTENode();
                node.answer = (Enum_Direction)Random.Range(0, dirCount);
                // Adding an offset of 1..dirCount-1 and wrapping never lands back on the answer.
                // For example, with 4 directions and answer 3, an offset of 2 gives (3+2)%4 = 1.
                Enum_Direction other = (Enum_Direction)(((int)node.answer + Random.Range(1, dirCount)) % dirCount);
                // A coin flip decides which side holds the right answer.
                bool answerLeft = Random.Range(0, 2) == 0;
                node.arrowLeft = answerLeft ? node.answer : other;
                node.arrowRight = answerLeft ? other : node.answer;
                listNode.Add(node);
            }
        }
        iAnswered = 0;
        iWrong = 0;
        isForceWin = false;
        isPause = false;
        isActive = true;
        // The reveal timer restarts each round. Update counts it down only while a round is active
        // and not paused.
        fShowLeft = fShowTime;
        if (objRoot != null)
        {
            objRoot.SetActive(true);
        }
        if (objTeachJLY != null)
        {
            objTeachJLY.SetActive(bTeachJLY);
        }
        for (int i = 0; i < arrSpriteArrow.Length; i++)
        {
            if (arrSpriteArrow[i] == null)
            {
                continue;
            }
            // Sprites beyond the question count are hidden. Questions beyond the sprite count are
            // still asked but never shown.
            arrSpriteArrow[i].gameObject.SetActive(i < listNode.Count);
            if (i < listNode.Count)
            {
                // The sprite name is "QTE_" followed by the enum name of the answer.
                arrSpriteArrow[i].spriteName = "QTE_" + listNode[i].answer;
            }
        }
    }

    void Update()
    {
        if (!isActive || isPause || fShowLeft <= 0f)
        {
            return;
        }
        fShowLeft -= Time.deltaTime;
        // Fires only once, because from the next frame on fShowLeft <= 0 returns early.
        if (fShowLeft <= 0f)
        {
            ClearArrowSprites();
        }
    }

    /// <summary>
    /// 吃到箭头（dir），或穿过了一组题的判定区（Enum_Direction.Length，算未作答）：依次回答下一题
    /// </summary>
    public void EatArrow(Enum_Direction dir, int group)
    {
        // Answers after the last question, or outside a round, are dropped.
        if (!isActive || iAnswered >= listNode.Count)
        {
            return;
        }
        // Any dir other than the current answer adds one wrong. The group argument is not used.
        if (dir != listNode[iAnswered].answer)
        {
            iWrong++;
        }
        iAnswered++;
        if (iAnswered >= listNode.Count)
        {
            Finish();
        }
    }

    void Finish()
    {
        // Makes repeat calls harmless. ClearAllArrow and Close_view_all may arrive after the last
        // answer has already ended the round.
        if (!isActive)
        {
            return;
        }
        isActive = false;
        // Unanswered questions count as wrong. With 5 questions, 3 answered and 1 of those wrong,
        // iWrong becomes 1 + 2 = 3.
        iWrong += listNode.Count - iAnswered;
        // A forced win set through SetForceWinState overrides any wrong answers.
        isPrevQTEWin = isForceWin || iWrong == 0;
        if (isPrevQTEWin && ConstValue.isEndless && GodBLL.curEndlessData != null)
        {
            GodBLL.curEndlessData.iTimes_QTE++;
            // Score scales with the round size, so 4 questions at 100 each add 400.
            GodBLL.curEndlessData.attrScoreQTE += iScoreEach * listNode.Count;
        }
        ClearArrowSprites();
        if (objRoot != null)
        {
            objRoot.SetActive(false);
        }
        if (PlayerManager.ins != null)
        {
            PlayerManager.ins.QTEFinish();
        }
        // 答题结束，游戏时间继续（出题时 GameUIRootBLL.QTE_SetView 暂停了它）
        if (GameMainBLL.ins != null)
        {
            GameMainBLL.ins.uiRootBLL.Resume_TimeGame_Curr();
        }
    }

    void ClearArrowSprites()
    {
        for (int i = 0; i < arrSpriteArrow.Length; i++)
        {
            if (arrSpriteArrow[i] != null)
            {
                arrSpriteArrow[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>清掉题目；正在答题时即结算</summary>
    public void ClearAllArrow()
    {
        ClearArrowSprites();
        Finish();
    }

    /// <summary>复活时本轮 QTE 强制算赢</summary>
    public void SetForceWinState(bool isWin)
    {
        // Read only by Finish, and cleared by InitAndShow. To take effect it must be set after the
        // round has started.
        isForceWin = isWin;
    }

    public void Close_View_JLY()
    {
        if (objTeachJLY != null)
        {
            objTeachJLY.SetActive(false);
        }
    }

    /// <summary>到达 QTE 终点：关掉引导并结算</summary>
    public void Close_view_all()
    {
        Close_View_JLY();
        Finish();
    }

    /// <summary>
    /// Freezes only the reveal countdown; EatArrow still accepts answers while paused.
    /// </summary>
    public void Pause()
    {
        isPause = true;
    }

    public void Resume()
    {
        isPause = false;
    }
}
