/*
 * Pause overlay for endless mode. Awake switches a running game to Game_UI_Pause and loads the
 * background, and OnDestroy always sets the state back to Game_Running. Click_X resumes play, and
 * Click_Main asks for confirmation before leaving for the main menu.
 */
using UnityEngine;
using dradevan.Tools;
using static SomeCode;

public class GamePause_Endless : MonoBehaviour
{
    [HideInInspector]
    public GameObject objGameMainBLL;
    public UILabel label_5;   // 显示icon用的预制物体
    public UILabel labelDistance;  // 显示路程

    V2_UIRoot_BeiJing_CS beijing;

    void Awake()
    {
        // Only a running game becomes paused, so other states are left as they are.
        if (GodBLL.gameState == Enum_GameState.Game_Running)
        {
            GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        }

        // 加载背景景色
        beijing = GodBLL.ins.Load_Public_BackGround(4, transform);
    }

    void OnDestroy()
    {
        GodBLL.gameState = Enum_GameState.Game_Running;
    }

    // Use this for initialization
    void Start()
    {
        if (ConstValue.attrStageMode == Enum_StageMode.手势模式)
        {
            label_5.gameObject.SetActive(false);
        }
        else if (GodBLL.HighMeter > PlayerManager.ins.attrSumStraightDis)
        {
            label_5.gameObject.SetActive(false);
        }
        else
        {
            label_5.gameObject.SetActive(true);
        }

        labelDistance.text = GameMainBLL.ins.attrEndlessScore.ToString();
    }


    #region 点击 [X]按钮
    /// <summary>
    /// 暂停界面  继续游戏按键
    /// </summary>
    public void Click_X()
    {
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;

        GameMainBLL.ins.Resume();
        beijing.Click_X();
        Destroy(gameObject);
    }
    #endregion

    #region 点击 [Main]按钮
    /// <summary>
    /// 点击 [Main]按钮
    /// </summary>
    public void Click_Main()
    {
        MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "是否返回主页？\n退出将[ff0000]丢失本局数据", ConfirmBackToMenu, null, true);
    }

    // 确认返回主页
    void ConfirmBackToMenu()
    {
        // The stage is reported as failed and the quit event is recorded before the background,
        // this overlay and the game object are destroyed and the menu loads.
        CountTools.UM_StageFail(999);
        CountTools.UM_StageStart(-1);
        CountTools.UM_Event_QuitStage(CountTools.Enum_UM_EventID.Event_QuitStage);

        if (beijing != null)
        {
            beijing.Click_X();
        }

        if (gameObject != null)
        {
            DestroyImmediate(gameObject);
        }

        if (objGameMainBLL != null)
        {
            DestroyImmediate(objGameMainBLL);
        }
        GodBLL.ins.LoadMainMenu();
    }
    #endregion

    #region 点击 [重来一次]按钮
    /// <summary>
    /// 点击 [重来一次] 按钮
    /// </summary>
    public void ClickRestart()
    {
    }
    #endregion

    public void DelObj()
    {
    }
}
