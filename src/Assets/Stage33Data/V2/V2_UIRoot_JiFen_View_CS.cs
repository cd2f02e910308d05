/*
 * Builds a points-ranking window filled with sample rows. Awake loads a shared background under
 * this object and wires its visible close button to DestroyMyself. Start then creates twenty row
 * prefabs under obj_Window and fills each one through the row component's two init methods.
 */
using UnityEngine;
using dradevan;
using dradevan.Tools;
using GameRanking;

/// <summary>
/// V2 --   积分排行界面 主界面
/// </summary>

public class V2_UIRoot_JiFen_View_CS : MonoBehaviour
{
    public GameObject obj_Window;

    private V2_UIRoot_BeiJing_CS beijing_2;
    private string strName = "V2_UIRoot_JiFen_View_Node";

    void Awake()
    {
        beijing_2 = GodBLL.ins.Load_Public_BackGround(2, transform);
        beijing_2.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.主题界面, true);
        beijing_2.SetButtonXVisible(true);
        beijing_2.Set_Button_X(DestroyMyself);
    }

    void Start()
    {
        Init_JiFen_Data();
    }

    public void Init_JiFen_Data()
    {
        Transform trans = null;
        for (int i = 0; i < 20; i++)
        {
            trans = ConstTools.LoadNewPrefab(strName, Enum_PrefabType.UI_V2, obj_Window.transform);
            trans.name = "jifen_" + i;
            // Rows stack downward 135 units apart, starting at y = 210: row 0 sits at 210 and row
            // 19 at 210 - 19*135 = -2355.
            trans.localPosition = new Vector3(-10f, 210 - i * 135, 0f);
            bool isMy = false;
            // Row index 4 (shown as rank 5) is flagged as the player's own entry, so the row
            // switches to its other background object.
            if (i == 4)
            {
                isMy = true;
            }
            string str_icon = string.Empty;
            // The icon background cycles through three names by i % 3; row 7, for example, gets
            // "icon_bg_1".
            string str_icon_bg = "icon_bg_" + i % 3;
            string str_name = "道具名称";
            V2_UIRoot_JiFen_View_Node_CS objData;
            objData = trans.GetComponent<V2_UIRoot_JiFen_View_Node_CS>();
            objData.Init_JiFen_Each(i + 1, "姓名" + (i + 1), (10000 + i).ToString(), isMy);
            objData.Init_Icon(str_icon, str_icon_bg, str_name + i);
        }
    }


    void Update()
    {

    }

    public void Click_GuiZe()
    {

    }

    public void DestroyMyself()
    {
        if (gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }
}
