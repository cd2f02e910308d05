/*
 * On Start, styles the UILabel on this GameObject from the row of parameter chosen by type: font
 * size, text color, gradient, spacing, overflow mode and an optional shadow or outline. It also
 * replaces the text with the enum member's name unless labelText is Custom. Each row has nine
 * values: columns 0 and 1 are not read here, and columns 2 to 4 are the text color as 0-255
 * values. Columns 5 to 7 are the effect color, where -1 in column 5 means leave it unchanged, and
 * column 8 is the font size.
 */
using UnityEngine;

public class FontColorLabel : MonoBehaviour
{
    UILabel label;
    public int type;
    public enum Enum_LabelText
    {
        Custom,
        选关,
        斗士,
        属性,
        开始战斗,
        任务,
        道具,
        礼包,
        设置,
        成就,
    }
    public Enum_LabelText labelText;
    public int iLabelSpacing;
    public bool isUseArrayEffect = true;

    /// <summary>
    /// Percent of 255 used for the effect color's alpha argument: 255 × 75 / 100 = 191.25.
    /// </summary>
    float alpha = 75;
    public UILabel.Overflow overFlow = UILabel.Overflow.ResizeFreely;

    public float[,] parameter = new float[,]   //单行行高:32
    {
                //R    G   B        effectR G   B        字号   广告页面版本
        {0 , 0 , 90 , 48,  0  ,    -1  ,-1  ,   -1  ,     24},//黑常驻

        {0 , 0 , 250 , 243,  203 , 90  ,48,   0  ,     24 },      //白 描黑
        {0 , 0 , 250 , 243,  203 , 90  ,48,   0 ,      20},      //白色描黑偏小

        {0 , 0 , 255 , 255,  255 ,   -1 ,  -1 ,  -1 ,   24},      //白色字
        {0 , 0 , 255 , 255,  255 ,   -1 ,  -1 ,  -1 ,   20},      //白色字

        {0 , 0 , 90 , 48,  0 ,   -1 ,  -1 ,  -1 ,       20},      //黑字

        {0 , 0 , 217 , 232,  233 , 65 , 67 , 181,       24}, //天蓝详情提示  按钮字体
        {0 , 0 , 223,  237,  238 , -1 , -1 , -1 ,       24}, //天蓝按钮字体

        {0 , 0 , 255,  255 , 255  , 0 , 0 , 0 ,         20}, //白色提示

        {0 , 0 , 229,  251 , 252  ,  -1 , -1 , -1 ,     20},    //白色提示字

        {0 , 0 , 255,  234 , 0 , -1 , -1 , -1 ,       20}, //黄字

        {0 , 0 , 255,  0 , 0 , -1 , -1 , -1 ,       20}, //红字体

        {0 , 0 , 255,  234 , 0 , -1 , -1 , -1 ,       24}, //黄色窗口标题

        {0 , 0 , 18 , 254 , 0 , -1 , -1 , -1 ,    26}, //绿窗口标题
        {0 , 0 , 229,  251 , 252 , -1 , -1 , -1 ,    26}, //白窗口标题


        {0 , 0 , 255 , 234, 0 , -1 , -1 , -1 ,    26}, //RMB 小 标题
        {0 , 0 , 18 , 254 , 0 , -1 , -1 , -1 ,    26}, //充值 小 标题

        {0 , 0 , 255,  234 , 0 , -1 , -1 , -1 ,    40}, //充值钱大

        {0 , 0 , 223 , 237,  238 , -1 , -1 , -1 ,    26}, //  框 子 内填充 名字

        {0 , 0 , 232 , 133,  40 , -1 , -1 , -1 ,    50}, //奖品领取成功.橙色 大字.

        {0 , 0 , 172 , 245,  234 , -1 , -1 , -1 ,    24}, //通天塔 下面的绿色框

        {0 , 0 , 255 , 0,  0 , -1 , -1 , -1 ,    30}, //红色 大字
        {0 , 0 , 255 , 255,  255 , -1 , -1 , -1 ,    30}, //白色 大字
        {0 , 0 , 255 , 0,  0 , -1 , -1 , -1 ,    20}, //红字
        {0 , 0 , 18 , 254 , 0 , -1 , -1 , -1 ,    20}, //绿色小字

        {0 , 0 , 255 , 255,  255 , -1 , -1 , -1 ,    46}, //白色 大字
        {0 , 0 , 255 , 255,  255 , -1 , -1 , -1 ,    30}, //白色 大字
        {0 , 0 , 255 , 255,  255 , -1 , -1 , -1 ,    26}, //白色 大字
        {0 , 0 , 171 , 203,  212 , -1 , -1 , -1 ,    22}, //灰色
        {0 , 0 , 255 , 255,  255 , -1 , -1 , -1 ,    22}, //白色 大字


        {0 , 0 , 249 , 188,  0 , -1 , -1 , -1 ,    28}, //黄色 大字
        {0 , 0 , 18 , 254 , 0 , -1 , -1 , -1 ,    26}, //绿窗口标题
        {0 , 0 , 247 , 90,  243 , -1 , -1 , -1 ,    36}, //粉紫
    };

    void Start()
    {
        label = transform.GetComponent<UILabel>();

        // Only types 28 and 30 turn on the gradient.
        if (type == 28 || type == 30)
        {
            label.applyGradient = true;
        }
        else
        {
            label.applyGradient = false;
        }

        label.overflowMethod = overFlow;
        
        // type indexes the 33 table rows, so it must be 0 to 32; any other value throws
        // IndexOutOfRangeException.
        label.fontSize = (int)parameter[type, 8];

        label.spacingX = iLabelSpacing;

        if (labelText != Enum_LabelText.Custom)
        {
            label.text = labelText.ToString();
        }

        // Columns 2, 3 and 4 are divided by 255 and become the first, second and third Color
        // arguments; for type 1 that is 250/255, 243/255 and 203/255.
        float fValue_G = parameter[type, 2] / 255f;
        float fValue_B = parameter[type, 3] / 255f;
        float fValue_R = parameter[type, 4] / 255f;

        label.color = new Color(fValue_G, fValue_B, fValue_R);

        if (isUseArrayEffect)
        {
            label.effectStyle = UILabel.Effect.Shadow;
            if (type == 30 || type == 32)
            {
                // Types 30 and 32 switch to an outline. Both rows have -1 in column 5, so the
                // effect color set here is not replaced below.
                label.effectStyle = UILabel.Effect.Outline;
                label.effectColor = new Color(255, 255, 255);
            }

            label.effectDistance = new Vector2(2, 2);

            // For type 1, column 5 is 90, so the effect color becomes (90, 48, 0) / 255 with the
            // alpha taken from the alpha field.
            if (parameter[type, 5] != -1)
            {
                fValue_G = parameter[type, 5] / 255f;
                fValue_B = parameter[type, 6] / 255f;
                fValue_R = parameter[type, 7] / 255f;
                float fValue_alpha = 255f * (alpha / 100f);
                label.effectColor = new Color(fValue_G, fValue_B, fValue_R, fValue_alpha);
            }
        }
        else
        {
            label.effectStyle = UILabel.Effect.None;
        }
    }
}
