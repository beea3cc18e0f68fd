// Stand-in for NGUI's widgets: UIWidget (colour, alpha, depth, size, pivot), UIBasicSprite, UISprite,
// UILabel and UITexture. They hold what the code writes and give it back; nothing is drawn, and a
// widget's panel calls its onRender when the panel renders.
using System;
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public delegate void OnRenderCallback(Material mat);

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public OnRenderCallback onRender;

    // The panel that renders this widget while it is enabled.
    internal UIPanel panel;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        // Any value is stored here, zero and negatives included; NGUI clamps the width to the
        // widget's minWidth.
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    public Pivot rawPivot { get { return mPivot; } }

    public virtual Material material { get { return null; } }

    public void SetDimensions(int w, int h)
    {
        mWidth = w;
        mHeight = h;
    }

    // Puts the widget on whole pixels at unit scale (keeping the scale's signs).
    public virtual void MakePixelPerfect()
    {
        Transform t = transform;
        Vector3 pos = t.localPosition;
        t.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
        Vector3 scale = t.localScale;
        t.localScale = new Vector3(Math.Sign(scale.x) < 0 ? -1f : 1f, Math.Sign(scale.y) < 0 ? -1f : 1f, 1f);
    }

    // The pivot as a fraction of the size, from the bottom left corner.
    internal Vector2 pivotOffset
    {
        get
        {
            int p = (int)mPivot;
            return new Vector2(p % 3 * 0.5f, 1f - p / 3 * 0.5f);
        }
    }

    // The widget's corners in its own space: bottom left and top right.
    internal void GetLocalCorners(out Vector3 min, out Vector3 max)
    {
        Vector2 po = pivotOffset;
        min = new Vector3(-po.x * mWidth, -po.y * mHeight, 0f);
        max = new Vector3(min.x + mWidth, min.y + mHeight, 0f);
    }

    // Sets the size keeping the point at the given pivot where it is.
    internal void Resize(Pivot fixedPoint, int w, int h)
    {
        Vector3 min, max;
        GetLocalCorners(out min, out max);
        float fx = (int)fixedPoint % 3 * 0.5f, fy = 1f - (int)fixedPoint / 3 * 0.5f;
        float keepX = min.x + (max.x - min.x) * fx, keepY = min.y + (max.y - min.y) * fy;
        mWidth = w;
        mHeight = h;
        GetLocalCorners(out min, out max);
        float nowX = min.x + w * fx, nowY = min.y + h * fy;
        Vector3 scale = transform.localScale;
        transform.localPosition += new Vector3((keepX - nowX) * scale.x, (keepY - nowY) * scale.y, 0f);
    }

    protected virtual void OnEnable()
    {
        // With no UIPanel above it, the widget has no panel in this stub; NGUI creates a panel for
        // it.
        panel = GetComponentInParent<UIPanel>();
        if (panel != null) panel.AddWidget(this);
    }

    protected virtual void OnDisable()
    {
        if (panel != null) panel.RemoveWidget(this);
        panel = null;
    }
}

public abstract class UIBasicSprite : UIWidget
{
    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
        Both,
    }

    [SerializeField] protected Flip mFlip = Flip.Nothing;

    public Flip flip
    {
        get { return mFlip; }
        set { mFlip = value; }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } }

    // Sizes the widget to its sprite, padding included.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        if (sp == null) return;
        // Every sprite is sized here; NGUI does so only for simple or filled sprites, or ones
        // without a border, and scales by the atlas's pixelSize.
        mWidth = sp.width + sp.paddingLeft + sp.paddingRight;
        mHeight = sp.height + sp.paddingTop + sp.paddingBottom;
    }
}

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] Color mGradientTop = Color.white;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
    [SerializeField] Color mEffectColor = Color.black;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set { mFontSize = value; }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set { mOverflow = value; }
    }

    public Color gradientTop
    {
        get { return mGradientTop; }
        set { mGradientTop = value; }
    }

    public Color gradientBottom
    {
        get { return mGradientBottom; }
        set { mGradientBottom = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMaterial;

    public Rect uvRect
    {
        get { return mRect; }
        set { mRect = value; }
    }

    public override Material material { get { return mMaterial; } }

    public Texture mainTexture
    {
        get { return mTexture != null ? mTexture : mMaterial != null ? mMaterial.mainTexture : null; }
        set { mTexture = value; }
    }

    // Sizes the widget to the shown part of its texture.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture tex = mainTexture;
        if (tex == null) return;
        mWidth = Mathf.RoundToInt(tex.width * mRect.width);
        mHeight = Mathf.RoundToInt(tex.height * mRect.height);
    }
}
