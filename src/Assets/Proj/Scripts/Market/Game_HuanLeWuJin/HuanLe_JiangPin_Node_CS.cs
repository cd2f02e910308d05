/*
 * Fills one prize row, showing its name with a 1-based index prefix and its time text.
 */
using UnityEngine;

public class HuanLe_JiangPin_Node_CS : MonoBehaviour 
{

    public UILabel label_name;
    public UILabel label_time;

	// Use this for initialization
	void Start () 
    {
	
	}
	
    public void InitData_jiangpin(int index,string strName, string strTime)
    {
        label_name.text = index + "、" + strName;
        label_time.text = strTime;
    }
}
