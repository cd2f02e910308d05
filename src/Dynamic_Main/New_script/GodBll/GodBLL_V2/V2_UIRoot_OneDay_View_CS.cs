/*
 * Popup built on the shared background 2, whose X button destroys it immediately. Click_JiFen
 * opens the JiFen view off-screen and then fires the background's close action.
 */
using UnityEngine;
using dradevan.Tools;

public class V2_UIRoot_OneDay_View_CS : MonoBehaviour
{
    private V2_UIRoot_BeiJing_CS beijing_2;

    // Use this for initialization
    void Awake()
    {
        beijing_2 = GodBLL.ins.Load_Public_BackGround(2, transform);

        beijing_2.SetTittleEnum(V2_UIRoot_BeiJing_CS.EnumColorType.主题界面, true);
        beijing_2.Set_Button_X(DestroyMyself);
        beijing_2.SetButtonXVisible(true);
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Click_JiFen()
    {
        Transform tranNew = ConstTools.NewPrefab(Enum_PrefabName.V2_UIRoot_JiFen_View.ToString(),
            Enum_PrefabType.UI_V2, Enum_PoolName.UI.ToString());

        // The new view is placed at (5000, 5000), and this popup is closed only when the prefab
        // was created.
        if (tranNew)
        {
            tranNew.localPosition = new Vector3(5000, 5000, 0);

            beijing_2.Click_X();
        }
    }


    public void DestroyMyself()
    {
        if (gameObject)
        {
            GameObject.DestroyImmediate(gameObject);
        }
    }

}
