/*
 * Drives the results screen for the endless happy mode. InitData_AccountHuanLe fills the labels
 * and adjusts try counts. Start then uploads the stored score, multiplier and distance, so
 * InitData must run first or zeros are sent. The server reply refreshes the total points label.
 * The buttons return to the main menu, open the shop after a data request, or spend a ticket and
 * reload the mode through PlayAgain.
 */
using UnityEngine;  
using PathologicalGames;
using dradevan.Tools;


/// <summary>
/// 欢乐无尽。结算页面。
/// </summary>
public class GameAccountUiRoot_HuanLe_CS : MonoBehaviour  
{ 
    public UILabel label_point;     // 总积分。
    public UILabel label_point_curr;// 当局的得分。
    public UILabel label_beishu;    // 当局积分的倍数。
    public UILabel label_times;     // 重玩次数。


    #region 第一次打开结算ui 时。数据层面的赋值。

    // 当局的积分。
    int i_point_curr;

    // 当局的距离。
    int i_distance;

    // 当局的倍数。
    float f_beishu;


    int i_times_curr;
    int i_times_max = 3;

    void Start()
    {
        // 发包告诉服务器你本次分数是多少， 倍数是多少。服务器自己计算。然后返回。
        Net_UploadPoint();

    }


    // 别人告诉我分数。 并进行初始化。
    public void InitData_AccountHuanLe(int i_point_curr, float f_beishu,  int i_distance)
    {
        this.i_point_curr = i_point_curr;
        this.f_beishu = f_beishu;
        this.i_distance = i_distance;

        label_point_curr.text = i_point_curr.ToString();
        // A multiplier of 1.5 displays as *1.5.
        label_beishu.text = "*" + f_beishu;


        RefreshTimes_HuanLe();
        // This total is shown before the upload answers, and Callback_OnRefreshHappyPoint redraws
        // it once the server returns.
        label_point.text = GodBLL.publicData.attrHappyPoint.ToString();



        dradevan.Tools.Debug.LogError("当前冲客---"+GodBLL.formType_NSNS);


        int n1 = 0, n2 = 0;
        Active_Data_Static.ins.GetActive_JiangLi_FormType(GodBLL.formType_NSNS,
                                                          ref n1, ref n2);
        // A zero in either reward value counts as no activity, and then the try count drops only
        // when the form is not yet unlocked. With an activity, for example n1 5 and n2 2, the try
        // count always drops.
        if (n1 == 0 || n2 == 0)
        {
            // 没有冲客活动。 则处理减去试用次数信息。
            bool isHave = GodBLL.IsHaveChongKe(GodBLL.formType_NSNS);

            dradevan.Tools.Debug.LogError("当前冲客---" + GodBLL.formType_NSNS + "  是否解锁:" + isHave);
            if (isHave)
            {
                // 解锁了，，       无脑处理

            }else
            {
                // 没有解锁，    则减少试用次数信息。
                Active_Data_Static.ins.Cut_Try_Times(GodBLL.formType_NSNS); 
            }

        }
        else
        {
            // 有冲客活动。则减少试用次数信息。       
            Active_Data_Static.ins.Cut_Try_Times(GodBLL.formType_NSNS);

        }
    }

    #endregion

    #region ui点击处理

    // 回主界面。
    public void Click_Main()
    {
		// The flag and the bottom-view choice are set before the return call, so they are already
		// in place when it runs.
		dradevan.Tools.ConstValue.isAccountBack = true;
        GodBLL.viewButtom = Enum_viewButtom.DouShi;
        GodBLL.ins.OtherViewReturnMianMenu();

        DestroyMyself();

    }

    // 点击了礼包
    public void Click_LiBao()
    {
        GodBLL.publicData.Click_LiBao_Push(Read_Data_33.Enum_ID_LiBao.超值大礼包);
    }

    // 刷新次数
    void RefreshTimes_HuanLe()
    {
        i_times_curr = GodBLL.publicData.attrHappyEndlessTime;
        i_times_max = GodBLL.publicData.attrHappyEndlessMaxTime;

        // The starting max of 3 is always replaced here by attrHappyEndlessMaxTime, and the label
        // shows remaining over maximum, so 2 tries left of 3 gives 2/3.
        label_times.text = i_times_curr + "/" + i_times_max;

    }

    // 再来一次。
    public void Click_Once()
    {
        // 如果次数够，则继续玩一局。 否则弹窗提示您次数不够用了。

        if (GodBLL.publicData.attrHappyEndlessTime > 0)
        {
            // 发包向服务器告知。。 然后。服务器回调我客户端的处理方法。 

            // 数量消耗为0->数量消耗为1 服务器默认做的处理。。  
            NetEvent.Action1010_HappyEndless_UseItem(GameRanking.Pack.Request1010Pack.EnumOptType.UseTicket, PlayAgain);
        }
        else
        {
            // Without a live NetEvent instance the refusal message is skipped and the click does
            // nothing.
            if (NetEvent.ins != null)
            {
                // 拒绝信息--》 次数不够。
                NetEvent.ins.ShowMessage_EnterTimeNotEnought();
            }
            
        }
    }
    void PlayAgain()
    {
        string strPrefabPath = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);
        GameObject obj_BigLoading = Resources.Load(strPrefabPath) as GameObject;
        // If the loading prefab cannot be loaded, nothing happens and this screen stays open.
        if (obj_BigLoading)
        {
            Transform t = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(obj_BigLoading.transform);

            // Touch input and the stage mode are set while the loading screen is up, and only then
            // is this screen destroyed.
            ConstValue.isScreenTouch = false;

            ConstValue.enumLoadStageMode = Enum_StageMode.欢乐无尽;
            ConstValue.SetStageMode(Enum_StageMode.欢乐无尽);

            DestroyMyself();
        }
    }

    // 销毁自己。
    void DestroyMyself()
    {
        // The Unity object check skips the destroy when the object is already gone.
        if (gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }



    // 点击了兑换的时候。
    public void Click_DuiHuan()
    { }

    // 点击了商店按钮。
    public void Click_ShangDian()
    {
        // 通信。 向服务器拿数据。。
        NetEvent.Action1012_HappyEndlessJiangPinData(ShowView_JiangPin);
    }

    // 服务器数据回来了。 则展示页面。
    void ShowView_JiangPin()
    {
        string strPrefabPath = "HuanLe_ShangDian_View";

        // 拿到一个预制体。
        Transform t = ConstTools.LoadNewPrefab(strPrefabPath, Enum_PrefabType.UI, GodBLL.ins.objUi.transform);

        // 隐形。
        t.localPosition = new Vector3(6000, -6000, 0);
    }


    #endregion


    #region 网络通信上传分数得到数据库记录
    // 上传分数。
    public void Net_UploadPoint()
    {
        NetEvent.Action1008_HappyEndless_UploadPoint(i_point_curr, f_beishu, i_distance,
                                                     Callback_OnRefreshHappyPoint);
    }

    // 刷新分数记录。
    void Callback_OnRefreshHappyPoint()
    {
        label_point.text = GodBLL.publicData.attrHappyPoint.ToString();

    }
    #endregion

}
