/*
 * Replaces a UI sprite with a text label that shows a price from SomeCode followed by an
 * EnumLabelType suffix. Awake runs Init, which reuses an existing UILabel when the object has no
 * UISprite, or otherwise adds a hidden outlined label. Change then hides the sprite and writes the
 * text, either in Start when isRunOnStart is set or whenever Set is called. SetShowHide brings the
 * sprite back and disables the label and this component.
 */
using System.Text;
using UnityEngine;

public class SpriteToLabel : MonoBehaviour
{
    private UISprite sprite;
    private UILabel label;
    public bool isRunOnStart = false;

    public SomeCode.Enum_PayCodeType payCode = SomeCode.Enum_PayCodeType.None;

    public bool isConnectPayCode = false;
    public EnumLabelType labelType = EnumLabelType.元购买;
    public int fontSize = 36;

    /// <summary>
    /// Reference to this same component, used by SetShowHide to disable it.
    /// </summary>
    private SpriteToLabel spriteToLabel;
    

    public enum EnumLabelType
    {
        元购买 = 1,
        元升级 = 2,
        元满级 = 3,
        元复活 = 4,   
    }
    
    void Awake()
    {
        spriteToLabel = gameObject.GetComponent<SpriteToLabel>();
        Init();
    }

    void Start () 
    {
        if (isRunOnStart )
        {
            Change();
        }
    }

    void Init()
    {
        sprite = GetComponent<UISprite>();
        if (sprite == null)
        {
            label = GetComponent<UILabel>();
            return;
        }

        // The added label starts disabled; Change enables it.
        label = gameObject.AddComponent<UILabel>();
        label.bitmapFont = GodBLL.ins.font;
        label.effectStyle = UILabel.Effect.Outline;
        label.overflowMethod = UILabel.Overflow.ResizeFreely;
        label.fontSize = fontSize;
        label.depth = 60;
        label.enabled = false;
    }

    //恢复到原始状态，只显示品牌图片，而不显示字体
    public void SetShowHide()
    {
        sprite.enabled = true;
        if (label != null)
        {
            label.enabled = false;
        }
        spriteToLabel.enabled = false;
    }

    public void Set(EnumLabelType type,SomeCode.Enum_PayCodeType payCode,int fontSize)
    {
        labelType = type;
        this.payCode = payCode;
        // The new font size is applied to the label at once, then Change rebuilds the text.
        this.fontSize = fontSize;
        if (label != null)
        {
            label.fontSize = fontSize;
        }
        Change();
    }

    private void Change()
    {
        if (sprite != null)
        {
            sprite.enabled = false;
        }

        if (label != null)
        {
            label.enabled = true;
            StringBuilder _sb = new StringBuilder();
            int price = SomeCode.GetPrice(payCode);
            string _price = price.ToString();
            // For 体验礼包 on a non-CTCC SIM the price is divided by 10, e.g. 15 shows as 1.5; when
            // AndroidManager.ins is null the raw price is shown.
            if (payCode == SomeCode.Enum_PayCodeType.体验礼包 && AndroidManager.ins != null && AndroidManager.ins.enumSimType != AndroidManager.Enum_SimType.CTCC)
            {
                _price = (price/10f).ToString();
            }

            if (isConnectPayCode)
            {
                // The pay code's enum name goes on a second line.
                _sb.Append(_price);
                _sb.Append(labelType.ToString());
                _sb.Append("\n");
                _sb.Append(payCode.ToString());
            }
            else
            {
                // The enum name is appended as it stands, e.g. price 6 with 元购买 gives 6元购买.
                _sb.Append(_price);
                _sb.Append(labelType.ToString());
            }

            label.text = _sb.ToString();
        }
    }

    
}
