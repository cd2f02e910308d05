/*
 * Acts as the in-game pause screen. Awake moves a running game into Game_UI_Pause, loads the
 * shared background panel and fills three star labels from the current stage's reward row.
 * Continue resumes GameMainBLL and reactivates GameRootBLL. Main reports quit statistics, resets
 * the time scale and mode flags, removes the game object and returns to the main menu. OnDestroy
 * sets the state back to Game_Running unless isClickShop is true.
 */
using UnityEngine;
using dradevan.Tools;

public class PauseView : MonoBehaviour
{
    public delegate void VoidDelegate();

    [HideInInspector]
    public GameObject objGameMainBLL;//回首页需要， 如果没数据 可根据子控件位置清除子控件

    public UILabel[] labelStar;

    public UISprite[] Star;
    public GameObject objStar;

    bool isClickShop = false;                           //是否点击进入商店，在销毁 定格动画时：（1）回到主界面，（2）进入商店

    public VoidDelegate OnEnterGame;            //点击 继续游戏 在 ProcessBarLogic 中订阅
    #region 北京公用面板
    private V2_UIRoot_BeiJing_CS beijing;
    #endregion

    private StageStar_Node stageStar_Node;

    void Awake()
    {
        // Only a running game is switched to paused; any other state is left as it is.
        if (GodBLL.gameState == Enum_GameState.Game_Running)
        {
            GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        }
        isClickShop = false;
        beijing = GodBLL.ins.Load_Public_BackGround(4,transform);
        beijing.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.新式题眉, true);
        #region 显示奖励
        // The labels read columns 9, 7 and 5 of the stage row. If the stage has no entry, the
        // labels keep their prefab text.
        if (GodBLL.publicData.List_JiangLi_Stage.TryGetValue(ConstValue.iStageIndex,out stageStar_Node) )
        {
            labelStar[0].text = stageStar_Node.strStageStarData[9];
            labelStar[1].text = stageStar_Node.strStageStarData[7];
            labelStar[2].text = stageStar_Node.strStageStarData[5];
        }
        #endregion
    }

    void OnDestroy()
    {
        if (!isClickShop)
        {
            // Every close path ends here, so the state is set back to running whether the player
            // continued or went to the menu.
            GodBLL.gameState = Enum_GameState.Game_Running;
        }
    }

    void Start()
    {
    }

    public void ClickButton1()
    {
    }

    /// <summary>
    /// “继续游戏”按钮
    /// </summary>
    public void Click_Continue()
    {
        GodBLL.isGameStartView = false;
        GameMainBLL.ins.Resume();

        beijing.Click_X();
        Destroy(gameObject);
        GameRootBLL.ins.gameObject.SetActive(true);
    }
    /// <summary>
    /// “返回主界面”按钮
    /// </summary>
    public void Click_Main()
    {
        CountTools.UM_StageFail(ConstValue.iStageIndex);
        CountTools.UM_StageStart(-1);
        CountTools.UM_Event_QuitStage(CountTools.Enum_UM_EventID.Event_QuitStage);
        CountTools.UM_Event_UseSkill(GameMainBLL.iSkillCount, 1);
        // The time scale is reset to 1 before leaving, so the menu does not inherit the game's
        // time scale.
        GameRootBLL.SetTimeScale(1);

        GodBLL.isGameStartView = false;
        ConstValue.isEndless = false;

        if (Footprint_CS.isOpenFoot)
        {
            // Unlike the back button in MissonView, the popped view is destroyed here rather than
            // shown again.
            Destroy(Footprint_CS.Popup().obj);
            Footprint_CS.Clear();
        }

        if (objGameMainBLL != null)
        {
            // DestroyImmediate removes the game object at once, before OtherViewReturnMianMenu
            // runs later in this same call.
            DestroyImmediate(objGameMainBLL);
        }


        beijing.Click_X();
        Destroy(gameObject);
        GodBLL.ins.OtherViewReturnMianMenu();
    }
    public void ClickButton55()
    {
        Destroy(gameObject);
    }

    public void DelObj()
    {

    }
}
