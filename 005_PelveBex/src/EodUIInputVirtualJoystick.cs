/*
 * Turns mouse presses and touches in the lower-left part of the screen into a movement direction
 * taken from the on-screen joystick, and hands it to the input manager through GetInput after
 * registering itself in Start. Each frame Update runs the touch check and then the mouse check,
 * and each check stands aside while the other's dirty flag is set, so one source drives the
 * joystick at a time. A source starts only after it has been held inside the area for the
 * configured time. From then on, direction follows the joystick ball until the press ends. The two
 * modes differ in what happens on a press and on release: FixedLocation keeps the joystick in
 * place and damps its ball, while Floating moves the joystick to the press point and hides it.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness;

public sealed class EodUIInputVirtualJoystick : EodUIBase,
									IEntityInputGenerator
{
	//---------------------------------------------
	// InspectorProperty.
	//---------------------------------------------
	public EodUIVirtualJoystick guiVirtualJoystick;


	//---------------------------------------------
	// Member.
	//---------------------------------------------
	private bool m_bJoysticShow = false;
	/// <summary>
	/// Movement vector copied from the joystick ball while a source is active; every reset and
	/// HideJoystick set it back to zero.
	/// </summary>
	private Vector2 direction = Vector2.zero;
	/// <summary>
	/// Set when a mouse press starts the joystick and cleared one frame after the press ends; while
	/// it is set, the touch check returns at once.
	/// </summary>
	private bool dirtyByMouseButton;
	/// <summary>
	/// Seconds the mouse has been held inside the move area before a start; compared with
	/// touchDownTimeForJoypad and zeroed on every mouse reset.
	/// </summary>
	private float elapsedTimeAfterMouseButtonClick;
	/// <summary>
	/// Touch counterpart of dirtyByMouseButton; while it is set, the mouse check returns at once.
	/// </summary>
	private bool dirtyByTouch;
	private float elapsedTimeAfterTouch;

	//---------------------------------------------
	// Operation.
	//---------------------------------------------

	//-------------------------------------------------
	// IEntityInputGenerator
	//-------------------------------------------------
	public void GetInput(EntityUserInput input) {
		// Writes only while a source is active, so input keeps whatever values it already had when
		// neither flag is set.
		if (dirtyByMouseButton || dirtyByTouch) {
			input.direction		   = Direction;
			input.inputDirection   = Direction;
		}
	}
	public void InitInput(EntityUserInput input) {

	}

	/// <summary>
	/// True only in the attendance book, lobby and in-game play states. SetVisible and both init
	/// methods use it to choose between keeping the joystick object active and toggling the object
	/// itself.
	/// </summary>
	private bool IsJoySticUsableArea() {
		bool result = false;
		if (EodStateManager.Get.GetNowState() == eStatePosition.AttendanceBookMode
		 || EodStateManager.Get.GetNowState() == eStatePosition.Lobby
		 || EodStateManager.Get.GetNowState() == eStatePosition.InGamePlay
		) {
			return true;
		}
		return result;
	}

	/// <summary>
	/// In a usable state the object stays active and SetAlphaState receives the negation of
	/// visible; in any other state the object itself is switched on or off. m_bJoysticShow records
	/// the requested value only in the first case.
	/// </summary>
	public override void SetVisible(bool visible) {
		if( IsJoySticUsableArea() )
		{
			//--> 안보인댕 .... 즉 조이스틱 이미지 끄기 . 그리고 Touch click 만 우선 처리하고 이미지는 보여준다
			m_bJoysticShow = visible;
			if( visible )
			{
				SetVisibleState(visible); 
				guiVirtualJoystick.SetAlphaState( false );
			}
			else
			{
				SetVisibleState(true); //--> 이미지는 일단 메모리에 올려준다 .
				guiVirtualJoystick.SetAlphaState( true );
			}
		}
		else
		{
			SetVisibleState(visible);
		}
	}

	/// <summary>
	/// Keeps the base visible field and the joystick object's active state in step, and calls
	/// SetActive only when the state actually changes.
	/// </summary>
	private void SetVisibleState (bool visible) {
		this.visible = visible;
		if(guiVirtualJoystick.gameObject.activeSelf != visible) {
			guiVirtualJoystick.gameObject.SetActive(visible);
		}
	}

	public void SetAlphaAnimation(bool bAniUse) {
		guiVirtualJoystick.SetAlphaAnimation(bAniUse);
	}

	//---------------------------------------------
	// MonoBehaviour.
	//---------------------------------------------
	public Vector2 Direction {get {return direction;}}

	private void Start() {
		InitializeJoysitck();
	}

	/// <summary>
	/// Passing true turns off the manager's move input, which makes Update stop at its early
	/// return; passing false turns it back on. Either way, the touch timer and direction are reset.
	/// </summary>
	public void SetEnableInput( bool start ) {
		if (start) {
			EodInputManager.Get.EnableMoveInput = false;
			ResetInputByTouch();
		} else {
			EodInputManager.Get.EnableMoveInput = true;
			ResetInputByTouch();
		}
	}

	private void Update() {
		if (EodInputManager.Get == null) {
			return;
		}

		// With move input off, only the mouse state is cleared, and only in frames that have no
		// mouse move input; touch state is left as it is.
		if (!EodInputManager.Get.EnableMoveInput) {
			if (!ExistMoveInputByMouseButton) {
				ResetInputByMouseButton();
			}
			return;
		}

		// Touch is checked first. If a touch start sets dirtyByTouch in this frame, the mouse
		// check that follows returns early.
		UpdateCheckTouchMove();
		UpdateCheckMouseMove();
	}

	/// <summary>
	/// Unregisters so the manager drops this generator once the component is destroyed.
	/// </summary>
	private void OnDestroy() {
		if (EodInputManager.Get != null) {
			EodInputManager.Get.UnRegisterGenerator(this);
		}
	}

	//---------------------------------------------
	// Input.
	//---------------------------------------------
	private void InitializeJoysitck() {
		// Uses EodInputManager.Get without the null check that Update has, so the manager must
		// exist when Start runs. Tracking starts off and is turned on only when a mouse or touch
		// start shows the joystick.
		EodInputManager.Get.RegisterGenerator(this);
		guiVirtualJoystick.EnableTracking = false;
		switch (EodInputManager.Get.joystickMode) {
			case Mode.FixedLocation:
				InitializeJoystickFixedLocationMode();
				break;
			case Mode.Floating:
				InitializeJoystickFloatingMode();
				break;
		}
	}

	/// <summary>
	/// Starts with nothing requested as shown. In a usable state the object is activated and
	/// SetAlphaState gets true; in any other state the object is deactivated.
	/// </summary>
	private void InitializeJoystickFixedLocationMode() {
		//--> Touch 가 있을수 있으니까 ..... 보이는건 끄자
		m_bJoysticShow = false;
		if( IsJoySticUsableArea() )
		{
			SetVisibleState(true); //--> 이미지는 일단 메모리에 올려준다 .
			guiVirtualJoystick.SetAlphaState( true );
		}
		else
		{
			SetVisibleState(m_bJoysticShow); //--> 이게 실제 조이스틱이 보이고 안보이고를 결정하는거임 .
		}
	}

	/// <summary>
	/// Same setup as the fixed-location mode; the two modes differ only once input starts and
	/// resets.
	/// </summary>
	private void InitializeJoystickFloatingMode() {
		//--> Touch 가 있을수 있으니까 ..... 보이는건 끄자
		m_bJoysticShow = false;
		if( IsJoySticUsableArea() )
		{
			SetVisibleState(true); //--> 이미지는 일단 메모리에 올려준다 .
			guiVirtualJoystick.SetAlphaState( true );
		}
		else
		{
			SetVisibleState(m_bJoysticShow); //--> 이게 실제 조이스틱이 보이고 안보이고를 결정하는거임 .
		}
	}
	//---------------------------------------------------------------------------
	// Mouse Event
	//---------------------------------------------------------------------------
	private void OnInputMoveStartByMouse() {
		// The mouse may start the joystick in the same three states that IsJoySticUsableArea
		// accepts. In any other state the joystick is hidden and direction is zeroed instead.
		switch (EodInputManager.Get.joystickMode) {
			case Mode.FixedLocation://--> Touch 시 조이스틱 출력 
				if (EodStateManager.Get.GetNowState() == eStatePosition.AttendanceBookMode
				 || EodStateManager.Get.GetNowState() == eStatePosition.Lobby
				 || EodStateManager.Get.GetNowState() == eStatePosition.InGamePlay
                ) {
					ShowJoystickByMouseButton();
				} else {
					HideJoystick();
				}
				break;
			case Mode.Floating://--> Touch 시 조이스틱 출력 
				if (EodStateManager.Get.GetNowState() == eStatePosition.AttendanceBookMode
				 || EodStateManager.Get.GetNowState() == eStatePosition.Lobby
				 || EodStateManager.Get.GetNowState() == eStatePosition.InGamePlay
				) {
					OnInputMoveStartByMouseButtonFloatingMode();
				} else {
					HideJoystick();
				}
				break;
		}
	}

	/// <summary>
	/// Moves the joystick to the cursor before reading BallDirection, so the first direction is
	/// taken with the joystick already at the press point.
	/// </summary>
	private void OnInputMoveStartByMouseButtonFloatingMode() {
		ShowJoystickByMouseButton();
		guiVirtualJoystick.OnEventClickOnSpaceForMovingByJoystick();
		guiVirtualJoystick.SetPosition(Input.mousePosition);
		direction = guiVirtualJoystick.BallDirection;
	}

	/// <summary>
	/// Touch starts are allowed only in the lobby and in-game play, which is one state fewer than
	/// mouse starts.
	/// </summary>
	private void OnInputMoveStartByTouch() {
		switch (EodInputManager.Get.joystickMode) {
			case Mode.FixedLocation:
				if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby
				 || EodStateManager.Get.GetNowState() == eStatePosition.InGamePlay
                ) {
					ShowJoystickByTouch();
				} else {
					HideJoystick();
				}
				break;
			case Mode.Floating:
				if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby
				 || EodStateManager.Get.GetNowState() == eStatePosition.InGamePlay
				) {
					OnInputMoveStartByTouchFloatingMode();
				} else {
					HideJoystick();
				}
				break;
		}
	}

	private void OnInputMoveStartByTouchFloatingMode() {
		ShowJoystickByTouch();
		guiVirtualJoystick.OnEventTouchOnSpaceForMovingByJoystick();
		// Positions the joystick at the touch point the joystick recorded on its own area, not at
		// Input.mousePosition.
		guiVirtualJoystick.SetPosition(guiVirtualJoystick.TouchPositionOnJoystickSpace);
		direction = guiVirtualJoystick.BallDirection;
	}

	/// <summary>
	/// Tracking is turned off and the mouse state is reset at once, but dirtyByMouseButton is
	/// cleared only when the coroutine resumes on a later frame. Until then the touch check keeps
	/// standing aside, and a GetInput call still copies the zeroed direction.
	/// </summary>
	private void OnInputMoveEndByMouseButton() {
		if (EodInputManager.Get.joystickMode == Mode.Floating) {
			guiVirtualJoystick.OnEventTouchOffJoystickSpace();
		}
		guiVirtualJoystick.EnableTracking = false;
		ResetInputByMouseButton();
		StartCoroutine(InitializeAtNextFrameByMouseButton());
	}

	/// <summary>
	/// Touch counterpart of OnInputMoveEndByMouseButton, with the same one-frame delay before
	/// dirtyByTouch clears.
	/// </summary>
	private void OnInputMoveEndByTouch() {
		if (EodInputManager.Get.joystickMode == Mode.Floating) {
			guiVirtualJoystick.OnEventTouchOffJoystickSpace();
		}
		guiVirtualJoystick.EnableTracking = false;
		ResetInputByTouch();
		StartCoroutine(InitializeAtNextFrameByTouch());
	}

	/// <summary>
	/// Leaves dirtyByMouseButton untouched. Vector3.zero converts implicitly to the Vector2 field.
	/// </summary>
	private void ResetInputByMouseButton() {
		elapsedTimeAfterMouseButtonClick = 0.0f;
		direction = Vector3.zero;

		switch (EodInputManager.Get.joystickMode) {
			case Mode.FixedLocation:
				ResetAlwaysViewMode();
				break;
			case Mode.Floating:
				ResetFloatingMode();
				break;
		}
	}

	private void ResetInputByTouch() {
		elapsedTimeAfterTouch = 0.0f;
		direction = Vector3.zero;

		switch (EodInputManager.Get.joystickMode) {
			case Mode.FixedLocation:
				ResetAlwaysViewMode();
				break;
			case Mode.Floating:
				ResetFloatingMode();
				break;
		}
	}

	/// <summary>
	/// The fixed-location reset leaves the joystick where it is and only damps the ball.
	/// </summary>
	private void ResetAlwaysViewMode() {
		guiVirtualJoystick.DampBall();
	}

	/// <summary>
	/// The floating reset hides the joystick, which also zeroes direction and, in a usable state,
	/// passes true to SetAlphaState.
	/// </summary>
	private void ResetFloatingMode() {
		HideJoystick();
	}

	/// <summary>
	/// Marks the mouse as the active source before showing the joystick, so the touch check skips
	/// from the next frame on.
	/// </summary>
	private void ShowJoystickByMouseButton() {
		dirtyByMouseButton = true;
		SetVisible(true);
		guiVirtualJoystick.EnableTracking = true;
	}

	private void ShowJoystickByTouch() {
		dirtyByTouch = true;
		SetVisible(true);
		guiVirtualJoystick.EnableTracking = true;
	}

	private void HideJoystick() {
		direction = Vector2.zero;
		SetVisible(false);
	}

	/// <summary>
	/// yield return null resumes on the next frame, and only then is the flag cleared.
	/// </summary>
	private System.Collections.IEnumerator InitializeAtNextFrameByMouseButton() {
		yield return null;
		dirtyByMouseButton = false;
	}

	private System.Collections.IEnumerator InitializeAtNextFrameByTouch() {
		yield return null;
		dirtyByTouch = false;
	}

	/// <summary>
	/// Example with touchDownTimeForJoypad at 0.2 and frames of about 0.0167 seconds: the timer
	/// reaches 0.2 after about twelve frames held inside the area, and OnInputMoveStartByMouse runs
	/// on the following frame. Releasing the button or leaving the area resets the timer to zero.
	/// </summary>
	private void UpdateCheckMouseMove() {
		if (dirtyByTouch) {
			return;
		}

		// While the mouse is the active source, direction follows the ball every frame until the
		// press ends.
		if (dirtyByMouseButton) {
			direction = guiVirtualJoystick.BallDirection;
			if (!ExistMoveInputByMouseButton) {
				OnInputMoveEndByMouseButton();
				return;
			}
		} 
		else {
			if(!ExistMoveInputByMouseButton) {
				ResetInputByMouseButton();
				return;
			}

			if(!IsInMoveClickArea) {
				ResetInputByMouseButton();
				return;
			}

			if(!IsEnoughMoveThreshHold) {
				elapsedTimeAfterMouseButtonClick += Time.deltaTime;
				return;
			}

			OnInputMoveStartByMouse();
		}
	}

	/// <summary>
	/// Mirror of UpdateCheckMouseMove for touches, with the hold threshold compared inline.
	/// </summary>
	private void UpdateCheckTouchMove() {
		if (dirtyByMouseButton) {
			return;
		}

		if (dirtyByTouch) {
			direction = guiVirtualJoystick.BallDirection;
			if (!ExistMoveInputByTouch) {
				OnInputMoveEndByTouch();
				return;
			}
		} 
		else {
			if(!ExistMoveInputByTouch) {
				ResetInputByTouch();
				return;
			}

			if(!IsInMoveTouchArea) {
				ResetInputByTouch();
				return;
			}

			// The threshold reads the touch timer, so touch starts depend on touch hold time.
			if(elapsedTimeAfterTouch < EodGameSettings.Get.touchDownTimeForJoypad) {
				elapsedTimeAfterTouch += Time.deltaTime;
				return;
			}

			OnInputMoveStartByTouch();
		}
	}

	//---------------------------------------------
	// Property Check Function.
	//---------------------------------------------
	private bool IsInMoveClickArea {
		get {
			bool result;
			result = IsCoordOnLocateHorizontalHalfLeftOfScreen(Input.mousePosition);
			return result;
		}
	}

	/// <summary>
	/// Passes if any one of the current touches lies inside the area.
	/// </summary>
	private bool IsInMoveTouchArea {
		get {
			foreach (Touch touch in Input.touches) {
				bool result;
				result = IsCoordOnLocateHorizontalHalfLeftOfScreen(touch.position);
				if (result) {
					return true;
				}
			}
			return false;
		}
	}

	private bool ExistMoveInputByMouseButton {
		get {
			// Any touch at all makes mouse input count as absent, so touch takes precedence over
			// the mouse.
			if (Input.touchCount > 0) {
				return false;
			}
			switch (EodInputManager.Get.joystickMode) {
				case Mode.FixedLocation: return ExistMoveInputByMouseButtonFixedLocation;
				case Mode.Floating: return ExistMoveInputByMouseButtonFloating;
			}
			return false;
		}
	}

	/// <summary>
	/// Counts the left button as move input only while the joystick reports the press on its own
	/// area.
	/// </summary>
	private bool ExistMoveInputByMouseButtonFixedLocation {
		get {
			if (Input.touchCount > 0) {
				return false;
			}
			bool mouseButtonDown = Input.GetMouseButtonDown(0);
			bool mouseButton = Input.GetMouseButton(0);
			return mouseButtonDown || mouseButton ? guiVirtualJoystick.isTouchOnJoystickSpace : false;
		}
	}

	/// <summary>
	/// Raycasts from the UI camera through the cursor against the NGUI layer, up to 10000 units,
	/// and reports whether anything was hit. With the left button not held, it returns false
	/// without casting.
	/// </summary>
	private bool CheckUI2DCamera()
	{
		bool result = false;
		bool mouseButton = false;
		mouseButton = Input.GetMouseButton(0);
		if( mouseButton )
		{
			Ray ray = EodUIManager.Get.uiCamera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			
			int mask = (1 << LayerMask.NameToLayer("NGUI"));
			if (Physics.Raycast (ray, out hit, 10000.0f,  mask ))
			{
				result = true;
			}
			
		}
		
		
		return result;
	}

	/// <summary>
	/// Off the joystick area, a held left button counts as move input only when the cursor is not
	/// over an NGUI collider, so presses on UI buttons do not start the joystick.
	/// </summary>
	private bool ExistMoveInputByMouseButtonFloating {
		get {
			if (Input.touchCount > 0) {
				return false;
			}

			bool mouseButtonDown = Input.GetMouseButtonDown(0);
			bool mouseButton = Input.GetMouseButton(0);

			if (guiVirtualJoystick.isTouchOnJoystickSpace)
			{
				return (mouseButtonDown || mouseButton) ? guiVirtualJoystick.isTouchOnJoystickSpace : false;
			}

			return (mouseButtonDown || mouseButton) ?  !CheckUI2DCamera() : false;
		}
	}

	private bool ExistMoveInputByTouch {
		get {
			switch (EodInputManager.Get.joystickMode) {
				case Mode.FixedLocation: return ExistMoveInputByTouchFixedLocation;
				case Mode.Floating: return ExistMoveInputByTouchFloating;
			}
			return false;
		}
	}

	private bool ExistMoveInputByTouchFixedLocation {
		get {
			if (Input.touchCount <= 0) {
				return false;
			}			
			return guiVirtualJoystick.isTouchOnJoystickSpace;
		}
	}

	private bool ExistMoveInputByTouchFloating {
		get {
			/*
			1. Check joypad area
			2. Check UI	
			if touch!
				1. Return!
			else, if exist touch!				
				1. if joypad focused of touch Return
				2. if click UI! Return
			*/
			if (Input.touchCount <= 0) {
				return false;
			}
						
			// A touch on the joystick area wins first. Otherwise a valid saved touch ID makes the
			// result false before the UI raycast runs.
			if (guiVirtualJoystick.isTouchOnJoystickSpace) {
				return true;
			}

			if (guiVirtualJoystick.IsValidSavedTouchID) {
				return false;
			}
			return !CheckUI2DCamera();
		}
	}
	
	/// <summary>
	/// Mouse counterpart of the inline touch threshold in UpdateCheckTouchMove.
	/// </summary>
	private bool IsEnoughMoveThreshHold {
		get {
			return elapsedTimeAfterMouseButtonClick >= EodGameSettings.Get.touchDownTimeForJoypad ? true : false;
		}
	}

	//---------------------------------------------
	// Utilities.
	//---------------------------------------------
	private bool IsCoordOnLocateHorizontalHalfLeftOfScreen(Vector3 position) {
		// Unity screen coordinates start at the bottom-left, so this accepts the lower-left region
		// with inclusive edges. On a 1920×1080 screen, for example, x may be up to 768 and y up to
		// 486.
		if (position.x <= (Screen.width * 0.4f) && position.y <= (Screen.height * 0.45f) ) {
			return true;
		}
		return false;
	}

	//---------------------------------------------
	// Nested Types.
	//---------------------------------------------
	public enum Mode {
		FixedLocation,
		Floating
	}
}
