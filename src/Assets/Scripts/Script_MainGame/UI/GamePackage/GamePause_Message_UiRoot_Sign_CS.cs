/*
 * Pause dialog for a sign-mode run. On start it loads a shared background box under objRoot. OK
 * resumes the current game timer and jumps to the countdown. Give Up opens the settlement view,
 * fills it and destroys the game root. Both paths end in DestroyMyself, which closes the
 * background before removing this object.
 */
using UnityEngine;
using dradevan.Tools;

public class GamePause_Message_UiRoot_Sign_CS : MonoBehaviour {

    public GameObject objRoot;

    V2_UIRoot_BeiJing_CS beijing;


    // Use this for initialization
    void Start () {
        beijing = GodBLL.ins.Load_Public_BackGround(5, objRoot.transform);
        beijing.Set_Box(true);
    }
	
    public void Click_OK()
    {
        GameMainBLL.ins.uiRootBLL.Resume_TimeGame_Curr();
        GameMainBLL.ins.JumpDaoJiShi();

        DestroyMyself();
    }

    public void Click_GiveUp()
    {
        Transform trans = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_JieSuan_ShouShi.ToString(), Enum_PrefabType.UI_V2, null, null, null);
        // The settlement steps run only when the view was created; if ShowView returns null, the
        // dialog stays open.
        if (trans)
        {
            GameMainBLL.ins.uiRootBLL.Compute_Sign_Account();
            // The last argument is the fraction of the stage covered, e.g. 600 over a 1200 stage
            // gives 0.5; the 1.0f factor keeps the division in floating point.
            trans.GetComponent<V2_UIRoot_JieSuan_ShouShi_CS>().InitData_Sign_Account(GameMainBLL.ins.uiRootBLL.sign_BiaoJi_Node_ToAccount,
                                                                                    GameMainBLL.ins.iStageMoney.attrValue,
                                                                                    GameMainBLL.ins.iStageGem.attrValue,
                                                                                    PlayerManager.ins.attrSumStraightDis * 1.0f / GameMainBLL.ins.stageDistance);

            //删除暂停
            GameObject.Destroy(GameRootBLL.ins.gameObject);
            DestroyMyself();
        }       
    }

    private void DestroyMyself()
    {        
        if (beijing != null)
            beijing.Click_X();

        if (gameObject)
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
