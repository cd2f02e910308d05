/*
 * Drives a five-hero selection screen. A strip of icons slides so the chosen hero sits at a fixed
 * spot, while a linked Role3D swaps the 3D model and fades the name sprites through callbacks. The
 * selected slot is kept in indexCurr (0–4) and mirrored into GodBLL.roleType, which the level,
 * unlock and purchase checks read, so ClickIcon sets both before anything is redrawn. Ownership
 * lives in PlayerPrefs: a non-empty value under strKey[roleType] marks a hero as unlocked. The
 * level-up, max-level and unlock buttons branch into coin spending, PayALL payment callbacks or
 * message boxes, then save RoleData and replay the sliding label animations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SelectRoleUiRoot : MonoBehaviour
{
    /// <summary>
    /// One PlayerPrefs key per hero slot, indexed by (int)GodBLL.roleType. JudgeBuyHero counts any
    /// non-empty stored value as unlocked.
    /// </summary>
    [HideInInspector]
    public static string[] strKey = new string[] { "BuyKey0", "BuyKey1", "BuyKey2", "BuyKey3", "BuyKey4" };

    /// <summary>
    /// The value written under a strKey entry to mark a hero as owned. Only whether the stored
    /// string is non-empty is ever checked.
    /// </summary>
    [HideInInspector]
    public static string strBuy = "BuyOk";

    private void Start()
    {
        // Writes slot 0 as owned every time the screen starts. JudgeBuyHero also treats index 0 as
        // owned without reading this key.
        PlayerPrefs.SetString(strKey[0], strBuy);
        PlayerPrefs.Save();

        // Icon spacing is (90,0,0)*0.7 = (63,0,0). With the strip's start position B as slot 2,
        // the slots land at B+126, B+63, B, B-63 and B-126 for slots 0 to 4.
        Vector3 v3 = new Vector3(90, 0, 0);
        v3 *= 0.7f;
        // The strip that slides is the grandparent of bg[0]. Its position when Start runs becomes
        // the centre slot, index 2.
        arrIconPos[2] = bg[0].transform.parent.parent.localPosition;
        arrIconPos[1] = arrIconPos[2] + v3;
        arrIconPos[0] = arrIconPos[1] + v3;
        arrIconPos[3] = arrIconPos[2] - v3;
        arrIconPos[4] = arrIconPos[3] - v3;

        dradevan.Tools.ConstValue.iMainMenu = 2;

        // Opens the screen on the hero already stored in GodBLL.roleType. SetBuy then shows or
        // hides the buy button for that hero.
        indexCurr = GodBLL.GetTypeName(GodBLL.roleType);
        SetBuy();

        // InitIconPos, ShowText, InitHeroName and DrawLevel do not need heroRoot, which is only
        // assigned later by InitCamera.
        InitIconPos();
        ShowText();
        InitHeroName();
        DrawLevel();
        //显示角色等级----------------------
        int level = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        // Level 5 is the level at which ShowButton_LevelUp also keeps the level-up buttons hidden.
        if (level == 5)
        {
            objLevelUp.SetActive(false);
        }

        // These base positions are the resting points that every text slide starts from and
        // returns to. They must be captured before any slide moves the labels.
        posLeftText_Base = objLeftText.transform.localPosition;
        posRightText_Base = objRightText.transform.localPosition;
        //显示角色等级----------------------



        //显示箭头-------------------
        if (dradevan.Tools.ConstValue.iSelectRoleState == 1)
        {
            // In state 1 both action buttons stay visible and both arrows show, except the arrow
            // that would point past an end: slot 0 has no left arrow and slot 4 has no right
            // arrow.
            objLeft.SetActive(true);
            objRight.SetActive(true);
            if (indexCurr == 0)
            {
                objLeft.SetActive(false);
                objRight.SetActive(true);
            }
            else if (indexCurr == 4)
            {
                objLeft.SetActive(true);
                objRight.SetActive(false);
            }
        }
        else if (dradevan.Tools.ConstValue.iSelectRoleState >= 2 && dradevan.Tools.ConstValue.iSelectRoleState <= 6)
        {
            // In states 2 to 6 only the arrows are offered, with the same end rules. The two
            // action buttons are hidden.
            objButton1.SetActive(false);
            objButton2.SetActive(false);
            objLeft.SetActive(true);
            objRight.SetActive(true);
            if (indexCurr == 0)
            {
                objLeft.SetActive(false);
                objRight.SetActive(true);
            }
            else if (indexCurr == 4)
            {
                objLeft.SetActive(true);
                objRight.SetActive(false);
            }
        }
        else
        {
            // In any other state there are no buttons or arrows, so the hero cannot be changed
            // from here.
            objButton1.SetActive(false);
            objButton2.SetActive(false);
            objLeft.SetActive(false);
            objRight.SetActive(false);
        }
        //显示箭头-------------------

        Role3D root = MainMenuBLL.ins != null ? MainMenuBLL.ins.heroRoot_3D : obj3d.GetComponent<Role3D>();   // V2 主菜单: InitHero3D 传来的英雄
        // InitCamera assigns heroRoot, which LinkNameWithRoot uses next, so this order is
        // required.
        InitCamera(root.objCamera, root);

        LinkNameWithRoot();
    }
    #region 随着 3D人物出现 改变人物姓名
    private void InitHeroName()
    {
        // Name sprites are indexed by slot, so strSprite[indexCurr] selects the current hero's
        // name.
        strSprite[0] = "mingzi_01";
        strSprite[1] = "mingzi_06";
        strSprite[2] = "mingzi_05";
        strSprite[3] = "mingzi_02";
        strSprite[4] = "mingzi_03";

        heroName.spriteName = strSprite[indexCurr];

        int temp = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        // The level digit sprite is built from the level. For example, level 3 gives "dengji_3".
        Level_x.spriteName = "dengji_" + temp;
    }
    private void LinkNameWithRoot()
    {
        // Hands Role3D two callbacks: UpdateNameRender for fading and ResetName for redrawing with
        // a slot index.
        heroRoot.LinkNameRender(UpdateNameRender, ResetName);
    }
    private void UpdateNameRender(float fHiddingRateCur)
    {
        // The same alpha goes to the name and both level sprites, so they fade as one unit.
        heroName.alpha = fHiddingRateCur;
        Level_LV.alpha = fHiddingRateCur;
        Level_x.alpha = fHiddingRateCur;
    }
    private void ResetName(int index)
    {
        // A mismatch is only logged. The redraw below still uses indexCurr, not the index passed
        // in.
        if (index != indexCurr)
        {
            dradevan.Tools.Debug.LogError("似乎出现奇怪错误，请注意");
        }
        heroName.spriteName = strSprite[indexCurr];

        int temp = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        Level_x.spriteName = "dengji_" + temp;
    }
    #endregion

    private IEnumerator ShowTanHao(float delay)
    {
        // Runs after the delay and only for an owned hero. Both queries are guarded against a
        // missing GodBLL instance or publicData.
        yield return new WaitForSeconds(delay);
        if (JudgeBuyHero(indexCurr))
        {
            if (GodBLL.ins != null && GodBLL.publicData != null)
            {
                bool isTanHao = GodBLL.publicData.GetCurrWeapon_JinBi((RoleData.RoleType)indexCurr);
            }
            if (GodBLL.ins != null && GodBLL.publicData != null)
            {
                bool isTanHao = GodBLL.publicData.GetCurrRole_JinBi((RoleData.RoleType)indexCurr);
            }
        }
    }

    public void InitHero3D(GameObject obj3d)
    {
        // Stored for Start's fallback lookup. ClickBack and Click1 destroy this object, while
        // Click2 deactivates it.
        this.obj3d = obj3d;
    }

    #region 角色升级 等级
    private void DrawLevel()
    {
        // Reads GodBLL.roleType rather than indexCurr, so callers must update roleType first, as
        // ClickIcon does.
        int index = (int)GodBLL.roleType;
        label_level.text = GodBLL.roleData[index].level.ToString();
    }
    #endregion

    private void OnEnable()
    {
        // OnEnable runs on the first activation and again whenever the object is re-enabled, for
        // example after Click2 deactivates it. On that first activation anchorRT2 may still be
        // unassigned, hence the null check.
        StartCoroutine(ShowTanHao(0.5f));
        if (anchorRT2 != null)
        {
            anchorRT2.DrawJinBi();
            anchorRT2.DrawGouYu();
        }
    }

    public void InitCamera(GameObject objCamera, Role3D heroRoot)
    {
        this.objCamera = objCamera;
        this.heroRoot = heroRoot;
        // Syncs indexOld to the current hero, so the first ClickIcon shrinks that hero's icon and
        // swaps the 3D model away from it.
        indexOld = GodBLL.GetTypeName(GodBLL.roleType);
    }

    public void SetBuy()
    {
        if (indexCurr == 0)
        {
            objBuy.SetActive(false);
        }
        else
        {
            objBuy.SetActive(true);
        }

        // This second check decides the final state. The buy button is hidden for an owned hero
        // and shown otherwise; slot 0 always counts as owned.
        if (JudgeBuyHero(indexCurr))
        {
            objBuy.SetActive(false);
        }
        else
        {
            objBuy.SetActive(true);
        }
    }

    //显示文字--------------------------------------------
    private void ShowText()
    {
    }

    private void ClickIcon(int index)
    {
        // Order matters here. roleType is updated before IconCircle, DrawLevel and ChangeCharacter
        // read it, and indexOld is updated only after they have used the previous slot.
        indexCurr = index;

        objLeft.SetActive(false);
        objRight.SetActive(false);
        // The arrows stay hidden while the strip slides. They come back after 0.5 s through a
        // string-named Invoke, so renaming ReShowArraw breaks this.
        Invoke("ReShowArraw", 0.5f);

        GodBLL.roleType = GodBLL.GetTypeName(index);
        IconCircle();
        DrawLevel();
        ChangeCharacter();

        ChangeRole_TextEffect();
        // From here on, the next selection treats this slot as the previous one.
        indexOld = indexCurr;
    }
    private void ReShowArraw()
    {
        // Applies the same end rules as Start: slot 0 gets only a right arrow and slot 4 only a
        // left arrow.
        if (indexCurr == 0)
        {
            objLeft.SetActive(false);
            objRight.SetActive(true);
        }
        else if (indexCurr == 4)
        {
            objRight.SetActive(false);
            objLeft.SetActive(true);
        }
        else
        {
            objLeft.SetActive(true);
            objRight.SetActive(true);
        }

        StartCoroutine(ShowTanHao(0.5f));
    }

    /// <summary>
    /// Sent by name as the iTween end call from IconCircle. It also runs directly from InitIconPos.
    /// </summary>
    private void IconBigger()
    {
        int next = indexCurr; ;
        for (int i = 0; i < bg.Length; i++)
        {
            if (next == i)
            {
                // The selected icon is drawn at 96x96 with its plain sprite, and every other icon
                // at 68x68 with a "2" suffix. For example, with slot 1 selected, "li" is large
                // while "ren2", "yi2", "xin2" and "zhi2" are small.
                bg[i].GetComponent<UISprite>().SetDimensions(96, 96);
                bg[i].GetComponent<UISprite>().spriteName = arrIcon[i];
            }
            else
            {
                bg[i].GetComponent<UISprite>().SetDimensions(68, 68);
                bg[i].GetComponent<UISprite>().spriteName = arrIcon[i] + "2";
            }
        }
        HideNearIcon();
    }
    private void IconSmaller(int index)
    {
        bg[index].GetComponent<UISprite>().SetDimensions(68, 68);
        bg[index].GetComponent<UISprite>().spriteName = arrIcon[index] + "2";
    }
    /// <summary>
    /// Filled in Start, one target strip position per slot.
    /// </summary>
    private Vector3[] arrIconPos = new Vector3[5];
    /// <summary>
    /// Base sprite names per slot. IconBigger and IconSmaller append "2" for the small variant.
    /// </summary>
    private string[] arrIcon = new string[5] { "ren", "li", "yi", "xin", "zhi" };
    /// <summary>
    /// Filled by InitHeroName and read by ResetName.
    /// </summary>
    private string[] strSprite = new string[5];
    private void IconCircle()
    {
        // Reactivates icons hidden by HideNearIcon for the previous slot so they are visible
        // during the slide.
        ShowAllIcon();
        IconSmaller(indexOld);
        // Moves the strip to the new slot's position over heroRoot.fTimeIconMove seconds. iTween
        // then sends "IconBigger" to this object, which enlarges the new icon and hides the
        // neighbours for that slot.
        iTween_Move.Method_EndCall3(arrIconPos[indexCurr], heroRoot.fTimeIconMove, bg[0].transform.parent.parent.gameObject, this.gameObject, "IconBigger");
    }
    private void InitIconPos()
    {
        // Slot 2 needs no move because arrIconPos[2] was read from the strip's current position.
        if (indexCurr != 2)
        {
            bg[0].transform.parent.parent.localPosition = arrIconPos[indexCurr];
        }
        IconBigger();
    }
    private void ShowAllIcon()
    {
        foreach (GameObject item in bgLeft)
        {
            if (!item.activeSelf)
            {
                item.SetActive(true);
            }
        }
        foreach (GameObject item in bg)
        {
            if (!item.activeSelf)
            {
                item.SetActive(true);
            }
        }
        foreach (GameObject item in bgRight)
        {
            if (!item.activeSelf)
            {
                item.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Hides specific icons from bg, bgLeft and bgRight depending on the slot. An index outside 0
    /// to 4 logs an error and hides nothing.
    /// </summary>
    private void HideNearIcon()
    {
        switch (indexCurr)
        {
            case 0:
                bg[3].SetActive(false);
                break;
            case 1:
                bg[4].SetActive(false);
                bgLeft[0].SetActive(false);
                break;
            case 2:
                bgRight[0].SetActive(false);
                bgLeft[1].SetActive(false);
                break;
            case 3:
                bg[0].SetActive(false);
                bgRight[1].SetActive(false);
                break;
            case 4:
                bg[1].SetActive(false);
                break;
            default:
                dradevan.Tools.Debug.LogError("严重的问题");
                break;
        }
    }
    private void ChangeCharacter()
    {
        // Refreshes the buy button for the new slot before Role3D swaps from indexOld to
        // indexCurr.
        SetBuy();
        heroRoot.ChangeCharacter(indexOld, indexCurr);
    }
    public void CameraMove()
    {
        SetBuy();
        // Sets the old hero to idle, then moves the camera to (-indexCurr*2, 3, 12); for slot 3
        // that is (-6, 3, 12). ChangeRoleAction is then sent to heroRoot when the move ends.
        heroRoot.gameObject.SendMessage("SetActionIdle", indexOld);
        iTween_Move.Method_EndCall(new Vector3(-indexCurr * 2, 3, 12), objCamera, heroRoot.gameObject, "ChangeRoleAction");
    }
    public void Role_0()
    {
    }
    public void Role_1()
    {
    }
    public void Role_2()
    {
    }
    public void Role_3()
    {
    }
    public void Role_4()
    {
    }
    //显示文字--------------------------------------------

    #region 花费金币 解锁斗士
    private bool JudgeBuyHero(int index)
    {
        // Slot 0 is owned outright. For any other index, the PlayerPrefs key is chosen by
        // (int)GodBLL.roleType, so the answer matches the selected hero while roleType and
        // indexCurr agree.
        if (index == 0)
        {
            return true;
        }
        else
        {
            int type = (int)GodBLL.roleType;
            string str = PlayerPrefs.GetString(strKey[type]);
            if (!string.IsNullOrEmpty(str))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    private bool JudgeCanBuyHero(int index, ref string strHowMuchBuy)
    {
        int gouyuMax = GodBLL.publicData.attrGouYu;
        // Fills strHowMuchBuy with the dialog text and returns true only for slot 1 once stage 3
        // is reached. Slots 2 and 3 return false with price text, which ClickBuy routes to
        // real-money payment. Slots 0, 4 and anything else fall through to a not-open message.
        switch (index)
        {
            case 0:
                dradevan.Tools.Debug.Log("严重错误"); break;
            case 1:  // 光辉神  //光辉神 不能用6元解锁  只能关卡解锁
                // PlayerPrefs.GetInt returns 0 when the key is absent. For example, keyStageMax 2
                // gives false and the stage-3 hint.
                int keyStageMax = PlayerPrefs.GetInt("keyStageMax");
                if (keyStageMax >= 3)
                {
                    strHowMuchBuy = "解锁<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                    return true;
                }
                else
                {
                    strHowMuchBuy = "顺利通过第3关，光辉神自动解锁";
                    return false;
                }
            case 2:  // 梦月神 //6元解锁
                strHowMuchBuy = "解锁<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                strHowMuchBuy += "需要花费6元\n是否解锁";
                return false;
            case 3: //暗杀神//8元解锁
                strHowMuchBuy = "解锁<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                strHowMuchBuy += "需要花费8元\n是否解锁";
                return false;
            case 4:
                break;
            default:
                dradevan.Tools.Debug.Log("严重错误");
                break;
        }
        strHowMuchBuy = "尚未开放";
        return false;
    }
    public void ClickLevelUp()
    {
        //用了攻略 新手引导界面  升级等级5  //有点特殊 
        if (dradevan.Tools.ConstValue.isUITeachModel)
        {
            // In teach mode the ownership, cost and coin checks are skipped, and the hero is
            // levelled with the coin path.
            ClickLevelUp_Teach();
            return;
        }

        if (JudgeBuyHero(indexCurr))
        {
            dradevan.Tools.Debug.Log("已经购买 " + indexCurr + "号 斗士");
            int index = (int)GodBLL.roleType;
            int curlevel = GodBLL.roleData[index].level;
            int levelUp = 0;

            // The levelMax check comes first, so a hero already at its cap only ever sees the
            // top-level message.
            if (curlevel >= GodBLL.roleData[index].levelMax)
            {
                Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "斗士已经最高等级");
                MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
            }
            else
            {
                // From level 5 the dialog offers a paid upgrade. Its yes button passes a list
                // tagged "BUY" to LevelUpHero(List<object>).
                if (curlevel >= 5)  //新修改 直接充值
                {
                    string strMsg = "斗士升级需2元\n是否购买升级";
                    List<object> list = new List<object>();
                    list.Add("BUY");
                    Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strMsg, null, LevelUpHero, null, list);
                    MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.ButtonRight, "取消", "购买", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
                }
                else
                {
                    // Asks publicData for the coin cost of the next level from the current one. A
                    // return of -1 means no further level.
                    levelUp = GodBLL.publicData.LvevlUpJinBi(indexCurr, curlevel);
                    if (levelUp == -1)
                    {
                        Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "斗士已经最高等级");
                        MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
                    }
                    else if (levelUp <= GodBLL.publicData.attrJinBi)
                    {
                        // 这里做 对比 通过和 不通过
                        string strMsg = "斗士升级需" + dradevan.Tools.ConstValue.strColor_red + levelUp + "[-]金币\n是否消耗金币升级";
                        List<object> list = new List<object>();
                        // The "SUC" tag routes the right button to the coin-spending level-up. The
                        // left button goes to LevelMaxHero, which starts a payment.
                        list.Add("SUC");
                        Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo_Close, strMsg, LevelMaxHero, LevelUpHero, null, list);
                        MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.ButtonRight, "一键满级", "升级", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
                    }
                    else
                    {
                        // When coins are short, only the one-tap max-level payment is offered.
                        string strMsg = "您的金币不足，斗士升级需要" + levelUp + "金币，立即一键满级吧！";
                        Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, strMsg, (MessageBox.ButtonYesEvent)LevelMaxHero, null);
                        MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.ButtonLeft, "一键满级", string.Empty, "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
                    }
                }
            }
        }
        else
        {
            // Not-owned branch: slot 4 is not open, slot 1 unlocks by clearing stage 3, and other
            // slots get a yes/no dialog leading to ClickBuy. Click1, Click2 and ClickLevelMax
            // repeat this same branch.
            if (indexCurr == 4)
            {
                SHow_OneKey("尚未开放");
            }
            else if (indexCurr == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第三关后将自动解锁");
            }
            else
            {
                string strMsg = "该斗士尚未解锁\n是否立即解锁\n获得强大的" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "斗士";
                Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strMsg, null, ClickBuy_);
                MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.ButtonRight, "取消", "确定", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
            }
        }
    }

    public void ClickLevelUp_Teach()
    {
        // Levels the hero through the coin path, then advances the tutorial if one exists.
        LevelUpHero("SUC");

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }

    public void ClickLevelMax()
    {
        if (JudgeBuyHero(indexCurr))
        {
            dradevan.Tools.Debug.Log("已经购买 " + indexCurr + "号 斗士");
            int index = (int)GodBLL.roleType;
            int curLevel = GodBLL.roleData[index].level;
            if (curLevel >= GodBLL.roleData[index].levelMax)
            {
                Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "斗士已经最高等级");
                MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
            }
            else
            {
                // Starts the max-level payment. The level itself changes only in PayForLevelMax
                // when the result is Success.
                LevelMaxHero(null);
            }
        }
        else
        {
            if (indexCurr == 4)
            {
                SHow_OneKey("尚未开放");
            }
            else if (indexCurr == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第三关后将自动解锁");
            }
            else
            {
                string strMsg = "该斗士尚未解锁\n是否立即解锁\n获得强大的" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "斗士";
                Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strMsg, null, ClickBuy_);
                MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.ButtonRight, "取消", "确定", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
            }
        }
    }

    private void LevelUpHero(List<object> something)
    {
        // Expects at least one element, and it must be a string. An empty list throws on indexing,
        // and a non-string throws on the cast.
        string str = (string)something[0];
        if (str == "BUY")
        {
            dradevan.Tools.Debug.LogError("严重错误，赶紧查bug");
        }
        else if (str == "SUC")
        {
            LevelUpHero(str);
        }
        else
        {
            dradevan.Tools.Debug.LogError("角色升级时发现意外参数");
        }
    }
    private void PayForLevelUp(List<object> something, Enum_PayResult result)
    {
        // Only Success leads to a level-up; any other payment result leaves the hero unchanged.
        switch (result)
        {
            case Enum_PayResult.Success:
                string str = (string)something[0];
                LevelUpHero(str);
                break;
        }
    }
    private void LevelUpHero(string str)
    {
        if (str.Equals("SUC"))
        {
            int index = (int)GodBLL.roleType;
            // The cost is recomputed from the current level when the player confirms, not taken
            // from the dialog. The cost uses indexCurr while the role data uses roleType.
            int levelUp = GodBLL.publicData.LvevlUpJinBi(indexCurr, GodBLL.roleData[index].level);
            // Coins are deducted and the display redrawn before the level is raised and saved.
            GodBLL.publicData.JinBi_Cut(levelUp);
            anchorRT2.DrawJinBi();
            GodBLL.roleData[index].level++;
            DrawLevel();
            GodBLL.roleData[index].Save();

            LevelUp_TextEffect();
            dradevan.Tools.ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_DanMu_sjcg.ToString(), transform.parent);
        }
        else if (str.Equals("BUY"))
        {
            // The "BUY" branch raises the level without touching coins.
            int index = (int)GodBLL.roleType;
            GodBLL.roleData[index].level++;
            DrawLevel();
            GodBLL.roleData[index].Save();

            LevelUp_TextEffect();
            dradevan.Tools.ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_DanMu_sjcg.ToString(), transform.parent);
        }
    }

    private void LevelMaxHero(List<object> nothing)
    {
        // The callback is registered before Pay so that the payment result reaches PayForLevelMax.
        PayALL.OnCallBack = PayForLevelMax;
        PayALL.Pay(SomeCode.Enum_PayCodeType.冲客满级);
    }
    private void PayForLevelMax(List<object> nothing, Enum_PayResult result)
    {
        switch (result)
        {
            case Enum_PayResult.Success:
                LevelMaxHero();
                break;
        }
    }
    private void LevelMaxHero()
    {
        int index = (int)GodBLL.roleType;
        // Sets the level straight to 5 whatever it was before, then persists it with Save.
        GodBLL.roleData[index].level = 5;
        DrawLevel();
        GodBLL.roleData[index].Save();

        LevelMax_TextEffect();
        dradevan.Tools.ConstTools.NewPrefab_Effect(Enum_Effect_DanMu_UI.Eff_DanMu_sjcg.ToString(), transform.parent);
    }
    #endregion

    #region 花费金币 解锁斗士 角色升级 表现
    private void LevelUp_TextEffect()
    {
        // Hides the level buttons, slides the left label 240 units left with no end message, and
        // queues LevelUp_TextEffect_End in ShowTextEndCall.
        HideButton_LevelUp();
        ShowTextEndCall = LevelUp_TextEffect_End;
        LeftText_GoOut(false);

        if (!objRightText.activeSelf)
        {
            // If the right label was hidden, it is shown first 240 units right of its base, so it
            // enters from off-side instead of appearing in place.
            objRightText.SetActive(true);
            Vector3 temp_v3 = posRightText_Base;
            temp_v3 += Vector3.right * 240;
            objRightText.transform.localPosition = temp_v3;
        }
        // The right label then slides to 180 units right of the left label's base, taking the left
        // label's place.
        RightText_GoLeft();
    }
    private void LevelUp_TextEffect_End()
    {
        // Snaps both labels back to their base positions and queues ShowButton_LevelUp as the next
        // step.
        objRightText.transform.localPosition = posRightText_Base;
        objLeftText.transform.localPosition = posLeftText_Base;
        ShowTextEndCall = ShowButton_LevelUp;
        int curLevel = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        // At level 5 or above the right label is not brought back in.
        if (curLevel >= 5)
        {
            return;
        }
        RightText_ComeIn();
    }

    private void LevelMax_TextEffect()
    {
        // 初始 状态
        HideButton_LevelUp();
        // 左边 放大效果 
        ShowTextEndCall = LevelMax_TextEffect_End;
        // Passing true makes iTween send "ShowText" when the left label's slide-out ends.
        LeftText_GoOut(true);
        // 右边 等级效果
        RightText_GoOut();
    }
    private void LevelMax_TextEffect_End()
    {
        // Clears the queued step so nothing is chained after the left label returns.
        ShowTextEndCall = null;
        // 直接  左边 弹出来
        LeftText_ComeIn();
    }

    private void ChangeRole_TextEffect()
    {
        // 初始 状态
        HideButton_LevelUp();
        // 左边 放大效果 
        ShowTextEndCall = ChangeRole_TextEffect_End;
        // The right label slides out only if it is currently shown, which avoids moving a hidden
        // object.
        LeftText_GoOut(true);
        // 右边 等级效果
        if (objRightText.activeSelf)
        {
            RightText_GoOut();
        }
    }
    private void ChangeRole_TextEffect_End()
    {
        // Queues ShowButton_LevelUp, brings the left label back, and shows the right label only
        // for heroes below level 5.
        ShowTextEndCall = ShowButton_LevelUp;

        LeftText_ComeIn();
        int curLevel = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        if (curLevel < 5)
        {
            if (!objRightText.activeSelf)
            {
                objRightText.SetActive(true);
            }
            RightText_ComeIn();
        }
    }

    private void HideButton_LevelUp()
    {
        objLevelUp.SetActive(false);
        objLevelMax.SetActive(false);
    }
    private void ShowButton_LevelUp()
    {
        int curlevel = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        // The buttons reappear only when the level is not exactly 5. The queued step is cleared in
        // either case.
        if (curlevel != 5)
        {
            objLevelUp.SetActive(true);
            objLevelMax.SetActive(true);
        }
        ShowTextEndCall = null;
    }
    /// <summary>
    /// Both stay at zero until Start records the labels' resting positions.
    /// </summary>
    private Vector3 posLeftText_Base = Vector3.zero;
    private Vector3 posRightText_Base = Vector3.zero;
    public UILabel label_level;

    public UILabel leftLabelText;
    public UILabel rightLabelText;
    public GameObject objLeftText;

    public GameObject objRightText;

    public GameObject objLevelUp;
    public GameObject objLevelMax;
    /// <summary>
    /// Holds the next step of the label animation. The effect methods set it, while
    /// ShowButton_LevelUp and LevelMax_TextEffect_End clear it.
    /// </summary>
    private CallBack ShowTextEndCall = null;
    private delegate void CallBack();
    private void LeftText_GoOut(bool bMain)
    {
        // The off-screen target is 240 units left of the base position. bMain only decides whether
        // "ShowText" or an empty message is the iTween end call.
        Vector3 temp_v3 = posLeftText_Base;
        temp_v3 += Vector3.left * 240;
        if (bMain)
        {
            iTween_Move.Method_EndCall3(temp_v3, 0.5f, objLeftText, this.gameObject, "ShowText");
        }
        else
        {
            iTween_Move.Method_EndCall3(temp_v3, 0.5f, objLeftText, this.gameObject, string.Empty);
        }
    }
    private void LeftText_ComeIn()
    {
        // Snaps the label 240 units left of its base, then slides it back to the base over 0.5 s.
        Vector3 temp_v3 = posLeftText_Base;
        temp_v3 += Vector3.left * 240;
        objLeftText.transform.localPosition = temp_v3;
        iTween_Move.Method_EndCall3(posLeftText_Base, 0.5f, objLeftText, this.gameObject, "ShowText");
    }
    private void RightText_GoOut()
    {
        // Slides the right label to 240 units right of its base and sends no end message.
        Vector3 temp_v3 = posRightText_Base;
        temp_v3 += Vector3.right * 240;
        iTween_Move.Method_EndCall3(temp_v3, 0.5f, objRightText, this.gameObject, string.Empty);

    }
    private void RightText_GoLeft()
    {
        iTween_Move.Method_EndCall3(posLeftText_Base + Vector3.right * 180, 0.5f, objRightText, this.gameObject, "ShowText");

    }
    private void RightText_ComeIn()
    {
        // Snaps the right label 240 units right of its base, then slides it back in over 0.5 s.
        Vector3 temp_v3 = posRightText_Base;
        temp_v3 += Vector3.right * 240;
        objRightText.transform.localPosition = temp_v3;
        iTween_Move.Method_EndCall3(posRightText_Base, 0.5f, objRightText, this.gameObject, "ShowText");
    }
    #endregion

    public void ClickBack()
    {
        dradevan.Tools.Debug.Log("点击返回主页  或者 结算界面  或者 武器界面 indexCurr = " + indexCurr);

        // The tutorial step advances before leaving the screen, and the main menu reloads only in
        // state 1.
        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
        if (dradevan.Tools.ConstValue.iSelectRoleState == 1)
        {
            GodBLL.ins.LoadMainMenu();
        }

        // This UI and the 3D hero are destroyed in every state, not just state 1.
        Destroy(this.gameObject);
        Destroy(obj3d);
    }

    private void ReturnHeroType()
    {
        if (JudgeBuyHero(indexCurr))  //已经购买了
        {
            dradevan.Tools.Debug.Log("已经购买 " + indexCurr + "号 斗士");
        }
        else
        {
            // A hero that is not owned falls back to HuoYanShen in GodBLL.roleType.
            GodBLL.roleType = RoleData.RoleType.HuoYanShen;
        }
        dradevan.Tools.Debug.Log("判断是否购买切换的英雄 GodBLL.roleType: " + GodBLL.roleType);
    }
    public void Click1()
    {
        dradevan.Tools.Debug.Log("点击------新修改的  进入游戏");
        Transform prefab = null;

        if (JudgeBuyHero(indexCurr))  //已经购买了
        {
            dradevan.Tools.Debug.Log("已经购买 " + indexCurr + "号 斗士");

            // The next screen is chosen in order of priority: story first, then the tutorial
            // loading screen, then stage select. Only the stage-select path sets iMainMenu to 2.
            if (StoryBLL.IsShowStory())
            {
                prefab = dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.StoryRoot.ToString(),
                Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            }
            else if (dradevan.Tools.ConstValue.isTeachModel)//新手界面
            {
                prefab = dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.BigLoadingRoot.ToString(),
                Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            }
            else// 正常游戏界面
            {
                prefab = dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.SelectStageRoot.ToString(),
                Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
                dradevan.Tools.ConstValue.iMainMenu = 2;
            }
        }
        else
        {
            if (indexCurr == 4)
            {
                SHow_OneKey("尚未开放");
            }
            else if (indexCurr == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第三关后将自动解锁");
            }
            else
            {
                string strMsg = "该斗士尚未解锁\n是否立即解锁\n获得强大的" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "斗士";
                Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strMsg, null, ClickBuy_);
                MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.ButtonRight, "取消", "确定", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
            }
        }

        // The screen and the 3D hero are destroyed only when a next screen was created. The
        // locked-hero dialogs leave both in place.
        if (prefab)
        {
            Destroy(this.gameObject);
            Destroy(obj3d);
        }
    }

    public void Click2()
    {
        dradevan.Tools.Debug.Log("点击---装备");

        if (JudgeBuyHero(indexCurr))  //已经购买了
        {
            dradevan.Tools.Debug.Log("已经购买 " + indexCurr + "号 斗士");

            Transform prefab = dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.WeaponRoot_New.ToString(),
            Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

            // Only when the weapon screen was created does the code record the state, push this
            // object and obj3d onto Footprint_CS, and deactivate both instead of destroying them.
            if (prefab)
            {
                dradevan.Tools.ConstValue.iZhuangBeiState = 1;

                Footprint_CS.isOpenFoot = true;
                Footprint_CS.PressIn(this.gameObject);
                Footprint_CS.PressIn(obj3d);

                obj3d.SetActive(false);
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if (indexCurr == 4)
            {
                SHow_OneKey("尚未开放");
            }
            else if (indexCurr == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第三关后将自动解锁");
            }
            else
            {
                string strMsg = "该斗士尚未解锁\n是否立即解锁\n获得强大的" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "斗士";
                Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strMsg, null, ClickBuy_);
                MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.ButtonRight, "取消", "确定", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
            }
        }
    }

    private void SHow_OneKey(string str)
    {
        // A single-button message box with a fixed confirm label and sprites.
        Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, str);
        MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "UI_anniu_05", "UI_anniu_05_2", string.Empty, string.Empty);
    }

    /// <summary>
    /// Adapts the MessageBox callback signature; the list argument is ignored.
    /// </summary>
    private void ClickBuy_(List<object> nothing)
    {
        ClickBuy();
    }
    public void ClickBuy()
    {
        //用了攻略 新手引导界面
        if (dradevan.Tools.ConstValue.isUITeachModel)
        {
            // In teach mode the hero is unlocked at once with no price or dialog.
            ClickBuy_Teach();
            return;
        }

        dradevan.Tools.Debug.Log("这里 要 提示 花钱购买   GodBLL.roleType : " + GodBLL.roleType);
        string strHowMuchBuy = string.Empty;
        // JudgeCanBuyHero also supplies the dialog text, so strHowMuchBuy must be passed by ref.
        bool bCanBuy = JudgeCanBuyHero(indexCurr, ref strHowMuchBuy);

        if (bCanBuy)  // 可以购买
        {
            string strMsg = strHowMuchBuy;
            // The unlock is confirmed through AfterBuy, which charges coins if the hero has a coin
            // price.
            Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strMsg, null, AfterBuy);
            string strHow = "解锁";
            MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.ButtonRight, "取消", strHow, "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
        }
        else  // 不能购买 needRmb
        {
            if (indexCurr == 1)
            {
                // Slots 1 and 4 cannot be bought here, so they only get an information box.
                SHow_OneKey(strHowMuchBuy);
            }
            else if (indexCurr == 4)
            {
                SHow_OneKey(strHowMuchBuy);
            }
            else
            {
                string strMsg = strHowMuchBuy;
                // The cast picks the MessageBox overload with the no-button handler type. The
                // handler then starts the real-money payment.
                Transform obj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strMsg, null, (MessageBox.ButtonNoEvent)AfterBuy_WithRMB);
                MessageBox.SetMessageBox(obj, MessageBox.Enum_ButtonFlash.ButtonRight, "取消", "解锁", "UI_anniu_05", "UI_anniu_05_2", "UI_anniu_05", "UI_anniu_05_2");
            }
        }

        if (TeachBLL.ins != null)
        {
            // The tutorial advances on every non-teach path, whether or not a purchase happened.
            TeachBLL.ins.NextStep();
        }
    }

    public void ClickBuy_Teach()
    {
        //直接解锁！！
        int index = (int)GodBLL.roleType;
        // Writes the ownership key for the selected roleType, the same key JudgeBuyHero reads.
        PlayerPrefs.SetString(strKey[index], strBuy);
        PlayerPrefs.Save();

        SetBuy();
        heroRoot.UnlockHero();

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }

    private void AfterBuy(List<object> nothing)
    {
        AfterBuy();
    }
    public void AfterBuy()
    {
        int type = GodBLL.GetTypeName(GodBLL.roleType);
        // The coin price comes from data_BuyRole at the slot converted from roleType. A zero or
        // negative price unlocks for free.
        int payRole = GodBLL.publicData.data_BuyRole[type];
        if (payRole > 0)
        {
            // If the price exceeds the player's coins, the method logs an error and returns before
            // unlocking. For example, a price of 500 with 300 coins saves nothing.
            if (payRole > GodBLL.publicData.attrJinBi)
            {
                dradevan.Tools.Debug.LogError("严重错误");
                return;
            }
            dradevan.Tools.Debug.Log("这里需要进行实际消费");
            GodBLL.publicData.JinBi_Cut(payRole);
            anchorRT2.DrawJinBi();
        }

        dradevan.Tools.Debug.Log("这里把 购买  去掉 " +
        "AfterBuy  保存 已经购买  roleType: " + GodBLL.roleType + "   indexCurr = " + indexCurr);

        // The hero is unlocked in Role3D first and the key persisted second, so that SetBuy,
        // called last, reads the key just written.
        heroRoot.UnlockHero();
        int index = (int)GodBLL.roleType;
        PlayerPrefs.SetString(strKey[index], strBuy);
        PlayerPrefs.Save();

        SetBuy();
    }

    #region 购买角色 - 用RMB
    private void AfterBuy_WithRMB(List<object> nothing)
    {
        // Only TuoShen and ShuiShen map to their own pay codes. Any other role logs an error and
        // keeps the default code.
        SomeCode.Enum_PayCodeType payCode = SomeCode.Enum_PayCodeType.终极冲客;
        switch (GodBLL.roleType)
        {
            case RoleData.RoleType.TuoShen:
                payCode = SomeCode.Enum_PayCodeType.终极冲客;
                break;
            case RoleData.RoleType.ShuiShen:
                payCode = SomeCode.Enum_PayCodeType.冠军冲客;
                break;
            default:
                dradevan.Tools.Debug.LogError("U are wrong，赶紧查bug");
                break;
        }

        // Registered before Pay so that a successful result unlocks through AfterBuy_WithRMB().
        PayALL.OnCallBack = PayForBuyRole_WithRMB;
        PayALL.Pay(payCode);
    }
    private void PayForBuyRole_WithRMB(List<object> nothing, Enum_PayResult result)
    {
        switch (result)
        {
            case Enum_PayResult.Success:
                AfterBuy_WithRMB();
                break;
        }
    }
    public void AfterBuy_WithRMB()
    {
        dradevan.Tools.Debug.Log("这里需要进行RMB消费");

        dradevan.Tools.Debug.Log("这里把 购买  去掉 " +
            "AfterBuy  保存 已经购买  roleType: " + GodBLL.roleType + "   indexCurr = " + indexCurr);

        // Unlocks without touching coins, because the payment has already succeeded.
        heroRoot.UnlockHero();
        int index = (int)GodBLL.roleType;
        PlayerPrefs.SetString(strKey[index], strBuy);
        PlayerPrefs.Save();

        SetBuy();
    }
    #endregion

    public void ClickLeftArrow()
    {
        // At slot 0 the index is clamped back and ClickIcon is skipped, so nothing moves.
        indexCurr--;
        if (indexCurr < 0)
        {
            indexCurr = 0;
        }
        else
        {
            ClickIcon(indexCurr);
        }
    }
    public void ClickRightArrow()
    {
        // Past slot 4 the index is clamped and ClickIcon is skipped. The tutorial step below still
        // advances.
        indexCurr++;
        if (indexCurr > 4)
        {
            indexCurr = 4;
        }
        else
        {
            ClickIcon(indexCurr);
        }

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }
    private void OnDrag(Vector2 v2)
    {
        // Records only the drag direction. A drag with x equal to 0 changes neither flag.
        if (v2.x < 0)
        {
            isLeft = true;
        }
        else if (v2.x > 0)
        {
            isRight = true;
        }
    }
    private void OnPress(bool isPressed)
    {
        // On release after a leftward drag the next slot is selected, and after a rightward drag
        // the previous slot. A press with no drag does nothing, and isLeft wins if both flags are
        // set.
        if (isLeft)
        {
            if (!isPressed)
            {
                ClickRightArrow();
                isLeft = false;
                isRight = false;
            }
        }
        else if (isRight)
        {
            if (!isPressed)
            {
                ClickLeftArrow();
                isLeft = false;
                isRight = false;
            }
        }
    }
    private bool isLeft = false;
    private bool isRight = false;

    public TweenAlpha ta_1;
    public TweenAlpha ta_2;
    public TweenPosition tp_1;
    public TweenPosition tp_2;
    private int state1;
    private int state2;
    private int[] order = new int[] { 0, 2, 1, 3, 4 };


    // 设置半透明
    private void AddedAlpha(GameObject obj)
    {
        dradevan.Tools.Debug.Log("添加半透明动画");
        // Adds the tween by type name, fading from 0.1 to 1, and asks it to send "Finished" to obj
        // when done.
        Component com = obj.AddComponent("TweenAlpha");
        TweenAlpha trp = com as TweenAlpha;
        trp.enabled = true;
        trp.from = 0.1f;
        trp.to = 1f;

        obj.SetActive(true);
        trp.eventReceiver = obj;
        trp.callWhenFinished = "Finished";
    }
    // 设置半透明  非常重要，展示完就 把 TweenAlpha 这个组件 销毁掉，不然都会相互作用
    private void Finished()
    {
        Destroy(gameObject.GetComponent<TweenAlpha>());
    }


    #region  人物UI
    /// <summary>
    /// The five slot icons, indexed like indexCurr. The grandparent of bg[0] is the strip that
    /// IconCircle moves.
    /// </summary>
    public GameObject[] bg;
    /// <summary>
    /// Extra icons toggled only by ShowAllIcon and HideNearIcon, which use indices 0 and 1 of
    /// bgLeft and bgRight.
    /// </summary>
    public GameObject[] bgLeft;
    public GameObject[] bgRight;

    /// <summary>
    /// The selected slot, kept between 0 and 4 by the arrow handlers and mirrored into
    /// GodBLL.roleType by ClickIcon.
    /// </summary>
    public int indexCurr = 0;
    /// <summary>
    /// The previously selected slot, read by IconCircle and ChangeCharacter before ClickIcon
    /// overwrites it.
    /// </summary>
    public int indexOld = 0;

    public BoxCollider moshi1;
    public BoxCollider moshi2;
    //角色设置
    public GameObject objBuy;
    /// <summary>
    /// Set by InitHero3D. It is destroyed with this screen in ClickBack and Click1, and deactivated
    /// in Click2.
    /// </summary>
    private GameObject obj3d;
    private GameObject objCamera;
    /// <summary>
    /// Set by InitCamera in Start. The icon slide time, the model swaps, the unlocks and the name
    /// fade callbacks all go through it.
    /// </summary>
    private Role3D heroRoot;

    public GameObject objLeftRight;
    public GameObject objLeft;
    public GameObject objRight;

    public AnchorRT2 anchorRT2 = null;

    public GameObject objButton1;
    public GameObject objButton2;

    public UISprite heroName;

    public UISprite Level_LV;
    public UISprite Level_x;

    #endregion
}
