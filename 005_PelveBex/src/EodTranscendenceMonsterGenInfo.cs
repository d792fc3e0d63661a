/*
 * Marks a transcendence monster spawn point with an index and a radius, stores its transform on
 * Awake, and draws a half-transparent red sphere in the scene view.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;

public class EodTranscendenceMonsterGenInfo : MonoBehaviour
{
    public int index = 1;
    public float radius = 1.5f;
    public float gizmoRadius = 1.5f;

    private Transform cachedTransform;
    
    public Transform CashedTr
    {
        get { return cachedTransform; }
    }

    private void Awake()
    {
        cachedTransform = this.transform;
    }

    public void Reset()
    {
        // Sets index from the object's name, e.g. "3" gives 3; int.Parse throws if the name is not
        // an integer.
        index = int.Parse(transform.name);
    }

    private void OnDrawGizmos()
    {
        Color color = Color.red;
        color.a = 0.5f;
        Gizmos.color = color;

        Gizmos.DrawSphere(transform.position, gizmoRadius);
    }
}
