/*
 * Fills a panel with one text row per column of the current stage's reward data, plus a final
 * energy-bean count row. Start looks up ConstValue.iStageIndex in the stage reward table and
 * builds the rows. Click_X removes the panel at once.
 */
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class V2_UIRoot_Temp_View_CS : MonoBehaviour
{
    public GameObject objParent;

    private string[] str = new string[]{ "关卡ID: ", "界面显示ID: ", "特殊奖励对应: ", "权重: ", "奖励个数: ", "三星分数: ", "三星奖励: ",
    "二星分数: ", "二星奖励: ","一星分数: ", "一星奖励: ","星级限制: ", "时间限制: ", "关卡描述: ","普通关卡类型: ", "前置关卡ID: ", "后置关卡ID: ","推荐冲客: " };
    public void Click_X()
    {
        if (gameObject)
        {
            // DestroyImmediate removes the object in this frame rather than at the end of it.
            GameObject.DestroyImmediate(gameObject);
        }
    }
	// Use this for initialization
	void Start () {

        //**************奖励  常规
        for (int i = 0; i < GodBLL.publicData.List_JiangLi_Stage.Count; i++)
        {
            // The key never changes between passes, so the loop only decides whether a lookup
            // happens at all: an empty table builds nothing, and a found key builds the rows and
            // returns on the first pass.
            StageStar_Node pNode = null;
            if (GodBLL.publicData.List_JiangLi_Stage.TryGetValue(ConstValue.iStageIndex, out pNode))
            {
                int len = pNode.strStageStarData.Length;
                Debug.Log("len = " + len);
                // One extra row is added past the data columns for the energy-bean count. For
                // example, 18 data columns give 19 rows.
                len++;
                for (int k1 = 0; k1 < len; k1++)
                {
                    Transform prefabTransform = ConstTools.LoadNewPrefab("V2_Text_Temp", Enum_PrefabType.UI_V2, objParent.transform);
                    // Rows stack downward 35 units apart from y = 120. Row 0 sits at 120 and row 3
                    // at 15.
                    prefabTransform.localPosition = new Vector3(-170, 120-k1 *35, 0);
                    prefabTransform.name = "temp_" + k1;
                    if (k1 == len - 1)
                    {
                        prefabTransform.GetComponent<UILabel>().text = "能量豆: " + ConstValue.i_NengLiangDou_Num;
                    }
                    else if (pNode.strStageStarData[k1].Equals("k"))
                    {
                        prefabTransform.GetComponent<UILabel>().text = str[k1] + "无数据";
                    }
                    else
                    {
                        prefabTransform.GetComponent<UILabel>().text = str[k1] + pNode.strStageStarData[k1];
                    }
                }
                return;
            }
        }
    }

}
