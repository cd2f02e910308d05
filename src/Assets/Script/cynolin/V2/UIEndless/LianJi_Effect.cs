/*
 * Shows a combo count. InitLianJi enables the given animator, sorts the count by digit length into
 * index 0 to 3, sets the digit sprites and multiplier marks, and moves to the pos row for that
 * index. HideAnim, HideMyself and DelMyself need InitLianJi to have run first, because they use
 * anim.
 */
using UnityEngine;

public class LianJi_Effect : MonoBehaviour
{
    public UISprite[] spriteNum_3;
    public GameObject objNum;
    private int lianji_num = 1;
    /// <summary>
    /// Each row is an (x, y) local position, one per digit-length index 0 to 3.
    /// </summary>
    int[,] pos = new int[,] { { -140, 100 }, { -165, 100 }, { -210, 120 }, { -240, 120 } };
    private TweenPosition tp;
    private TweenAlpha ta;
    private int index;
    private Animator anim;
    private bool isStop;

    public GameObject[] objX;

    // Use this for initialization
    void Start()
    {
    }

    public void InitLianJi(int num, Animator anim)
    {
        this.anim = anim;
        this.anim.enabled = true;

        // The animator is enabled before this check, so it stays enabled when num is rejected.
        if (num <= 0)
        {
            dradevan.Tools.Debug.Log("InitLianJi初始化连击预制物体错误");
            return;
        }

        lianji_num = num;

        // The index is the digit count minus one, capped at 3. For example, 42 gives index 1 and
        // the position (-165,100,0).
        if (lianji_num >= 1 && lianji_num < 10)
        {
            index = 0;
        }
        else if (lianji_num >= 10 && lianji_num < 100)
        {
            index = 1;
        }
        else if (lianji_num >= 100 && lianji_num < 1000)
        {
            index = 2;
        }
        else
        {
            index = 3;
        }

        SetShowNum(index);
        SetPostion(index);
    }

    private void SetPostion(int index)
    {
        transform.localPosition = new Vector3(pos[index, 0], pos[index, 1], 0);
    }

    private void SetShowNum(int index)
    {
        gameObject.SetActive(true);
        objNum.SetActive(true);
        //只取 UI atlas 中的前缀
        string zi0 = "shuzi_";
        string zi1 = "hongzi_";
        switch (index)
        {
            case 0:
                // 1–3 use shuzi_ with objX[0], 4–7 use shuzi_ with objX[1], and 8–9 use hongzi_
                // with objX[2]. For example, 5 gives "shuzi_5".
                if (lianji_num <= 3)
                {
                    spriteNum_3[0].spriteName = zi0 + lianji_num;
                    objX[0].SetActive(true);
                    objX[1].SetActive(false);
                    objX[2].SetActive(false);
                }
                else if (lianji_num >= 4 && lianji_num <= 7)
                {
                    spriteNum_3[0].spriteName = zi0 + lianji_num;
                    objX[0].SetActive(false);
                    objX[1].SetActive(true);
                    objX[2].SetActive(false);
                }
                else
                {
                    spriteNum_3[0].spriteName = zi1 + lianji_num;
                    objX[0].SetActive(false);
                    objX[1].SetActive(false);
                    objX[2].SetActive(true);
                }

                spriteNum_3[0].MakePixelPerfect();
                spriteNum_3[0].gameObject.SetActive(true);
                spriteNum_3[1].gameObject.SetActive(false);
                spriteNum_3[2].gameObject.SetActive(false);
                break;
            case 1:
                objX[0].SetActive(false);
                objX[1].SetActive(false);
                objX[2].SetActive(true);
                // Splits the count into two digits. For example, 42 gives hongzi_4 and hongzi_2.
                int shiwei = lianji_num / 10;
                int gewei = lianji_num % 10;

                spriteNum_3[0].spriteName = zi1 + shiwei;
                spriteNum_3[0].MakePixelPerfect();

                spriteNum_3[1].spriteName = zi1 + gewei;
                spriteNum_3[1].MakePixelPerfect();

                spriteNum_3[0].gameObject.SetActive(true);
                spriteNum_3[1].gameObject.SetActive(true);

                spriteNum_3[2].gameObject.SetActive(false);
                break;
            case 2:
            case 3:
                break;
        }
    }

    /// <summary>
    /// 隐藏动画组件  未销毁
    /// </summary>
    public void HideAnim()
    {
        // Stops the animation but leaves the object visible.
        anim.enabled = false;
    }

    /// <summary>
    /// 隐藏自身
    /// </summary>
    public void HideMyself()
    {
        anim.enabled = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 销毁自身
    /// </summary>
    public void DelMyself()
    {
        DestroyImmediate(gameObject);
    }
}
