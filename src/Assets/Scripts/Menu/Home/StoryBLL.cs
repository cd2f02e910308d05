/*
 * Runs a story screen that reveals text character by character, shows a hero or boss model and
 * then leaves to another menu. Awake hides the quit button, shows the info label, resets the
 * reveal counters and reads the story index from PlayerPrefs. ShowWord restarts itself every
 * fTimePerWord seconds and advances iShowWordNum, while CountColorWord makes that index jump over
 * bracketed tags and runs of spaces so they appear all at once. ShowOver, reached at the end of
 * the text or through Skip, stops the reveal, prints the whole text and swaps the info label for
 * the quit button. ShowCharacter places a hero or boss model under obj3D_parent, and a boss also
 * gets a repeating call that replays its show animation.
 */
using UnityEngine;
using System.Collections;
using dradevan;
/// <summary>
/// 剧情的主控制
/// </summary>
public class StoryBLL : MonoBehaviour
{
    /// <summary>
    /// 文字相关
    /// </summary>
    public GameObject objLabelInfo;
    /// <summary>
    /// 退出按钮相关
    /// </summary>
    public GameObject objButtonQuit;
    /// <summary>
    /// 剧情的文本控件
    /// </summary>
    public UILabel labelText;
    /// <summary>
    /// Seconds between reveal steps; with 0.5 and a ten-character text, the full text is reached
    /// after about ten waits, roughly five seconds.
    /// </summary>
    public float fTimePerWord = 0.5f;
    /// <summary>
    /// Full story text; ShowWord cuts it with Substring, so iShowWordNum must stay within its
    /// length when the label is drawn.
    /// </summary>
    private string strWord = string.Empty;
    //是否显示完毕
    private bool isShowOver = false;
    /// <summary>
    /// 开始显示的单词
    /// </summary>
    private int iShowWordNum = 0;
    /// <summary>
    /// 是否锁定单词
    /// </summary>
    private bool isWordLock;
    /// <summary>
    /// 单个字符串数组
    /// </summary>
    private char[] arrChars;

    public GameObject obj3D_parent;
    //剧情的回顾序号
    private int iStoryIndex;

    /// <summary>
    /// 文字的偏移位置 数组
    /// </summary>
    public Transform transTextOffset;
    /// <summary>
    /// 按钮的偏移位置
    /// </summary>
    public Transform transButtonOffset;
    [Header("Boss上的 对话框偏移量")]
    public Transform transBossTextOffset;
    [Header("Boss上的 按钮偏移量")]
    public Transform transBossButtonOffset;
    /// <summary>
    /// 按钮的文本
    /// </summary>
    public UILabel labelButtonText;
    /// <summary>
    /// 左侧对白角色的名字背景
    /// </summary>
    public UISprite spriteHeroName;
    //----------------Boss剧情相关-------------//
    public float fAnimatorCircle = 1f;
    private bool isGoToSelectHero = false;
    public int iTestIndex;
	// Use this for initialization
	void Awake ()
    {
        // The quit button stays hidden until ShowOver turns it on.
        objButtonQuit.SetActive(false);
        objLabelInfo.SetActive(true);
        isShowOver = false;
        iShowWordNum = 0;
        //--------剧情相关--------//
        string keyStoryIndex_ = Enum_PlayerPrefsKey.KeyStoryIndex.ToString();
        // GetInt returns 0 when the key has never been saved.
        iStoryIndex = PlayerPrefs.GetInt(keyStoryIndex_);
	}
    void Start()
    {
    }

   /// <summary>
    /// 统计颜色单词
   /// </summary>
    private void CountColorWord()
    {
        // Skips a whole bracketed tag in one step; for "[ff0000]Hi" the index moves from 0 to 8,
        // just past ']', so the colour code is never shown half typed.
        if (arrChars[iShowWordNum] == '[')
        {
            isWordLock = true;
            while (isWordLock)
            {
                if (arrChars[iShowWordNum] == ']' || iShowWordNum >= arrChars.Length)
                {
                    isWordLock = false;
                }
                iShowWordNum++;
            }
        }
        // Swallows a run of spaces together with the first character after it; for "a  b" starting
        // at index 1 the index ends at 4, so "a  b" appears at once.
        if (iShowWordNum < arrChars.Length && arrChars[iShowWordNum] == ' ')
        {
            isWordLock = true;
            while (isWordLock)
            {
                if (arrChars[iShowWordNum] != ' ' || iShowWordNum >= arrChars.Length)
                {
                    isWordLock = false;
                }
                iShowWordNum++;
            }
        }
    }
    /// <summary>
    /// 逐字显示文本内容
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowWord()
    {
        if (!isShowOver)
        {
            CountColorWord();
            labelText.text = strWord.Substring(0, iShowWordNum);
        }
        // Each step waits, then starts a new copy of itself instead of looping; the chain ends
        // when the index reaches the text length and ShowOver is called.
        yield return new WaitForSeconds(fTimePerWord);
        iShowWordNum++;
        if (iShowWordNum < (strWord.Length))
        {
            StartCoroutine(ShowWord());
        }
        else
        {
            ShowOver();
        }
    }
    /// <summary>
    /// 显示最终结果
    /// </summary>
    private void ShowOver()
    {
     
        isShowOver = true;
        // Stops any pending ShowWord so it cannot overwrite the full text; the boss
        // InvokeRepeating is not a coroutine and keeps running.
        StopAllCoroutines();
        labelText.text = strWord;
        objButtonQuit.SetActive(true);
        objLabelInfo.SetActive(false);
    }

    /// <summary>
    /// 跳过
    /// </summary>
    public void Skip()
    {
        // A second Skip after the text is complete does nothing.
        if (isShowOver) return;
        ShowOver();
    }
    /// <summary>
    /// 退出剧情
    /// </summary>
    public void Quit()
    {
        // When the flag is set, goes back to the main menu on the DouShi tab and queues the
        // account tutorial step; otherwise opens stage selection.
        if (isGoToSelectHero)
        {

            GodBLL.viewButtom = Enum_viewButtom.DouShi;
            dradevan.Tools.ConstValue.isAccountBack = false;
            GodBLL.ins.OtherViewReturnMianMenu();
            GodBLL.roleType = RoleData.RoleType.GuangHuiShen;
            //判断账号界面 是否具备 新节点
            GodBLL.ins.StartCoroutine(TeachBLL.NextStep_ShowTeach(Enum_TeachGroup.UnlockFensi_Account));
        }
        else
        {
            GodBLL.GoToSelectStageUI();
        }
        // Destroys the story object in the same frame, which also ends its coroutines and
        // repeating invoke.
        DestroyImmediate(gameObject);
    }
    /// <summary>
    /// 显示剧情角色
    /// </summary>
    /// <param name="iCharacterID">角色ID</param>
    /// <param name="bBoss">true为boss</param>
    public void ShowCharacter(int iCharacterID,bool bBoss)
    {
        if (!bBoss)
        {
            //加载英雄
            ShowHero(iCharacterID);
        }
        else
        {
            //加载boss
            ShowBoss(iCharacterID);

        }
    }
    /// <summary>
    /// 显示主角
    /// </summary>
    /// <param name="iCharacterID">角色ID</param>
    private void ShowHero(int iCharacterID)
    {
        string strHeroTypePath = "Hero";
        strHeroTypePath += iCharacterID;
        // For id 2 this loads "Prefabs/Hero/Hero2"; if the prefab is missing nothing is shown.
        GameObject objhero = Resources.Load("Prefabs/Hero/" + strHeroTypePath) as GameObject;
        if (objhero)
        {
            //创建出英雄在故事界面
            GameObject obj = Instantiate(objhero, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            obj.transform.parent = obj3D_parent.transform;
            obj.name = strHeroTypePath;
            obj.transform.localPosition = new Vector3(0f, 0.3f, 0f);
            obj.transform.localRotation = Quaternion.identity;
            // Camera following is turned off and the rigidbody frozen, so the hero stands still as
            // a display model.
            obj.GetComponent<PlayerCamera>().enabled = false;
            obj.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            PlayerManager playerSelf = obj.GetComponent<PlayerManager>();
            playerSelf.isLoadInGame = false;
            playerSelf.fRunSpeed_Cur = 0f;
            playerSelf.ShowStart();
            playerSelf.AnimatorHeroShow();
            obj.transform.rigidbody.useGravity = false;
        }
    }
    /// <summary>
    /// 获取boss名字
    /// </summary>
    /// <param name="iBossID"></param>
    /// <returns></returns>
    private string GetBossName_ByID(int iBossID)
    {
        // Only ids 0 and 1 have a boss; any other id logs an error and returns null.
        switch (iBossID)
        {
            case 0:
                return "Boss_ZhutianTongzi";
            case 1:
                return "Boss_DuMoJiang";
            default:
                dradevan.Tools.Debug.LogError("剧情中没有id为" + iBossID + "的boss");
                return null;
        }
    }
    /// <summary>
    /// 显示剧情中的Boss
    /// </summary>
    /// <param name="iCharacterID"></param>
    private void ShowBoss(int iCharacterID)
    {
        string strBossName = GetBossName_ByID(iCharacterID);
        GameObject objBoss = Resources.Load("Prefabs/Item/" + strBossName) as GameObject;
        if (objBoss)
        {
            GameObject obj = Instantiate(objBoss, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            obj.transform.parent = obj3D_parent.transform;
            obj.name = strBossName;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            // Turned 180 degrees about the up axis and scaled by 2/3.5, about 0.571.
            obj.transform.Rotate(Vector3.up, 180f);
            obj.transform.localScale = new Vector3(2f / 3.5f, 2f / 3.5f, 2f / 3.5f);
            BasicBoss boss = obj.GetComponent<BasicBoss>();
            boss.bShowInStory = true;
            //循环播放 boss的待机
            this.InvokeRepeating("BossAnimatorRepeat", fAnimatorCircle, fAnimatorCircle);
        }
    }
    /// <summary>
    /// Called by name every fAnimatorCircle seconds, first after one period, and acts on the static
    /// BasicBoss.ins rather than the spawned object.
    /// </summary>
    void BossAnimatorRepeat()
    {
        if (BasicBoss.ins != null)
        {
            BasicBoss.ins.ChangeAnimator(Enum_BossAnimatorState.bossShow);
        }
    }
    
    public static bool IsShowStory()
    {
       return false;
    }
}
