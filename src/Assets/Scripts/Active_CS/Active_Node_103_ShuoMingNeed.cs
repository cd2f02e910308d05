/*
 * Fills one requirement row with a description label and a progress label, and shows objOvered
 * when the caller marks the requirement as met.
 */
using UnityEngine;
using dradevan.Tools;
using Debug = dradevan.Tools.Debug;

public class Active_Node_103_ShuoMingNeed : MonoBehaviour 
{
    public UILabel labelText;
    public UILabel labelNum;
    public GameObject objOvered;
	// Use this for initialization
	void Start () 
    {
	
	}

    public void InitWord_Gather(string str1, string str2, bool b)
    {
        labelText.text = str1;
        labelNum.text = str2;
        objOvered.SetActive(b);
    }
}
