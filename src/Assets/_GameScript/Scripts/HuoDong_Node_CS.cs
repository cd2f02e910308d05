/*
 * Each activity row prefab carries one child per known activity. DelNode_Except keeps the child
 * named after the given id, fills its date label, reports its collider height and destroys every
 * other child. Click_NewView routes by the stored id: 103 enters stage selection or the tutorial,
 * 104 starts the key gift purchase through the owning root, 105 opens the wheel, 106 enters happy
 * endless mode, and 107 opens the shop. Happy endless mode chains a tutorial check, a login check
 * with optional login, and a data request whose refresh delegate creates the view and clears the
 * other UI.
 */
using UnityEngine;
using static SomeCode;
using dradevan.Tools;

using Debug = dradevan.Tools.Debug;

public class HuoDong_Node_CS : MonoBehaviour
{
    /// <summary>
    /// 节点 ： 换装币十倍，连续6次，活动世界
    /// </summary>
    public GameObject[] obj_node;

    /// <summary>
    /// 节点 ： 7天，7天，7天
    /// </summary>
    public UILabel[] label_qixian;

    /// <summary>
    /// 当前活动
    /// </summary>
    private int index;

    private HuoDongUiRoot_CS huodong;

    /// <summary>
    /// 当前点击的活动ID
    /// </summary>
    private int ID;

    /// <summary>
    /// 钥匙就爱你去活动
    /// </summary>
    public GameObject objKey;

    void Start()
    {
    }

    public void Click_Key()
    {
        // huodong is only set in DelNode_Except, which must therefore run before this click.
        huodong.Click_GouMai();

    }

    public void DelNode_Except(HuoDongUiRoot_CS huodong, int ID, ref int h)
    {
        this.huodong = huodong;


        if (obj_node != null)
        {
            for (int i = this.obj_node.Length - 1; i >= 0; i--)
            {
                // Children are matched by name against the id text, so id 105 keeps the child
                // named "105". label_qixian[i] must line up with obj_node[i].
                if (this.obj_node[i].name.Equals(ID.ToString()))
                {
                    index = i;
                    this.obj_node[i].SetActive(true);

                    // -1 means no time entry was found. Any other value indexes both the start and
                    // the end date arrays.
                    int count_ser = Active_Data_Static.ins.GetList_ser(ID);
                    if (count_ser != -1)
                    {

                        // The label reads month.day-month.day, so a start of March 5 and an end of
                        // March 12 gives "3.5-3.12".
                        label_qixian[i].text = Active_Data_Static.ins.dateTime_start_active[count_ser].Month + "." + Active_Data_Static.ins.dateTime_start_active[count_ser].Day
                            + "-"
                            + Active_Data_Static.ins.dateTime_end_active[count_ser].Month + "." + Active_Data_Static.ins.dateTime_end_active[count_ser].Day;
                    }
                    else
                    {
                        Debug.LogError(ID + ">>>活动时间错误>>>>>>>>>>>>>>>>>");
                    }

                    // The kept child must have a BoxCollider. Its height is truncated to int and
                    // returned through h.
                    h = (int)this.obj_node[i].transform.GetComponent<BoxCollider>().size.y;

                    this.ID = ID;

                    Debug.Log(ID + ">>>>>>>>>>>>>>>>>>>>" + h);
                }
                else
                {
                    GameObject.DestroyImmediate(this.obj_node[i]);
                }
            }
        }
    }

    #region 活动界面不入栈

    /// <summary>
    /// 换界面
    /// </summary>
    public void Click_NewView()
    {
        Debug.Log(this.ID + ">>>>>>>>>>>>>点击的box>>>>>>>");

        Transform oneView = null;

        switch (this.ID)
        {
            case 103:
                //进入活动的关卡模式
                Enter_SelectStage();
                break;
            case 104:
                //钥匙礼包，启动计费二次确认界面
                this.huodong.Click_GouMai();

                break;
            case 105:
                //转盘
                oneView = ChangeView.ShowView(Enum_PrefabName.V2_UIRoot_ZhuanPan_View.ToString(), Enum_PrefabType.UI_V2, null, null, null);
                break;
            case 106:
                Click_HuanLeWuJin();
                break;
            case 107:
                Enter_Shop();
                break;
        }

        // Only the wheel case sets oneView, so only that route destroys the root and this row. The
        // other routes handle their own UI clearing.
        if (oneView != null)
        {
            //销毁总界面
            if (this.huodong != null && this.huodong.gameObject)
            {
                GameObject.Destroy(this.huodong.gameObject);
            }

            //销毁自己
            if (this.gameObject)
            {
                GameObject.Destroy(this.gameObject);
            }
        }
    }

    #endregion

    private void Enter_Shop()
    {
        string pName = Enum_PrefabName.V2_UIRoot_Shop_View.ToString();

        Transform one = ChangeView.ShowView(pName,
            Enum_PrefabType.UI_V2, null, null, null);

        if (one)
        {
            V2_UIRoot_Shop_View_CS p = one.GetComponent<V2_UIRoot_Shop_View_CS>();
            // When the shop view is destroyed, the main menu is reloaded.
            p.OnCallBackDestroy = this.LoadMain_After_Turn;

            // All other UI is cleared except the shop view.
            GodBLL.ins.ClearUI_NoAll(pName);
        }
    }

    private void LoadMain_After_Turn()
    {
        GodBLL.ins.LoadMainMenu();
    }

    #region 进入欢乐无尽模式

    public void Click_HuanLeWuJin()
    {
        // A non-positive iStageIndexMax blocks entry with a prompt to finish the tutorial first.
        if (ConstValue.iStageIndexMax <= 0)
        {
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "请先完成教学，再进入欢乐无尽模式");
            return;
        }

        if (AndroidNetSDK.IsLogin())
        {
            GetHappyEndlessData();
        }
        else
        {
            // Login runs when the player confirms the yes/no box.
            Transform one = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "登陆后才能进入欢乐无尽模式，是否登陆？", Login);

            MessageBox.SetMessageBox_2(one, MessageBox.Enum_Word_Type.是, MessageBox.Enum_Word_Type.否_灰色, MessageBox.Enum_Word_Type.None, MessageBox.Enum_Word_Type.右键背景_2);
        }
    }

    void Login()
    {
        // GetHappyEndlessData runs once login completes.
        AndroidNetSDK.Step01_Login(GetHappyEndlessData);
    }

    void GetHappyEndlessData()
    {
        // The delegate is registered before the request so that it is already in place when the
        // data arrives.
        NetEvent.AddDelegate_RefreshData(Enter_HappyEndless);

        NetEvent.Action1007_HappyEndlessData(true);
    }

    void Enter_HappyEndless()
    {
        //创建新界面
        Transform one = ConstTools.NewPrefab("HuanLeWuJin_View", Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        if (one)
        {
            GodBLL.ins.ClearUI_NoAll("HuanLeWuJin_View");
        }
    }

    #endregion

    private void Enter_SelectStage()
    {
        Debug.Log("先处理教学关的情况");
        // Stage index 0 starts the tutorial in normal mode, clears all UI and skips stage
        // selection.
        if (ConstValue.iStageIndex == 0)
        {
            ConstValue.enumLoadStageMode = Enum_StageMode.普通关卡;
            SelectStageRoot.OnEnterTeach();

            GodBLL.ins.ClearUI();

            return;
        }

        Transform one = ConstTools.NewPrefab(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(),
            Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        if (one)
        {
            GodBLL.ins.ClearUI_NoAll(Enum_PrefabName.NSNS109_SelectStageRoot.ToString());
        }
    }

    /// <summary>
    /// 删除指定名称的节点
    /// </summary>
    /// <param name="strIndex"></param>
    public void DelNode(string strIndex)
    {
        if (obj_node != null)
        {
            for (int i = this.obj_node.Length - 1; i >= 0; i--)
            {
                if (this.obj_node[i].name.Equals(strIndex))
                {
                    GameObject.DestroyImmediate(this.obj_node[i]);
                    // Only the last matching child is destroyed, because the loop stops at the
                    // first match.
                    break;
                }
            }
        }
    }
}
