/*
 * Runs a step-by-step tutorial overlay. A static entry point reuses the live root or spawns the
 * TeachRoot prefab, and the instance then finds the active TeachInfo whose group and step match
 * and acts on its type. GiveMoney and Dialog steps open an OK message box whose callback is
 * NextStep. Button and Button_3D steps fade in a black mask, wait one second, move the target (and
 * any listed extras) under this overlay at the same screen position, and place a pointing hand
 * beside it. Each moved object is recorded in listButtons and put back before the next step is
 * looked up. If TeachInfo components exist but none matches the step, the overlay restores them
 * and destroys itself, which ends the sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using dradevan;
using dradevan.Tools;

/// <summary>
/// Snapshot of an object's world position and parent, taken before it is reparented under the
/// overlay; SetbackButtons uses it to put the object back, and destroys the object instead when the
/// saved parent is null.
/// </summary>
public struct ButtonInfo
{
    public GameObject objButton;
    public Vector3 position;
    public Transform transParent;
}

public class TeachBLL : MonoBehaviour
{
    /// <summary>
    /// Objects moved during the current step, in the order they were moved; SetbackButtons empties
    /// the list from the end.
    /// </summary>
    private List<ButtonInfo> listButtons = new List<ButtonInfo>();
    private TweenAlpha tweenAlpha;
    public Transform transHand;
    public UISprite spriteBlack;
    /// <summary>
    /// Set in Start and in Teach_PreShow, cleared in OnDestroy; while it is set, the static entry
    /// points reuse this root instead of spawning another.
    /// </summary>
    public static TeachBLL ins = null;

    private Enum_TeachGroup enumGroup;
    /// <summary>
    /// Step index within enumGroup, compared with TeachInfo.step; NextStep and NextStep_AfterFrame
    /// add one per advance.
    /// </summary>
    private int iCurrentStep = 0;

    public UISprite spriteBlack_3D;
    private TweenAlpha tweenAlpha_3D;
    public GameObject obj_3D;

    public Camera cameraSelf;
    public Camera cameraSelf_3D;

    public Transform transNewParent;
    public Transform transDescribe;
    public UILabel labelDescribe;

    private TeachInfo.TeachType enumTeachType;
    private int iGiveMoneyNum;

    /// <summary>
    /// Mask alpha target on the 0..1 scale (0.67 is about 170/255); a step's iBlackRate can
    /// override fCurBlackRate, and SetbackButtons resets it to this base.
    /// </summary>
    private float fBaseBlackRate = 0.67f;
    private float fCurBlackRate = 0.67f;

	void Awake ()
    {
        tweenAlpha = spriteBlack.GetComponent<TweenAlpha>();
        tweenAlpha_3D = spriteBlack_3D.GetComponent<TweenAlpha>();

        // The 3D mask starts at alpha 1/255, nearly transparent but not zero.
        float fAlpha = 1f / 255f;
        Color c = spriteBlack_3D.color;
        c.a = fAlpha;
        spriteBlack_3D.color = c;
    }

    void Start()
    {
        // Assigned in Start, so until Start runs ins stays null unless Teach_PreShow has already
        // set it.
        ins = this;
        ConstValue.isUITeachModel = true;
    }

    void OnDestroy()
    {
        ins = null;
        ConstValue.isUITeachModel = false;
    }

    /// <summary>
    /// Starts a group at step 0. On success, the hand and description are hidden and the mask
    /// colour alpha is dropped to 1/255; for Button steps, the tween started inside ShowTeach then
    /// animates the mask.
    /// </summary>
    public static void ShowTeach(Enum_TeachGroup group)
    {
        Transform t = null;
        if (ins != null)
        {
            t = ins.transform;
        }
        else
        {
            t = ConstTools.NewPrefab(Enum_PrefabName.TeachRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        }
        if (t != null)
        {
            TeachBLL tbll = t.GetComponent<TeachBLL>();
            if (tbll != null)
            {
                bool bSuccess = tbll.ShowTeach(group, 0);
                if (bSuccess)
                {
                    tbll.ShowHideHand(false);
                    tbll.ShowHideBlack(false);
                }
            }
        }
    }

    /// <summary>
    /// Spawns a root ahead of time and registers it as ins, so a later ShowTeach call reuses it
    /// instead of spawning another; its mask starts nearly transparent.
    /// </summary>
    public static void Teach_PreShow()
    {
        Transform t = ConstTools.NewPrefab(Enum_PrefabName.TeachRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (t != null)
        {
            TeachBLL tbll = t.GetComponent<TeachBLL>();
            ins = tbll;
            tbll.spriteBlack.alpha = 1 / 255f;
        }
    }

    /// <summary>
    /// Same as ShowTeach(group) but starts at the given step, so a group can begin partway through.
    /// </summary>
    public static void ShowTeach_AtStep(Enum_TeachGroup group, int step)
    {
        Transform t = null;
        if (ins != null)
        {
            t = ins.transform;
        }
        else
        {
            t = ConstTools.NewPrefab(Enum_PrefabName.TeachRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        }
        if (t != null)
        {
            TeachBLL tbll = t.GetComponent<TeachBLL>();
            if (tbll != null)
            {
                bool bSuccess = tbll.ShowTeach(group, step);
                if (bSuccess)
                {
                    tbll.ShowHideHand(false);
                    tbll.ShowHideBlack(false);
                }
            }
        }
    }

    /// <summary>
    /// Returns true when a matching step was found and dispatched. Returns false when a GiveMoney
    /// text is malformed, when no TeachInfo is active in the scene, or after the overlay ends
    /// itself because no TeachInfo matches; FindObjectsOfType only returns active objects.
    /// </summary>
    private bool ShowTeach(Enum_TeachGroup group, int step)
    {
        enumGroup = group;
        iCurrentStep = step;

        TeachInfo[] arrInfo = GameObject.FindObjectsOfType<TeachInfo>();
        if (arrInfo != null && arrInfo.Length > 0)
        {
            List<TeachInfo> list = new List<TeachInfo>();
            list.AddRange(arrInfo);

            // If several TeachInfo share a group and step, the first one found is used.
            TeachInfo target = list.FirstOrDefault(node => node.group == group && node.step == step);
            if (target != null)
            {
                enumTeachType = target.type;
                switch (target.type)
                {
                    case TeachInfo.TeachType.GiveMoney:
                        iGiveMoneyNum = target.iGiveMoneyNum;

                        // The text must contain exactly one '|'. For example, "A|B" with amount 50
                        // becomes "A\nB50": the amount follows the second part directly.
                        string[] arrStr = target.strGiveMoneyInfo.Split('|');
                        if (arrStr.Length != 2)
                        {
                            return false;
                        }
                        else
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append(arrStr[0]);
                            sb.Append("\n");
                            sb.Append(arrStr[1]);
                            sb.Append(target.iGiveMoneyNum);
                            // Coins are credited in NextStep, so only after OK is pressed.
                            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, sb.ToString(), NextStep);
                        }
                        break;
                    case TeachInfo.TeachType.Button:
                        // iBlackRate is on a 0..255 scale and 0 keeps the current rate; for
                        // example, 128 gives 128/255 ≈ 0.50.
                        if (target.iBlackRate != 0)
                        {
                            fCurBlackRate = (float)target.iBlackRate / 255f;
                        }

                        StartTween();
                        this.StartCoroutine(MoveButton(target));
                        break;
                    case TeachInfo.TeachType.Dialog:
                        MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, target.strGiveMoneyInfo, NextStep);
                        break;
                    case TeachInfo.TeachType.Button_3D:
                        ShowHide3DCamera(true);
                        // A 3D step hides the 2D mask and uses the 3D one instead; both advance
                        // paths switch the 2D mask back on.
                        spriteBlack.gameObject.SetActive(false);
                        StartTween_3D();
                        this.StartCoroutine(MoveButton_3D(target));
                        break;
                }
                return true;
            }
            else
            {
                SetbackButtons();
                // The overlay destroys itself immediately, so the sequence ends and the caller
                // gets false.
                Object.DestroyImmediate(this.gameObject);
            }
        }
        else
        {
        }
        return false;
    }

    /// <summary>
    /// Waits one second (the mask tween runs for 0.5 s), then moves a 2D target onto the overlay
    /// and places the hand and description.
    /// </summary>
    IEnumerator MoveButton(TeachInfo target)
    {
        yield return new WaitForSeconds(1.0f);

        ButtonInfo info = new ButtonInfo();
        info.objButton = target.gameObject;
        info.position = target.transform.position;
        info.transParent = target.transform.parent;
        // Recorded before reparenting, so SetbackButtons can restore the original parent and world
        // position.
        listButtons.Add(info);


        //映射新位置
        Vector3 screenPos = target.cameraSelf.WorldToScreenPoint(target.transform.position);
        // Maps through screen space: the point where the target's own camera draws it becomes the
        // matching world point for cameraSelf, so the object stays at the same screen position but
        // now sits under transNewParent; the depth of screenPos is carried over unchanged.
        Vector3 newWorldPos = cameraSelf.ScreenToWorldPoint(screenPos);

        target.transform.parent = transNewParent;
        target.transform.position = newWorldPos;

        // Switching off and on again makes OnDisable/OnEnable run again under the new parent.
        target.gameObject.SetActive(false);
        target.gameObject.SetActive(true);

        //新位置偏移值
        Vector3 offset = new Vector3();
        Vector3 rotate = new Vector3();
        switch (target.handType)
        {
            case TeachInfo.HandOffsetType.Base:
                // Base preset: the offset (88, -16, 0) is added to the target's local position,
                // and the hand is tilted 40 degrees about z.
                offset.Set(0 + 88, 0 - 16, 0);
                rotate.Set(0, 0, 0 + 40);
                break;
            case TeachInfo.HandOffsetType.PlayerSet:
                offset = target.v3HandOffset;
                rotate.x = target.v3HandRotate.x;
                rotate.y = target.v3HandRotate.y;
                rotate.z = target.v3HandRotate.z;
                break;
        }

        ShowHideHand(true);

        // For example, a target at local (100, 50, 0) with the Base preset puts the hand at (188,
        // 34, 0).
        offset += target.transform.localPosition;
        transHand.transform.localPosition = offset;

        // eulerAngles sets a world rotation, not one relative to the hand's parent.
        transHand.transform.eulerAngles = rotate;

        // Extra objects are projected from the target's camera, not from their own.
        if (target.objNeedShow != null && target.objNeedShow.Count > 0)
        {
            foreach (GameObject objOther in target.objNeedShow)
            {
                MoveObject(objOther, target.cameraSelf);
            }
        }

        // An empty description hides the label; otherwise it sits at the hand's local position
        // plus v2DescribeOffset, and z is left unchanged.
        if (target.strDescribe == string.Empty)
        {
            transDescribe.gameObject.SetActive(false);
        }
        else
        {
            transDescribe.gameObject.SetActive(true);
            labelDescribe.text = target.strDescribe;

            transDescribe.localPosition = transHand.localPosition;
            transDescribe.localPosition += new Vector3(target.v2DescribeOffset.x, target.v2DescribeOffset.y);
        }
    }

    /// <summary>
    /// Moves an extra object onto the overlay with the same screen-space mapping as MoveButton and
    /// records it in listButtons, so it is restored with the target.
    /// </summary>
    private void MoveObject(GameObject objOther, Camera cameraTarget)
    {
        ButtonInfo infoOther = new ButtonInfo();
        infoOther.objButton = objOther;
        infoOther.position = objOther.transform.position;
        infoOther.transParent = objOther.transform.parent;
        listButtons.Add(infoOther);

        //映射新位置
        Vector3 screenPosOther = cameraTarget.WorldToScreenPoint(objOther.transform.position);
        Vector3 newWorldPosOther = cameraSelf.ScreenToWorldPoint(screenPosOther);
        objOther.transform.parent = transNewParent;
        objOther.transform.position = newWorldPosOther;

        objOther.SetActive(false);
        objOther.SetActive(true);
    }

    /// <summary>
    /// 3D version of MoveButton: the target keeps its screen position and apparent orientation
    /// under cameraSelf_3D, while the hand is placed using the 2D overlay camera.
    /// </summary>
    IEnumerator MoveButton_3D(TeachInfo target)
    {
        yield return new WaitForSeconds(1.0f);

        ButtonInfo info = new ButtonInfo();
        info.objButton = target.gameObject;
        info.position = target.transform.position;
        info.transParent = target.transform.parent;
        listButtons.Add(info);

        //设置3D摄像机与2D摄像机的信息一致
        cameraSelf_3D.fieldOfView = target.cameraSelf.fieldOfView;
        cameraSelf_3D.rect = target.cameraSelf.rect;


        //映射新位置
        Vector3 posBase = target.transform.position;
        Vector3 screenPos = target.cameraSelf.WorldToScreenPoint(target.transform.position);
        Vector3 newWorldPos = cameraSelf_3D.ScreenToWorldPoint(screenPos);
        Vector3 newWorldPos_HandFor2D = cameraSelf.ScreenToWorldPoint(screenPos);


        // The tips of the target's up and forward axes go through the same mapping, so the
        // LookRotation below reproduces its on-screen orientation.
        Vector3 newUp = cameraSelf_3D.ScreenToWorldPoint(target.cameraSelf.WorldToScreenPoint(target.transform.position + target.transform.up));
        Vector3 newForward = cameraSelf_3D.ScreenToWorldPoint(target.cameraSelf.WorldToScreenPoint(target.transform.position + target.transform.forward));

        target.transform.parent = transNewParent;
        target.transform.position = newWorldPos;

        // The scale is saved before the active toggle and set again after it.
        Vector3 theOldScale = target.transform.localScale;


        target.gameObject.SetActive(false);
        target.gameObject.SetActive(true);

        target.transform.localScale = theOldScale;
        target.transform.rotation = Quaternion.LookRotation(newForward - target.transform.position, newUp - target.transform.position);

        //新位置偏移值
        Vector3 offset = new Vector3();
        Vector3 rotate = new Vector3();
        switch (target.handType)
        {
            case TeachInfo.HandOffsetType.Base:
                offset.Set(0 + 88, 0 - 16, 0);
                rotate.Set(0, 0, 0 + 40);
                break;
            case TeachInfo.HandOffsetType.PlayerSet:
                offset = target.v3HandOffset;
                rotate.x = target.v3HandRotate.x;
                rotate.y = target.v3HandRotate.y;
                rotate.z = target.v3HandRotate.z;
                break;
        }

        ShowHideHand(true);
        // The hand goes to the target's screen point as seen by the 2D overlay camera; local z is
        // then zeroed so it lies on the UI plane before the offset is added.
        transHand.transform.position = newWorldPos_HandFor2D;

        //手的z轴按ui逻辑来
        Vector3 posHand = transHand.transform.localPosition;
        posHand.z = 0;
        transHand.transform.localPosition = posHand;
        //手的x,y偏移
        transHand.transform.localPosition += offset;
        transHand.transform.eulerAngles = rotate;
    }

    /// <summary>
    /// Undoes the moves in reverse order, so an object recorded twice ends up with its earliest
    /// recorded parent and position. Also returns the mask rate to its base value.
    /// </summary>
    private void SetbackButtons()
    {
        fCurBlackRate = fBaseBlackRate;

        GameObject obj = null;
        for (int i = listButtons.Count - 1; i >= 0; i--)
        {
            obj = listButtons[i].objButton;
            //还原父物体
            if (listButtons[i].transParent != null)
            {
                obj.transform.parent = listButtons[i].transParent;
                obj.transform.position = listButtons[i].position;
                //还原ui
                bool active = obj.activeSelf;
                obj.SetActive(false);
                obj.SetActive(active);
            }
            else
            {
                Object.Destroy(obj);
            }
            listButtons.RemoveAt(i);
        }
    }

    /// <summary>
    /// Begin restarts the tween with a 0.5 s duration; from and to are then overwritten, so the
    /// mask fades from 0.1 to fCurBlackRate.
    /// </summary>
    private void ResetTween()
    {
        if (tweenAlpha != null)
        {
            tweenAlpha.enabled = false;
            TweenAlpha.Begin(tweenAlpha.gameObject, 0.5f, 0f);
            tweenAlpha.from = 0.1f;
            tweenAlpha.to = fCurBlackRate;
        }
    }

    private void StartTween()
    {
        ResetTween();
        tweenAlpha.enabled = true;
    }

    /// <summary>
    /// Same fade as StartTween, on the 3D mask, without first disabling the tween.
    /// </summary>
    private void StartTween_3D()
    {
        if (tweenAlpha_3D != null)
        {
            TweenAlpha.Begin(tweenAlpha_3D.gameObject, 0.5f, 0f);
            tweenAlpha_3D.from = 0.1f;
            tweenAlpha_3D.to = fCurBlackRate;
        }
    }

    private void ShowHideBlack(bool show)
    {
        // Shown is 170/255 ≈ 0.67 and hidden is 1/255. The colour is set directly, outside the
        // tween.
        float a = show ? 170f / 255f : 1 / 255f;
        Color c = spriteBlack.color;
        c.a = a;
        spriteBlack.color = c;
    }

    private void ShowHide3DCamera(bool show)
    {
        if (show)
        {
            obj_3D.SetActive(true);
        }
        else
        {
            obj_3D.SetActive(false);
        }
    }

    /// <summary>
    /// Hiding the hand also hides the description; showing the hand leaves the description to the
    /// caller.
    /// </summary>
    private void ShowHideHand(bool show)
    {
        transHand.gameObject.SetActive(show);
        if (!show)
        {
            transDescribe.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same as NextStep, except the next step is looked up one frame later by NextStep_NextUpdate_
    /// rather than inside this call.
    /// </summary>
    public void NextStep_AfterFrame()
    {
        switch (enumTeachType)
        {
            // A finished GiveMoney step credits its coins and redraws the coin display when
            // anchorRT exists.
            case TeachInfo.TeachType.GiveMoney:
                GodBLL.publicData.JinBi_Add(iGiveMoneyNum);
                if (GodBLL.ins.anchorRT != null)
                {
                    GodBLL.ins.anchorRT.DrawJinBi();
                }
                break;
        }

        iCurrentStep += 1;
        // Moved objects are restored before the next lookup, because that lookup may move others
        // or destroy the overlay.
        SetbackButtons();



        // Turns the 2D mask back on in case a Button_3D step hid it.
        if (!spriteBlack.gameObject.activeSelf)
        {
            spriteBlack.gameObject.SetActive(true);
        }
        ShowHideHand(false);
        ShowHideBlack(false);
        ShowHide3DCamera(false);

        StartCoroutine(NextStep_NextUpdate_(enumGroup, iCurrentStep));
    }
    /// <summary>
    /// Message-box callback and general advance: finishes the current step, restores the scene, and
    /// looks up the next step in this same call, which may destroy the overlay if no step matches.
    /// </summary>
    public void NextStep()
    {
        switch (enumTeachType)
        {
            case TeachInfo.TeachType.GiveMoney:
                GodBLL.publicData.JinBi_Add(iGiveMoneyNum);
                if (GodBLL.ins.anchorRT != null)
                {
                    GodBLL.ins.anchorRT.DrawJinBi();
                }
                break;
        }

        iCurrentStep += 1;
        SetbackButtons();



        if (!spriteBlack.gameObject.activeSelf)
        {
            spriteBlack.gameObject.SetActive(true);
        }
        ShowHideHand(false);
        ShowHideBlack(false);
        ShowHide3DCamera(false);

        this.ShowTeach(enumGroup, iCurrentStep);
    }

    /// <summary>
    /// yield return 1 waits one frame, then advances the live overlay; it does nothing if the
    /// overlay is gone by then.
    /// </summary>
    public static IEnumerator NextStep_NextUpdate()
    {
        yield return 1;
        if (ins != null)
        {
            ins.NextStep();
        }
    }

    /// <summary>
    /// After one frame, shows the step held in enumGroup and iCurrentStep at that moment.
    /// </summary>
    IEnumerator NextStep_NextUpdate_(Enum_TeachGroup group, int step)
    {
        yield return 1;
        this.ShowTeach(enumGroup, iCurrentStep);
    }

    /// <summary>
    /// Waits one frame, then starts the group at step 0 through the static entry point.
    /// </summary>
    public static IEnumerator NextStep_ShowTeach(Enum_TeachGroup group)
    {
        yield return 1;
        ShowTeach(group);
    }
}
