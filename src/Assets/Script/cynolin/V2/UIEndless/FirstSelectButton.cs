/*
 * Turns a horizontal drag on this button into a choice. Dragging left and releasing calls
 * ClickBox2, and dragging right and releasing calls ClickBox1.
 */
using UnityEngine;

public class FirstSelectButton : MonoBehaviour
{
    public FirstSelectRole objFirstSelectRole;

	// Use this for initialization
    bool isLeft;
    bool isRight;
	void Start () 
    {
	
	}
	
    public void OnDrag(Vector2 v2)
    {
        // Flags only ever get set here. If a drag goes both ways, both are set and OnPress favours
        // left because it checks that flag first.
        if (v2.x < 0)
        {
            isLeft = true;
        }
        else if(v2.x > 0)
        {
            isRight = true;
        }
    }

    public void OnPress(bool isPressed)
    {
        // A release without any horizontal drag does nothing. The flags are reset only on a
        // release after a drag.
        if (isLeft)
        {
            if (isPressed)
            {

            }
            else
            {
                objFirstSelectRole.ClickBox2();
                isLeft = false;
                isRight = false;
            }
        }
        else if(isRight)
        {
            if (isPressed)
            {

            }
            else
            {
                objFirstSelectRole.ClickBox1();
                isLeft = false;
                isRight = false;
            }
        }
    }
}
