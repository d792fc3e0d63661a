/*
 * Turns the object toward the main camera every frame, either fully or about one chosen axis. For
 * an axis mode, a look rotation toward the camera supplies that one Euler angle and the object's
 * current local rotation supplies the other two. The mixed angles are then written as the world
 * rotation. Any type value without its own case takes the full LookAt path.
 */
using UnityEngine;

[AddComponentMenu("PelveBex/Billboard")]
public class EodBillboard : MonoBehaviour {

	/////////////////////////////////////////////////////////////////////////
	//Data

	public eBILLBOARD_TYPE	billboardType;
	
	/// <summary>
	/// Scratch values rewritten on each Update; nothing in them carries over between frames.
	/// </summary>
	private Quaternion		newRot = Quaternion.identity;
	private Quaternion		cRot = Quaternion.identity;
	private Vector3			vecTmpRot = Vector3.zero;

	/////////////////////////////////////////////////////////////////////////
	//Function
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Every branch reads Camera.main, so a scene without a camera tagged MainCamera makes each
        // frame throw a NullReferenceException.
        switch (billboardType)
        {
            case eBILLBOARD_TYPE.XAXIS:
                newRot = Quaternion.LookRotation(Camera.main.transform.position - transform.position);
                cRot = transform.localRotation;

                // Only the pitch (x) comes from the camera direction; y and z keep the current
                // local values.
                vecTmpRot.x = newRot.eulerAngles.x;
                vecTmpRot.y = cRot.eulerAngles.y;
                vecTmpRot.z = cRot.eulerAngles.z;

                newRot.eulerAngles = vecTmpRot;
                transform.rotation = newRot;
                break;
            case eBILLBOARD_TYPE.YAXIS:
                newRot = Quaternion.LookRotation(Camera.main.transform.position - transform.position);
                cRot = transform.localRotation;

                // Only the yaw (y) follows the camera, so the object spins about its vertical axis
                // and keeps its tilt and roll.
                vecTmpRot.x = cRot.eulerAngles.x;
                vecTmpRot.y = newRot.eulerAngles.y;
                vecTmpRot.z = cRot.eulerAngles.z;

                newRot.eulerAngles = vecTmpRot;
                transform.rotation = newRot;
                break;
            case eBILLBOARD_TYPE.ZAXIS:
                newRot = Quaternion.LookRotation(Camera.main.transform.position - transform.position);
                cRot = transform.localRotation;

                // Only the roll (z) is taken from the look rotation.
                vecTmpRot.x = cRot.eulerAngles.x;
                vecTmpRot.y = cRot.eulerAngles.y;
                vecTmpRot.z = newRot.eulerAngles.z;

                newRot.eulerAngles = vecTmpRot;
                transform.rotation = newRot;
                break;
            default:
                // Full facing: LookAt points the forward axis straight at the camera.
                gameObject.transform.LookAt(Camera.main.transform);
                break;
        }
	}
}
