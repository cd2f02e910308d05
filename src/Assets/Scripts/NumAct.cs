/*
 * MoveStart shows a red "-num" or a green "+num" on the label and resets it to its local origin.
 * It then passes a (0, 60, 0) offset, one second and the name of Del to
 * iTween_Move.Method_EndCall3; Del destroys this GameObject.
 */
using UnityEngine;

public class NumAct : MonoBehaviour
{

    public UILabel label_num;

    void Start()
    {

    }


    public void MoveStart(int num, bool isRed)
    {

        label_num.gameObject.SetActive(true);
        if (isRed)
        {
            label_num.text = dradevan.Tools.ConstValue.strColor_red + "-" + num + "[-]";
        }
        else
        {
            label_num.text = dradevan.Tools.ConstValue.strColor_green + "+" + num + "[-]";
        }

        label_num.transform.localPosition = new Vector3(0f, 0f, 0f);
        iTween_Move.Method_EndCall3(new Vector3(0, 60, 0), 1f, label_num.gameObject, this.gameObject, "Del");

    }
    private void Del()
    {
        DestroyImmediate(gameObject);
    }
}
