/*
 * Shows the level-up screen for a role. Start spawns a success effect at the panel center, and
 * Set_LevelupShow sets the role's head sprite and calls Set_Level. Set_Level activates one level
 * badge with a burst effect. After 0.8 seconds DelayDel switches which badge is active and removes
 * the effect. ClickOK runs the return-to-main callback, then the branch callback, and destroys the
 * screen.
 */
using UnityEngine;
using System.Collections;
using dradevan.Tools;
using System.Collections.Generic;
using Debug = dradevan.Tools.Debug;

public class LevelUp_ViewUiRoot_33 : MonoBehaviour
{
    public delegate void CallBackLoad();
    /// <summary>
    /// 回调1：返回到主页界面
    /// </summary>
    public CallBackLoad OnCallBackLoad;
    /// <summary>
    /// 回调2：打开分支界面
    /// </summary>
    public CallBackLoad OnCallBack_HuaZhuangJian;

    public UILabel lable_11;
    public UILabel label_12;
    public UILabel lable_21;
    public UILabel label_22;

    /// <summary>
    /// 四种特效
    /// </summary>
    public GameObject[] objLevel;

    /// <summary>
    /// 展示的特效
    /// </summary>
    private GameObject objEff;
    /// <summary>
    /// Parent for the centered success effect created in Start.
    /// </summary>
    public UIPanel panel_main;

    private int iLevel = 1;
    private string str_eff = "Eff_UI_HuxiBoom";

    /// <summary>
    /// Height given to every green bar, and the upper bound checked for the first bar's width in
    /// SetNewUI_Data.
    /// </summary>
    private int sprite_H = 30;
    private int sprite_W = 250;
    private int spWAddi = 30;

    /// <summary>
    /// 绿色容器
    /// </summary>
    public UISprite[] spriteLine_Green;
    public UILabel labelSpecial;
    public UISprite spriteHead;

    void Start()
    {
        GameObject obj = ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_DanMu_Center_UpdateSuccessful.ToString(), panel_main.transform);
        obj.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 升级后展示特效，0.8秒后销毁特效
    /// </summary>
    /// <param name="level">Level.</param>
    private void Set_Level(int level)
    {
        // Only levels 2 to 5 are accepted. The level is kept in iLevel so that DelayDel can read
        // it later.
        if (level < 2 || level > 5)
        {
            Debug.LogError("level  error!!!!");
            return;
        }
        iLevel = level;
        //播放特效
        objEff = ConstTools.NewPrefab_Effect(str_eff, objLevel[level - 2].transform);
        for (int i = 0; i < objLevel.Length; i++)
        {
            if (i == level - 2)
            {
                objLevel[i].SetActive(true);
            }
            else
            {
                objLevel[i].SetActive(false);
            }
        }

        StartCoroutine(DelayDel());

    }

    private IEnumerator DelayDel()
    {
        yield return new WaitForSeconds(0.8f);
        // After the delay the active badge is the one at index iLevel-1, one slot beyond the index
        // Set_Level used. For level 3, objLevel[1] gives way to objLevel[2].
        for (int i = 0; i < objLevel.Length; i++)
        {
            if (i == iLevel - 1)
            {
                objLevel[i].SetActive(true);
            }
            else
            {
                objLevel[i].SetActive(false);
            }
        }
        if (objEff != null)
        {
            // DestroyImmediate removes the burst effect within this frame, since it was parented
            // to a badge that may just have been deactivated.
            DestroyImmediate(objEff);
        }
        StopCoroutine("DelayDel");
    }

    public void ClickOK()
    {
        if (OnCallBackLoad != null)
        {
            // Both callbacks are optional and run in a fixed order: return-to-main first, then the
            // branch screen.
            OnCallBackLoad();
        }
        if (OnCallBack_HuaZhuangJian != null)
        {
            OnCallBack_HuaZhuangJian();
        }
        if (this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
    }

    public void Set_LevelupShow(RoleData.NSNS_FormType eForm, int iLevel)
    {
        SetData_OnTheBar(eForm, iLevel);
        // The head sprite name comes from the role attribute table for this form, at index 0.
        string str = GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.HeadSprite, 0);
        spriteHead.spriteName = str;
        Set_Level(iLevel);
    }
    /// <summary>
    /// 读取当前等级的加速时间
    /// </summary>
    private void SetData_OnTheBar(RoleData.NSNS_FormType eForm, int iLevel)
    {
        // Reads the speed-up time entry for the level using a zero-based index (level 3 reads
        // entry 2) and parses it with float.Parse, which throws on text that is not a number.
        float speed = float.Parse(GodBLL.publicData.GetRoleAttr(eForm, PublicData.Enum_RoleAttrIndex.SpeedUp_Time, iLevel - 1));
    }

    /// <summary>
    /// 新版UI之新版UI
    /// </summary>
    /// <param name="iValue_1"></param>
    /// <param name="iValue_2"></param>
    /// <param name="iValue_3"></param>
    private void SetNewUI_Data(int iValue_1, int iValue_2, int iValue_3)
    {
        // Only the first width is checked against sprite_W (250). The other two bars take their
        // widths as given, and all three get height sprite_H (30).
        if (iValue_1 < 0 || iValue_1 > sprite_W)
        {
            Debug.LogError("新版UI的一些基础数据---错误---------------");
            return;
        }
        Debug.Log("preW------------" + 1);
        spriteLine_Green[0].width = iValue_1;
        spriteLine_Green[0].height = sprite_H;
        spriteLine_Green[1].width = iValue_2;
        spriteLine_Green[1].height = sprite_H;
        spriteLine_Green[2].width = iValue_3;
        spriteLine_Green[2].height = sprite_H;

    }

}
