/*
 * Builds the activity list by loading one node prefab under objView_1 for each server activity id
 * and letting each node strip itself down to that activity, then asks the grid to reposition.
 * RefreshPos clears existing children first, so it can run again, for example through CallBack_QMX
 * after a purchase, without duplicating rows. It closes the view when the list is empty. Closing
 * goes through DsstroyMyself, which runs OnNextStep once and clears it before destroying the
 * object.
 */
using UnityEngine;

using static SomeCode;
using dradevan.Tools;

public class HuoDongUiRoot_CS : MonoBehaviour
{
    /// <summary>
    /// 活动View
    /// </summary>
    public GameObject objView_1;

    /// <summary>
    /// 钥匙礼包
    /// </summary>
    public GameObject objKeyLB;

    private bool isSetting = false;

    // 多想活动界面
    public UIGrid grid;
    public UIScrollBar bar;

    void Start()
    {


        // The key gift object is shown when either activity 103 or 107 exists.
        if (Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_103) || 
            Active_Data_Static.ins.IsHaveActivity_Data(ActivityData.EActivityID.E_ACTIVITY_ID_107))
        {
            objKeyLB.SetActive(true);
        }
        else
        {
            objKeyLB.SetActive(false);
        }
        objView_1.SetActive(true);

        RefreshPos();
    }

    /// <summary>
    /// DsstroyMyself ignores the bool returned by this delegate.
    /// </summary>
    public delegate bool NextStep();
    public NextStep OnNextStep;

    void OnDestroy()
    {
        if (bar != null)
            bar.value = 0;
        dradevan.Tools.Debug.Log("===销毁对象活动界面===");
    }

    public void RefreshPos()
    {
        // The scroll bar is set back to 0 before the list is rebuilt.
        bar.value = 0;
        Clear();
        dradevan.Tools.Debug.Log("AndroidManager.isHaveNetSDK: "+ AndroidManager.isHaveNetSDK);

        string luaPath = "V2_HuoDong_View_Node";
        for (int i = 0; i < Active_Data_Static.ins.List_Active_ser.Count; i++)
        {
            Transform one = ConstTools.LoadNewPrefab(luaPath, Enum_PrefabType.UI_V2, this.objView_1.transform);
            // This name is overwritten after setup. The final name is the zero-padded index, so
            // i=3 gives "03".
            one.name = Active_Data_Static.ins.List_Active_ser[i] + "";
            int h = 0;
            one.GetComponent<HuoDong_Node_CS>().DelNode_Except(this, Active_Data_Static.ins.List_Active_ser[i], ref h);
            one.localScale = Vector3.one;   // 不设置会Bug要命
            one.name = "" + i.ToString("00");
        }

        // An empty activity list closes the view, which also fires OnNextStep.
        if (Active_Data_Static.ins.List_Active_ser.Count == 0)
        {
            DsstroyMyself();
        }

        //确保UI正确排序
        if (grid != null)
        {
            // repositionNow asks the grid to lay out the newly added rows.
            grid.repositionNow = true;
        }
    }

    private void Clear()
    {
        #region -- 通过删除子对象 --

        if (objView_1 != null)
        {
            // Children are walked from the last index down because DestroyImmediate removes each
            // child at once and shifts the later ones.
            for (int i = objView_1.transform.childCount - 1; i >= 0; i--)
            {
                GameObject.DestroyImmediate(objView_1.transform.GetChild(i).gameObject);
            }
        }


        #endregion
    }


    public void SetType(bool isSetting)
    {
        this.isSetting = isSetting;
    }



    public void ClickBack()
    {
        DsstroyMyself();

    }

    /// <summary>
    /// 测试活动界面
    /// </summary>
    public void Click_HuoDongReWu()
    {
        dradevan.Tools.Debug.Log("点击活动任务");

        //替换对象池对象
        Transform newView = ConstTools.NewPrefab(Enum_PrefabName.V2_ActiveModel.ToString(),
            Enum_PrefabType.UI_V2, Enum_PoolName.UI.ToString());

        // The current view is destroyed after the replacement prefab has been created.
        GameObject.Destroy(this.gameObject);
    }
    #region 点击返回销毁自己

    private void DsstroyMyself()
    {
        if (OnNextStep != null)
        {
            OnNextStep();
            // The delegate is cleared after one call, so a second close does not run it again.
            OnNextStep = null;
        }

        // Unity's bool check on the object is false once it has been destroyed.
        if (this.gameObject)
        {
            GameObject.Destroy(this.gameObject);
        }

    }

    #endregion

    #region 点击购买全明星时光礼包----购买成功刷新

    public void Click_GouMai()
    {
        // CallBack_QMX is set as the refresh callback so that a successful purchase rebuilds the
        // list.
        PayALL.OnCallBack_Refresh = CallBack_QMX;
        GodBLL.publicData.Click_LiBao_Push(Read_Data_33.Enum_ID_LiBao.全明星冲客);
    }

    private void CallBack_QMX()
    {
        RefreshPos();
    }

    #endregion
}
