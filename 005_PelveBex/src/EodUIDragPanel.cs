/*
 * Shows and hides the children of a scroll view's widget container by position, so only items near
 * the visible region stay active while the list moves. Awake caches the panel, scroll view and
 * container and hooks onStoppedMoving. LateUpdate starts filtering once the view is dragged and
 * keeps it on until momentum stops or the object is re-enabled. Each pass uses a vertical or
 * horizontal window, widened in the direction of travel by momentum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class EodUIDragPanel : MonoBehaviour
{
    UIPanel panel;
    UIScrollView scrollView;
    UIWidgetContainer container;
    Transform containerTrans;

    /// <summary>
    /// Set by a drag and cleared by OnStoppedMoving or OnEnable, so filtering continues while the
    /// list coasts after release.
    /// </summary>
    bool dragging;

    /// <summary>
    /// Margin unit for the window on either axis.
    /// </summary>
    public float cellHeight = 200.0f;

    /// <summary>
    /// When true, LateUpdate does nothing and items keep their active state.
    /// </summary>
    public bool Ignore { get; set; }

    void Awake()
    {
        panel = GetComponent<UIPanel>();
        scrollView = GetComponent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.onStoppedMoving += OnStoppedMoving;
        }
        container = panel.GetComponentInChildren<UIWidgetContainer>();
        if (container != null)
        {
            containerTrans = container.transform;
        }
    }

    IEnumerator Start()
    {
        yield return null;
    }

    void OnEnable()
    {
        dragging = false;
    }

    public void OnStoppedMoving()
    {
        dragging = false;
    }

    public void ResetPositon()
    {
        if(scrollView != null)
            scrollView.ResetPosition();
    }

    void LateUpdate()
    {
        if (Ignore)
            return;

        if (panel == null || scrollView == null || containerTrans == null)
            return;

        if (scrollView.isDragging)
        {
            dragging = true;
        }

        if (dragging == false)
            return;

        if (scrollView.movement == UIScrollView.Movement.Vertical)
        {
            SetVertical();
        }
        else if (scrollView.movement == UIScrollView.Movement.Horizontal)
        {
            SetHorizontal();
        }
    }

    void SetVertical()
    {
        float height = (panel.baseClipRegion.y - panel.baseClipRegion.w);
        float cellTop = panel.clipOffset.y;

        float cellBottom = panel.clipOffset.y + height;
        if (panel.clipOffset.y > height - (panel.baseClipRegion.w) * 0.5f)
        {
            cellBottom = panel.clipOffset.y + height;
        }


        float velocityY = scrollView.currentMomentum.y;
        // The leading edge grows by 20 cells per unit of momentum plus one, and the trailing edge
        // gets one cell: with cellHeight 200 and momentum y of -0.5, top is clipOffset.y + 2200.
        float offsetTop = velocityY < 0.00f ? (velocityY * -20.00f + 1.00f) : 1.00f;
        float top = cellTop + (offsetTop * cellHeight);

        float offsetBottom = velocityY > 0.00f ? (velocityY * 20.00f + 1.00f) : 1.00f;
        float bottom = cellBottom - (offsetBottom * cellHeight);

        // Enumerating the Transform includes inactive children, so hidden items can come back; a
        // null entry ends the pass.
        foreach (Transform item in containerTrans)
        {
            if (item == null)
                return;

            Vector3 pos = item.transform.localPosition;
            if (top >= pos.y && bottom <= pos.y)
            {
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    void SetHorizontal()
    {
        float width = panel.baseClipRegion.z - panel.baseClipRegion.x;
        float left = panel.clipOffset.x;

        float right = panel.clipOffset.x + width;
        if (panel.clipOffset.x > panel.baseClipRegion.z * 0.5f - width)
        {
            right = panel.clipOffset.x + width;
        }


        float velocityX = scrollView.currentMomentum.x;
        // With no horizontal momentum the pass is skipped, leaving each item as it was.
        if (Mathf.Abs(velocityX) <= float.Epsilon)
            return;

        float offsetLeft = velocityX < 0.00f ? -velocityX * 20.00f + 1.00f : 1.00f;
        float leftValue = left - offsetLeft * cellHeight;

        float offsetRight = velocityX > 0.00f ? (velocityX * 20.00f + 1.00f) : 1.00f;
        float rightValue = right + offsetRight * cellHeight;

        foreach (Transform item in containerTrans)
        {
            if (item == null)
                return;

            Vector3 pos = item.transform.localPosition;
            if (leftValue <= pos.x && rightValue >= pos.x)
            {
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    public void AddItem(EodUIDragItem item)
    {
    }

    public void VisibleDragItem()
    {
    }
}
