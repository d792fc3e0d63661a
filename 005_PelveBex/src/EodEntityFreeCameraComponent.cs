/*
 * Turns two-finger pinch gestures into camera zoom that also tilts the camera's pitch with
 * distance. Each frame, Update first runs UpdateTowTouchZoomCheck, which compares the finger
 * spread against a stored baseline and sets a target speed and a direction in m_nZoomInState. It
 * then runs UpdateTouchZoomProcess, which eases m_fLerpSpeed toward that speed, moves the shared
 * EodCamera's follow distance and calls SetRotateX to re-pitch the camera from its original
 * rotation. The two methods share the baseline flag, the speed fields and the state field, so
 * their order in Update matters.
 */
using UnityEngine;
using PelveBex;
using PelveBex.EvilOfDarkness.Client.Entity;
using PelveBex.EvilOfDarkness;

public class EodEntityFreeCameraComponent : EodEntityComponent
{
    enum eMouseButton {
        Left = 0,
        Right = 1,
        Middle = 2,
        None = 3,
    };

    EodCamera targetCamera;

	public float m_fFistTowTouchLength;
	public float m_fLastTowTouchLength;
	public bool m_bFistTouch  = true; // 멀티터치를 처음사용하였는지 체크하기 위한거~ 

	public float m_fMoveSpeed;
	public float m_fLerpSpeed;

	/// <summary>
	/// 0 means idle. 1 is set when the fingers spread apart and moves the camera closer; 2 is set
	/// when they pinch together and moves it away.
	/// </summary>
	public int m_nZoomInState = 0; //1 최대 키우기 , 2 최대 작게 만들기 


	/// <summary>
	/// Scales input to camera motion: each mouse axis unit becomes 400 * 0.02 = 8 degrees, and z
	/// scales the scroll-wheel distance change.
	/// </summary>
	Vector3 speedPerAxis = new Vector3( 400.0f, 400.0f, 400.0f);
	Vector2 rotateAngle; //현재 각도
	public Vector3 m_vFirstTouch = Vector3.zero; // 터치 처음 위치 좌표 


    float delayTimeToDistance = 0.5f; // 카메라 확대,축소
	public float m_fAsixXRotate = 30.0f;

	protected override void Awake()
	{
		base.Awake();

		targetCamera = EodCamera.Get;

		// This overwrites any value set in the Inspector, so the tilt range starts at 30 degrees
		// whatever the Inspector holds.
		m_fAsixXRotate = 30.0f;
	}

	void Update()
    {
        UpdateTowTouchZoomCheck(); // 터치체크
		UpdateTouchZoomProcess();  // 확대축소
    }

    /// <summary>
    /// Acts only in the Windows editor while the right mouse button is held. It reads the current
    /// Euler angles (yaw into x, pitch into y), adds 8 degrees of yaw per unit of Mouse X,
    /// subtracts 8 degrees of pitch per unit of Mouse Y, and hands the rebuilt zero-roll rotation
    /// to the camera.
    /// </summary>
    void UpdateInputRotation()
    {
        Quaternion currentRotation = targetCamera.transform.rotation; //현재 회전값

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // 오른쪽 마우스 버튼을 눌렀을 때 시야가 움직인다.

            if (Input.GetMouseButton((int)eMouseButton.Right))
            {
                Vector3 currentEulerAngle = targetCamera.transform.rotation.eulerAngles; // 회전 값 가져오기

                rotateAngle.x = currentEulerAngle.y;
                rotateAngle.y = currentEulerAngle.x;

                float mouseX = Input.GetAxis("Mouse X");
                rotateAngle.x += mouseX * speedPerAxis.x * 0.02f;

                float mouseY = Input.GetAxis("Mouse Y");
                rotateAngle.y -= mouseY * speedPerAxis.y * 0.02f;

                currentRotation = Quaternion.Euler(rotateAngle.y, rotateAngle.x, 0.0f);
                targetCamera.RotateCamera(currentRotation);
            }
        }
    }



    /// <summary>
    /// Any scroll input restarts a 0.5 s window. During that window the follow distance moves by
    /// 400 * remaining window * scroll * deltaTime, so the step shrinks as the window runs out; on
    /// a frame with no scroll, amount is 0 and the distance stays as it is.
    /// </summary>
    void UpdateZoom()
    {
        // 카메라 확대, 축소
        float amount = Input.GetAxis("Mouse ScrollWheel");
        if (!Utility.EqualEpsilon(amount, 0.0f))
        {
            delayTimeToDistance = 0.5f;
        }

		float nCameraCorrectionScale = 0.0f;
		float nCameraCorrectionScaleTemp = 0.0f;
		float fOnetimeRotate = 0.0f;
		float fTotalRotate = 0.0f;

        nCameraCorrectionScale = targetCamera.Configuration.cameraDistanceMax - targetCamera.Configuration.cameraDistanceMin;
        nCameraCorrectionScaleTemp = (targetCamera.Configuration.cameraDistanceMax - (targetCamera.Configuration.cameraDistanceMax - targetCamera.Configuration.cameraDistanceMin));

        if (delayTimeToDistance > 0.0f)
        {
            delayTimeToDistance -= Time.deltaTime;
            targetCamera.DistanceToFollowingTarget -= speedPerAxis.z * delayTimeToDistance * amount * Time.deltaTime;

			fOnetimeRotate = (((targetCamera.DistanceToFollowingTarget - nCameraCorrectionScaleTemp) / nCameraCorrectionScale) - 1.0f);

			fTotalRotate = m_fAsixXRotate * fOnetimeRotate;
        }

    }

    //두손가락 감지
	void UpdateTowTouchZoomCheck()
    {
		// With no fingers down the baseline flag is set again, so the next two-finger touch
		// measures a fresh starting spread.
		if(Input.touchCount <= 0)
		{
			m_bFistTouch = true;			return;
		}
			
		Vector3 vTouchFirst = Input.touches [0].position;

		// A single touch leaves everything unchanged, since zooming needs two fingers.
		if (Input.touchCount <= 1)
			return;		

		Vector3 vTouchSec = Input.touches [1].position;

		//Zoom in 
		//Zoomm out 
		//두손가락으로 터치 해서 움직이는 길이를 체크한다.

		if (m_bFistTouch == true) {
			m_bFistTouch = false;
			m_fFistTowTouchLength = ( vTouchFirst - vTouchSec ).magnitude;
			m_fLastTowTouchLength = m_fFistTowTouchLength;
		} else {
			m_fLastTowTouchLength = ( vTouchFirst - vTouchSec ).magnitude;	
		}

		float fLenTemp = 0.0f;

		// The change from the baseline is scaled by 0.05 and clamped to 0..10. For example, a
		// spread growing from 200 to 300 pixels gives 100 * 0.05 = 5. When the two spreads are
		// equal, neither the speed nor the state changes.
		if (m_fLastTowTouchLength > m_fFistTowTouchLength) {
			fLenTemp = (m_fLastTowTouchLength - m_fFistTowTouchLength )* 0.05f ;

			m_fMoveSpeed = Mathf.Clamp(fLenTemp,0.0f,10.0f);
			m_nZoomInState = 1;
		} else if (m_fLastTowTouchLength < m_fFistTowTouchLength) {
			fLenTemp = (m_fFistTowTouchLength - m_fLastTowTouchLength )* 0.05f ;
			m_fMoveSpeed = Mathf.Clamp(fLenTemp,0.0f,10.0f);
			m_nZoomInState = 2;
		}
    }

	void UpdateTouchZoomProcess() 
	{
		if (m_nZoomInState == 0)
		{
			m_fMoveSpeed = 0.0f;
			return;
		}

		// Once the eased speed reaches the target, the step ends: state and speeds reset and the
		// baseline flag is set. If the fingers then hold still, the next check takes the current
		// spread as the new baseline, and no further zoom happens until they move again.
		if (m_fLerpSpeed == m_fMoveSpeed) {
			m_bFistTouch = true;
			m_nZoomInState = 0;
			m_fMoveSpeed = 0.0f;
			m_fLerpSpeed = 0.0f;
			return;
		}

		// Eases toward the target with t = deltaTime * 10; at 60 fps, easing from 0 toward 5 gives
		// about 0.83 on the first frame. Within 0.1 of the target it snaps to it, so the equality
		// check above can end the step.
		m_fLerpSpeed = Mathf.Lerp (m_fLerpSpeed,m_fMoveSpeed,Time.deltaTime * 10.0f);

		if( Mathf.Abs(m_fMoveSpeed - m_fLerpSpeed) <= 0.1f )
		{
			m_fLerpSpeed = m_fMoveSpeed;
		}
		
		float nCameraCorrectionScale = 0.0f;
		float nCameraCorrectionScaleTemp = 0.0f;
		float fOnetimeRotate = 0.0f;
		float fTotalRotate = 0.0f;

		nCameraCorrectionScale = targetCamera.Configuration.cameraDistanceMax - targetCamera.Configuration.cameraDistanceMin;
		// This works out to cameraDistanceMin. The pitch offset below is ((distance - min) / (max
		// - min) - 1) * m_fAsixXRotate. With min 5, max 15 and distance 10 that is (0.5 - 1) * 30
		// = -15 degrees; it runs from -30 at the nearest distance to 0 at the farthest.
		nCameraCorrectionScaleTemp = (targetCamera.Configuration.cameraDistanceMax - (targetCamera.Configuration.cameraDistanceMax - targetCamera.Configuration.cameraDistanceMin));

		switch(m_nZoomInState)
		{
			case 1: 
				targetCamera.DistanceToFollowingTarget -= m_fLerpSpeed * Time.deltaTime;

				fOnetimeRotate = (((targetCamera.DistanceToFollowingTarget - nCameraCorrectionScaleTemp) / nCameraCorrectionScale) - 1.0f);

				fTotalRotate = m_fAsixXRotate * fOnetimeRotate;

				SetRotateX(fTotalRotate);
				break;
			case 2: 
				targetCamera.DistanceToFollowingTarget += m_fLerpSpeed * Time.deltaTime;

				fOnetimeRotate = (((targetCamera.DistanceToFollowingTarget - nCameraCorrectionScaleTemp) / nCameraCorrectionScale) - 1.0f);

				fTotalRotate = m_fAsixXRotate * fOnetimeRotate;

				SetRotateX(fTotalRotate);
				break;
		}
	}

	/// <summary>
	/// Sets the rotate x.
	/// 카메라 회전 elements 값을  
	/// </summary>
	/// <param name="fAsixX">Fasix x.</param>
	void SetRotateX(float fAsixX)
	{
		// Starts from the camera's original pitch rather than the current one, adds the offset,
		// keeps the current yaw and zeroes the roll, so repeated calls do not accumulate tilt.
		Quaternion OrigniRotate = targetCamera.OrigniRotation;// 초기값 회전값

		Vector3 currentRotationEuler = targetCamera.transform.rotation.eulerAngles; // 회전 값 가져오기

		float fOriginAsixX = OrigniRotate.eulerAngles.x;

		OrigniRotate = Quaternion.Euler (fOriginAsixX + fAsixX, currentRotationEuler.y ,0.0f);
		targetCamera.RotateCamera (OrigniRotate);
	}
}
