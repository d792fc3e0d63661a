/*
 * On start it registers with the EodUIDragPanel found up its parent chain; a drag moving more than
 * 3 units vertically calls that panel's VisibleDragItem.
 */
using UnityEngine;

public sealed class EodUIDragItem : MonoBehaviour
{
    public Transform trans;

    EodUIDragPanel panel;

    void Start()
    {
        panel = NGUITools.FindInParents<EodUIDragPanel>(gameObject);
        
        if (panel != null)
            panel.AddItem(this);
    }

    void OnDrag(Vector2 delta)
    {
        if (Mathf.Abs(delta.y) > 3.0f)
        {
            if (panel != null)
                panel.VisibleDragItem();
        }
    }
}
