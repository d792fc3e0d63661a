// Stand-in for NGUI's tweens (UITweener, TweenPosition/Alpha/Scale/Color, TweenLabelCounter, TypewriterEffect): the end value is set at once.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    /// <summary>
    /// Stored only, so nothing here is timed, while NGUI's spreads the tween over this many
    /// seconds.
    /// </summary>
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    bool mForward = true;

    // An enabled tween reaches its end in its next update; a one-shot tween then turns itself off and reports.
    protected void Update()
    {
        mFactor = mForward ? 1f : 0f;
        Sample(mFactor, style == Style.Once);
        // Unlike NGUI's, a PingPong tween here never swings back and holds its end value.
        if (style != Style.Once) return;
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward)
    {
        mForward = forward;
        mFactor = forward ? 1f : 0f;
        Sample(mFactor, false);
        enabled = true;
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
    public void Toggle() { Play(!(mFactor > 0f)); }

    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
    public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.style = Style.Once;
        comp.duration = duration;
        comp.mForward = true;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }

    internal static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a * (1f - f) + b * f; }
    internal static Color Lerp(Color a, Color b, float f)
    {
        return new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f, a.a + (b.a - a.a) * f);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;
    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = Lerp(from, to, factor); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        // Sample(1f) puts the end value in place at once, while NGUI's Begin leaves that to the
        // tween's updates unless duration is zero or less.
        comp.Sample(1f, false);
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = Lerp(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        comp.Sample(1f, false);
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    UIRect mRect;

    UIRect rect
    {
        get
        {
            if (mRect == null) { mRect = GetComponent<UIRect>(); if (mRect == null) mRect = GetComponentInChildren<UIRect>(); }
            return mRect;
        }
    }

    public float value
    {
        get { return rect != null ? rect.alpha : 1f; }
        set { if (rect != null) rect.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.Sample(1f, false);
        return comp;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    UIWidget mWidget;

    public Color value
    {
        get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget != null ? mWidget.color : Color.white; }
        set { if (mWidget == null) mWidget = GetComponent<UIWidget>(); if (mWidget != null) mWidget.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.value;
        comp.to = color;
        comp.Sample(1f, false);
        return comp;
    }
}

// Counts a label's number from one whole value to another.
[RequireComponent(typeof(UILabel))]
public class TweenLabelCounter : UITweener
{
    public int from;
    public int to;
    int mValue;
    UILabel mLabel;

    public int Value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            if (mLabel == null) mLabel = GetComponent<UILabel>();
            if (mLabel != null) mLabel.text = value.ToString();
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { Value = Mathf.RoundToInt(from + (to - from) * factor); }
}

// Shows a label's text as typed; the whole text is shown on the next update.
public class TypewriterEffect : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    bool mActive;

    public bool isActive { get { return mActive; } }

    void OnEnable() { mActive = true; }

    /// <summary>
    /// The label is never touched, unlike NGUI's, which reveals the characters over time, so
    /// nothing is hidden and only onFinished runs, on the first update.
    /// </summary>
    void Update() { if (mActive) Finish(); }

    public void ResetToBeginning() { mActive = true; }

    public void Finish()
    {
        if (!mActive) return;
        mActive = false;
        EventDelegate.Execute(onFinished);
    }
}
