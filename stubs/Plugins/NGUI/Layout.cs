// Stand-in for NGUI's layout parts (UIGrid, UITable, UIScrollView, SpringPanel, UICenterOnChild): positions set at once, no animation.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public UITable.Sorting sorting = UITable.Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive;
    public bool repositionNow;
    /// <summary>
    /// Unlike NGUI's, the grid has no pivot and no smooth animation, so each child lands in its
    /// cell at once.
    /// </summary>
    protected virtual void Start() { Reposition(); }

    protected virtual void Update()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    public List<Transform> GetChildList() { return UITable.ChildList(transform, hideInactive, sorting); }

    public virtual void Reposition()
    {
        repositionNow = false;
        int x = 0, y = 0;
        foreach (Transform t in GetChildList())
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

public class UITable : UIWidgetContainer
{
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }
    public int columns;
    public Sorting sorting = Sorting.None;
    public bool hideInactive = true;
    public Vector2 padding = Vector2.zero;
    public bool repositionNow;
    protected virtual void Start() { Reposition(); }

    protected virtual void LateUpdate()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    internal static List<Transform> ChildList(Transform parent, bool hideInactive, Sorting sorting)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform t = parent.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        // Custom sorting leaves the child order unchanged here, unlike NGUI's, which sorts with
        // the custom sort delegate.
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    public List<Transform> GetChildList() { return ChildList(transform, hideInactive, sorting); }

    // Rows and columns are sized by each child's widget; a child without one takes no room.
    public virtual void Reposition()
    {
        repositionNow = false;
        List<Transform> children = GetChildList();
        int cols = columns > 0 ? columns : children.Count;
        float[] colWidth = new float[cols];
        List<float> rowHeight = new List<float>();
        for (int i = 0; i < children.Count; ++i)
        {
            UIWidget w = children[i].GetComponent<UIWidget>();
            int c = i % cols, r = i / cols;
            if (r >= rowHeight.Count) rowHeight.Add(0f);
            if (w != null) { colWidth[c] = Mathf.Max(colWidth[c], w.width); rowHeight[r] = Mathf.Max(rowHeight[r], w.height); }
        }
        float y = 0f;
        for (int i = 0; i < children.Count; ++i)
        {
            int c = i % cols, r = i / cols;
            if (c == 0 && r > 0) y += rowHeight[r - 1] + padding.y * 2f;
            float x = padding.x;
            for (int k = 0; k < c; ++k) x += colWidth[k] + padding.x * 2f;
            children[i].localPosition = new Vector3(x, -y - padding.y, children[i].localPosition.z);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;
    public Vector3 currentMomentum = Vector3.zero;
    public OnDragNotification onDragFinished;
    public OnDragNotification onStoppedMoving;

    protected bool mPressed;
    UIPanel mPanel;
    bool mStartKept;
    Vector3 mStartPos;
    Vector2 mStartClip;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
    public bool isDragging { get { return mPressed; } }

    void Awake() { KeepStart(); }

    void KeepStart()
    {
        if (mStartKept) return;
        mStartKept = true;
        mStartPos = transform.localPosition;
        if (panel != null) mStartClip = panel.clipOffset;
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    // Without drawn bounds the content is taken to fit the panel, so every drag amount is the start position.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        KeepStart();
        DisableSpring();
        transform.localPosition = mStartPos;
        if (panel != null) panel.clipOffset = mStartClip;
        currentMomentum = Vector3.zero;
    }

    public void ResetPosition() { SetDragAmount(0f, 0f, false); }

    public void Press(bool pressed)
    {
        if (pressed == mPressed) return;
        mPressed = pressed;
        if (pressed) currentMomentum = Vector3.zero;
        else
        {
            if (onDragFinished != null) onDragFinished();
            // Both run at release here, while NGUI's runs onStoppedMoving only once the momentum
            // has died down after the drag.
            if (onStoppedMoving != null) onStoppedMoving();
        }
    }
}

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    // The panel reaches its target at once; the finish callback runs on the next update.
    void Update()
    {
        enabled = false;
        if (onFinished != null) onFinished();
    }

    void MoveTo(Vector3 pos)
    {
        Vector3 before = transform.localPosition;
        transform.localPosition = pos;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
            panel.clipOffset = new Vector2(panel.clipOffset.x - (pos.x - before.x), panel.clipOffset.y - (pos.y - before.y));
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.MoveTo(pos);
        sp.enabled = true;
        return sp;
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public SpringPanel.OnFinished onFinished;
    /// <summary>
    /// Unlike NGUI's, it never recenters by itself after a drag, so only a call here moves the
    /// panel, and the spring strength is fixed at 8 rather than taken from a springStrength
    /// setting.
    /// </summary>
    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || target == null) return;
        Transform pt = panel.transform;
        Vector3 local = pt.InverseTransformPoint(target.position);
        Vector3 center = new Vector3(panel.clipOffset.x + panel.baseClipRegion.x, panel.clipOffset.y + panel.baseClipRegion.y, local.z);
        Vector3 offset = local - center;
        UIScrollView sv = panel.GetComponent<UIScrollView>();
        if (sv != null && sv.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
        if (sv != null && sv.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
        offset.z = 0f;
        SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, 8f).onFinished = onFinished;
    }
}
