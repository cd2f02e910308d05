// Stand-in for NGUI: the drawn widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel), UIPanel,
// UIAtlas and UIFont. Nothing is drawn; each widget keeps what the game sets and gives it back, and a label works out
// its printed size from its text so that callers reading width/height get a size that follows the text.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    protected Color mColor = Color.white;
    protected int mWidth = 100;
    protected int mHeight = 100;
    protected int mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }
    public int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }
    public virtual Material material { get; set; }
    public virtual Texture mainTexture { get; set; }

    // NGUI keeps a widget at least 2 pixels wide and high
    public void SetDimensions(int w, int h)
    {
        mWidth = Math.Max(2, w);
        mHeight = Math.Max(2, h);
    }

    // 像素对齐: the widget sits on whole pixels
    public virtual void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }
}

public abstract class UIBasicSprite : UIWidget
{
    protected float mFillAmount = 1f;
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    string mSpriteName;
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
    public override Material material { get { return atlas != null ? atlas.spriteMaterial : null; } }
    public override Texture mainTexture { get { return atlas != null ? atlas.texture : null; } }
}

public class UITexture : UIBasicSprite
{
}

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public Texture texture;
}

public class UIFont : MonoBehaviour
{
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
    public enum Effect { None, Shadow, Outline, Outline8 }

    string mText = "";
    int mFontSize = 16;
    int mSpacingX, mSpacingY;
    Overflow mOverflow = Overflow.ShrinkContent;

    public UIFont bitmapFont;
    public Effect effectStyle { get; set; }
    public Color effectColor { get; set; } = Color.black;
    public Vector2 effectDistance { get; set; } = Vector2.one;
    public bool applyGradient { get; set; }
    public Color gradientTop { get; set; } = Color.white;
    public Color gradientBottom { get; set; } = new Color(0.7f, 0.7f, 0.7f);

    public string text { get { return mText; } set { mText = value ?? ""; Resize(); } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; Resize(); } }
    public int spacingX { get { return mSpacingX; } set { mSpacingX = value; Resize(); } }
    public int spacingY { get { return mSpacingY; } set { mSpacingY = value; Resize(); } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; Resize(); } }

    // the text as printed: NGUI's colour codes [rrggbb], [-], [b] ... take no room
    public string printedText
    {
        get { return System.Text.RegularExpressions.Regex.Replace(mText, @"\[(-|[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|/?[biusBIUS]|/?sub|/?sup|/?url(=[^\]]*)?)\]", ""); }
    }

    // ResizeFreely: the label takes the size of its text; ResizeHeight: the text wraps at the width and the height follows
    void Resize()
    {
        if (mOverflow != Overflow.ResizeFreely && mOverflow != Overflow.ResizeHeight) return;
        int lineH = mFontSize + mSpacingY, maxW = 0, lines = 0;
        foreach (string line in printedText.Split('\n'))
        {
            int w = 0;
            foreach (char c in line)
            {
                // NGUI measures each glyph of the font. Here a character below U+2E80 takes half
                // the font size, rounded up, and any other the full size, plus spacingX. At
                // fontSize 16 that is 8 per letter, so "abc" is 24 wide.
                int cw = (c < 0x2E80 ? (mFontSize + 1) / 2 : mFontSize) + mSpacingX;
                if (mOverflow == Overflow.ResizeHeight && w > 0 && w + cw > mWidth) { lines++; w = 0; }
                w += cw;
            }
            lines++;
            maxW = Math.Max(maxW, w);
        }
        if (mOverflow == Overflow.ResizeFreely) SetDimensions(maxW, lines * lineH);
        else SetDimensions(mWidth, lines * lineH);
    }
}

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    // 裁剪区域: center x, y and size x, y; clipOffset moves the clipped view over the content
    public Vector4 baseClipRegion { get; set; }
    public Vector2 clipOffset { get; set; }
    public Vector2 clipSoftness { get; set; }

    // the widgets of the panel are kept as set; with nothing drawn there is no geometry to rebuild
    public void Refresh()
    {
    }
}
