/*
 * Turns target about its local Y axis as NGUI drag events reach this object's collider. Without
 * smoothing a drag sets the angle at once; with smoothing, drags and Sample move a stored goal
 * angle that Update springs the rotation toward every frame.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[ExecuteInEditMode]
public class SfRotationToDragPlan : MonoBehaviour
{
    public GameObject target;
    public bool IsSmooth = true;
    public float SmmothValue = 25;
    public float clampValue = 30;
    public float timeDeltaMultiple = 1;
    Vector3 euler = Quaternion.identity.eulerAngles;

    void Start()
    {
        if (target != null)
            euler = target.transform.localEulerAngles;
    }

    void Update()
    {
        if (IsSmooth)
        {
            var val = Time.deltaTime * timeDeltaMultiple;
            // A zero frame time, as when paused, is raised to float.Epsilon so SpringLerp still
            // gets a positive step.
            if (val < float.Epsilon)   
                val = float.Epsilon;
            target.transform.localRotation = NGUIMath.SpringLerp(target.transform.localRotation, Quaternion.Euler(euler), SmmothValue, val);
        }
    }

    public void Sample (Vector3 eulerAngle)
    {
        euler = eulerAngle;

        if (IsSmooth)
        {
            target.transform.localRotation = NGUIMath.SpringLerp(target.transform.localRotation, Quaternion.Euler(euler), SmmothValue, 1);
        }
        else
        {
            target.transform.localEulerAngles = euler;

        }
    }



    private void OnDrag(Vector2 delta)
    {
        if (!IsSmooth)
        {
            euler = target.transform.localEulerAngles;
            euler.y -= delta.x;
            target.transform.localEulerAngles = euler;
        }
        else
        {

            // Each drag step is clamped, so delta.x 50 with clampValue 30 turns the goal by -30
            // degrees.
            euler.y -= Mathf.Clamp(delta.x , -clampValue, clampValue);
        }
    }
}
