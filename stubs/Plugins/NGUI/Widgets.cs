// Stand-in for NGUI's widgets (UIRect, UIWidget, sprites, textures, labels, atlas, panel, root): state only, no drawing.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    GameObject mGo;
    Transform mTrans;
    public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }
    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }
    public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    public virtual int width { get { return mWidth; } set { mWidth = value; } }
    public virtual int height { get { return mHeight; } set { mHeight = value; } }
    public virtual Texture mainTexture { get; set; }
    public virtual Material material { get; set; }
    /// <summary>
    /// An empty body, so sizes stay as set, and UISprite inherits this, unlike NGUI's, which sizes
    /// a widget to its sprite or texture.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public abstract class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1f;
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;
    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Shader mShader;
    public override Texture mainTexture { get; set; }
    public Shader shader { get { return mShader; } set { mShader = value; } }
    public override void MakePixelPerfect()
    {
        if (mainTexture != null) { width = mainTexture.width; height = mainTexture.height; }
    }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] int mSpacingY;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;

    public string text { get { return mText; } set { mText = value ?? ""; } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
    public int lineHeight { get { return mFontSize + mSpacingY; } set { mSpacingY = value - mFontSize; } }

    // One character is taken as fontSize wide and one line as lineHeight tall.
    public Vector2 printedSize
    {
        get
        {
            string[] lines = mText.Split('\n');
            int longest = 0;
            foreach (string l in lines) if (l.Length > longest) longest = l.Length;
            return new Vector2(longest * mFontSize, lines.Length * lineHeight);
        }
    }
}

public class UIAtlas : MonoBehaviour
{
    public List<string> spriteNames = new List<string>();
    public List<string> GetListOfSprites() { return new List<string>(spriteNames); }
}

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    public int depth;
    public int startingRenderQueue = 3000;
    public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;
    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    /// <summary>
    /// An empty body, while NGUI's rebuilds the panel's draw calls; nothing is drawn here.
    /// </summary>
    public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
    public int activeHeight = 720;
}
