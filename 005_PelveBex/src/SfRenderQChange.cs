using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Material))]
public class SfRenderQChange : MonoBehaviour
{
    /// <summary>
    /// Forward and Backward are used as offsets from the panel's starting queue; StartingAt uses
    /// that queue as it is; Custom keeps renderq.
    /// </summary>
    public enum eRenderQueue
    {
        Custom = 0,
        Backward = -1,
        Forward = 1,
        StartingAt = 100,
    }

    public eRenderQueue renderQueue;
    public bool IsUpdate;

    UIPanel panel;
    public int renderq = 3000;

    void SetRenderQ(int value)
    {
        if (this.GetComponent<Renderer>() && this.GetComponent<Renderer>().material)
            this.GetComponent<Renderer>().material.renderQueue = value;
    }

    IEnumerator Start()
    {


        // Custom never needs the panel, so it is applied at once even when no parent panel exists.
        panel = GetComponentInParent<UIPanel>();
        if(renderQueue == eRenderQueue.Custom)
        {
            UpdateRenderQ();
            yield break;
        }


        if (panel == null)
        {
            yield break;
        }

        // Waits one frame if the panel still reports 3000, as its queue may not yet be assigned;
        // 3000 is also a valid starting queue, so it is applied after that frame either way.
        if (panel.startingRenderQueue == 3000)
        {
            yield return null;
        }
      
        UpdateRenderQ();

    }

    void Update()
    {
        if(IsUpdate)
        {
            IsUpdate = false;
            UpdateRenderQ();
        }
    }

    void UpdateRenderQ()
    {
        // Forward with a start of 3000 gives 3001 and Backward gives 2999.
        if (renderQueue == eRenderQueue.StartingAt)
        {
            renderq = panel.startingRenderQueue;
        }
        else if (renderQueue == eRenderQueue.Forward || renderQueue == eRenderQueue.Backward)
        {
            renderq = panel.startingRenderQueue + (int)renderQueue;
        }

        SetRenderQ(renderq);
    }
}
