/*
 * One button in a stage scroll list. Init sets the stage number, the open flag and the owning
 * SelectStageRoot. It also shows the label and stars (stars only for stages 1 to 10), colors the
 * current stage green, and enables centering only for the current stage while isMiddle is set. A
 * click on an opened stage is passed to ClickStage; a closed stage shows a message box.
 */
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class StageButton : MonoBehaviour {
    public SelectStageRoot selectRoot;

    public int iStage;
    bool isOpened = false;
    public GameObject button;
    public GameObject objStar;

    UILabel labelState;
    UICenterOnChild child;

	void Start ()
    {
        child = this.gameObject.GetComponent<UICenterOnChild>();
        child.onFinished = OnFinished;
	}

    /// <summary>
    /// Consumes the isMiddle flag once centering ends and stops centering on the current stage.
    /// </summary>
    void OnFinished() {
        if (ConstValue.isMiddle) {
            ConstValue.isMiddle = false;
            Debug.Log("iStage = " + iStage + "   dradevan.Tools.ConstValue.iStageIndex = " + ConstValue.iStageIndex);
            if (iStage == ConstValue.iStageIndex)
            {
                child.enabled = false;
            }
        }
    }

    public void Init(int id, bool isOpen, SelectStageRoot selectRoot)
    {
        isOpened = isOpen;

        iStage = id;
        this.selectRoot = selectRoot;
        
        
        labelState = transform.FindChild("button/Label").GetComponent<UILabel>();
        labelState.text = "第" + iStage + "关";
        // Only the current stage's button centers itself, and only while isMiddle is set.
        if (ConstValue.iStageIndex == iStage && ConstValue.isMiddle) {
            transform.GetComponent<UICenterOnChild>().enabled = true;
        }
        else
        {
            transform.GetComponent<UICenterOnChild>().enabled = false;
        }

        if (iStage <= 10)
        {
            objStar.SetActive(true);
        }
        else { 
            objStar.SetActive(false);
        }
        if (ConstValue.iStageIndex == iStage) {
            button.transform.FindChild("Background").GetComponent<UISprite>().color = Color.green;
        }
    }

	public void ClickButton()
    {
        if (isOpened) {
            selectRoot.ClickStage(iStage);
        } else {
            Debug.Log("<"+iStage+">尚未开启");
            Transform tMsg = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "该关卡尚未开启");
            MessageBox.SetMessageBox(tMsg, MessageBox.Enum_ButtonFlash.None, "确定");
        }
    }
}
