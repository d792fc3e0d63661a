/*
 * Pools EodTriggerArea components. AllocateTriggerArea reuses the oldest released area from a FIFO
 * queue, or creates a new GameObject when the queue is empty. ReleaseTriggerArea puts an area back
 * into the Unused state and queues it. triggerAreaes records every created area, whether in use or
 * not.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EodTriggerAreaController : MonoBehaviour
{
    public const int DefaultAllocateTriggerCount = 100;

    private PelveBex.EvilOfDarkness.Client.StageArea stageArea;
    private List<EodTriggerArea> triggerAreaes = new List<EodTriggerArea>(DefaultAllocateTriggerCount);

    private Queue<EodTriggerArea> unusedTriggerAreaes = new Queue<EodTriggerArea>(DefaultAllocateTriggerCount / 2);

    /// <summary>
    /// A reused area was set to Unused on release, so its Setup call will be accepted.
    /// </summary>
    public EodTriggerArea AllocateTriggerArea()
    {
        EodTriggerArea triggerArea = null;
        if (unusedTriggerAreaes.Count > 0)
            triggerArea = unusedTriggerAreaes.Dequeue();
        else
        {
            // 여기서 생성만 할 뿐이므로 설정이 필요하다.
            triggerArea = new GameObject("EodTriggerArea").AddComponent<EodTriggerArea>();
            AddTriggerArea(triggerArea);
        }

        return triggerArea;
    }

    /// <summary>
    /// Null is ignored.
    /// </summary>
    public void ReleaseTriggerArea(EodTriggerArea triggerArea)
    {
        if (triggerArea == null)
            return;

        triggerArea.Unuse();
        unusedTriggerAreaes.Enqueue(triggerArea);
    }

    /// <summary>
    /// Returns 24400 for null and 0 once the area is recorded.
    /// </summary>
    private int AddTriggerArea(EodTriggerArea triggerArea)
    {
        if (triggerArea == null)
            return 24400;

        triggerAreaes.Add(triggerArea);
        return 0;
    }
}
