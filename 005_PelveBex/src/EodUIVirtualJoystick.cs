/*
 * Runs an on-screen joystick in the lower-left area of the screen, the region within 40% of the
 * width and 45% of the height. A touch there, caught by the OnEvent* handlers, saves its finger
 * id. Each frame, Update then moves the ball toward that finger, clamped to radius, and publishes
 * the normalized offset as BallDirection. When there are no touches, a held left mouse button
 * drives the ball instead. All tracking stops while EodInputManager disables move input or
 * EnableTracking is false. When the alpha state and the alpha animation are both on, the sprites
 * pulse their alpha between 0.3 and 0.6.
 */
using UnityEngine;
using System;
using PelveBex;

public sealed class EodUIVirtualJoystick : MonoBehaviour {
    public Vector2 BallDirection 
    { 
        get; 
        private set; 
    }

    public bool IsTouchOnJoystickSpace
    {
        get { return isTouchOnJoystickSpace; }
        set { isTouchOnJoystickSpace = value; }
    }

    public int SavedTouchID
    {
        get { return savedTouchID; }
    }

    public bool IsValidSavedTouchID
    {
        get
        {
            // int.MinValue is the "no finger" marker, set at start and by
            // OnEventTouchOffJoystickSpace.
            return savedTouchID == int.MinValue ? false : true;
        }
    }

    private int savedTouchID = int.MinValue;

    public Vector3 TouchPositionOnJoystickSpace
    {
        get;
        private set;
    }

    public bool EnableTracking
    {
        get;
        set;
    }

    /// <summary>
    /// Child sprites are cached on first use by FindPanels, so sprites added afterwards are not
    /// faded.
    /// </summary>
    UISprite[] sprits;

    public GameObject ball;
    public float radius;
    public float dampingSpeed;

    public GameObject touchTracker;

    void Start()
    {
        m_fAlpha = 0.3f;
        m_fHighAlpha = 0.6f;

        m_fNowAlpha = m_fAlpha;
    }

    void FindPanels()
    {
        if( sprits == null )
            sprits = GetComponentsInChildren<UISprite>();
    }

    public float fOutTuochMoveSpeed = 50.0f;

    float m_fAlpha = 0.3f;
    float m_fHighAlpha = 0.6f;
    bool m_bLastAlphaUseState = true;

    /// <summary>
    /// Turning the animation off reapplies the last alpha state. This stops the pulse at a fixed
    /// alpha of 0.3, or 1 when the alpha state is off.
    /// </summary>
    public void SetAlphaAnimation( bool bAniUse )
    {
        m_bAlphaAnimation = bAniUse;

        if (!m_bAlphaAnimation)
        {
            SetAlphaState(m_bLastAlphaUseState);
        }
    }

    public void SetAlphaState(bool bUseAlpha)
    {
        FindPanels();

        m_bLastAlphaUseState = bUseAlpha;

        if ( m_bLastAlphaUseState )
        {
            // Every sprite also moves the joystick to the same screen point and resets the ball.
            // For example, a 1920x1080 screen gives (256, 240).
            Array.ForEach(sprits, panel => 
            {
                panel.alpha = m_fAlpha;
                SetPosition(new Vector3(Screen.width /7.5f, Screen.height / 4.5f, 0));
            });
        }
        else
        {
            Array.ForEach(sprits, panel =>
            {
                panel.alpha = 1;
            });
        }
    }

    bool m_bUpAlpha = true;
    float m_fNowAlpha = 0.3f;
    void SetNowAlpha()
    {
        FindPanels();

        Array.ForEach(sprits, panel =>
        {
            panel.alpha = m_fNowAlpha;
            SetPosition(new Vector3(Screen.width / 7.5f, Screen.height / 4.5f, 0));
        });
    }

    bool m_bFirstCheck = true;
    Vector3 m_vPos = Vector3.zero;

    public void SetPosition(Vector3 position)
    {
        transform.localPosition = ScreenSpaceToLocalPosition(position);
        ResetDampingBall();
    }

    public void DampBall()
    {
        if (!IsNeedDamping)
            return;

        isDampingBall = true;
    }

    /// <summary>
    /// Adopts a finger only if it lies in the lower-left region and its tracker lands inside this
    /// object's collider bounds. If several touches qualify, the last one in Input.touches wins.
    /// </summary>
    public void OnEventTouchOnJoystickSpace()
    {
        if (isTouchOnJoystickSpace)
            return;

        if (Input.touchCount > 0)
        {
            foreach (Touch touching in Input.touches)
            {
                if (touching.position.x > Screen.width * 0.4f)
                    continue;
                if (touching.position.y > Screen.height * 0.45f)
                    continue;

                TouchPositionOnJoystickSpace = new Vector3(touching.position.x, touching.position.y, 0f);
                SetTouchTrackerPosition(TouchPositionOnJoystickSpace);

                // The tracker is moved to the touch first, because the bounds test checks the
                // tracker's world position.
                if (GetComponent<Collider>().bounds.Contains(touchTracker.transform.position))
                {
                    //터치했다.
                    savedTouchID = touching.fingerId;
                    isTouchOnJoystickSpace = true;
                }
            }
        }
        else
        {
            //PC에서 무브체크.
            OnEventClickOnSpaceForMovingByJoystick();
        }
    }

    public void OnEventTouchOffJoystickSpace()
    {
        savedTouchID = int.MinValue;
        TouchPositionOnJoystickSpace = Vector3.zero;
        isTouchOnJoystickSpace = false;
        isOutTouchPoint = false;
    }

    /// <summary>
    /// Like OnEventTouchOnJoystickSpace, but without the collider test. Any touch in the region is
    /// adopted, and the last qualifying one wins.
    /// </summary>
    public void OnEventTouchOnSpaceForMovingByJoystick()
    {
        if (isTouchOnJoystickSpace)
            return;

        foreach (Touch touching in Input.touches)
        {
            if (touching.position.x > Screen.width * 0.4f)
                continue;
            if (touching.position.y > Screen.height * 0.45f)
                continue;

            savedTouchID = touching.fingerId;

            TouchPositionOnJoystickSpace = new Vector3(touching.position.x, touching.position.y, 0f);
            isTouchOnJoystickSpace = true;

            SetTouchTrackerPosition( TouchPositionOnJoystickSpace );
        }
    }

    public void OnEventClickOnSpaceForMovingByJoystick()
    {
        savedTouchID = UICamera.currentTouchID;
        isTouchOnJoystickSpace = true;
    }

    /// <summary>
    /// Order per frame: the touch drives the ball, then the mouse (only when there are no touches),
    /// then damping toward the joystick's world position, then the alpha pulse.
    /// </summary>
    void Update()
    {
        if (!EodInputManager.Get.EnableMoveInput )
            return;

        UpdateByTouch();
        UpdateByMouseButton();

        UpdateDampBall(transform.position);

        //알파값 체크.
        if (m_bLastAlphaUseState && m_bAlphaAnimation)
        {
            if (m_bUpAlpha)
            {
                // Alpha changes by 0.5 per second, so each half of the 0.3 to 0.6 pulse takes 0.6
                // seconds.
                m_fNowAlpha += Time.deltaTime*0.5f;

                if (m_fNowAlpha >= m_fHighAlpha)
                {
                    m_fNowAlpha = m_fHighAlpha;
                    m_bUpAlpha = false;
                }
            }
            else
            {
                m_fNowAlpha -= Time.deltaTime*0.5f;

                if (m_fNowAlpha <= m_fAlpha)
                {
                    m_fNowAlpha = m_fAlpha;
                    m_bUpAlpha = true;
                }
            }

            SetNowAlpha();
        }
    }

    /// <summary>
    /// Converts a screen point to a position relative to the screen centre, scaled by
    /// ScreenResolutionRatio. For example, with a 1920x1080 screen and a ratio of 1, the point
    /// (480, 270) gives (-480, -270).
    /// </summary>
    Vector3 ScreenSpaceToLocalPosition(Vector3 position)
    {
        float orthographicSizeRatio = (float)EodGameSettings.Get.maximumFullscreenResolutionHeight / Screen.height;
        
        //Canvas 크기
        int nCanvasWidth = (int)(Screen.width * orthographicSizeRatio);
        int nCanvasHeight = (int)(Screen.height * orthographicSizeRatio);


        orthographicSizeRatio = EodUIManager.Get.UIRootHight / Screen.height;

        float localX = (-Screen.width * 0.5f + position.x) * EodUIManager.Get.ScreenResolutionRatio;
        float localY = (-Screen.height * 0.5f + position.y) * EodUIManager.Get.ScreenResolutionRatio;
        return new Vector3(localX, localY, 0);
    }

    /// <summary>
    /// Scales a position by the maximum fullscreen height divided by the screen height, but only
    /// when that ratio is 1 or less. For example, 720 / 1080 gives 0.667; a ratio above 1 returns
    /// the position unchanged.
    /// </summary>
    Vector3 GetScreenTolocalTransfomePosition(Vector3 position)
    {
        Vector3 vChngPos = Vector3.zero;

        float orthographicSizeRatio = (float)EodGameSettings.Get.maximumFullscreenResolutionHeight / Screen.height;

        //Canvas 크기
        int nCanvasWidth = (int)(Screen.width * orthographicSizeRatio);
        int nCanvasHeight = (int)(Screen.height * orthographicSizeRatio);


        if (orthographicSizeRatio > 1)
        {
            vChngPos = position;
        }
        else
        {
            vChngPos = position * orthographicSizeRatio;
        }
        
        return vChngPos;
    }

    /// <summary>
    /// Clamps the ball to the radius. For example, with radius 100 and an offset of (300, 400), the
    /// squared length 250000 exceeds 10000, so the ball sits at (60, 80), isOutTouchPoint is set
    /// and BallDirection is (0.6, 0.8).
    /// </summary>
    void SetBallPosition(Vector3 position)
    {
        Vector3 positionInLocal = ScreenSpaceToLocalPosition(position);

        Vector3 joystickPosition = transform.localPosition;
        Vector3 ballPosition = positionInLocal - joystickPosition;

        Vector3 outOfLimit = ballPosition;

        float maxRadiusPower = radius * radius;
        if (ballPosition.sqrMagnitude > maxRadiusPower)
        {
            ballPosition = ballPosition.normalized * radius;
            isOutTouchPoint = true;

            outOfLimit -= ballPosition;
        }
        else
        {
            isOutTouchPoint = false;
        }

        ball.transform.localPosition = ballPosition;
        BallDirection = ballPosition.normalized;
    }

    /// <summary>
    /// Places the tracker at the touch, expressed as an offset from the joystick's local position.
    /// </summary>
    void SetTouchTrackerPosition(Vector3 position)
    {
        Vector3 positionInLocal = ScreenSpaceToLocalPosition(position);

        Vector3 trackerPosition = positionInLocal - transform.localPosition;
        touchTracker.transform.localPosition = trackerPosition;
    }

    bool m_bClicedState = false;
    void UpdateByMouseButton()
    {
        if (!EnableTracking)
            return;

        if (!isTouchOnJoystickSpace)
            return;

        // Mouse input is ignored whenever a touch exists, so touch and mouse never both move the
        // ball in the same frame.
        if (Input.touchCount > 0)
            return;

        m_bClicedState = false;

        bool input = Input.GetMouseButton(0);

        if (input)
        {
            m_bClicedState = true;
            SetTouchTrackerPosition(Input.mousePosition);
            m_vPos = touchTracker.transform.localPosition;

            SetBallPosition(Input.mousePosition);
        }
        else
        {
            m_bFirstCheck = true;
        }
    }

    void UpdateByTouch()
    {
        if (!EnableTracking)
            return;

        if (!isTouchOnJoystickSpace)
            return;

        if (Input.touchCount <= 0)
            return;

        m_bFirstCheck = false;

        bool isProcessed = false;

        foreach (Touch touching in Input.touches)
        {
            // Only the saved finger drives the ball. Any other touches are skipped.
            if (touching.fingerId == SavedTouchID)
            {
                TouchPositionOnJoystickSpace = new Vector3(touching.position.x, touching.position.y, 0f);
                SetTouchTrackerPosition(TouchPositionOnJoystickSpace);

                m_vPos = touchTracker.transform.localPosition;
                SetBallPosition(TouchPositionOnJoystickSpace);

                isProcessed = true;
            }
        }

        // The saved finger is gone, for example lifted, so tracking stops until a handler adopts a
        // new touch.
        if (!isProcessed)
        {
            isTouchOnJoystickSpace = false;
        }
    }

    /// <summary>
    /// Moves the ball in world space toward Offset at dampingSpeed units per second. When the next
    /// step would overshoot, it snaps to the local origin and clears BallDirection. For example,
    /// dampingSpeed 2 at 0.02 seconds per frame gives 0.04 per step.
    /// </summary>
    void UpdateDampBall(Vector3 Offset)
    {
        if (!isDampingBall)
            return;

        Vector3 fullwayToGo = Offset - ball.transform.position;
        float distanceToMove = dampingSpeed;

        Vector3 delta = fullwayToGo.normalized * distanceToMove * Time.deltaTime;
        if (delta.sqrMagnitude > fullwayToGo.sqrMagnitude)
            ResetDampingBall();
        else
            ball.transform.position += delta;
    }

    void ResetDampingBall()
    {
        ball.transform.localPosition = Vector3.zero;
        BallDirection = Vector3.zero;
        isDampingBall = false;
    }

    bool isDampingBall = false;
    bool isOutTouchPoint = false;
    public bool isTouchOnJoystickSpace = false;

    /// <summary>
    /// True while the ball is away from its local origin. DampBall only starts damping in that
    /// case.
    /// </summary>
    bool IsNeedDamping
    {
        get
        {
            return PelveBex.UnityUtility.ApproximatelyEqual(ball.transform.localPosition, Vector3.zero) == false;
        }
    }

    private bool m_bAlphaAnimation = false;
}
