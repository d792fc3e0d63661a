
/*
 * A waypoint whose Next is the first node in its parent EodPath's list with a higher sequence;
 * Awake requires the parent to exist.
 */
using UnityEngine;

public class EodPathNode : MonoBehaviour
{
    private EodPath owner;
    private Transform cachedTransform;

    public int sequence = 1;
 
    public EodPathNode Next
    {
        get
        {
            return owner.GetNextNode(sequence);
        }
    }

    public Vector3 Position
    {
        get
        {
            return cachedTransform.position;
        }
    }

    void Awake()
    {
        cachedTransform = transform;

        owner = cachedTransform.parent.GetComponent<EodPath>();
    }
}
