/*
 * Drives the system options tab of a settings window by copying stored sound, memory,
 * graphics-quality, frame, screen, shadow, bloom and layer settings onto toggle groups and writing
 * user choices back. Start calls InitGraphiQuality once to show the values held by
 * EodGameSettings, and the owning window calls LoadSoundRegistry each time it becomes visible.
 * Each toggle handler first ignores multi-finger touches. It then acts only when its own toggle is
 * on and, for most settings, only when the stored value differs, updating EodGameSettings and
 * saving to the registry. A graphics-quality change re-runs InitGraphiQuality with bChange set, so
 * the other graphics settings are written back again.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodUISettingSystemOptionTab : MonoBehaviour
{
	#region Public Attribute~

	/// <summary>
	/// Current background-music flag. LoadSoundRegistry fills it, the BGM handlers change it, and
	/// SaveSoundRegistry copies it into the stored record.
	/// </summary>
	public bool				m_checkBackgroundSound;
	/// <summary>
	/// Plays the same role as m_checkBackgroundSound, but for effect sounds.
	/// </summary>
	public bool				m_checkEffectSound;
	/// <summary>
	/// Slider whose step count is set to MaxLobbyUser; each step index maps to a lobby user count
	/// of that index plus one.
	/// </summary>
	public UISlider         m_SlideLobbyUser;
	/// <summary>
	/// Shows the lobby user count that the slider position currently maps to.
	/// </summary>
	public UILabel          m_LabelLobbyUser;

	#endregion~Public Attribute

	#region Private Attribute~
	
	/// <summary>
	/// Toggles come in On/Off pairs or High/Middle/Low groups. InitGraphiQuality clears a whole
	/// group before switching on the one entry that matches the stored value.
	/// </summary>
	public UIToggle			toggleBGMOn;
	public UIToggle			toggleBGMOff;
	public UIToggle			toggleEffectSoundOn;
	public UIToggle			toggleEffectSoundOff;
	public UIToggle			toggleVoiceOn;
	public UIToggle			toggleVoiceOff;
	public UIToggle			toggleMemoryLowModeOn;
	public UIToggle			toggleMemoryLowModeOff;

	/// <summary>
	/// Stored quality indices 0 to 3 map, in order, to Highest, High, Middle and Low.
	/// </summary>
	public UIToggle			toggleGraphicHighestQuality;
	public UIToggle			toggleGraphicHighQuality;
	public UIToggle			toggleGraphicMiddleQuality;
	public UIToggle			toggleGraphicLowQuality;

	public UIToggle			toggleFrameHigh;
	
	public UIToggle			toggleFrameMiddle;
	
	public UIToggle			toggleFrameLow;

	public UIToggle			toggleScreenHigh;

	public UIToggle			toggleScreenMiddle;

	public UIToggle			toggleScreenLow;

	public UIToggle			toggleShadowOn;
	public UIToggle			toggleShadowOff;
	public UIToggle			toggleBloomOn;
	public UIToggle			toggleBloomOff;
	public UIToggle			toggleLayerOn;
	public UIToggle			toggleLayerOff;


	#endregion~Private Attribute

	#region Private Functions~
	void Awake()
	{
	}
	void Start()
	{
		// Fills every option toggle from stored settings without re-applying them, because bChange
		// defaults to false.
		InitGraphiQuality();
	}

	/// <summary>
	/// Sets each toggle group from EodGameSettings and positions the lobby user slider. With
	/// bChange true, it also passes each stored frame, screen, shadow, bloom and layer value back
	/// to its setter; the quality handlers use this after changing the level.
	/// </summary>
	void InitGraphiQuality(bool bChange = false)
	{
		// Clearing the group first leaves only the toggle that matches the stored level on. A
		// level outside 0 to 3 leaves all four off.
		toggleGraphicHighestQuality.value = false;
		toggleGraphicHighQuality.value = false;
		toggleGraphicMiddleQuality.value = false;
		toggleGraphicLowQuality.value = false;

		toggleMemoryLowModeOn.value = false;
		toggleMemoryLowModeOff.value = false;
		
		switch (EodGameSettings.Get.GetQualityLevel())
		{
		case 0:
			toggleGraphicHighestQuality.value = true;
			break;
		case 1:
			toggleGraphicHighQuality.value = true;
			break;
		case 2:
			toggleGraphicMiddleQuality.value = true;
			break;
		case 3:
			toggleGraphicLowQuality.value = true;
			break;
		}
		
		// When memory low mode is stored as on, resources are released here on every call, not
		// only when the user switches the mode.
		if(EodGameSettings.Get.GetMemoryLowMode())
		{
			toggleMemoryLowModeOn.value = true;
			EodResourceManager.Get.DestroyNotRemoveRes();	
		}
		else
		{
			toggleMemoryLowModeOff.value = true;
		}
		


		toggleFrameHigh.value = false;
		toggleFrameMiddle.value = false;
		toggleFrameLow.value = false;
		
		switch (EodGameSettings.Get.GetFrameLevel())
		{
		case EOptionLevel.High:
			toggleFrameHigh.value = true;
			break;
		case EOptionLevel.Middle:
			toggleFrameMiddle.value = true;
			break;
		case EOptionLevel.Low:
			toggleFrameLow.value = true;
			break;
		}

		// Writes the unchanged value back so it is applied again; this happens only on the
		// quality-change path.
		if(bChange)
		{
			EodGameSettings.Get.SetFrameLevel(EodGameSettings.Get.GetFrameLevel());
		}
		

		toggleScreenHigh.value = false;
		toggleScreenMiddle.value = false;
		toggleScreenLow.value = false;

		switch (EodGameSettings.Get.GetScreenLevel())
		{
		case EOptionLevel.High:
			toggleScreenHigh.value = true;
			break;
		case EOptionLevel.Middle:
			toggleScreenMiddle.value = true;
			break;
		case EOptionLevel.Low:
			toggleScreenLow.value = true;
			break;
		}

		if(bChange)
		{
			EodGameSettings.Get.SetScreenLevel(EodGameSettings.Get.GetScreenLevel());
		}
		

		toggleShadowOn.value = false;
		toggleShadowOff.value = false;
		switch(EodGameSettings.Get.GetShadowOnOff())
		{
		case EOptionShadowOnOff.On:
			toggleShadowOn.value = true;
			break;
		case EOptionShadowOnOff.Off:
			toggleShadowOff.value = true;
			break;
		}

		if(bChange)
		{
			EodGameSettings.Get.SetShadowOnOff(EodGameSettings.Get.GetShadowOnOff());
		}
		

		toggleBloomOn.value = false;
		toggleBloomOff.value = false;
		switch(EodGameSettings.Get.GetBloomOnOff())
		{
		case EOptionBloomOnOff.On:
			toggleBloomOn.value = true;
			break;
		case EOptionBloomOnOff.Off:
			toggleBloomOff.value = true;
			break;
		}

		if(bChange)
		{
			EodGameSettings.Get.SetBloomOnOff(EodGameSettings.Get.GetBloomOnOff());
		}
		

		toggleLayerOn.value  = false;
		toggleLayerOff.value = false;

		switch(EodGameSettings.Get.GetLayerOnOff())
		{
		case EOptionLayerOnOff.On:
			toggleLayerOn.value = true;
			break;
		case EOptionLayerOnOff.Off:
			toggleLayerOff.value = true;
			break;
		}

		if(bChange)
		{
			EodGameSettings.Get.SetLayerOnOff(EodGameSettings.Get.GetLayerOnOff());
		}



		// Example: MaxLobbyUser 5 and MinLobbyUser 3 give five steps and a value of (3-1)/(5-1) =
		// 0.5, which is the middle step. CalculationUpgradeSteps reverses this mapping.
		m_SlideLobbyUser.numberOfSteps = EodGameSettings.Get.MaxLobbyUser;
		m_SlideLobbyUser.value = (EodGameSettings.Get.MinLobbyUser - 1) / (float)(EodGameSettings.Get.MaxLobbyUser - 1);

		int nCnt = EodGameSettings.Get.MinLobbyUser;
		// The label is set straight from the stored count, so it is correct before the slider
		// reports any change.
		m_LabelLobbyUser.text = nCnt.ToString();
	}
	#endregion~Private Functions
	
	#region Public Functions~

	/// <summary> 
	///  Registry 에서 사운드 세팅 정보를 로딩 한다 .
	/// </summary>
	public void LoadSoundRegistry()
	{
		CSountState stSoundState = new CSountState();
		// If a stored record loads, both flags and all four toggles follow it. Value sets each
		// toggle's current state, and startsActive sets the state it starts with.
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eSoundState, stSoundState))
		{
			m_checkBackgroundSound = stSoundState.bBackgroundSound;
			m_checkEffectSound = stSoundState.bEffectSound;

			// Whichever branch runs, the On toggle takes the stored flag and the Off toggle takes
			// its inverse.
			if(stSoundState.bBackgroundSound)
			{
				toggleBGMOn.value = stSoundState.bBackgroundSound;
				toggleBGMOn.startsActive = stSoundState.bBackgroundSound;
				toggleBGMOff.value = !stSoundState.bBackgroundSound;
				toggleBGMOff.startsActive = !stSoundState.bBackgroundSound;
			}
			else
			{
				toggleBGMOn.value = stSoundState.bBackgroundSound;
				toggleBGMOn.startsActive = stSoundState.bBackgroundSound;
				toggleBGMOff.value = !stSoundState.bBackgroundSound;
				toggleBGMOff.startsActive = !stSoundState.bBackgroundSound;
			}

			// The effect toggles follow bEffectSound in the same way, whichever branch runs.
			if(stSoundState.bBackgroundSound)
			{
				toggleEffectSoundOn.value = stSoundState.bEffectSound;
				toggleEffectSoundOn.startsActive = stSoundState.bEffectSound;
				toggleEffectSoundOff.value = !stSoundState.bEffectSound;
				toggleEffectSoundOff.startsActive = !stSoundState.bEffectSound;
			}
			else
			{
				toggleEffectSoundOn.value = stSoundState.bEffectSound;
				toggleEffectSoundOn.startsActive = stSoundState.bEffectSound;
				toggleEffectSoundOff.value = !stSoundState.bEffectSound;
				toggleEffectSoundOff.startsActive = !stSoundState.bEffectSound;
			}
		}
		else
		{
			// When no stored record exists, both sounds default to on and nothing is saved here.
			m_checkBackgroundSound = true;
			m_checkEffectSound = true;

			toggleBGMOn.value = true;
			toggleBGMOn.startsActive = true;
			toggleBGMOff.value = false;
			toggleBGMOff.startsActive = false;

			toggleEffectSoundOn.value = true;
			toggleEffectSoundOn.startsActive = true;
			toggleEffectSoundOff.value = false;
			toggleEffectSoundOff.startsActive = false;
		}
	}

	/// <summary> 
	///  사운드 세팅 정보를 Registry 에 저장 한다 .
	/// </summary>
	public void SaveSoundRegistry()
	{
		CSountState stSoundState = new CSountState();
		// Loading first keeps any other fields of the stored record, and only the two sound flags
		// are overwritten. If the load fails, the freshly constructed record carrying these two
		// flags is saved.
		EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eSoundState, stSoundState);

		stSoundState.bBackgroundSound = m_checkBackgroundSound;
		stSoundState.bEffectSound = m_checkEffectSound;

		EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eSoundState, stSoundState);
	}

	/// <summary> 
	///  BGM On 버튼 이벤트 
	/// </summary>
	public void OnToggleBGMOn()
	{
		#region 멀티 터치 방지 코드
		
		// Ignores the event while more than one finger is on the screen. Every toggle handler in
		// this class starts with this guard.
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		// Acts only when this toggle is now on, so a call made while it is off changes nothing.
		// The Off handler mirrors this with its own toggle.
		if (toggleBGMOn.value == true)
		{
			m_checkBackgroundSound = true;
			SaveSoundRegistry();
			// Stores the new flag first, then tells the sound manager to switch music on.
			EodSoundManager.Get.SetSwichBGM(true);
		}
	}

	/// <summary> 
	///  BGM Off 버튼 이벤트 
	/// </summary>
	public void OnToggleBGMOff()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleBGMOff.value == true)
		{
			m_checkBackgroundSound = false;
			SaveSoundRegistry();
			EodSoundManager.Get.SetSwichBGM(false);
		}
	}

	/// <summary> 
	///  Effect SoundOn 버튼 이벤트 
	/// </summary>
	public void OnToggleEffectSoundOn()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleEffectSoundOn.value == true)
		{
			// The effect sound handlers follow the BGM pattern, using m_checkEffectSound and the
			// sound manager's effect switch.
			m_checkEffectSound = true;
			SaveSoundRegistry();
			EodSoundManager.Get.SetSwichEffectSound(true);
		}
	}

	/// <summary> 
	///  Effect SoundOff 버튼 이벤트 
	/// </summary>
	public void OnToggleEffectSoundOff()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleEffectSoundOff.value == true)
		{
			m_checkEffectSound = false;
			SaveSoundRegistry();
			EodSoundManager.Get.SetSwichEffectSound(false);
		}
	}

	/// <summary> 
	///  Voice On 버튼 이벤트 
	/// </summary>
	public void OnToggleVoiceOn()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleVoiceOn.value == true)
		{
			
		}
	}

	/// <summary> 
	///  Voice Off 버튼 이벤트 
	/// </summary>
	public void OnToggleVoiceOff()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleVoiceOff.value == true)
		{
			
		}
	}

	/// <summary> 
	///  Memory Low Mode On
	/// </summary>
	public void OnToggleMemoryLowModeOn()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		// Switching low mode on releases resources at once and saves only to the main registry.
		if (toggleMemoryLowModeOn.value == true)
		{
			EodGameSettings.Get.SetMemoryLowMode(true);
			EodResourceManager.Get.DestroyNotRemoveRes();
			EodGameSettings.Get.SaveSettingMainRegistry();
		}
	}

	/// <summary> 
	///  Memory Low Mode Off
	/// </summary>
	public void OnToggleMemoryLowModeOff()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleMemoryLowModeOff.value == true)
		{
			// Switching low mode off releases nothing; it only records the flag and saves it.
			EodGameSettings.Get.SetMemoryLowMode(false);
			EodGameSettings.Get.SaveSettingMainRegistry();
		}
	}

	/// <summary>
	/// Returns whether the stored quality index already equals nNowLevel, so selecting the current
	/// level again is ignored.
	/// </summary>
	private bool IsEqualOldQualityState(int nNowLevel)
	{
		if(EodGameSettings.Get.GetQualityLevel() == nNowLevel)
			return true;

		return false;
	}

	/// <summary> 
	///  Highest Quality On
	/// </summary>
	public void OnToggleGraphicHighestQuality()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		// Does nothing when the level is already 0. Otherwise it saves the level to both
		// registries, then calls InitGraphiQuality(true) to refresh the toggles and write the
		// other graphics settings back alongside the new level.
		if (toggleGraphicHighestQuality.value == true && !IsEqualOldQualityState(0))
		{
			EodGameSettings.Get.SetQualityLevel(0);
			EodGameSettings.Get.SaveSettingMainRegistry();
			EodGameSettings.Get.SaveSettingRegistry();
			InitGraphiQuality(true);
		}
	}
	
	/// <summary> 
	///  High Quality On
	/// </summary>
	public void OnToggleGraphicHighQuality()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		// Follows the same sequence as the Highest handler, with index 1.
		if (toggleGraphicHighQuality.value == true && !IsEqualOldQualityState(1))
		{
			EodGameSettings.Get.SetQualityLevel(1);
			EodGameSettings.Get.SaveSettingMainRegistry();
			EodGameSettings.Get.SaveSettingRegistry();
			InitGraphiQuality(true);
		}
	}

	/// <summary> 
	///  Middle Quality On
	/// </summary>
	public void OnToggleGraphicMiddleQuality()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		// Follows the same sequence as the Highest handler, with index 2.
		if (toggleGraphicMiddleQuality.value == true && !IsEqualOldQualityState(2))
		{
			EodGameSettings.Get.SetQualityLevel(2);
			EodGameSettings.Get.SaveSettingMainRegistry();
			EodGameSettings.Get.SaveSettingRegistry();
			InitGraphiQuality(true);
		}
	}

	/// <summary> 
	///  Low Quality On
	/// </summary>
	public void OnToggleGraphicLowQuality()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		// Follows the same sequence as the Highest handler, with index 3.
		if (toggleGraphicLowQuality.value == true && !IsEqualOldQualityState(3))
		{
			EodGameSettings.Get.SetQualityLevel(3);
			EodGameSettings.Get.SaveSettingMainRegistry();
			EodGameSettings.Get.SaveSettingRegistry();
			InitGraphiQuality(true);
		}
	}
	
	/// <summary> 
	///  High Frame On
	/// </summary>
	public void OnToggleFrameHigh()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		// Frame changes are saved only through SaveSettingRegistry, not the main registry that
		// quality and memory settings also use. The stored-level check avoids saving when nothing
		// changed.
		if (toggleFrameHigh.value == true && EodGameSettings.Get.GetFrameLevel() != EOptionLevel.High)
		{
			EodGameSettings.Get.SetFrameLevel(EOptionLevel.High);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}
	
	/// <summary> 
	///  Middle Frame On
	/// </summary>
	public void OnToggleFrameMiddle()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		// Like the High handler, this checks both the toggle state and the stored level.
		if (toggleFrameMiddle.value == true && EodGameSettings.Get.GetFrameLevel() != EOptionLevel.Middle)
		{
			EodGameSettings.Get.SetFrameLevel(EOptionLevel.Middle);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}
	
	/// <summary> 
	///  Low Frame On
	/// </summary>
	public void OnToggleFrameLow()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleFrameLow.value == true && EodGameSettings.Get.GetFrameLevel() != EOptionLevel.Low)
		{
			EodGameSettings.Get.SetFrameLevel(EOptionLevel.Low);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}
	
	/// <summary> 
	///  High Screen On
	/// </summary>
	public void OnToggleScreenHigh()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		// The screen, shadow, bloom and layer handlers follow the same check-set-save pattern as
		// the frame handlers.
		if (toggleScreenHigh.value == true && EodGameSettings.Get.GetScreenLevel() != EOptionLevel.High)
		{
			EodGameSettings.Get.SetScreenLevel(EOptionLevel.High);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}
	
	/// <summary> 
	///  Middle Screen On
	/// </summary>
	public void OnToggleScreenMiddle()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleScreenMiddle.value == true && EodGameSettings.Get.GetScreenLevel() != EOptionLevel.Middle)
		{
			EodGameSettings.Get.SetScreenLevel(EOptionLevel.Middle);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}
	
	/// <summary> 
	///  Low Screen On
	/// </summary>
	public void OnToggleScreenLow()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleScreenLow.value == true && EodGameSettings.Get.GetScreenLevel() != EOptionLevel.Low)
		{
			EodGameSettings.Get.SetScreenLevel(EOptionLevel.Low);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}

	/// <summary> 
	///  Shadow On
	/// </summary>
	public void OnToggleShadowOn()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleShadowOn.value == true && EodGameSettings.Get.GetShadowOnOff() != EOptionShadowOnOff.On)
		{
			EodGameSettings.Get.SetShadowOnOff(EOptionShadowOnOff.On);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}
	
	/// <summary> 
	///  Shadow Off
	/// </summary>
	public void OnToggleShadowOff()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleShadowOff.value == true && EodGameSettings.Get.GetShadowOnOff() != EOptionShadowOnOff.Off)
		{
			EodGameSettings.Get.SetShadowOnOff(EOptionShadowOnOff.Off);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}
	
	/// <summary> 
	///  Bloom On
	/// </summary>
	public void OnToggleBloomOn()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleBloomOn.value == true && EodGameSettings.Get.GetBloomOnOff() != EOptionBloomOnOff.On)
		{
			EodGameSettings.Get.SetBloomOnOff(EOptionBloomOnOff.On);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}
	
	/// <summary> 
	///  Bloom Off
	/// </summary>
	public void OnToggleBloomOff()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleBloomOff.value == true && EodGameSettings.Get.GetBloomOnOff() != EOptionBloomOnOff.Off)
		{
			EodGameSettings.Get.SetBloomOnOff(EOptionBloomOnOff.Off);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}


	/// <summary> 
	///  Layer On
	/// </summary>
	public void OnToggleLayerOn()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleLayerOn.value == true && EodGameSettings.Get.GetLayerOnOff() != EOptionLayerOnOff.On)
		{
			EodGameSettings.Get.SetLayerOnOff(EOptionLayerOnOff.On);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}
	
	/// <summary> 
	///  Layer Off
	/// </summary>
	public void OnToggleLayerOff()
	{
		#region 멀티 터치 방지 코드
		
		if(Input.touchCount > 1)
		{
			
			return;
		}
		#endregion 멀티 터치 방지 코드

		if (toggleLayerOff.value == true && EodGameSettings.Get.GetLayerOnOff() != EOptionLayerOnOff.Off)
		{
			EodGameSettings.Get.SetLayerOnOff(EOptionLayerOnOff.Off);
			EodGameSettings.Get.SaveSettingRegistry();
		}
	}

	/// <summary>
	/// Slider change handler; all of the work happens in CalculationUpgradeSteps.
	/// </summary>
	public void SetSlideLobbyUser()
	{
		CalculationUpgradeSteps();
	}

	
	/// <summary>
	/// 슬라이더 수치 계산.
	/// </summary>
	private void CalculationUpgradeSteps()
	{
		// Maps the slider position back to a step index. Example: a value of 0.5 with 5 steps
		// gives 0.5 * 4 = 2, which rounds to step 2, so the count shown and stored is 3.
		float value = (m_SlideLobbyUser.value * (m_SlideLobbyUser.numberOfSteps-1));
		value = Mathf.RoundToInt(value);

		int nSteps = (int)value;

		m_LabelLobbyUser.text = (nSteps+1).ToString();

		// Saves and notifies the scene only when the count actually changes, so repeated callbacks
		// at the same step do nothing.
		if(EodGameSettings.Get.MinLobbyUser != (nSteps+1))
		{
			EodGameSettings.Get.MinLobbyUser = nSteps+1;
			EodGameSettings.Get.SaveSettingRegistry();

			// Called after the new minimum is saved, so the current scene sees the updated value.
			EodSceneManager.Get.CurrentScene.RemoveSettingLobbyUserCount();
		}

	}




	#endregion~Public Functions
}
