/*
 * A single row in the achievement list. AchieveRoot creates the row from a pooled prefab, sets its
 * root reference and ID, and then calls Set with one MissionCondition. Set fills the labels and
 * calls Init, which shows one of three buttons depending on the condition's state. When the claim
 * button is pressed, ClickGetAchieve claims the reward through GodBLL.missionData and then redraws
 * this row, the root panel and the currency bar.
 */
using UnityEngine;
using dradevan.Tools;

public class AchieveLine : MonoBehaviour
{
    public AchieveRoot achieveRoot;

    public GameObject button1;
    public GameObject button2;
    public GameObject button3;
    public UILabel label_text;
    public UILabel label_text2;
    public UILabel label_text3;
    public UILabel label_text4;
    public UILabel label_daoju;
    public MissionCondition con;

	public UISprite icon_daoju;
	public UISprite icon_daojubg;
    public UILabel label_zuanshi;
    public bool isFromAchieveRoot;

    /// <summary>
    /// Four-digit zero-padded index assigned by AchieveRoot, the same string it uses as the node's
    /// name, for example "0003".
    /// </summary>
    public string ID = "0000";
    /// <summary>
    /// Integer copy of the last state passed to Init; it stays -1 until Init runs.
    /// </summary>
    public int iState = -1;

    void Start()
    {

    }

    public void Set(MissionCondition con)
    {
        this.con = con;
        // Init runs before the labels are filled, so the buttons match the state even if a label
        // assignment below throws.
        this.Init(con.enumChengJiuState);
        this.label_text.text = con.strName;
        this.label_text3.text = con.description;

		this.label_text2.text = GodBLL.missionData.GetChengJiuState(con);
        this.label_text4.text = "" + con.iAwardZuanShi; ;//钻石数量
    }

    /// <summary>
    /// Exactly one of the three buttons is left active for the three handled states. Any other enum
    /// value only updates iState and leaves the buttons as they were.
    /// </summary>
    public void Init(MissionCondition.Enum_ChengJiuState state)
    {
        iState = (int)state;
        switch (state)
        {
            case MissionCondition.Enum_ChengJiuState.Finished: // 成就完成 按钮可领取
                this.button1.SetActive(true);
                this.button2.SetActive(false);
                this.button3.SetActive(false);
                break;
            case MissionCondition.Enum_ChengJiuState.Unfinished: // 成就未完成 按钮显示未完成
                this.button2.SetActive(true);
                this.button1.SetActive(false);
                this.button3.SetActive(false);
                break;
            case MissionCondition.Enum_ChengJiuState.YiLingQu: //成就已经领取 按钮显示 已经领取
                this.button3.SetActive(true);
                this.button1.SetActive(false);
                this.button2.SetActive(false);
                break;
        }
    }

    public void ClickGetAchieve()
    {
		// 成就完成 按钮可领取
        if (con.enumChengJiuState == MissionCondition.Enum_ChengJiuState.Finished
            && GodBLL.missionData.LingQuChengJiu(this.con) == true)
        {
            // isFromAchieveRoot is a one-shot flag: the first successful claim clears it and sets
            // the root's isGet.
            if (isFromAchieveRoot) 
            {
                isFromAchieveRoot = false;
                achieveRoot.isGet = true;
            }
            // All achievements are re-checked before the redraw, so this row and the root reflect
            // whatever state con holds after the claim.
            GodBLL.missionData.CheckAllChengJiu(false);
            this.Init(con.enumChengJiuState);
            achieveRoot.DrawChengJiu();
            GodBLL.ins.anchorRT.DrawJinBi();
            GodBLL.ins.anchorRT.DrawGouYu();

            SoundManager.PlayerSoundEffect(Enum_SoundEffect.Sound_Eff_EarnItem);
        }

    }

    public void End()
    {
        dradevan.Tools.Debug.Log("点击领取后 延迟切换 button显示状态");
    }


    public void ClickX()
    {
        achieveRoot.ClickX();
    }
}
