// Stand-in for NGUI's interactive widgets and input (buttons, toggles, sliders, input, popup list, UICamera, UIEventListener, sounds).
using System.Collections.Generic;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour { }

public class UIButtonColor : UIWidgetContainer
{
    public GameObject tweenTarget;
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public virtual bool isEnabled
    {
        get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
        set { Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; else enabled = value; }
    }

    // Raised by the caller (as UICamera would on a click).
    protected virtual void OnClick()
    {
        // Unlike NGUI's, UIButton.current is not set while onClick runs, and no colours change
        // with the button's state.
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

/// <summary>
/// An empty body here, unlike NGUI's UIButtonScale, which scales its target on hover and press.
/// </summary>
public class UIButtonScale : MonoBehaviour { }

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    // Raised by the caller (as UICamera would on a press); the scroll view reports drag start and end.
    void OnPress(bool pressed)
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (scrollView != null) scrollView.Press(pressed);
    }
}

public class UIToggle : UIWidgetContainer
{
    public static List<UIToggle> list = new List<UIToggle>();
    public static UIToggle current;

    public int group;
    public UIWidget activeSprite;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted, mReported;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set { Set(value, true); }
    }

    public bool isChecked { get { return value; } set { this.value = value; } }

    protected virtual void OnEnable() { list.Add(this); }
    protected virtual void OnDisable() { list.Remove(this); }

    // As NGUI's, a toggle reports the state it starts in at its Start (a window's tab set on as the window opens runs its handler
    // then), unless a set before its start changed its state (here such a change reports at once).
    protected virtual void Start()
    {
        if (mStarted) return;
        mStarted = true;
        mIsActive = startsActive;
        if (activeSprite != null) activeSprite.alpha = mIsActive ? 1f : 0f;
        if (!mReported) Change(startsActive, true);
    }

    public void Set(bool state, bool notify = true)
    {
        if (!mStarted) { mIsActive = startsActive; startsActive = state; }
        if (!state && group != 0 && !optionCanBeNone && mIsActive)
        {
            // A group keeps one toggle on unless it may have none.
            bool other = false;
            foreach (UIToggle t in list) if (t != this && t.group == group && t.value) other = true;
            if (!other) return;
        }
        if (mIsActive == state) return;
        Change(state, notify);
    }

    void Change(bool state, bool notify)
    {
        mIsActive = state;
        mReported = true;
        if (state && group != 0)
            foreach (UIToggle t in list.ToArray())
                if (t != this && t.group == group && t.value) t.Set(false, notify);
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        if (notify)
        {
            UIToggle prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }
}

public class UIProgressBar : UIWidgetContainer
{
    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] protected float mValue = 1f;

    // As NGUI's, a slider reports its starting value at its Start.
    protected virtual void Start() { EventDelegate.Execute(onChange); }

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            if (before != this.value) EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }

/// <summary>
/// Unlike NGUI's, no menu of items opens on a click, so a choice happens only when code sets value.
/// </summary>
public class UIPopupList : UIWidgetContainer
{
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            EventDelegate.Execute(onChange);
        }
    }

    public void AddItem(string text) { items.Add(text); }
}

/// <summary>
/// Unlike NGUI's, it reads no keyboard input while selected, so the text changes only when code
/// sets value.
/// </summary>
public class UIInput : MonoBehaviour
{
    public enum OnReturnKey { Default, Submit, NewLine }

    public static UIInput selection;

    public UILabel label;
    public OnReturnKey onReturnKey = OnReturnKey.Default;
    public Color caretColor = new Color(1f, 1f, 1f, 0.8f);
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mValue = "";
    string mDefaultText = "";

    public string defaultText
    {
        get { return mDefaultText; }
        set { mDefaultText = value; if (string.IsNullOrEmpty(mValue) && label != null) label.text = value; }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set { if (value) selection = this; else if (selection == this) selection = null; }
    }

    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null) value = "";
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = string.IsNullOrEmpty(value) ? mDefaultText : value;
            EventDelegate.Execute(onChange);
        }
    }

    public void Submit() { EventDelegate.Execute(onSubmit); }
}

/// <summary>
/// Unlike NGUI's, it casts no rays and sends no input events, so OnClick, OnPress and OnDrag reach
/// components only when the caller sends them.
/// </summary>
public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();
    public static Camera currentCamera;
    public static int currentTouchID = -100;

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    public static UICamera FindCameraForLayer(int layer)
    {
        foreach (UICamera cam in list)
        {
            Camera c = cam.GetComponent<Camera>();
            if (c != null && (c.cullingMask & (1 << layer)) != 0) return cam;
        }
        return null;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
    public float volume = 1f;
    public float pitch = 1f;
    /// <summary>
    /// Plays only when this is called, unlike NGUI's, which also plays on its set trigger such as a
    /// click.
    /// </summary>
    public void Play() { NGUITools.PlaySound(audioClip, volume, pitch); }
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool includeChildren;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    public void Play(bool forward)
    {
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        foreach (UITweener tw in tweens) tw.Play(forward);
        // onFinished runs at once, right after the tweens are started, where NGUI's waits for the
        // tweens to finish.
        EventDelegate.Execute(onFinished);
    }
}
