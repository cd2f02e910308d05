/*
 * Fills one leaderboard row. isMy turns on obj_huang and turns off obj_hui, so exactly one of the
 * two backgrounds shows. The rank label shows mingci as given, so rows built from 0 start at "0".
 */
using UnityEngine;

public class V2_UIRoot_PaiHangBang_View_Node_CS : MonoBehaviour
{
    public UILabel label_paiming;
    public UILabel label_xingming;
    public UILabel label_jifen;

    public GameObject obj_hui;
    public GameObject obj_huang;


    // Use this for initialization
    void Start()
    {

    }

    public void Init_PHB_Each(int mingci, string str_xm, string str_jf, bool isMy)
    {
        label_paiming.text = mingci.ToString();
        label_xingming.text = str_xm;
        label_jifen.text = str_jf;
        obj_huang.SetActive(isMy);
        obj_hui.SetActive(!isMy);
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void Click_GuiZe()
    {

    }



    /// <summary>
    /// Loads the main menu rather than destroying this row.
    /// </summary>
    public void DestroyMyself()
    {
        GodBLL.ins.LoadMainMenu();
    }

}
