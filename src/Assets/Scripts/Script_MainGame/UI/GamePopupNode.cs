/*
 * One popup entry. Set fills either the earned-item layout or the mission-finish layout and hides
 * the other. Show activates the object. The open-tween callback enables the close tween. When
 * closing finishes, the node fires OnTweenOver once so the queue can advance, then destroys
 * itself.
 */
using UnityEngine;

public class GamePopupNode : MonoBehaviour
{
    public TweenScale tweenOpen;
    public TweenScale tweenClose;

    public GameObject objParentEarnItem;
    public GameObject objParentMissionFinish;

    public UILabel labelMissionTitle;
    public UILabel labelMissionValue;
    public UISprite spriteEarnItemIcon;
    public UILabel labelEarnItemName;
    public UILabel labelEarnItemNum;

    public TweenOver OnTweenOver;

    void Start()
    {

    }

    public void Set(GamePopupBLL.Enum_PopupType type, string missionTitle, string missionInfo, string itemName, string itemNum, string itemSpriteName)
    {        
        switch (type)
        {
            case GamePopupBLL.Enum_PopupType.EarnItem:
                objParentEarnItem.SetActive(true);
                objParentMissionFinish.SetActive(false);
                labelEarnItemName.text = itemName;
                labelEarnItemNum.text = itemNum;
                spriteEarnItemIcon.spriteName = itemSpriteName;

          
                // labels is a separate label holding a coloured prefix plus "name x count"; it
                // defaults to null, so it has to be assigned in the inspector.
                labels.text = "[ff0000]获得    [-]" + labelEarnItemName.text + "x" + labelEarnItemNum.text;

                // The icon x is half the label width left of centre plus two font sizes; e.g.
                // width 200 and fontSize 20 give -100 + 40 = -60, and disx then puts the icon at
                // -58.
                int x = -(labels.width / 2) + labels.fontSize * 2;

                int disx = 2;
                spriteEarnItemIcon.transform.localPosition = new Vector3(x + disx, 0, 0);



       
                break;
            case GamePopupBLL.Enum_PopupType.MissionFinish:
                objParentEarnItem.SetActive(false);
                objParentMissionFinish.SetActive(true);
                labelMissionTitle.text = missionTitle;
                labelMissionValue.text = missionInfo;

                // With no mission info, the title is moved to the centre of the node.
                if (string.IsNullOrEmpty(missionInfo))
                {
                    labelMissionTitle.transform.localPosition = Vector3.zero;
                }
                break;
        }
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
    } 

    public void OnTweenOpenOver()
    {
        tweenClose.enabled = true;
    }

    public void OnTweenCloseOver()
    {
        if (OnTweenOver != null)
        {
            OnTweenOver();
            // Cleared after invoking, so the callback cannot run twice for this node.
            OnTweenOver = null;
        }

        Destroy(this.gameObject);
    }

    public UILabel labels = null;

    public delegate void TweenOver();
}
