/*
 * Places a HUD arrow on the screen edge that points toward a target entity. Activate2dNavy sets
 * the target and positions the arrow at once. After that, position changes only when UpdateNavy is
 * called, because Update is empty. UpdatePosition projects the target through the world camera
 * into a UI space centred on the screen and scaled by ScreenResolutionRatio. It then finds where
 * the line from the centre to that point crosses a screen edge, and puts the arrow just inside
 * that edge, rotated toward the target. Targets behind the camera are handled by projecting a
 * point mirrored through the local player. Release stops updates and hands the arrow back to
 * EodHUDHP2dNavyManager.
 */
using UnityEngine;

public class EodHUDNavy : MonoBehaviour
{
	private Camera worldCamera, guiCamera;
    public bool m_bNormal = true;
	private EodEntity target;
	private Transform cachedTransform;	

	public float duration = 0.5f;
    /// <summary>
    /// Screen-centre origin in UI space; the arrow's facing is measured from here.
    /// </summary>
    private Vector3 vCenter3 = Vector3.zero;
    /// <summary>
    /// Set to the up axis in Awake, so an unrotated arrow sprite is taken to point up.
    /// </summary>
    private Vector3 m_vFront = Vector3.zero;
    public Vector3 m_vViewPort = Vector3.zero;

    private float elapsedTime;
	private bool finished = false;
	
	/// <summary>
	/// ptWorldPos1 holds the target in centred UI space; ptResult1 receives the edge crossing.
	/// </summary>
	POINT ptWorldPos1;
	POINT ptWorldPos2;
	POINT ptCenter;
	
	POINT ptLeftTop;
	POINT ptRightTop;
	POINT ptLeftBottom;
	POINT ptRightBottom;
	
	POINT ptResult1;
	POINT ptResult2;

    /// <summary>
    /// Set by GetTargetPositionUpDownReCount when the projected point was mirrored; UpdatePosition
    /// negates its result when this is true.
    /// </summary>
    bool m_bReversUse;
	
	/// <summary>
	/// Setting finished makes later UpdateNavy calls return immediately.
	/// </summary>
	public void Release()
	{
		if (target != null)
		{
			target = null;
		}
		finished = true;
		EodHUDHP2dNavyManager.Get.Release2DNavy(this);
	}
	
	/// <summary>
	/// Both cameras are cached once here, so EodCamera and EodUIManager must already exist when
	/// this object wakes.
	/// </summary>
	void Awake () {
		cachedTransform = transform;
		worldCamera = EodCamera.Get.mainCamera;
		guiCamera = EodUIManager.Get.uiCamera;
		
		ptCenter.x = 0;
		ptCenter.y = 0;
        vCenter3 = Vector3.zero;
        m_vFront.y = 1f;
	}
	
	void Start()
	{		
	}
	
	public void Activate2dNavy(EodEntity t)
	{
		target = t; 
		finished = false;
		elapsedTime = 0;
		finished = false; 
        duration = 2.5f;
		// Positions the arrow before it is shown, so it does not appear for a frame at its old
		// spot.
		UpdatePosition ();
        gameObject.SetActive(true);		
	}
	
	/// <summary>
	/// Segment intersection by parameters. delta is the cross product of both directions, and zero
	/// means the segments are parallel. dbA and dbB are the fractions along A and B where the lines
	/// meet, and both must lie in 0..1. Example: A runs from (-400,300) to (400,300) and B from
	/// (0,0) to (0,600). Then delta=480000, deltaA=deltaB=240000, so dbA=dbB=0.5 and IP=(0,300).
	/// </summary>
	public virtual bool GetIntersectPoint(POINT AP1, POINT AP2,  POINT BP1, POINT BP2, out POINT IP)  
	{
        IP.x = 0;
        IP.y = 0;
		double delta= (BP2.y - BP1.y) * (AP2.x - AP1.x) - (BP2.x - BP1.x) * (AP2.y - AP1.y);
		
		//만나지 않는다.
		if (delta == 0)     return  false;
		
		double deltaA = (BP2.x - BP1.x) * (AP1.y - BP1.y) - (BP2.y - BP1.y) * (AP1.x - BP1.x);
		double deltaB = (AP2.x - AP1.x) * (AP1.y - BP1.y) - (AP2.y - AP1.y) * (AP1.x - BP1.x);
		
		double dbA = deltaA / delta;
		double dbB = deltaB / delta;
				
		if (dbA < 0 || dbA > 1 || dbB < 0 || dbB > 1)
			return false;
		
		//만나지 않는다(두선이 일치하지만 딴 구간에 있다.)
		if (deltaA == 0 && deltaB == 0)     return  false;
		
		IP.x = AP1.x + dbA * (AP2.x - AP1.x);
		IP.y = AP1.y + dbA * (AP2.y - AP1.y);
		
		return true;
	}
	
	public void UpdateNavy ()
	{
		if (finished) return;
		
        elapsedTime += Time.deltaTime;
		UpdatePosition();
	}

    void Update()
    {

    }

    /// <summary>
    /// The offset from the local player is rotated by the negative camera yaw, which puts it in the
    /// camera's horizontal frame, where z&lt;=0 means not in front. If that holds and the target is
    /// over 10 units away, the method returns a point 25 units from the player in the opposite
    /// direction. That point lies in front of the camera, and the caller negates the screen result
    /// afterwards.
    /// </summary>
    Vector3 GetTargetPositionUpDownReCount(EodEntity pEntity)
    {
        Vector3 vTargetPos = Vector3.zero;
        EodEntity _pTmp = EodSceneManager.Get.CurrentScene.GetMyEntity();
        if (_pTmp == null)
        {
            vTargetPos = pEntity.Position;
            return vTargetPos;
        }

        float y = -worldCamera.transform.eulerAngles.y;
        Vector3 vDelta = pEntity.Position - _pTmp.Position;
        Quaternion q1 = Quaternion.Euler(0, y, 0);
        Vector3 vTmp = q1 * vDelta;
        Quaternion q2 = Quaternion.Euler(0, 180, 0);

        if (vTmp.z <= 0.0f && vDelta.magnitude > 10.0f)
        {
            vDelta.Normalize();
            Vector3 v1 = q2 * (vDelta * 25.0f);
            m_bReversUse = true;
            vTargetPos = _pTmp.Position + v1;
        }
        else
        {
            m_bReversUse = false;
            vTargetPos = pEntity.Position;
        }
        return vTargetPos;
    }

    void UpdatePosition()
    {
        if (target == null || target.CashedTr == null)
            return;

        if (target.IsDead)
        {
            transform.gameObject.SetActive(false);
            return;
        }

        // The arrow is hidden while the camera plays a monster trigger focus.
        if (EodCamera.Get.Mode == EodCamera.eMode.TriggerMonsterEnterFocus
            || EodCamera.Get.Mode == EodCamera.eMode.TriggerMonsterReturnFocus)
        {
            transform.gameObject.SetActive(false);
            return;
        }
        Vector3 vTargetPos = GetTargetPositionUpDownReCount(target);
        Vector3 pos = worldCamera.WorldToViewportPoint(vTargetPos);
        m_vViewPort = pos;

        float width = 0, height = 0;
        width =Screen.width * EodUIManager.Get.ScreenResolutionRatio;
        height = Screen.height * EodUIManager.Get.ScreenResolutionRatio;

        transform.gameObject.SetActive(true);	
		
        Vector3 vWorldPos = new Vector3();

        // Maps the 0..1 viewport to the centred space. For example, x=0.75 with width 800 gives
        // 200.
        vWorldPos.x = (pos.x - 0.5f) * width;
        vWorldPos.y = (pos.y - 0.5f) * height;
        vWorldPos.z = 0.0f;
		
		ptLeftTop.x = -(width / 2);
		ptLeftTop.y = (height / 2);
 
		ptRightTop.x = (width / 2);
		ptRightTop.y = (height / 2);
		
		ptLeftBottom.x = -(width / 2);
		ptLeftBottom.y = -(height / 2);
		
		ptRightBottom.x = (width / 2);
		ptRightBottom.y = -(height / 2);
		
        ptWorldPos1.x = vWorldPos.x;
        ptWorldPos1.y = vWorldPos.y;
		
		// The edges are tested in the order top, bottom, left, right, and the first hit wins, so a
		// corner crossing counts as top or bottom. Each hit is pulled 10 units inward. No hit
		// means the target lies inside the screen rectangle, and the arrow is hidden.
		bool bResult = false;
		
		if(GetIntersectPoint(ptLeftTop,ptRightTop, ptCenter, ptWorldPos1, out ptResult1))
		{
			bResult = true;
			ptResult1.y -= 10;
		}
		else if(GetIntersectPoint(ptLeftBottom,ptRightBottom, ptCenter, ptWorldPos1, out ptResult1))
		{
			bResult = true;
			ptResult1.y += 10;
		}
		else if(GetIntersectPoint(ptLeftTop,ptLeftBottom, ptCenter, ptWorldPos1, out ptResult1))
		{
			bResult = true;
			ptResult1.x += 10;
		}
		else if(GetIntersectPoint(ptRightTop,ptRightBottom, ptCenter, ptWorldPos1, out ptResult1))
		{
			bResult = true;
			ptResult1.x -= 10;
		}

		if(bResult)
		{
            // Flips the point back through the centre so the arrow points toward the real,
            // behind-camera target.
            if (m_bReversUse)
            {
                ptResult1.x = ptResult1.x * -1;
                ptResult1.y = ptResult1.y * -1;

                ptWorldPos1.x = ptWorldPos1.x * -1;
                ptWorldPos1.y = ptWorldPos1.y * -1;
            }

			cachedTransform.localPosition = new Vector3((float)ptResult1.x, (float)ptResult1.y,0);
            Vector3 target1 = new Vector3((float)ptWorldPos1.x, (float)ptWorldPos1.y, 0);

            Vector3 lookat = target1 - vCenter3;
            lookat.Normalize();

            // The rotation takes the up axis to the centre-to-target direction.
            Quaternion rot = Quaternion.FromToRotation(m_vFront, lookat);
            cachedTransform.eulerAngles = rot.eulerAngles; 
        }
		else
			transform.gameObject.SetActive(false);
    }
}
