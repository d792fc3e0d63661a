/*
 * Drives one party-member slot in the occupation battle matching UI. Initialize stores the model
 * anchor position, fills the localized labels and hides all the toggled objects.
 * SetOccupationCharacterInfo then picks which buttons show, depending on whether this slot made
 * the room. CreateOccupationUIPlayer builds a 3D UI player under m_Player, scaled to the screen
 * aspect, and fills the name and level labels; RemoveEntity destroys it. Initialize must run
 * first, because CreateOccupationUIPlayer positions the model from the anchor position it stores.
 * Update runs a per-second invite countdown from 60 that, on reaching zero, hides the invite
 * controls and raises an OK system message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;


public sealed class EodUIOccupationCharacterInfo : MonoBehaviour
{
	/// <summary>
	/// Set by SetOccupationCharacterInfo: eRoomMake shows the leader title and hides the action
	/// buttons, while any other value shows the invite and leave-party buttons.
	/// </summary>
	public eRoomMakeType m_eRoomMakeType = eRoomMakeType.eNone;
	/// <summary>
	/// Stored by SetOccupationCharacterInfo and reset to eNone by Initialize.
	/// </summary>
	public eMatchingType m_eAuotMatchingTyp = eMatchingType.eNone;
	/// <summary>
	/// Parent that OnClickInvateUser asks to open the invite popup.
	/// </summary>
	public EodUIOccupationBattleMatching m_matchingMainParent;
	/// <summary>
	/// Anchor that CreateOccupationUIPlayer shifts for the screen aspect and uses as parent of the
	/// created UI player.
	/// </summary>
	public GameObject m_Player;
	public GameObject m_leaderTitle;   
	public GameObject m_BtnInvateUser;
	public GameObject m_BtnOutParty;
	public GameObject m_BtnCompleteReady;
	public GameObject m_ReadyInvate;
	public GameObject m_CloseUser;

	public UILabel m_labelPartyLeader;
	public UILabel m_labelCharacterName;
	public UILabel m_labelCharacterLeve;
	public UILabel m_labelGuardianLevel;
	public UILabel m_labelCompleteReady;
	public UILabel m_labelReadyInvate;
	public UILabel m_labelBtnInvateUser;
	public UILabel m_labelBtnOutParty;
	public UILabel m_labelInvateCountDown;
	public UILabel m_labelCloseUser;

	/// <summary>
	/// Created by CreateOccupationUIPlayer and destroyed by RemoveEntity; null marks an empty slot,
	/// which GetCheckNameInstance, SetLeader and OnClickOutParty test.
	/// </summary>
	public EodEntity m_pUIPlayer;
	/// <summary>
	/// CharacterInfo cached from m_pUIPlayer; SetLeader compares its name and
	/// SetPlayerCharacterInfo reads its level.
	/// </summary>
	PelveBex.EvilOfDarkness.Data.CharacterInfo m_characterInfo = null;

	/// <summary>
	/// While true, Update adds frame time to m_invateCountDownValue.
	/// </summary>
	public bool m_checkInvateCountDown = false;
	/// <summary>
	/// Fractional seconds accumulated toward the next countdown tick.
	/// </summary>
	public float m_invateCountDownValue = 0.0f;
	/// <summary>
	/// Seconds left in the invite countdown; InitInviteCountDown sets it to 60.
	/// </summary>
	public int m_invateCountDownMaxNumber = 0;

	public int m_playerNumber = 0;
	/// <summary>
	/// Captured in Initialize; CreateOccupationUIPlayer offsets from this value, so repeated
	/// creations do not stack their shifts.
	/// </summary>
	Vector3 originalEntityPosition;
	
	
	void Awake() 
	{	
		
	}
	
	// Use this for initialization
	void Start() 
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if( m_checkInvateCountDown == true)
		{
			m_invateCountDownValue += Time.deltaTime;
			// One is subtracted rather than zeroing, so the overshoot carries over: 1.03 leaves
			// 0.03, keeping ticks one second apart on average.
			if(m_invateCountDownValue >= 1.0f)
			{
				m_invateCountDownValue -= 1;
				// The label shows the value before the decrement, so from 60 it reads 60, 59 … 1,
				// and the sixtieth tick brings the count to 0.
				SetInvateCountDownLabel(m_invateCountDownMaxNumber);
				--m_invateCountDownMaxNumber;

				if(m_invateCountDownMaxNumber == 0)
				{
					// Resetting also clears m_checkInvateCountDown, so the zero branch runs once
					// per started countdown.
					InitInviteCountDown();

					ActiveInvateUserButton(false);
					ActiveReadyInvate(false);
					
					// The state manager is switched to the OK-message state before the message
					// text is set.
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);				
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 249 ));
				}
			}
		}
	}
	

	public void Initialize()
	{
		// If Initialize ran after a model had been placed, this would capture the shifted position
		// instead of the original one.
		originalEntityPosition = m_Player.transform.localPosition;

		InitializeText();
		
		InitInviteCountDown();

		// Only drops the reference; destroying an existing model is left to RemoveEntity.
		m_pUIPlayer = null;
		m_eRoomMakeType = eRoomMakeType.eNone;
		m_eAuotMatchingTyp = eMatchingType.eNone;

		ActivePartyLeader(false);
		ActiveInvateUserButton(false);
		ActiveOutPartyButton(false);
		ActiveCompleteReadyButton(false);
		ActiveReadyInvate(false);
		
		ActiveCloseUser(false);
	}

	void InitializeText()
	{
		// All labels are cleared first. The name and level labels stay empty until
		// SetPlayerCharacterInfo, while the title and button labels are then filled from the
		// localized text table by id.
		m_labelPartyLeader.text = string.Empty;
		m_labelCompleteReady.text = string.Empty;
		m_labelReadyInvate.text = string.Empty;
		
		m_labelBtnInvateUser.text = string.Empty;
		m_labelBtnOutParty.text = string.Empty;
		m_labelInvateCountDown.text = string.Empty;
		m_labelCloseUser.text = string.Empty;
		
		m_labelCharacterName.text = string.Empty;
		m_labelCharacterLeve.text = string.Empty;
		m_labelGuardianLevel.text = string.Empty;

		m_labelPartyLeader.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21286 );				
		m_labelBtnInvateUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21287 );	
		m_labelBtnOutParty.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21288 );	
		m_labelCompleteReady.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21289 );	
		m_labelReadyInvate.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21290 );	
		m_labelCloseUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21340 );	
	}

	void InitInviteCountDown()
	{
		// Stops the countdown and rearms it for 60 whole seconds with no carried fraction.
		m_checkInvateCountDown = false;
		m_invateCountDownValue = 0.0f;											
		m_invateCountDownMaxNumber = 60;
	}

	public void ActivePartyLeader(bool bCheck)
	{
		// Each Active* helper toggles exactly one GameObject through NGUITools.SetActive.
		NGUITools.SetActive(m_leaderTitle, bCheck);
	}

	public void ActiveInvateUserButton(bool bCheck)
	{
		NGUITools.SetActive(m_BtnInvateUser, bCheck);
	}

	public void ActiveOutPartyButton(bool bCheck)
	{
		NGUITools.SetActive(m_BtnOutParty, bCheck);
	}

	public void ActiveCompleteReadyButton(bool bCheck)
	{
		NGUITools.SetActive(m_BtnCompleteReady, bCheck);
	}

	public void ActiveReadyInvate(bool bCheck)
	{
		NGUITools.SetActive(m_ReadyInvate, bCheck);			
	}

	public void ActiveCloseUser(bool bCheck)
	{
		NGUITools.SetActive(m_CloseUser, bCheck);
	}

	public void SetOccupationCharacterInfo(eRoomMakeType eRoomMakeerType, eMatchingType eMatchingLeaderType)
	{
		m_eRoomMakeType = eRoomMakeerType;
		m_eAuotMatchingTyp = eMatchingLeaderType;
		
		// The complete-ready button is hidden in both branches; only the leader title and the
		// invite and leave buttons depend on the room-maker type.
		switch(m_eRoomMakeType)
		{
		case eRoomMakeType.eRoomMake:
			ActivePartyLeader(true);
			ActiveInvateUserButton(false);
			ActiveOutPartyButton(false);
			ActiveCompleteReadyButton(false);
			break;		
		default:
			ActivePartyLeader(false);
			ActiveInvateUserButton(true);
			ActiveOutPartyButton(true);
			ActiveCompleteReadyButton(false);
			break;				
		}
	}

	public void SetRoomMakerState()
	{
	}

	public void SetCharacterInfoClose()
	{
		// Closed look: all action buttons and the ready-invite object hidden, and only the
		// close-user object shown.
		ActiveInvateUserButton(false);
		ActiveOutPartyButton(false);
		ActiveCompleteReadyButton(false);
		ActiveReadyInvate(false);				
		ActiveCloseUser(true);
	}

	public void SetInvateCountDownLabel(int nCountDown)
	{
		m_labelInvateCountDown.text = nCountDown.ToString();
	}

	public void SetPlayerCharacterInfo(PelveBex.EvilOfDarkness.Data.CharacterInfo pCharacterInfo)
	{
		m_labelCharacterName.text = pCharacterInfo.Name;
		// The level comes from m_characterInfo, which CreateOccupationUIPlayer assigns just before
		// calling this method.
		m_labelCharacterLeve.text = string.Format("Lv.{0}", m_characterInfo.Level);
		m_labelGuardianLevel.text = string.Format("GD Lv.{0}", pCharacterInfo.GuardianLevel);
	}

	System.Collections.IEnumerator ActivatePlayer(EodEntity player)
	{
		// Polls once per frame until the resource manager reports no async loads, then enables the
		// entity and starts it in Idle.
		while(EodResourceManager.Get.HasResourceAsyncLoad)
		{
			yield return null;
		}

		player.gameObject.SetActive(true);

		player.ActivateEntity(EodEntity.eState.Idle, false);
	}

	public EodUIOccupationCharacterInfo GetCheckNameInstance(string strCheckName)
	{
		// Returns this only when the slot holds a player whose name equals strCheckName, letting a
		// caller search slots for a named player.
		if (m_pUIPlayer == null)
		{
			return null;
		}

		if (m_pUIPlayer.CharacterInfo.Name == strCheckName)
		{
			return this;
		}

		return null;
	}

	public void CreateOccupationUIPlayer(PelveBex.EvilOfDarkness.Data.CharacterInfo pCharacterInfo)
	{
		float h = Screen.height;
		float w = Screen.width ;
		// Aspect ratio height/width. ff compares it to 720/1280 and is capped at 1. At 1280x720,
		// ff is 1, so position and scale stay unchanged. At 1024x768, p is 0.75, ff is 0.75, x is
		// scaled by 0.25, y is raised by 50 and the model is scaled to 0.75.
		float p = h / w;
		float ff = ( 720.0f / 1280.0f ) / p;
		ff = ( ff > 1)?1:ff;
		
		// When ff exceeds 0.8, 1-(ff+0.1) drops below 0.1 and x is left unscaled; otherwise x is
		// multiplied by 1-ff.
		m_Player.transform.localPosition = new Vector3( originalEntityPosition.x*((1-(ff+0.1f)<0.1f)?1:(1-ff)) , originalEntityPosition.y + ((1 - ff )* 200) , m_Player.transform.localPosition.z );
		m_pUIPlayer = EntityBuilder.CreateUIPlayer(pCharacterInfo);
		
		m_pUIPlayer.transform.parent = m_Player.transform;
		m_pUIPlayer.transform.localPosition = Vector3.zero;
		m_pUIPlayer.transform.localRotation = new Quaternion(0.0f, 180.0f, 0.0f, 0.0f);
		m_pUIPlayer.transform.localScale = new Vector3( ff , ff, ff );

		Animator animator = m_pUIPlayer.GetComponentInChildren<Animator> ();
		if( animator != null)
		{		
			// With root motion off, animations cannot move the model away from the anchor.
			animator.applyRootMotion = false;			
		}
		// Activation is deferred through the coroutine until pending async resource loads finish.
		StartCoroutine( ActivatePlayer( m_pUIPlayer ) );
		m_characterInfo = m_pUIPlayer.CharacterInfo;

		if( m_characterInfo != null)
		{
			SetPlayerCharacterInfo( pCharacterInfo );	
		}

		// Once the slot has a player, its invite button is hidden.
		ActiveInvateUserButton(false);
	}

	public void SetLeader(string strLeader)
	{
		 // Only the slot whose cached character name matches strLeader shows the leader title; all
		 // others hide it.
		 if( m_pUIPlayer != null && m_characterInfo.Name == strLeader )
		 {
			ActivePartyLeader( true );	
		 }
		 else
		 {
			ActivePartyLeader( false );	
		 }
	}

	public void RemoveEntity()
	{
		// Expects a created player; clears both references afterwards so the slot reads as empty.
		Destroy(m_pUIPlayer.gameObject);
		m_pUIPlayer = null;
		m_characterInfo = null;
	}

	public void OnClickClose()
	{
		// Every click handler returns early when more than one finger touches, ignoring
		// multi-touch taps.
		if( Input.touchCount > 1)
		{
			return;	
		}
	}

	public void OnClickInvateUser()
	{
		if( Input.touchCount > 1)
		{
			return;	
		}
		
		m_matchingMainParent.SetOtherUserInvatePopup();		
	}

	public void OnClickOutParty()
	{
		if( Input.touchCount > 1)
		{
			return;	
		}
		
		// Kicks by the entity's Name through the party client manager; nothing happens for an
		// empty slot.
		if (m_pUIPlayer != null)
		{
			EodPartyClientManager.Get.SetPartyKick( m_pUIPlayer.Name );
		}		
	}

	public void OnClickCompleteReady()
	{
		if( Input.touchCount > 1)
		{
			return;	
		}
	}
}
