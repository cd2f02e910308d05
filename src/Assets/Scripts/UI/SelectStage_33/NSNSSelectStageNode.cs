/*
 * Drives one stage node on the stage-select map. SetStageName must run first: it stores the stage
 * index and the NSNSSelectStageRoot_Dynamic root, which PreSelectStageEffect, StarFly and OnClick
 * read later. It turns the stage's star value into visible stars, a silver or gold placard, rating
 * badges and the tutorial hand. It then plays one-shot effects, consuming the static flags on
 * NSNSSelectStageRoot_Dynamic and clearing each one after use. StarFly_OneByOne queues star
 * reveals and fly-outs on TimeCounter, and each flight ends in OnStarMoveOver.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class NSNSSelectStageNode : MonoBehaviour
{
    //关卡信息
    public UILabel[] labelStageName;        //大Boss的标题
    public UISprite spriteEnemyIcon;        //大Boss的图片
    public UISprite spriteBackgroundIcon;   //玩家深渊背景的图片
    /// <summary>
    /// Assigned only by SetStageName; it stays null until then, so StarFly, OnClick and the
    /// highlight effects depend on that call having happened.
    /// </summary>
    private NSNSSelectStageRoot_Dynamic root;
    public GameObject objStarsParent;       //星星父物体
    
    public UISprite spriteLock;             //消耗星星解锁后的锁形象
    public GameObject objArrow;             //箭头
    public GameObject objBossBorder;        //大Boss标签
    public GameObject objNormalBorder;      //普通关卡标签
    /// <summary>
    /// Indexed by star slot 0..2; StarFly_OneByOne always walks three slots, so both star arrays
    /// need at least three entries.
    /// </summary>
    public GameObject[] listStar = new GameObject[3]; //星星
    public GameObject[] listStarShine = new GameObject[3];  //在关卡上闪来闪去的星星(已经拿到的关卡的星星)

    private bool bBossStage;     //这关是大Boss吗？

    private int iUnlockStars;        //使用几个星星来解锁本关卡

    public GameObject objPrime;
    public GameObject objAllStar;

    public GameObject objPingJi_S;
    public GameObject objZQDN_Prime;    //折扇的初级
    public GameObject objZQDN_PingJi_S; //折扇的S

    public UILabel[] labelPass;             //AN模式中的第几关为那啥的
    public GameObject[] abandon;            //被废弃的内容

    public UISprite spriteTeachText;        //新手引导的文本

    private string strBackgroundName;
    /// <summary>
    /// Stays -1 until SetStageName stores the stage; OnClick compares it with
    /// ConstValue.iStageIndexMax to decide whether the stage is locked.
    /// </summary>
    private int iStageIndexNode = -1;

    [HideInInspector]
    public NodeParent nodeParent;

    //卡牌相关
    public Animator actPaiZi;
    public Animator actJiangBei;
    public GameObject objGuadian_Yin;       //银卡
    public GameObject objGuadian_Jin;       //金卡

    private Transform transPaizi;

    //新手引导
    public GameObject objHand;

    void Start()
    {
    }

    /// <summary>
    /// 通过你自己的传入，来便利关卡，根据你所停留的关卡是否为三星或者不是
    /// 三星就是给设定特殊的按照精英的模式来搞
    /// 
    /// 判断如果是当前的是不是和最大的那一关卡相同
    /// 查看是否有新的三星或者是评级，做特殊的处理
    /// </summary>
    /// <param name="stage"></param>
    /// <param name="root_"></param>
    public void SetStageName(int stage, NSNSSelectStageRoot_Dynamic root_)
    {
        Enum_StageMode eStageMode = (Enum_StageMode)GodBLL.publicData.Get_StageType(stage);

        // Resets this node to a baseline (prime marker shown, every other badge hidden) before the
        // star value decides what to turn on.
        objAllStar.SetActive(false);
        objPrime.SetActive(true);
        objPingJi_S.SetActive(false);
        objStarsParent.SetActive(false);
        objZQDN_Prime.SetActive(false);
        objZQDN_PingJi_S.SetActive(false);

        // -1 means "no data": it is kept when either lookup throws, and both -1 and 0 take the
        // hidden-stars branch below.
        int iStarTemp = -1;
        bool iOtherMission = false;
        try
        {
            iStarTemp = GodBLL.ins.GetPrefab_StageStar(stage);
            iOtherMission = GodBLL.ins.Get_OtherMission_Stage(stage);
        }
        catch (System.Exception)
        {
            iStarTemp = -1;
        }

        iStageIndexNode = stage;
        root = root_;

        // With no stars, the star row and every abandon object are hidden and no placard is
        // loaded; SelectStageTeach and PreSelectStageEffect still run at the end.
        if (iStarTemp == -1 || iStarTemp == 0)
        {
            objStarsParent.SetActive(false);
            foreach (GameObject tt in abandon)
            {
                tt.SetActive(false);
            }
        }
        else if (labelStageName != null && root_ != null)
        {
            //设置sprite
            if(iStarTemp == 1 || iStarTemp == 2 || iStarTemp == 3)
            {
                listStar[0].SetActive(true);
                objStarsParent.SetActive(true);
            }
            if(iStarTemp == 2 || iStarTemp == 3)
            {
                listStar[1].SetActive(true);
            }
            if (iStarTemp == 3)
            {
                listStar[2].SetActive(true);

                objAllStar.SetActive(true);
                objPrime.SetActive(false);
            }

            //设置支持按照卡牌类型
            transPaizi = null;
            // Values 1, 2 and 9 load a placard under the silver anchor, 3 under the gold anchor,
            // and any other value loads none. The ZhiCheng animation is skipped only for stage 1
            // with value 9 while ConstValue.iStageIndex is 1.
            if (iStarTemp == 1
               || iStarTemp == 2
               || iStarTemp == 9) //银卡
            {
                transPaizi = ObjectManager.LoadPrefab("SelectStage", "Scene_AN_Paizi", objGuadian_Yin.transform);
                if(stage == 1 && iStarTemp == 9 && ConstValue.iStageIndex == 1)
                {
                    
                }
                else
                {
                    actPaiZi.Play("ZhiCheng");
                }
            }
            else if (iStarTemp == 3)  //金卡
            {
                transPaizi = ObjectManager.LoadPrefab("SelectStage", "Scene_AN_Paizi", objGuadian_Jin.transform);
            }
            if (transPaizi != null)
            {
                // The placard is snapped to its anchor's origin and labelled with the stage
                // number, so the prefab must carry a StagePaizi component.
                transPaizi.localPosition = Vector3.zero;
                transPaizi.localRotation = Quaternion.identity;
                transPaizi.GetComponent<StagePaizi>().labelPaizi.text = stage.ToString();
            }

            

            //设置评级S,D等级
            if(eStageMode == Enum_StageMode.普通关卡)
            {
                if (GodBLL.ins.IsPassWithS(stage))
                {
                    objPingJi_S.SetActive(true);
                }
            }
            else if(eStageMode == Enum_StageMode.答题模式)
            {
                if (GodBLL.ins.IsPassWithS(stage)) //S级
                {
                    objZQDN_PingJi_S.SetActive(true);
                }
                else //其他
                {
                    objZQDN_Prime.SetActive(true);
                }
            }
            else
            {
                ConstTools.LogError("那啥啥啥肯定是有问题的.");
            }

            //验证下图片对不对
            if (ConstValue.iStageIndexMax == stage)
            {
                if (iStarTemp != 9)
                {
                    Debug.LogError("那啥啥错了吗？");
                }
            }
            
            //大Boss关
            if (iStarTemp == 9)
            {
                objStarsParent.SetActive(false);
            }
        }
        else
        {
            Debug.Log("严重的错误！！.");
        }

        // Both run on every path, including the no-data and error branches.
        SelectStageTeach(stage);
        PreSelectStageEffect(stage);
    }

    /// <summary>
    /// 新手引导指向用户去找流年的关卡
    /// </summary>
    /// <param name="stage"></param>
    private void SelectStageTeach(int stage)
    {
        // The hand appears only on stage 1, and only while iStageIndexMax is at most 1; every
        // other node hides it.
        if (stage == 1
            && ConstValue.iStageIndexMax <= 1)
        {
            objHand.SetActive(true);
        }
        else
        {
            objHand.SetActive(false);
        }
    }

    /// <summary>
    /// 为新玩家打开一个关卡
    /// 为明星再创造一颗星星
    /// </summary>
    private void PreSelectStageEffect(int stage)
    {
        // While a TeachBLL instance exists, all highlights are skipped and the static flags are
        // left set, so they remain pending for a later call.
        if (TeachBLL.ins != null)
        {
            return;
        }

        //处理带星光闪烁的浏览器框
        if (ConstValue.iStageIndexMax == stage)
        {
            root.SetGuangxianMove(nodeParent);

            actPaiZi.Play("Baidong");

            Transform transGuangFu;
            transGuangFu = ObjectManager.LoadPrefab("SelectStage", "Eff_Role_xuanguang_guangfu", nodeParent.transform);
            transGuangFu.localPosition = Vector3.zero;
            transGuangFu.localRotation = Quaternion.identity;
        }

        // The flags are static and shared by every node; only the matching node consumes one and
        // clears it, so each effect plays once however many nodes are built.
        if (NSNSSelectStageRoot_Dynamic.bJustFinish 
            && ConstValue.iStageIndexMax == stage)
        {
            OpenNewStage();

            NSNSSelectStageRoot_Dynamic.bJustFinish = false;
        }

        // The rating and star flags key on iStageFinished, not iStageIndexMax, so they target the
        // stage just completed.
        if (NSNSSelectStageRoot_Dynamic.bNewPingJi
            && ConstValue.iStageFinished == stage)
        {
            NewPingJi();

            NSNSSelectStageRoot_Dynamic.bNewPingJi = false;
        }

        if (NSNSSelectStageRoot_Dynamic.bNewStar
            && ConstValue.iStageFinished == stage)
        {
            NewStar();

            NSNSSelectStageRoot_Dynamic.bNewStar = false;
        }
    }

    /// <summary>
    /// 开打一个新关卡，UI有高亮
    /// </summary>
    private void OpenNewStage()
    {
        actPaiZi.Play("TanChu");

        Transform transBao;
        transBao = ObjectManager.LoadPrefab("SelectStage", "Eff_Role_xuanguan_guangbao", nodeParent.transform);
        transBao.localPosition = Vector3.zero;
        transBao.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// 新的评级
    /// </summary>
    private void NewPingJi()
    {
        // Reads the mode again from the stored index; only Enum_StageMode.答题模式 plays the Luoxia
        // trophy animation.
        Enum_StageMode eStageMode = (Enum_StageMode)GodBLL.publicData.Get_StageType(iStageIndexNode);
        if (eStageMode == Enum_StageMode.答题模式)
        {
            actJiangBei.Play("Luoxia");
        }
    }

    /// <summary>
    /// 新的星星
    /// </summary>
    private void NewStar()
    {
        // Shines the slots from the old count up to, but not including, the new count. For
        // example, old 1 and new 3 light listStarShine[1] and [2]. Both counts must stay within
        // 0..3.
        for (int ii = NSNSSelectStageRoot_Dynamic.iNumOldStar; ii < NSNSSelectStageRoot_Dynamic.iNumNewStar; ii++)
        {
            listStarShine[ii].SetActive(true);
        }
    }

    /// <summary>
    /// 按下关卡的星星，那么星星会飞
    /// </summary>
    /// <param name="index">第几个星星飞</param>
    public void StarFly(int index)
    {
        // An out-of-range index returns silently without loading anything.
        if (index < 0 || index >= listStar.Length)
        {
            return;
        }
        Transform transStarMove_Prefab = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarMove",
                                                                  root.transStarMoveParent);

        //如果Load出来的东西还存在
        if (transStarMove_Prefab != null)
        {
            //设置关卡上的星星表的初始位置，并转换为屏幕上的坐标
            var local = listStar[index].transform.position;
            // The star's world position is projected to screen through camera3D, then back through
            // cameraDrag, so the effect appears over the star in the other camera's space. Z is
            // zeroed first in world and then in local space.
            var v = root.camera3D.WorldToScreenPoint(local);

            //星星的位置设置为关卡发射处的屏幕位置
            Vector3 pos = root.cameraDrag.ScreenToWorldPoint(v);
            pos.z = 0.0f;
            transStarMove_Prefab.position = pos;

            //修正星星的z轴为0
            Vector3 temp = transStarMove_Prefab.localPosition;
            temp.z = 0;
            transStarMove_Prefab.localPosition = temp;

            //关卡的星星比例都是1不变
            transStarMove_Prefab.localScale = Vector3.one;
            iTweenTools tt = transStarMove_Prefab.GetComponent<iTweenTools>();
            if (tt != null)
            {
                // The tween moves in world space (isLocal false) toward transStarTarget and calls
                // OnStarMoveOver when it arrives.
                tt.v3Move = root.transStarTarget.position;
                tt.isLocal = false;

                //星星移动结束后的回调
                tt.OnMoveOver = OnStarMoveOver;
                tt.Run();
            }
        }
    }

    /// <summary>
    /// Overload for TimeCounter callbacks; the first item must be a boxed int, otherwise the cast
    /// throws.
    /// </summary>
    public void StarFly(List<object> something)
    {
        StarFly((int)something[0]);
    }

    private void OnStarMoveOver(Transform trans)
    {
        // A burst is spawned at the arrived star's local position under the same parent, then the
        // flying star goes back to the pool.
        Transform transStarBomb = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarBomb", trans.parent);
        if (transStarBomb != null)
        {
            transStarBomb.localPosition = trans.localPosition;
            transStarBomb.localScale = Vector3.one;

        }

        ObjectManager.Destroy(root.poolName, trans);
    }

    private void OnStarShinning(List<object> something)
    {
        // The first item must be a Transform of a listStar entry. The star is re-enabled here
        // because StarFly_OneByOne hid it while scheduling, and a burst is placed on it.
        Transform trans = (Transform) something[0];
        trans.gameObject.SetActive(true);

        Transform transStarBomb = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarBomb", trans.parent);
        if (transStarBomb != null)
        {
            transStarBomb.localPosition = trans.localPosition;
            transStarBomb.localScale = Vector3.one;
            Vector3 localPosition = transStarBomb.localPosition;
            localPosition.z = 0;
            transStarBomb.localPosition = localPosition;
        }
    }

    /// <summary>
    /// 这些星星分别排开一个跟着一个走
    /// </summary>
    public float StarFly_OneByOne(float fTimeBlowOut, float fTimeFly)
    {
        // Each new star gets a shine at fTime, then a flight fTimeBlowOut later, and the next star
        // starts fTimeFly after that. For example, with blowOut 0.2, fly 0.5 and stars 0 and 2
        // new: star 0 shines at 0.1 and flies at 0.3, star 2 shines at 0.8 and flies at 1.0, and
        // the method returns 1.5.
        float fTime = .1f;
        //初始化边框为全关闭
        InitBorder();

        //如果所有的星星都是已经点亮的
        //说明不是新拿到的 为false
        bool bAllStarNoNew = true;

        for (int ii = 0; ii < 3; ii++)
        {
            //如果这个星星是新拿到的
            if (ConstValue.arrNewStars[ii])
            {
                bAllStarNoNew = false;

                List<object> listObject = new List<object>();
                listObject.Add(listStar[ii].transform);
                TimeCounter.AddTimeData(fTime, OnStarShinning, listObject, false);
                fTime += fTimeBlowOut;

                // The star is hidden immediately and reappears when its OnStarShinning slot fires.
                listStar[ii].SetActive(false);

                List<object> listPara = new List<object>();
                listPara.Add(ii);
                TimeCounter.AddTimeData(fTime, StarFly, listPara, false);
                fTime += fTimeFly;
                // Each flag is cleared as it is scheduled, so a second call finds nothing new and
                // schedules nothing.
                ConstValue.arrNewStars[ii] = false;
            }
        }

        //如果有新拿到星星
        if (!bAllStarNoNew && fTime > fTimeFly)
        {
            TimeCounter.AddTimeData(fTime - fTimeFly, ResetBorder, null, false);
        }
        else
        {
            ResetBorder();
        }

        return fTime;
    }

    private void ResetBorder(List<object> nothing)
    {
        ResetBorder();
    }

    private void ResetBorder()
    {
    }

    private void InitBorder()
    {
        objBossBorder.SetActive(false);
        objNormalBorder.SetActive(false);
    }

    /// <summary>
    /// 点击关卡
    /// </summary>
    public void OnClick()
    {
        Debug.Log("当前总星数=" + ConstValue.starGetAll);

        //新手引导
        if (objHand.activeSelf)
        {
            objHand.SetActive(false);
        }

        //如果现有的星星不满足解锁本关卡
        int iNeedStarNumber = 0;
        if (ConstValue.starGetAll < iNeedStarNumber)
        {
            Transform transPrefabTemp = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "该关卡需要" + iNeedStarNumber + "个星星开启\n当星星不足时\n可以重新进行不足三星的关卡", null, null);
            MessageBox.SetMessageBox_2(transPrefabTemp,
                                       MessageBox.Enum_Word_Type.立即前往,
                                       MessageBox.Enum_Word_Type.返回,
                                       MessageBox.Enum_Word_Type.左键背景_1,
                                       MessageBox.Enum_Word_Type.右键背景_1);
        }
        else
        {
            //停留到正常范围关卡，一般从战斗到正常关卡的询问
            if (iStageIndexNode > ConstValue.iStageIndexMax)
            {
                root.SelectStage_02.GetComponent<StageInput>().popWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "解锁本关卡需完成上一关卡", null, null);
            }
            else
            {
                root.ClickStage(iStageIndexNode);

                //如果是新手引导的话
                if(TeachBLL.ins != null)
                {
                    TeachBLL.ins.NextStep();
                }
            }
        }
    }

    private void OnPress(bool bPress)
    {
    }

    public void UnPress()
    {
    }

    /// <summary>
    /// Takes the same List&lt;object&gt; parameter shape as the TimeCounter callbacks above and
    /// ignores it.
    /// </summary>
    private void UnlockStage(List<object> nothing)
    {
        UnlockStage();
    }

    private void UnlockStage()
    {
        //解锁
        if (spriteLock != null)
        {
            // Unlocking plays the lock sprite's UISpriteAnimation, with pixelPerfect turned off so
            // the sprite size is kept.
            UISpriteAnimation spriteAnimation = spriteLock.GetComponent<UISpriteAnimation>();
            if (spriteAnimation != null)
            {
                spriteAnimation.pixelPerfect = false;
                spriteAnimation.enabled = true;
            }
        }
    }

    private void PayForUnlock_(List<object> nothing)
    {
    }

    private void PayForUnlockStage(List<object> nothing, Enum_PayResult result)
    {
        // Only Enum_PayResult.Success unlocks; any other result leaves the lock as it is.
        if (result == Enum_PayResult.Success)
        {
            UnlockStage();
        }
    }

    /// <summary>
    /// 自动解锁关卡
    /// </summary>
    public void AutoUnlockStage()
    {
    }
}
