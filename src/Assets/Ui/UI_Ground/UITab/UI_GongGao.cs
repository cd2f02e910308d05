/*
 * Shows the announcement panel. Start loads the background, shows the version and hides the money
 * display, which OnDestroy restores. Init stacks numbered labels downward. ClickOK runs the
 * OnNextStep callback only when the panel was not opened from settings, then closes the background
 * and destroys itself.
 */
using UnityEngine;
using dradevan.Tools;


public class UI_GongGao : MonoBehaviour
{
    public GameObject objPanel;
    public UILabel labelVer;

    bool isSetting; // 是否为设置触发
    public delegate bool NextStep();

    public NextStep OnNextStep;

    V2_UIRoot_BeiJing_CS beijing;
    void Start()
    {
        beijing = GodBLL.ins.Load_Public_BackGround(3, transform); //加在背景
        beijing.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.新式题眉, true);
        labelVer.text = "版本号:" + dradevan.Tools.ConstValue.attrVersion;
        ConstTools.RefreshMoney(false);
        
    }

    void OnDestroy()
    {
        ConstTools.RefreshMoney(true);
    }
    
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(string[] data_gongGao, bool isSetting)
    {
        int startX = -300;
        int startY = 90;
        this.isSetting = isSetting;

        int iHightY = 0;
        for (int i = 0; i < data_gongGao.Length; i++)
        {
            string strPrefabName = "GongGao_LabelNode";
            string strPath = ConstTools.GetPrefabPath(strPrefabName, Enum_PrefabType.UI);
            GameObject go = Resources.Load(strPath) as GameObject;
            GameObject obj = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;

            int iTag = i + 1;
            obj.transform.parent = objPanel.transform;
            obj.transform.name = strPrefabName + "_" + iTag;
            obj.transform.localScale = Vector3.one;
            
            UILabel label = obj.transform.GetComponent<UILabel>();
            label.text = iTag + "、" +data_gongGao[i];
            obj.transform.localPosition = new Vector3(startX, startY - iHightY, 0);
            // Each label sits below the previous one by that label's height plus 20. With a first
            // label 40 high at y 90, the next one goes to 90 - 60 = 30.
            iHightY += (label.height + 20);


        }

    }

    /// <summary>
    /// 确定 关闭活动
    /// </summary>
    public void ClickOK()
    {
        if (isSetting)
        {
        }
        else
        {
            if (OnNextStep != null)
            {
                OnNextStep();
                // Cleared after the call, so the callback cannot run a second time.
                OnNextStep = null;
            }
        }
      
        beijing.Click_X();
        Destroy(gameObject);
    }
}
