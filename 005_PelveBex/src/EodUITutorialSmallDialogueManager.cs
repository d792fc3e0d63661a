/*
 * Runs a tutorial dialogue box that steps through a group of dialogue rows loaded from the
 * tutorial dialogue table for the tutorial now in progress. SetEodUITutorialDialogueWindow resets
 * the UI, places the box, fills m_tutorialDialogueGroupList and shows the first row.
 * SetNowTutorialDialogue then shows each later row, setting portraits, speaker name and text, and
 * ends the tutorial once the index passes the end of the list. A row advances when the player
 * presses Next after the typewriter has finished, or automatically in Update a set time after
 * OnFinishTalk fires, unless a skip confirmation is open. Flags shared between Update and the
 * click handlers carry this state across frames.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.GameDatascript.TutorialDialogue;
using Character = PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodUITutorialSmallDialogueManager : MonoBehaviour
{
	#region Public Member Variables.
	public EodUITutorialMainWindow m_mainParent = null;
	public GameObject m_MainObject = null;
	/// <summary>
	/// Local positions for the dialogue box, chosen by SetTalkDialoguePosition from the tutorial's
	/// talk state type; eNone also uses the center position.
	/// </summary>
	public Vector3 m_vecNormalCenter = new Vector3(0f, 0f, 0.0f);
	public Vector3 m_vecCenterLeft = new Vector3(-280f, 50f, 0f);
	public Vector3 m_vecCenterRight = new Vector3(280f, 50f, 0f);
	
	/// <summary>
	/// Portrait objects. The player and class speakers pick an entry by their class value, and
	/// plain NPCs use 3 plus the speaker type value (see GetGameObjectNPC).
	/// </summary>
	public GameObject[] m_characterImageList = null;

	/// <summary>
	/// Rows of the current dialogue group in display order; SetEodUITutorialDialogueWindow appends
	/// to it and SetNowTutorialDialogue reads it by m_nowTutorialDialogueIndex.
	/// </summary>
	public List<Unit> m_tutorialDialogueGroupList = new List<Unit>();

	public UILabel m_labelMainTalk = null;
	public UILabel m_labelCharacterName = null;
	public TypewriterEffect m_typewriterEffect = null;

	public GameObject m_btnTutorialNext = null;
	public GameObject m_btnTutorialSkip = null;

	public Color[] m_colorCharacterImage = null;
	#endregion

	#region Private Member Variables.
	private eCharacterPosType m_eCharacterPosType;
	/// <summary>
	/// Portraits in the left and right slots; the latest speaker's portrait is set white and the
	/// other one is dimmed to black.
	/// </summary>
	private GameObject m_FirstCharacter = null;
	private GameObject m_SecondCharacter = null;
	/// <summary>
	/// Class of the previous row's speaker. SetCharacterImage compares against it to decide how the
	/// slot is updated, and Initialize resets it to Invalid before the first row.
	/// </summary>
	private PelveBex.EvilOfDarkness.Define.Character.eClass m_beforeClassType = PelveBex.EvilOfDarkness.Define.Character.eClass.Citizen;
	private int m_beforePosition = 0;

	/// <summary>
	/// Set when Next cuts the typewriter short; Update consumes it on the next frame to show the
	/// Next button again.
	/// </summary>
	private bool m_checkTypewriterEffectFinish = false;
	/// <summary>
	/// Set by OnFinishTalk once the text is fully shown; it starts the auto-advance timer in
	/// Update.
	/// </summary>
	private bool m_checkEndTutorialDialogueTalk = false;
	/// <summary>
	/// Set once every row has been shown; Next and Skip then end the tutorial instead of advancing.
	/// </summary>
	private bool m_checkTutorialFinish = false;
	/// <summary>
	/// True while the skip confirmation message is open; it pauses the auto-advance timer until
	/// OnMessageHide clears it.
	/// </summary>
	private bool m_checkSkipState = false;

    private int m_dialogueGroupID = -1;
	/// <summary>
	/// Index of the next row to show, not the one on screen; it is incremented after each row is
	/// displayed.
	/// </summary>
	private int m_nowTutorialDialogueIndex = 0;

	/// <summary>
	/// Seconds counted since the talk finished, and the limit (5 seconds, set in Initialize) after
	/// which the next row is shown automatically.
	/// </summary>
	private float m_timeWaitEndDialogueTalk = 0f;
	private float m_timeWaitMaxDialogueTalk = 0f;
	#endregion

	#region Setter And Getter.
	#endregion

	#region Unity Callback Function Lists.
	private void Awake() { }

	// Use this for initialization
	private void Start() { }

	// Update is called once per frame
	private void Update() 
    {
		// Shows the Next button again one frame after Next forced the typewriter to finish.
		if(m_checkTypewriterEffectFinish == true)
		{
			m_checkTypewriterEffectFinish = false;
			ActiveButtonTutorialNext(true);
		}

		// Nothing counts toward auto-advance while text is still being typed.
		if(m_typewriterEffect.isActive == true) 
		{	
            return;
		}
		// Example: after OnFinishTalk, with the 5-second limit at 60 frames per second, about 300
		// frames pass before the next row is shown. An open skip confirmation stops the count
		// without resetting it.
		if(m_checkEndTutorialDialogueTalk == true && m_checkSkipState == false)
		{
			m_timeWaitEndDialogueTalk += Time.deltaTime;
			if(m_timeWaitEndDialogueTalk >= m_timeWaitMaxDialogueTalk)
			{
				// The flag and timer are cleared before advancing, so the wait restarts only after
				// the next OnFinishTalk.
				m_checkEndTutorialDialogueTalk = false;
				m_timeWaitEndDialogueTalk = 0f;
				SetNowTutorialDialogue();
			}
		}
	}
	#endregion

	#region Animation Callback Function Lists.
	#endregion

	#region User Define Function Lists.
	private void DisableCharacterImage()
	{
		for(int i = 0; i < m_characterImageList.Length; i++) 
        {
			NGUITools.SetActive(m_characterImageList[i], false);
        }
	}

	/// <summary>
	/// Resets flags, timers, text and portraits and sets the 5-second auto-advance limit; the
	/// dialogue list and the row index keep their values.
	/// </summary>
	public void Initialize() 
    {
		InitializeText();
		DisableCharacterImage();
		
		m_FirstCharacter = null;
		m_SecondCharacter = null;

		m_checkTypewriterEffectFinish = false;
		m_checkEndTutorialDialogueTalk = false;
		m_checkTutorialFinish = false;
		m_checkSkipState = false;

		m_timeWaitEndDialogueTalk = 0f;
		m_timeWaitMaxDialogueTalk = 5.0f;
		
		m_beforeClassType = PelveBex.EvilOfDarkness.Define.Character.eClass.Invalid;
        m_beforePosition = 0;

        ActiveMainTalkLabel(false);
		// Next starts visible and Skip hidden; SetEodUITutorialDialogueWindow then shows Skip if
		// the tutorial allows skipping.
		ActiveButtonTutorialNext(true);
		ActiveButtonTutorialSkip(false);
	}

	private void InitializeText()
	{
	}

	public void ActiveMainTalkLabel(bool bCheck)
	{
        NGUITools.SetActive(m_labelMainTalk.gameObject, bCheck);
	}

	public void ActiveButtonTutorialNext(bool bCheck)
    {
		NGUITools.SetActive(m_btnTutorialNext, bCheck);
	}

	public void ResetTypewriterEffect() { m_typewriterEffect.ResetToBeginning(); }

	public void ActiveButtonTutorialSkip(bool bCheck) { NGUITools.SetActive(m_btnTutorialSkip, bCheck); }

	/// <summary>
	/// Shows a tutorial's dialogue: resets the UI, sets the position and the Skip button, loads the
	/// group by the progressing tutorial's dialogue id and shows the first row.
	/// </summary>
	public void SetEodUITutorialDialogueWindow()
	{
		Initialize();
		SetTalkDialoguePosition();

		if (EodTutorialManager.Get.m_nowProgressTutorialData.skipState == (int)eTutorialSkipState.eOK) 
        {
			ActiveButtonTutorialSkip(true);
        } 
		else 
        {
			ActiveButtonTutorialSkip(false);
        }

		m_dialogueGroupID = EodTutorialManager.Get.m_nowProgressTutorialData.tutorialDialogueId;
		List<Unit> dialogue = EodGameDatascriptManager.Get.TutorialDialogueTable.GetListData(m_dialogueGroupID);
		// With no group for this id, the UI key code is not set and no row is shown.
		if (dialogue == null) 
        {
            return;
		}
		// Rows are appended to the existing list; Initialize does not clear it.
		foreach (Unit tut in dialogue) 
        {
			m_tutorialDialogueGroupList.Add(tut);
		}

		// The UI named by the tutorial receives the tutorial code before the first row appears.
		SetUINowProgressTutorialID();
        SetNowTutorialDialogue();
	}

	public void SetTalkDialoguePosition()
	{
		switch (EodTutorialManager.Get.m_nowProgressTutorialData.talkStateType) 
        {
		case eTalkStateType.eNone:
		case eTalkStateType.eNormalCenter:
			m_MainObject.transform.localPosition = m_vecNormalCenter;
			break;
		case eTalkStateType.eSmallLeft:
			m_MainObject.transform.localPosition = m_vecCenterLeft;
			break;
		case eTalkStateType.eSmallRight:
			m_MainObject.transform.localPosition = m_vecCenterRight;
			break;
		}
	}


	/// <summary>
	/// Passes the current tutorial's general code to the Lobby, ItemInventory or MailBox UI named
	/// by the tutorial's UI key. Any other key, an empty key or "None" does nothing, and a UI that
	/// is not found is skipped.
	/// </summary>
	public void SetUINowProgressTutorialID()
    {
		string szUIName = EodTutorialManager.Get.GetNowTutorialUIKeyName();

        if (szUIName == string.Empty || szUIName == "None") { return; }

		switch (EodTutorialManager.Get.GetNowTutorialUIKeyName()) {
			case "Lobby":
				EodUILobby uiLobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
				if (uiLobby != null) 
                {
					uiLobby.m_progressTutorialCode = EodTutorialManager.Get.GetNowTutorialGeneralCode();
				} 
				break;

			case "ItemInventory":
				EodUIItemInventory itemInventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
				if (itemInventory != null) 
                {
					itemInventory.m_progressTutorialCode = EodTutorialManager.Get.GetNowTutorialGeneralCode();
				} 
				break;

			case "MailBox":
				EodUIMailBox mailBox = EodUIManager.Get.GetUIUnit("MailBox") as EodUIMailBox;
				if (mailBox != null) 
                {
					mailBox.m_progressTutorialCode = EodTutorialManager.Get.GetNowTutorialGeneralCode();
					// The mail box also requests its posts over the network once it has the code.
					mailBox.SendNetworkEventGetPosts();
				} 
				break;
			}
	}

	/// <summary>
	/// Shows the row at m_nowTutorialDialogueIndex and moves the index on, or, once the index
	/// reaches the row count, marks the tutorial finished and ends it. Example: with 3 rows the
	/// first three calls show rows 0 to 2 and the fourth ends the tutorial; an empty list ends it
	/// on the first call.
	/// </summary>
	public void SetNowTutorialDialogue()
	{
        if (m_nowTutorialDialogueIndex >= m_tutorialDialogueGroupList.Count) 
        {
            m_checkTutorialFinish = true;
            m_checkEndTutorialDialogueTalk = false;
            m_timeWaitEndDialogueTalk = 0f;
            // Next stays visible after the end, so a press reaches the finished branch of
            // OnClickTutorialNext.
            ActiveButtonTutorialNext(true);

            EndTutorialDialogue();
        } 
        else 
        {
            ActiveMainTalkLabel(false);

            Unit tutorial = m_tutorialDialogueGroupList[m_nowTutorialDialogueIndex];

			// A null row is not shown, and the index does not move past it.
			if(tutorial != null) 
			{

				SetCharacterImage(tutorial);
				SetCharName(tutorial);
				SetMainTalk(tutorial);

				m_nowTutorialDialogueIndex++;
			} 
		}
	}

	/// <summary>
	/// Chooses the portrait for a row by speaker type: the player's own class portrait for
	/// eCharacter, or GetGameObjectNPC for NPC_1 to NPC_6. Any other type gives null.
	/// </summary>
	public GameObject GetCharacterGameObject(Unit pTutorialDialogue) {
		GameObject charObj = null;
		switch ((eStoryModeCharType)pTutorialDialogue.tutorialCharType) {
		case eStoryModeCharType.eCharacter:
			charObj = GetGameObjectRequiredClassType();
			break;
		case eStoryModeCharType.eNPC_1:
		case eStoryModeCharType.eNPC_2:
		case eStoryModeCharType.eNPC_3:
		case eStoryModeCharType.eNPC_4:
		case eStoryModeCharType.eNPC_5:
		case eStoryModeCharType.eNPC_6: {
				// The raw speaker type value is passed on as the NPC index.
				int npcIndex = pTutorialDialogue.tutorialCharType;
				charObj = GetGameObjectNPC(pTutorialDialogue, npcIndex);
			}
			break;
		}
		return charObj;
	}

	/// <summary>
	/// Returns the portrait at the selected character's class value, or null when that character's
	/// info is missing.
	/// </summary>
	public GameObject GetGameObjectRequiredClassType() {
        GameObject result = null;
		CharacterInfo info = EodDataManager.Get.GetCharacterInfo (EodDataManager.Get.SelectCharacterID);
		if(info != null ) {
			result = m_characterImageList[(int)info.ClassType];
		}
			
		return result;
	}

	/// <summary>
	/// Class speakers (Citizen, Agent, Cult, Traveler) use the portrait at their class value. An
	/// NPC class uses the portrait at 3 plus nIndex, and any other class gives null.
	/// </summary>
	public GameObject GetGameObjectNPC(Unit pTutorialDialogue, int nIndex) {
		GameObject result = null;
        Character.eClass state = Character.eClass.Invalid;

        int npcObjIndex = 3 + nIndex;
        state = pTutorialDialogue.requiredClassType;
        switch (state)
		{
		case Character.eClass.Citizen:

		case Character.eClass.Agent:

		case Character.eClass.Cult:

		case Character.eClass.Traveler:
			result = m_characterImageList [(int)state];
			break;
		case Character.eClass.NPC:
			result = m_characterImageList [npcObjIndex];
			break;
		}

		return result;
	}

	/// <summary>
	/// Places the row's speaker in the left or right slot. Each branch hides the slot's previous
	/// portrait if there is one and shows the new one in white. It also dims the other slot to
	/// black, except when the same class speaks again from a filled slot. Other position values
	/// change only the remembered class.
	/// </summary>
	private void SetCharacterImage(Unit pTutorialDialogue)
	{
        int eCharPosType = pTutorialDialogue.charImagePosition;
		m_eCharacterPosType = (eCharacterPosType)eCharPosType;

		switch (m_eCharacterPosType) 
		{
		case eCharacterPosType.eLeft:
			if (m_FirstCharacter == null && pTutorialDialogue.requiredClassType != this.m_beforeClassType) 
			{
				m_FirstCharacter = GetCharacterGameObject(pTutorialDialogue);
				NGUITools.SetActive (m_FirstCharacter, true);

                if(m_FirstCharacter != null) 
				{
	                m_FirstCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter(pTutorialDialogue, eColorProgressType.eWhite);
				} 
                
                if (m_SecondCharacter != null) 
				{
					m_SecondCharacter.GetComponent<EodUITutorialCharacter>().SetBeforeCharacterColor(eColorProgressType.eBlack);
				}
                
			} 
			else if (m_FirstCharacter != null && pTutorialDialogue.requiredClassType == this.m_beforeClassType) 
			{
				
				NGUITools.SetActive (m_FirstCharacter, false);
				m_FirstCharacter = GetCharacterGameObject(pTutorialDialogue);
				NGUITools.SetActive (m_FirstCharacter, true);
				if(m_FirstCharacter != null)
					m_FirstCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter(pTutorialDialogue, eColorProgressType.eWhite);
			} 
			else 
			{
				NGUITools.SetActive (m_FirstCharacter, false);
				m_FirstCharacter = GetCharacterGameObject(pTutorialDialogue);
				NGUITools.SetActive (m_FirstCharacter, true);

				if(m_FirstCharacter != null) 
				{
					m_FirstCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter(pTutorialDialogue, eColorProgressType.eWhite);
				} 
				
				if(m_SecondCharacter != null) 
				{
					m_SecondCharacter.GetComponent<EodUITutorialCharacter>().SetBeforeCharacterColor(eColorProgressType.eBlack);
				}
			}
			break;
		case eCharacterPosType.eRight:
			if (m_SecondCharacter == null && pTutorialDialogue.requiredClassType != this.m_beforeClassType) 
			{
				m_SecondCharacter = GetCharacterGameObject(pTutorialDialogue);
				NGUITools.SetActive (m_SecondCharacter, true);

                if(m_SecondCharacter != null) 
				{
	                m_SecondCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter(pTutorialDialogue, eColorProgressType.eWhite);
				} 
            
                if (m_FirstCharacter != null) 
				{
					m_FirstCharacter.GetComponent<EodUITutorialCharacter>().SetBeforeCharacterColor(eColorProgressType.eBlack);
				}
			} 
			else if (m_SecondCharacter != null && pTutorialDialogue.requiredClassType == this.m_beforeClassType) 
			{				
				NGUITools.SetActive (m_SecondCharacter, false);
				m_SecondCharacter = GetCharacterGameObject(pTutorialDialogue);
				NGUITools.SetActive (m_SecondCharacter, true);
				if(m_SecondCharacter != null)
					m_SecondCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter(pTutorialDialogue, eColorProgressType.eWhite);
			} 
			else 
			{
				NGUITools.SetActive (m_SecondCharacter, false);
				m_SecondCharacter = GetCharacterGameObject(pTutorialDialogue);
				NGUITools.SetActive (m_SecondCharacter, true);

				if(m_SecondCharacter != null) 
				{
					m_SecondCharacter.GetComponent<EodUITutorialCharacter>().SetEodUITutorialCharacter(pTutorialDialogue, eColorProgressType.eWhite);
				} 
				
				if(m_FirstCharacter != null) 
				{
					m_FirstCharacter.GetComponent<EodUITutorialCharacter>().SetBeforeCharacterColor(eColorProgressType.eBlack);
				}
			}
			break;
		}
		// The class is recorded whichever side spoke, so the next row compares against the
		// previous speaker regardless of slot.
		this.m_beforeClassType = pTutorialDialogue.requiredClassType;
	}

	/// <summary>
	/// Sets the speaker name, first to the text whose code is the speaker type value. The player
	/// then gets the selected character's name in name color 0, and NPC_1 to NPC_10 get the row's
	/// name text in name color 1. Other types keep the first text and the previous color.
	/// </summary>
	public void SetCharName(Unit pTutorialDialogue) {
		m_labelCharacterName.text = string.Empty;
		m_labelCharacterName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pTutorialDialogue.tutorialCharType);

		eStoryModeCharType eCharType = (eStoryModeCharType)pTutorialDialogue.tutorialCharType;
		switch (eCharType) 
		{
		case eStoryModeCharType.eCharacter:
			CharacterInfo info = EodDataManager.Get.GetCharacterInfo (EodDataManager.Get.SelectCharacterID);
			if(info != null ) {
				m_labelCharacterName.text = info.Name;
				m_labelCharacterName.color = EodDataManager.Get.GetCharacterNameColor(0);
			}
			break;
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
			m_labelCharacterName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pTutorialDialogue.charNameTextCode);
			m_labelCharacterName.color = EodDataManager.Get.GetCharacterNameColor(1);
			break;
		}
	}

	/// <summary>
	/// Loads the row's dialogue text, shows the label and restarts the typewriter from the
	/// beginning. Clearing the end flag and timer stops a finish signal left from the previous row
	/// from advancing this one.
	/// </summary>
	public void SetMainTalk(Unit pTutorialDialogue)
	{
		m_labelMainTalk.text = string.Empty;
		m_labelMainTalk.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pTutorialDialogue.tutorialDialogueTextCode);

		ActiveMainTalkLabel(true);

		m_typewriterEffect.ResetToBeginning();
		m_checkEndTutorialDialogueTalk = false;
		m_timeWaitEndDialogueTalk = 0f;
	}

	/// <summary>
	/// Reports the tutorial as complete and ends it through the tutorial manager. It runs when the
	/// rows run out, and when Next or Skip is pressed once m_checkTutorialFinish is set.
	/// </summary>
	public void EndTutorialDialogue()
	{
		EodTutorialManager.Get.SendCompleteTutorialCode();
		EodTutorialManager.Get.EndNowProgressTutorial();
	}

	public void OnMessageSkipOK()
	{
		// Confirming the skip only calls OutState on the state manager; the tutorial is not ended
		// here.
		EodStateManager.Get.OutState ();
	}

	public void OnMessageSkipCancel()
	{
	}

	/// <summary>
	/// Closing the skip message lets the auto-advance timer run again.
	/// </summary>
	public void OnMessageHide()
	{
		m_checkSkipState = false;
	}

	public void OnClose()
	{
	}
	#endregion

	#region Event Callback Function Lists.
	public void OnClickGoToBack()
	{
	}

	/// <summary>
	/// After the end, Skip ends the tutorial directly. Before it, Skip pauses auto-advance and asks
	/// for confirmation with an OK/Cancel message built from text code 219.
	/// </summary>
	public void OnClickSkip()
	{
		if(m_checkTutorialFinish == true)
		{
			EndTutorialDialogue();
		}
		else
		{
			m_checkSkipState = true;
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(219), OnMessageSkipOK, OnMessageSkipCancel, OnMessageHide);
		}
	}

	public void OnClickTutorialNext()
	{
        // Ignored while more than one finger is touching.
        if (Input.touchCount > 1) { return; }
		if(m_checkTutorialFinish == true)
		{
			EndTutorialDialogue();
		}
		else
		{
			// While text is still typing, the first press completes it and hides Next. Update
			// shows Next again on the following frame, and a later press advances.
			if(m_typewriterEffect.isActive == true) 
			{
				ActiveButtonTutorialNext(false);
				m_typewriterEffect.Finish();
				m_checkTypewriterEffectFinish = true;
			}
			else
				SetNowTutorialDialogue();
		}
	}

	/// <summary>
	/// Called when the typewriter finishes a row; it starts the auto-advance wait counted in
	/// Update.
	/// </summary>
	public void OnFinishTalk()
	{
		m_checkEndTutorialDialogueTalk = true;
	}

	public void OnFinishLeftCharacter()
	{
	}

	public void OnFinishRightCharacter()
	{
	}
	#endregion
}
