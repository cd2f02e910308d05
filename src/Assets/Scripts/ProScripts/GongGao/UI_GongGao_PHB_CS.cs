/*
 * Shows a ranking number over a shared background frame and closes both on exit.
 * InitData_GongGao_PHB must run before Click_Go or Click_X, because both of them use the
 * background it stores.
 */
using UnityEngine;

public class UI_GongGao_PHB_CS : MonoBehaviour
{
    V2_UIRoot_BeiJing_CS beijing;


    public UILabel label_paiming;

  

	// Use this for initialization
	void Start ()
    {
	
	}

    public void InitData_GongGao_PHB(int iMingCi)
    {
        label_paiming.text = iMingCi.ToString();

        beijing = GodBLL.ins.Load_Public_BackGround(5, transform);

        beijing.Set_Box(true);
    }

    public void Click_Go()
    { 
        Transform transUI = dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.NSNS109_SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (transUI)
        {
            GodBLL.ins.ClearUI_NoAll(Enum_PrefabName.NSNS109_SelectStageRoot.ToString());

            transUI.FindChild("BaseRoot").GetComponent<NSNSSelectStageRoot_Static>().ClickWuJinMoShi();

            // Closing this panel also runs the background's Click_X, so the background's close
            // handlers fire as well.
            Click_X();
        }




    }


    public void Click_X()
    {
        beijing.Click_X();

        if (gameObject)
        {
            DestroyImmediate(gameObject);
        }
    }
}
