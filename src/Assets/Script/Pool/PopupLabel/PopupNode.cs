/*
 * Controls one floating popup. Set points a TweenPosition from the start position to a spot deltaY
 * units higher over fDuration. It then activates exactly one of three child groups by type and
 * fills that group's labels and sprite. PopupLabelBLL calls Set right after instantiating the
 * node, and calls StartMove later from its queue. MoveOver destroys the object.
 */
using UnityEngine;
using dradevan.Tools;
public class PopupNode : MonoBehaviour
{
    public GameObject objLabelAndIcon;        //文本 图片 父节点
    public GameObject objLabel;                     //文本 父节点
                                                    //文本 图片
    public UISprite spriteIcon;
    public UILabel labelIcon;
    //文本
    public UILabel labelTitle;
    public UILabel labelValue;
    public TweenPosition tween;

    PopupLabelBLL.Enum_Type type;

    public GameObject objEarnItemParent;
    public UISprite spriteItemIcon;
    public UILabel labelItemName;
    public UILabel labelItemNum;
    public UILabel labelX;

    public UILabel labelGainOrCost;

    // Use this for initialization
    void Start () {
	
	}

    public void Set(PopupLabelBLL.Enum_Type type, Vector3 start, string title, string strValue, Color colorTitle, Color colorValue, string iconName, int deltaY, float fDuration, bool isSub, string earnItemTitle)
    {
        this.type = type;

        // Only y changes. Example: a start of (40, 100, 0) with deltaY 150 gives an end of (40,
        // 250, 0).
        Vector3 end = start;
        end.y += deltaY;

        tween.from = start;
        tween.to = end;
        tween.duration = fDuration;

        switch (type)
        {
            case PopupLabelBLL.Enum_Type.Label://显示label
                objLabelAndIcon.SetActive(false);
                objLabel.SetActive(true);
                objEarnItemParent.SetActive(false);
                labelTitle.text = title;
                labelTitle.color = colorTitle;
                break;

            case PopupLabelBLL.Enum_Type.LabelAndIcon://显示label和图标
                objLabelAndIcon.SetActive(true);
                objLabel.SetActive(false);
                objEarnItemParent.SetActive(false);
                labelIcon.text = strValue;
                labelIcon.color = colorValue;
                // An empty iconName leaves the sprite set in the prefab.
                if (!string.IsNullOrEmpty(iconName))
                {
                    spriteIcon.spriteName = iconName;
                }
                break;

            case PopupLabelBLL.Enum_Type.EarnItem://获取物品，显示名称 数量 图标
                {

                    // The custom title is written first, so the isSub branch below always
                    // overrides it with "花费:".
                    if (!string.IsNullOrEmpty(earnItemTitle))
                    {
                        labelGainOrCost.text = earnItemTitle;
                    }
                    objLabelAndIcon.SetActive(false);
                    objLabel.SetActive(false);
                    objEarnItemParent.SetActive(true);
                    labelItemName.text = title;
                    labelItemNum.text = strValue;
                    // strValue must be integer text here; otherwise int.Parse throws before the
                    // sign and icon are set.
                    int key = int.Parse(strValue);
                    // A cost shows "-" before the number, and a gain shows "x".
                    if(isSub)
                    {
                        labelGainOrCost.text = "花费:";
                        labelX.text = "-";
                    }
                    else
                    {
                        labelX.text = "x";
                    }

                    if (!string.IsNullOrEmpty(iconName))
                    {
                        spriteItemIcon.spriteName = iconName;
                    }
                }
                break;
        }
    }

    public void StartMove()
    {
        // The object is activated before the tween is enabled, so the movement is visible from its
        // first frame.
        gameObject.SetActive(true);
        tween.enabled = true;
    }

    public void MoveOver()
    {
        DestroyImmediate(gameObject);
    }
}
