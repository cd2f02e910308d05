/*
 * Stacks one label per input string under objWin, each headed by the matching strArr title in
 * yellow; DestroyMyself removes the whole object.
 */
using UnityEngine;

public class Message_Label_CS : MonoBehaviour {
    public GameObject objWin;
    /// <summary>
    /// Titles are matched to strLabels by index, so passing more than three strings throws
    /// IndexOutOfRangeException.
    /// </summary>
    string[] strArr = new string[] { "属性概述:", "冲客共有属性:", "冲客特殊属性:" };

	void Start () {
        
	}

    public void InitLabels(string[] strLabels)
    {
        int ypos = 0;
        var obj = Resources.Load("Prefabs/UI_V2/V2_Message_Info_Node") as GameObject;
        for (int i = 0; i < strLabels.Length; i++)
        {
            var unit = Instantiate(obj, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            unit.transform.parent = objWin.transform;
            unit.transform.name = "info_" + i;
            UILabel binfo = unit.transform.GetComponent<UILabel>();
            // Labels run downward from y = 400; heights of 60 and 80 place three labels at 400,
            // 340 and 260.
            unit.transform.localPosition = new Vector3(0, 400 - ypos, 0);
            unit.transform.localScale = new Vector3(1, 1, 1);
            //设置对应属性
            binfo.text = dradevan.Tools.ConstValue.strColor_yellow + strArr[i] + "[-]\n" + strLabels[i];

            ypos += binfo.height;
        }
    }

    public void DestroyMyself()
    {
        if(this.gameObject)
            Destroy(this.gameObject);
    }
}
