/*
 * Runs a full-screen tutorial conversation. It loads the dialogue units of the current tutorial's
 * group into a list and shows them one at a time, with up to two portraits: a left slot and a
 * right slot. The speaker is highlighted and the other portrait is dimmed.
 * SetEodUITutorialDialogueWindow starts a run. SetNowTutorialDialogue advances it; it is triggered
 * by the Next button or, in Update, by a 5 second wait after OnFinishTalk. Once the list is used
 * up, it ends the tutorial step through EodTutorialManager. While the skip confirmation is open,
 * auto-advance is held back. Skipping is confirmed through a system message box.
 */
using UnityEngine;
using System.Collections.Generic;


#region << PelveBex.EvilOfDarkness >>
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
#endregion

public sealed class EodUITutorialDialogueManager : MonoBehaviour 
{
	//public
	public EodUITutorialMainWindow m_mainParent;

	/// <summary>
	/// Object currently in the left portrait slot, or null.
	/// </summary>
	private GameObject m_FirstCharacter;
	/// <summary>
	/// Object currently in the right portrait slot, or null.
	/// </summary>
	private GameObject m_SecondCharacter;

	public GameObject[] m_characterImageList;

	public UILabel m_labelMainTalk;
	public UILabel m_labelCharacterName;
	public TypewriterEffect m_typewriterEffect;

	/// <summary>
	/// Units in display order. m_nowTutorialDialogueIndex points at the next one to show.
	/// </summary>
	public System.Collections.Generic.List<TutorialDialogue.Unit> m_tutorialDialogueGroupList = new System.Collections.Generic.List<TutorialDialogue.Unit>(); 

	public GameObject m_btnTutorialNext;
	public GameObject m_btnTutorialSkip;

	/// <summary>
	/// Class of the previous line's speaker. SetCharacterImage compares against it to choose how to
	/// swap portraits.
	/// </summary>
	private PelveBex.EvilOfDarkness.Define.Character.eClass m_beforeClassType;
	
	private eCharacterPosType m_eCharacterPosType;
	
	/// <summary>
	/// Set when Next cuts typing short. Update then shows the Next button again on its next pass.
	/// </summary>
	private bool m_checkTypewriterEffectFinish;

	/// <summary>
	/// Set by OnFinishTalk. While it is set, Update counts toward auto-advance.
	/// </summary>
	private bool m_checkEndTutorialDialogueTalk;

	private bool m_checkTutorialFinish;
	/// <summary>
	/// True while the skip confirmation is up. It stops the auto-advance timer and is cleared only
	/// in OnMessageHide.
	/// </summary>
	private bool m_checkSkipState;

	private int m_dialogueGroupID;
	private int m_nowTutorialDialogueIndex;
	private int m_beforePosition;
	/// <summary>
	/// Seconds counted since OnFinishTalk, compared against m_timeWaitMaxDialogueTalk (5 after
	/// Initialize).
	/// </summary>
	private float m_timeWaitEndDialogueTalk;

	private float m_timeWaitMaxDialogueTalk;

	public Color[] m_colorCharacterImage;

	//--------------------------------------------------------------------
	//Awake
	void Awake()      
	{
	}

	//--------------------------------------------------------------------
	// Use this for initialization
	void Start()
	{
		
	}
	
	//--------------------------------------------------------------------
	// Update is called once per frame
	void Update()
	{
		// Handled before the typewriter check, so the button comes back even while the typewriter
		// still reports active.
		if( m_checkTypewriterEffectFinish )
		{
			m_checkTypewriterEffectFinish = false;
			ActiveButtonTutorialNext( true );
		}

		// No waiting is counted while text is still being typed.
		if( m_typewriterEffect.isActive )
			return;

		if( m_checkEndTutorialDialogueTalk && !m_checkSkipState )
		{
			// With the limit of 5, about five seconds of frames after OnFinishTalk move the
			// dialogue on automatically.
			m_timeWaitEndDialogueTalk += Time.deltaTime;
			if( m_timeWaitEndDialogueTalk >= m_timeWaitMaxDialogueTalk )
			{
				m_checkEndTutorialDialogueTalk = false;
				m_timeWaitEndDialogueTalk = 0f;
				SetNowTutorialDialogue();
			}
		}
	}
	
	//--------------------------------------------------------------------
	private void DisableCharacterImage()
	{
		foreach( GameObject data in m_characterImageList )
			NGUITools.SetActive( data, false );
	}

	public void Initialize()
	{
		InitializeText();

		// Hides every portrait, so the slot references below can be cleared without leaving images
		// on screen.
		DisableCharacterImage();
		m_FirstCharacter = null; 
		m_SecondCharacter = null;
		m_checkTypewriterEffectFinish = false;
		m_checkEndTutorialDialogueTalk = false;
		m_checkTutorialFinish = false;
		m_checkSkipState = false;
		m_timeWaitEndDialogueTalk = 0f;
		// Auto-advance delay in seconds.
		m_timeWaitMaxDialogueTalk = 5f;
		m_beforeClassType = PelveBex.EvilOfDarkness.Define.Character.eClass.None;
		m_beforePosition = 0;
		ActiveMainTalkLabel( false );
		// Next starts visible and Skip hidden. SetEodUITutorialDialogueWindow then decides whether
		// Skip is shown.
		ActiveButtonTutorialNext( true );
		ActiveButtonTutorialSkip( false );
	}
	
	private void InitializeText()
	{
	}

	public void ActiveMainTalkLabel( bool bCheck )
	{
		NGUITools.SetActive( m_labelMainTalk.gameObject, bCheck );
	}
	
	public void ActiveButtonTutorialNext( bool bCheck )
	{
		NGUITools.SetActive( m_btnTutorialNext, bCheck );
	}

	public void ResetTypewriterEffect()
	{
		m_typewriterEffect.ResetToBeginning();
	}

	public void ActiveButtonTutorialSkip( bool bCheck )
	{
		NGUITools.SetActive( m_btnTutorialSkip, bCheck );
	}
	
	public void SetEodUITutorialDialogueWindow()
	{
		Initialize();

		// Skip is offered only when the current tutorial's skipState is 0.
		if( EodTutorialManager.Get.m_nowProgressTutorialData.skipState == 0 )
			ActiveButtonTutorialSkip( true );
		else
			ActiveButtonTutorialSkip( false );

		m_dialogueGroupID = EodTutorialManager.Get.m_nowProgressTutorialData.tutorialDialogueId;
		// The group id of the current tutorial selects its units. If there is no list, nothing is
		// shown and the window stays in its initialized state.
		List<TutorialDialogue.Unit> dialogueGroupList = EodGameDatascriptManager.Get.TutorialDialogueTable.GetListData( m_dialogueGroupID );
		
		if( dialogueGroupList != null )
		{
			// Units are appended in table order and shown in that order.
			foreach( TutorialDialogue.Unit data in dialogueGroupList )
			{
				m_tutorialDialogueGroupList.Add( data );
			}
			// Tells the UI named by the tutorial which tutorial code is in progress before the
			// first line appears.
			SetUINowProgressTutorialID();
			SetNowTutorialDialogue();
		}
		else
		{
			
		}
	}

	public void SetUINowProgressTutorialID()
	{
		string uiKeyName = EodTutorialManager.Get.GetNowTutorialUIKeyName();

		// An empty key or "None" means no UI has to be told.
		if( uiKeyName != string.Empty && uiKeyName != "None" )
		{
			switch( EodTutorialManager.Get.GetNowTutorialUIKeyName() )
			{
				case "Lobby":
				{
					// The cast with as yields null for a missing or different UI, and that case is
					// ignored.
					EodUILobby entity = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby; 
					if( entity != null )
					{
						entity.m_progressTutorialCode = EodTutorialManager.Get.GetNowTutorialGeneralCode();
					}
					else { }
				}break;

				case "ItemInventory":
				{
					EodUIItemInventory entity = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory; 
					if( entity != null )
					{
						entity.m_progressTutorialCode = EodTutorialManager.Get.GetNowTutorialGeneralCode();
					}
					else { }
				}break;

				case "MailBox":
				{
					EodUIMailBox entity = EodUIManager.Get.GetUIUnit("MailBox") as EodUIMailBox; 
					if( entity != null )
					{
						entity.m_progressTutorialCode = EodTutorialManager.Get.GetNowTutorialGeneralCode();
						// MailBox also requests its posts right after it gets the code.
						entity.SendNetworkEventGetPosts();
					}
					else { }
				}break;
			}
		}
	}
	
	public void SetNowTutorialDialogue()
	{
		// Past the last unit the tutorial finishes instead. For example, with three units, calls
		// one to three show indexes 0 to 2 and the fourth call ends the dialogue.
		if( m_nowTutorialDialogueIndex >= m_tutorialDialogueGroupList.Count )
		{
			m_checkTutorialFinish = true;
			m_checkEndTutorialDialogueTalk = false;
			m_timeWaitEndDialogueTalk = 0f;
			ActiveButtonTutorialNext( true );
			EndTutorialDialogue();
		}
		else
		{
			ActiveMainTalkLabel( false );
			// Portrait first, then name, then text. SetMainTalk restarts the typewriter, so it
			// goes last.
			TutorialDialogue.Unit nowTutorialDialogueUnit = m_tutorialDialogueGroupList[m_nowTutorialDialogueIndex];
			if( nowTutorialDialogueUnit != null )
			{
				SetCharacterImage( nowTutorialDialogueUnit );
				SetCharName( nowTutorialDialogueUnit );
				SetMainTalk( nowTutorialDialogueUnit );
				// Advanced after a unit is shown, so the index always names the next unit to
				// display.
				m_nowTutorialDialogueIndex++;
			}
			else { }
		}
	}

	public GameObject GetCharacterGameObject( TutorialDialogue.Unit pTutorialDialogue )
	{
		GameObject obj = null;

		// Type 0 is the player's own character. Types 1 to 6 go through GetGameObjectNPC. Any
		// other type returns null.
		switch( pTutorialDialogue.tutorialCharType )
		{
			case 0:
			{
				obj = GetGameObjectRequiredClassType();
			}break;

			case 1: 
			case 2: 
			case 3: 
			case 4: 
			case 5:
			case 6:
			{
				obj = GetGameObjectNPC( pTutorialDialogue, pTutorialDialogue.tutorialCharType );
			}break;
		}

		return obj;
	}	

	public GameObject GetGameObjectRequiredClassType()
	{
		GameObject obj = null;
		PelveBex.EvilOfDarkness.Data.CharacterInfo pCharInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if( pCharInfo != null )
		{
			// The image list is indexed by the integer value of the selected character's class, so
			// its order must follow the eClass enum.
			obj = m_characterImageList[(int)pCharInfo.ClassType];
		}
		else { }

		return obj;
	}	

	public GameObject GetGameObjectNPC( TutorialDialogue.Unit pTutorialDialogue, int nIndex )
	{
		GameObject obj = null;
		// NPC images follow the class images. For example, tutorialCharType 2 with eClass_NPC
		// gives 3 + 2 = 5, which is m_characterImageList[5].
		int nValue = 3 + nIndex;
		switch( pTutorialDialogue.requiredClassType )
		{
			case PelveBex.EvilOfDarkness.Define.Character.eClass.eClass_Paladin:
			case PelveBex.EvilOfDarkness.Define.Character.eClass.eClass_Hunter:
			case PelveBex.EvilOfDarkness.Define.Character.eClass.eClass_Warlock:
			case PelveBex.EvilOfDarkness.Define.Character.eClass.eClass_Rogue:
			{
				obj = m_characterImageList[(int)pTutorialDialogue.requiredClassType];
			}break;

			case PelveBex.EvilOfDarkness.Define.Character.eClass.eClass_NPC:
			{
				// Only reached for eClass_NPC. Other class values not listed return null.
				obj = m_characterImageList[nValue];
			}break;
		}

		return obj;
	}	

	private void SetCharacterImage( TutorialDialogue.Unit pTutorialDialogue )
	{
		// The position decides which slot the speaker takes. Positions other than eLeft and eRight
		// change no portrait.
		m_eCharacterPosType = (eCharacterPosType)pTutorialDialogue.charImagePosition;

		switch( m_eCharacterPosType )
		{
			case eCharacterPosType.eLeft:
			{
				// Empty slot and a new speaker class: show the speaker highlighted and dim the
				// opposite portrait.
				if( m_FirstCharacter == null && pTutorialDialogue.requiredClassType != m_beforeClassType )
				{
					m_FirstCharacter = GetCharacterGameObject( pTutorialDialogue );
					NGUITools.SetActive( m_FirstCharacter, true );
					if( m_FirstCharacter != null )
					{
						m_FirstCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter( pTutorialDialogue, eColorProgressType.eWhite );
					}
					else { }

					if( m_SecondCharacter != null )
					{
						m_SecondCharacter.GetComponent<EodUITutorialCharacter>().SetBeforeCharacterColor( eColorProgressType.eBlack );
					}
				}
				else if( m_FirstCharacter != null && pTutorialDialogue.requiredClassType == m_beforeClassType )
				{
					// Same class as the previous line in an occupied slot: the image is swapped in
					// place and the other portrait's color is left alone.
					NGUITools.SetActive( m_FirstCharacter, false );
					m_FirstCharacter = GetCharacterGameObject( pTutorialDialogue );
					NGUITools.SetActive( m_FirstCharacter, true );
					if( m_FirstCharacter != null )
						m_FirstCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter( pTutorialDialogue, eColorProgressType.eWhite );
				}
				else
				{
					// Every remaining case replaces the slot's image and dims the opposite
					// portrait, as a speaker change does.
					NGUITools.SetActive( m_FirstCharacter, false );
					m_FirstCharacter = GetCharacterGameObject( pTutorialDialogue );
					NGUITools.SetActive( m_FirstCharacter, true );
					if( m_FirstCharacter != null )
					{
						m_FirstCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter( pTutorialDialogue, eColorProgressType.eWhite );
					}
					else { }

					if( m_SecondCharacter != null )
					{
						m_SecondCharacter.GetComponent<EodUITutorialCharacter>().SetBeforeCharacterColor( eColorProgressType.eBlack );
					}
				}
			}break;

			case eCharacterPosType.eRight:
			{
				if( m_SecondCharacter == null && pTutorialDialogue.requiredClassType != m_beforeClassType )
				{
					m_SecondCharacter = GetCharacterGameObject( pTutorialDialogue );
					NGUITools.SetActive( m_SecondCharacter, true );
					if( m_SecondCharacter != null )
					{
						m_SecondCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter( pTutorialDialogue, eColorProgressType.eWhite );
					}
					else { }

					if( m_FirstCharacter != null )
					{
						m_FirstCharacter.GetComponent<EodUITutorialCharacter>().SetBeforeCharacterColor( eColorProgressType.eBlack );
					}
				}
				else if( m_SecondCharacter != null && pTutorialDialogue.requiredClassType == m_beforeClassType )
				{
					NGUITools.SetActive( m_SecondCharacter, false );
					m_SecondCharacter = GetCharacterGameObject( pTutorialDialogue );
					NGUITools.SetActive( m_SecondCharacter, true );
					if( m_SecondCharacter != null )
						m_SecondCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter( pTutorialDialogue, eColorProgressType.eWhite );
				}
				else
				{
					NGUITools.SetActive( m_SecondCharacter, false );
					m_SecondCharacter = GetCharacterGameObject( pTutorialDialogue );
					NGUITools.SetActive( m_SecondCharacter, true );
					if( m_SecondCharacter != null )
					{
						m_SecondCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter( pTutorialDialogue, eColorProgressType.eWhite );
					}
					else { }

					if( m_FirstCharacter != null )
					{
						m_FirstCharacter.GetComponent<EodUITutorialCharacter>().SetBeforeCharacterColor( eColorProgressType.eBlack );
					}
				}
			}break;
		}

		// Recorded for every unit, whatever its position, so the next call compares against this
		// line's class.
		m_beforeClassType = pTutorialDialogue.requiredClassType;
	}

	public void SetCharName( TutorialDialogue.Unit pTutorialDialogue )
	{
		m_labelCharacterName.text = string.Empty;
		// The default name is looked up from tutorialCharType. The switch below overrides it for
		// the player and NPC types.
		m_labelCharacterName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( pTutorialDialogue.tutorialCharType );

		switch( (eStoryModeCharType)pTutorialDialogue.tutorialCharType )
		{
			case eStoryModeCharType.eCharacter:
			{
				PelveBex.EvilOfDarkness.Data.CharacterInfo pCharInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
				if( pCharInfo != null )
				{
					m_labelCharacterName.text = pCharInfo.Name;
					// The player's name uses name color 0 and NPC names use color 1.
					m_labelCharacterName.color = EodDataManager.Get.GetCharacterNameColor( 0 );
				}
				else { }
			}break;

			case eStoryModeCharType.eNPC_1:
			case eStoryModeCharType.eNPC_2:
			case eStoryModeCharType.eNPC_3:
			case eStoryModeCharType.eNPC_4:
			case eStoryModeCharType.eNPC_5:
			case eStoryModeCharType.eNPC_6:
			case eStoryModeCharType.eNPC_7:
			case eStoryModeCharType.eNPC_8:
			case eStoryModeCharType.eNPC_9:
			case eStoryModeCharType.eNPC_10:
			{
				m_labelCharacterName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( pTutorialDialogue.charNameTextCode );
				m_labelCharacterName.color = EodDataManager.Get.GetCharacterNameColor( 1 );
			}break;
		}
	}

	public void SetMainTalk( TutorialDialogue.Unit pTutorialDialogue )
	{
		m_labelMainTalk.text = string.Empty;
		// The text is set before the typewriter is rewound, so the typing effect runs over the new
		// line.
		m_labelMainTalk.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( pTutorialDialogue.tutorialDialogueTextCode );
		ActiveMainTalkLabel( true );
		// Clearing the end flag and timer makes this line wait for its own OnFinishTalk before any
		// auto-advance.
		m_typewriterEffect.ResetToBeginning();
		m_checkEndTutorialDialogueTalk = false;
		m_timeWaitEndDialogueTalk = 0f;
	}

	public void EndTutorialDialogue()
	{
		// Hides all of the window's tutorial managers, including this one, and then reports the
		// step complete and ends it.
		m_mainParent.ActiveAllTutorialManager( false );
		EodTutorialManager.Get.SendCompleteTutorialCode();
		EodTutorialManager.Get.EndNowProgressTutorial();
	}

	//--------------------------------------------------------------------
	public void OnMessageSkipOK()
	{
		EodStateManager.Get.OutState();
	}

	public void OnMessageSkipCancel()
	{
	}
	public void OnMessageHide()
	{
		m_checkSkipState = false;
	}
	//--------------------------------------------------------------------
	public void OnClose()
	{
	}

	public void OnClickGoToBack()
	{
	}

	public void OnClickSkip()
	{
		// After the last unit, Skip simply ends the dialogue without asking.
		if( m_checkTutorialFinish )
		{
			EndTutorialDialogue();
		}
		else
		{
			// Pauses the auto-advance timer while the OK/Cancel message is open.
			m_checkSkipState = true;
			EodStateManager.Get.InState( eStatePosition.OkMessageButton );
			// OK leaves the message state through OnMessageSkipOK. Cancel does nothing by itself,
			// and Hide clears the skip state.
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 219 ), OnMessageSkipOK, OnMessageSkipCancel, OnMessageHide );
		}
	}

	public void OnClickTutorialNext()
	{
		// Multi-touch presses are ignored.
		if( Input.touchCount > 1 )
			return;
		
		if( m_checkTutorialFinish )
		{
			EndTutorialDialogue();
		}
		else
		{
			if( m_typewriterEffect.isActive )
			{
				// Pressing Next while typing completes the line instead of advancing. Next stays
				// hidden until Update shows it again.
				ActiveButtonTutorialNext( false );
				m_typewriterEffect.Finish();
				m_checkTypewriterEffectFinish = true;
			}
			else
			{
				SetNowTutorialDialogue();
			}
		}
	}

	public void OnFinishTalk()
	{
		// Starts the auto-advance countdown that Update checks.
		m_checkEndTutorialDialogueTalk = true;
	}

	public void OnFinishLeftCharacter()
	{
	}

	public void OnFinishRightCharacter()
	{
	}
}
