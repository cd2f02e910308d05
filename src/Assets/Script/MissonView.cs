/*
 * Runs a panel with mission and daily-login parts. On Start it finds the shared God and UI scene
 * objects and reads the mission count from GodBLL. The button handlers move between views through
 * Footprint_CS: opening the item panel records this view and hides it, and the back button
 * re-shows the view that Footprint_CS returns. JiangLi builds one login entry per row of
 * OneDayUiRoot.pos under objParent. It marks every entry before the saved login day as done.
 */
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class MissonView : MonoBehaviour
{
    private GameObject objGod;
    private GameObject objUI;
    private GameObject objPause ;
    public int iEnterType;//=0默认  1开始界面   2方块从左挤出来

    public  GameObject[] button;
    public GameObject[] Mark;
    MissionData mission;
    public UILabel[] labelMission;//任务成就ui
    GameObject[] objMission_bg;//任务奖励ui
    public GameObject objParent;

	// Use this for initialization
	void Start ()
    {
        //这里刷新任务列表
        objGod = GameObject.Find(Enum_PoolName.God.ToString()).gameObject;
        objUI =GameObject.Find(Enum_PoolName.UI.ToString()).gameObject;
        objPause = gameObject;
        Debug.Log("---这里刷新任务列表---------objGod: " + objGod + "  objUI: " + objUI + "  objPause: " + objPause);

        InitMissionData();
	}

    //初始化任务栏ui数据
    public void InitMissionData()
    {
        objMission_bg = new GameObject[3];
        string path = "accountMissionLine " + 1;
        GameObject item = Resources.Load("Prefabs/UI/" + path) as GameObject;
        int missionNum = GodBLL.missionData.iMissionNum;
        Debug.Log("len = " + missionNum);
    }
    //设置任务完成
    public void SetComplete(int index)
    {
        // index must be a valid position in Mark. This only ever turns a marker on and never hides
        // one again.
        Mark[index].SetActive(true);
    
    }

    public void ClickButton1()
    {
        Debug.Log("点击道具");

        Transform tran = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_new.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        // This view is recorded and hidden only when the item panel prefab was really created.
        if (tran)
        {
            ConstValue.iDaoJuState = 2;
            Footprint_CS.isOpenFoot = true;
            // PressIn must come before SetActive(false), so that a later Popup can hand this
            // object back and reactivate it.
            Footprint_CS.PressIn(gameObject);
            gameObject.SetActive(false);
        }
    }

    public void ClickButton3()
    {
    }
    public void ClickButton4()//返回
    {
        // The view closes only while Footprint_CS.isOpenFoot is set; otherwise the button does
        // nothing.
        if (Footprint_CS.isOpenFoot)
        {
            Footprint_CS.Popup().obj.SetActive(true);
            Footprint_CS.Clear();
            Destroy(this.gameObject);
        }
    }

    public void JiangLi()
    {
        GameObject item = Resources.Load("Prefabs/UI/dayLogin") as GameObject;
        int len = OneDayUiRoot.pos.GetLength(0);

        int day = 0;
        // The saved login day comes from PlayerPrefs. A missing or empty value counts as day 1,
        // and a non-numeric value makes int.Parse throw.
        string str = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeySavedLogin.ToString());
        if (string.IsNullOrEmpty(str))
        {
            day = 1;
        }
        else
        {
           day= int.Parse(str);
        }

        for (int i = 0; i < len; ++i)
        {
            GameObject obj = Instantiate(item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            // The parent is set before localPosition, so each pos row is placed relative to
            // objParent.
            obj.transform.parent = objParent.transform;
            obj.transform.name = "day " + (i+1);
            obj.transform.localPosition = new Vector3(OneDayUiRoot.pos[i, 0], OneDayUiRoot.pos[i, 1], 0);
            obj.transform.localScale = new Vector3(1, 1, 1);//初始化位置
            // Example: a saved day of 3 marks i = 0 and 1 (days 1 and 2) as "ok", and every entry
            // from day 3 on as "no".
            if (i < day -1 )
            {
                obj.transform.FindChild("ok").gameObject.SetActive(true);
                obj.transform.FindChild("no").gameObject.SetActive(false);
            }
            else
            {
                obj.transform.FindChild("ok").gameObject.SetActive(false);
                obj.transform.FindChild("no").gameObject.SetActive(true);
            }

            obj.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "第" + (i + 1) + "天";

            // The star effect under "no" is switched off on every entry, whether or not that entry
            // is done.
            obj.transform.FindChild("no/UI_liudongStar").gameObject.SetActive(false);

       
        }
    }

}
