/*
 * Runs a character skill screen. Becoming visible fills the tab labels, resets the tutorial
 * overlay, hooks the three tab toggles, loads the selected character and recomputes its skill
 * points, then hides lobby and mini-info UI. Tab handlers show the list window for the selected
 * toggle and reset the info window. Tutorial hooks raise one of five button panels above the
 * overlay and complete the pending step when the screen closes. Both close paths close the notice
 * state, remove the "Skill" UI and fire onEndCombatUpdate once; the network path also sends the
 * accumulated combat-power change flags.
 */
using UnityEngine;
using System;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.Result;
using Skill = PelveBex.EvilOfDarkness.GameDatascript.Skill;

public sealed class EodUISkill : EodUIBase
{
	public GameObject m_tutorialMainPanel;
	/// <summary>
	/// Highlight objects indexed in parallel with m_tutorialButtonPanel; SetButtonState uses
	/// indexes 0 to 4.
	/// </summary>
	public GameObject[] m_tutorialSelect;
	/// <summary>
	/// Needs at least five entries for SetButtonState, and entry 0 supplies the base depth read in
	/// SetTutorialPanel.
	/// </summary>
	public UIPanel[] m_tutorialButtonPanel;

    public EodUISkillListWindow activeSkillWindow;
    public EodUISkillListWindow passiveSkillWindow;
    public EodUISkillListWindow guardianSkillWindow;
    public EodUISkillEquipWindow equipSkillWindow;
    public EodUISkillInfoWindow skillInfoWindow;

    public UIToggle activeToggle;
    public UIToggle passiveToggle;
    public UIToggle guardianToggle;

    public UILabel labelActiveSkillTab;
    public UILabel labelPassiveSkillTab;
    public UILabel labelGuardianPassiveTab;
    
    /// <summary>
    /// Initialize sets this to ActiveSkillState just before its switch, so that switch takes the
    /// active branch on every initialization.
    /// </summary>
    public eSkillTabState m_skillTabState;

    /// <summary>
    /// Set in Initialize and may be null; it is passed to each list window when tabs change.
    /// </summary>
    private PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo;
	private EodUISkillNoticeStates noticeState;

	/// <summary>
	/// Callers are notified once per close, because both close paths clear the event after invoking
	/// it.
	/// </summary>
	public event System.Action onEndCombatUpdate;

	private void Awake ()
	{
		// Cached once; RefreshNoticeMark fetches it again if absent, and other callers skip it
		// when null.
		noticeState = GetComponent<EodUISkillNoticeStates>();
	}
	
	private void Start () 
	{
	}
	
	private void Update () 
	{
	}

	/// <summary>
	/// Only showing the screen runs Initialize; hiding does nothing beyond the base class.
	/// </summary>
	public override void SetVisible (bool visible) 
	{
		base.SetVisible(visible);
		
		if (visible)
		{
			Initialize();

		} 
	}
	
	/// <summary>
	/// Sends the selected skill to both the info window and the equip window so they stay in sync.
	/// </summary>
	public void ActivateSkillSlotInfo (Skill skillInfo, PelveBex.EvilOfDarkness.TableEnum.eSkillType eSkillType)
	{
        skillInfoWindow.ReceiveSelectSkillInfo(skillInfo, eSkillType);		
        equipSkillWindow.SetSelectSkillInfo(skillInfo);
    }


	/// <summary>
	/// -1 means no tutorial step is pending; SetTutorialState completes a step only when this
	/// matches the tutorial manager's current code.
	/// </summary>
	public int m_progressTutorialCode;
	public int m_tutorialBaseDepth;
	public int m_tutorialMaxDepth;
	public void ActiveTutorialMainPanel(bool bCheck)
	{
		NGUITools.SetActive(m_tutorialMainPanel, bCheck);
	}
	
	/// <summary>
	/// Order matters: the normal skill point total must be computed before
	/// SetPlayerGuardianSkillPoint, which reads MaxNormalSkillPoint.
	/// </summary>
	void Initialize()
	{
		InitializeText();
		
		m_progressTutorialCode = -1;
		SetTutorialPanel();

		m_skillTabState = eSkillTabState.ActiveSkillState;

        // onChange fires when a toggle turns on and when it turns off; each handler returns unless
        // its own toggle is now on, so only the newly selected tab runs.
        EventDelegate.Add(activeToggle.onChange, OnClickActiveSkillTab);
        EventDelegate.Add(passiveToggle.onChange, OnClickPassiveSkillTab);
        EventDelegate.Add(guardianToggle.onChange, OnClickGuardianSkillTab);

        switch (m_skillTabState)
        {
            case eSkillTabState.ActiveSkillState:
                activeToggle.startsActive = true;
                break;
            case eSkillTabState.PassiveSkillState:
                passiveToggle.startsActive = true;
                break;
            case eSkillTabState.GuardianSkillState:
                guardianToggle.startsActive = true;
                break;
        }

        // When no character matches, the skill point, info window and lobby steps below are
        // skipped.
        characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if (characterInfo != null)
		{
			SetCharacterLevelUpNormalSkillPoint();
			
			SetPlayerGuardianSkillPoint();

			skillInfoWindow.SetVisible(true);

			// Hides both lobby parts and the mini info panel while this screen is open;
			// OnCompleteChangeCombatPower shows the lobby again.
			SetLobbyUIState(false, false);
			SetCharMiniInfoUIState(false);
        }


		if (noticeState != null)
		{
			noticeState.SetEodUISkillNoticeStates();
		}

		// Clears the change flags so SetBattlePowerChanged accumulates only changes made during
		// this visit.
		m_PowerChangeType = eCombatPowerChangeType.NONE;
    }

	void InitializeText()
	{
		labelActiveSkillTab.text = string.Empty;
		labelPassiveSkillTab.text = string.Empty;
		labelGuardianPassiveTab.text = string.Empty;

		// Each tab label is looked up by text ID in the current language.
		labelActiveSkillTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21122);
		labelPassiveSkillTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21123);
		labelGuardianPassiveTab.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21161);
	}

	public void RefreshNoticeMark()
	{
		if (noticeState == null)
		{
			noticeState = GetComponent<EodUISkillNoticeStates>();
		}

		noticeState.SetEodUISkillNoticeStates();
	}

	/// <summary>
	/// Acts only while a tutorial is in progress and its code equals the one stored by
	/// SetTutorialSkill; it then clears the code, hides the overlay, reports completion and ends
	/// the tutorial, in that order.
	/// </summary>
	public void SetTutorialState()
	{
		if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
        {
            if (EodTutorialManager.Get.GetNowTutorialGeneralCode() == m_progressTutorialCode)
            {
				m_progressTutorialCode = -1;

				ActiveTutorialMainPanel(false);

				EodTutorialManager.Get.SendCompleteTutorialCode();
				EodTutorialManager.Get.EndNowProgressTutorial();
            }
		}
	}

	/// <summary>
	/// Resets the overlay and highlights; base depth comes from panel 0 and is later restored to
	/// all panels.
	/// </summary>
	public void SetTutorialPanel()
	{
		ActiveTutorialMainPanel(false);

		foreach (GameObject obj in m_tutorialSelect)
		{
			NGUITools.SetActive(obj, false);
		}

		m_tutorialBaseDepth = m_tutorialButtonPanel[0].depth;
		m_tutorialMaxDepth = 530;
	}

	/// <summary>
	/// Hides every highlight first; an index at or beyond the array length leaves them all hidden.
	/// </summary>
	public void ActiveTutorialSelectObject(int nIndex)
	{
		foreach (GameObject obj in m_tutorialSelect)
		{
			NGUITools.SetActive(obj, false);
		}

		if (nIndex < m_tutorialSelect.Length)
		{
			NGUITools.SetActive(m_tutorialSelect[nIndex], true);
		}
	}

	public void SetTutorialSkill(int nCode)
	{
		m_progressTutorialCode = -1;

		m_progressTutorialCode = nCode;
		
		ActiveTutorialMainPanel(true);
	}

	/// <summary>
	/// Every panel drops to base depth, then one is raised: eMainSkillCllick gives 0,
	/// eMainSkillEquip 1, eSubSkillCllick 2, eSubSkillEquip 3, eSkillOut 4. For example,
	/// eSubSkillEquip lifts panel 3 to m_tutorialMaxDepth and shows highlight 3. Any other value
	/// leaves every panel at base and the highlights unchanged.
	/// </summary>
	public void SetButtonState(eTutorialGroutType eType)
	{
		foreach (UIPanel panel in m_tutorialButtonPanel)
		{
			panel.depth = m_tutorialBaseDepth;
		}

		switch (eType)
		{
			case eTutorialGroutType.eMainSkillCllick:
				{
					m_tutorialButtonPanel[0].depth = m_tutorialMaxDepth;
					ActiveTutorialSelectObject(0);
				}
				break;
			case eTutorialGroutType.eMainSkillEquip:
				{
					m_tutorialButtonPanel[1].depth = m_tutorialMaxDepth;
					ActiveTutorialSelectObject(1);
				}
				break;
			case eTutorialGroutType.eSubSkillCllick:
				{
					m_tutorialButtonPanel[2].depth = m_tutorialMaxDepth;
					ActiveTutorialSelectObject(2);
				}
				break;
			case eTutorialGroutType.eSubSkillEquip:
				{
					m_tutorialButtonPanel[3].depth = m_tutorialMaxDepth;
					ActiveTutorialSelectObject(3);
				}
				break;
			case eTutorialGroutType.eSkillOut:
				{
					m_tutorialButtonPanel[4].depth = m_tutorialMaxDepth;
					ActiveTutorialSelectObject(4);
				}
				break;
		}
	}


	/// <summary>
	/// Refreshes characterInfo from the selected ID; when none matches, the field is simply left
	/// null.
	/// </summary>
	void SetCharacterInfo()
	{
		characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		if (characterInfo == null)
		{
			return;
		}
	}

	/// <summary>
	/// visible controls the lobby buttons and bisiblTop the top scene UI; the lookup is by name,
	/// and a null or differently typed result is ignored.
	/// </summary>
	void SetLobbyUIState(bool visible, bool bisiblTop)
	{
		EodUILobby lobbyUI = EodUIManager.Get.GenerateUIUnit("Lobby") as EodUILobby;
		
		if (lobbyUI != null)
		{
			lobbyUI.SetVisibleSceneUI(bisiblTop);
			lobbyUI.SetVisibleLobbyButtonUI(visible);
		}
	}

	void SetCharMiniInfoUIState(bool visible)
	{
		EodUICharMiniInfo charMiniInfoUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
		
		if (charMiniInfoUI != null)
		{
			charMiniInfoUI.SetVisibleSceneUI(visible);
		}
	}

	/// <summary>
	/// Sums skillPoint over level rows 1 through Level inclusive. For example, at Level 3 rows 1, 2
	/// and 3 are added, and at Level 0 the loop is skipped, giving 0.
	/// </summary>
	void SetCharacterLevelUpNormalSkillPoint()
	{
		int allNormalSkillPoint = 0;

		for (int i=1; i<characterInfo.Level+1; i++)
		{
			PlayerLevelExperience data = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(i);

			allNormalSkillPoint += data.skillPoint;
		}

		characterInfo.MaxNormalSkillPoint = allNormalSkillPoint;
	}

	/// <summary>
	/// The same used guardian points are subtracted from both pools. For example, bought 2, level
	/// total 10 and used 3 give a current normal count of 9, and a guardian level table count of 5
	/// gives a current guardian count of 2.
	/// </summary>
	void SetPlayerGuardianSkillPoint()
	{
		int usedGuardianSkillPoint = characterInfo.GetUpgradeGuardianSkillPointByType(PelveBex.EvilOfDarkness.TableEnum.eSkillType.Guardian);

		//현재 노말 스킬포인트
		characterInfo.CurrentNormalSkillPoint = characterInfo.MaxBuySkillPoint + characterInfo.MaxNormalSkillPoint - usedGuardianSkillPoint;


		int maxGuardianskillPoint = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetDataSkillPointCount(characterInfo.GuardianLevel);

		//현재 가디언 스킬포인트
		characterInfo.CurrentGuardianSkillPoint = maxGuardianskillPoint - usedGuardianSkillPoint;

	}


	/// <summary>
	/// Refreshes all three list windows, whichever tab is visible.
	/// </summary>
	public void SlotInfoUpdate()
	{
		activeSkillWindow.SlotInfoUpdate();
		passiveSkillWindow.SlotInfoUpdate();
		guardianSkillWindow.SlotInfoUpdate();
	}

	/// <summary>
	/// The equip window follows the active tab only; the info window is reset with no skill, using
	/// the type of the first toggle that is on, and falls back to Guardian.
	/// </summary>
	public void SetSkillEquipWindowState()
	{
		equipSkillWindow.SetVisible(activeToggle.value, characterInfo);
		activeSkillWindow.SetVisible(activeToggle.value, characterInfo);
		passiveSkillWindow.SetVisible(passiveToggle.value, characterInfo);
		guardianSkillWindow.SetVisible(guardianToggle.value, characterInfo);

        if (activeToggle.value)
            skillInfoWindow.ActivateSkillInfoWindow(null, PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active);
        else if(passiveToggle.value)
            skillInfoWindow.ActivateSkillInfoWindow(null, PelveBex.EvilOfDarkness.TableEnum.eSkillType.Passive);
        else
            skillInfoWindow.ActivateSkillInfoWindow(null, PelveBex.EvilOfDarkness.TableEnum.eSkillType.Guardian);
    }


    /// <summary>
    /// Tooltips are suppressed while tutorial data exists or the tutorial general code is not None.
    /// </summary>
    void SetToolTip(eStatePosition statePosition)
    {
        if (EodTutorialManager.Get.m_nowProgressTutorialData != null || !GeneralTypeCode.IsNone(EodTutorialManager.Get.GetNowTutorialGeneralCode()))
            return;

        ToolTipInfo.SetTooltipState(statePosition);
    }
    
    #region Click Event
    public void OnClose()
	{		
	}
	
	/// <summary>
	/// Closes without a network call and, unlike OnCompleteChangeCombatPower, does not restore the
	/// lobby UI.
	/// </summary>
	public void OnClickBackStateClose()
	{
		if (noticeState != null)
		{
			noticeState.CloseSkill();
		}

		SetTutorialState();
		
		EodUIManager.Get.RemoveUI("Skill");

		if (onEndCombatUpdate != null)
		{
			onEndCombatUpdate();
			onEndCombatUpdate = null;
		}
		
	}
	
	public void OnClickGoToBack()
	{
		EodStateManager.Get.OutState();
	}
	
	/// <summary>
	/// Extra touches are rejected so simultaneous taps cannot open it twice; the guidebook state is
	/// entered before the book is shown, and the category follows the current tab.
	/// </summary>
	public void OnClickGuide()
    {
        if (Input.touchCount > 1)
        {   // 터치 동시 입력 제한
            return;
        }

		EodUIGuidebook guideBook = EodUIManager.Get.GenerateUIUnit("Guidebook") as EodUIGuidebook;
		if (guideBook != null)	
		{
			EodStateManager.Get.InState(eStatePosition.Guidebook);

			guideBook.SetVisible(true);

            if (m_skillTabState == eSkillTabState.ActiveSkillState)
                guideBook.LinkGuideCatagory(1005001);
            else if(m_skillTabState == eSkillTabState.PassiveSkillState)
                guideBook.LinkGuideCatagory(1005002);
            else if (m_skillTabState == eSkillTabState.GuardianSkillState)
                guideBook.LinkGuideCatagory(1005003);
        }
    }


	/// <summary>
	/// Passive shares the Active info type here, unlike SetSkillEquipWindowState, which uses
	/// Passive.
	/// </summary>
	public void OnClickSkillTab()
	{
        equipSkillWindow.SetVisible(activeToggle.value, characterInfo);
        activeSkillWindow.SetVisible(activeToggle.value, characterInfo);
		passiveSkillWindow.SetVisible(passiveToggle.value, characterInfo);
		guardianSkillWindow.SetVisible(guardianToggle.value, characterInfo);

        if (activeToggle.value || passiveToggle.value)
            skillInfoWindow.ActivateSkillInfoWindow(null, PelveBex.EvilOfDarkness.TableEnum.eSkillType.Active);
        else
            skillInfoWindow.ActivateSkillInfoWindow(null, PelveBex.EvilOfDarkness.TableEnum.eSkillType.Guardian);
    }

    public void OnClickActiveSkillTab()
    {
        if (false == activeToggle.value)
            return;

        m_skillTabState = eSkillTabState.ActiveSkillState;

        SetSkillEquipWindowState();

        SetToolTip(eStatePosition.ActiveSkillTab);
    }
    public void OnClickPassiveSkillTab()
    {
        if (false == passiveToggle.value)
            return;

        m_skillTabState = eSkillTabState.PassiveSkillState;

        SetSkillEquipWindowState();

        SetToolTip(eStatePosition.PassiveSkillTab);
    }
    public void OnClickGuardianSkillTab()
    {
        if (false == guardianToggle.value)
            return;

        m_skillTabState = eSkillTabState.GuardianSkillState;

        SetSkillEquipWindowState();

        SetToolTip(eStatePosition.GuardianSkillTab);
    }

    /// <summary>
    /// Bit flags combined with OR and sent as an int in needUpdates.
    /// </summary>
    eCombatPowerChangeType m_PowerChangeType;
    SaveCombatPowerEvent saveCombatPowerEvent;
    /// <summary>
    /// OR keeps earlier flags, so reporting two different change types in one visit sends both
    /// bits.
    /// </summary>
    public void SetBattlePowerChanged(eCombatPowerChangeType changeType)
    {
        m_PowerChangeType |= changeType;
    }
    #endregion
    
    #region SaveCombatPowerEvent
    /// <summary>
    /// The waiting UI stays up until OnCompleteChangeCombatPower removes it.
    /// </summary>
    void SendNetworkChangeCombatPower()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        saveCombatPowerEvent = EodNetworkManager.Get.GetEventHandlerTest
             <SaveCombatPowerEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.SaveCombatPower);
        saveCombatPowerEvent.OnTransfer = OnTransferChangeCombatPower;
        saveCombatPowerEvent.OnComplete = OnCompleteChangeCombatPower;
        saveCombatPowerEvent.Transfer();
    }

    /// <summary>
    /// The request is filled only when the auto-login record loads; ulong.Parse throws on a
    /// non-numeric number, and characterId and combatPower stay unset when their sources are
    /// missing.
    /// </summary>
    void OnTransferChangeCombatPower(PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Request request)
    {
        CAutoLoginAccount accountInfo = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accountInfo, PelveBex.EvilOfDarkness.Define.Character.eClass._Null))
        {
            request.authenticationNumber = ulong.Parse(accountInfo.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo currentCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (currentCharacter != null)
            {
                request.characterId = currentCharacter.CharacterID;
            }

            if (EodEntityManager.Get.MyEntity.GetCombateAblility() != null)
            {
                request.combatPower = EodEntityManager.Get.MyEntity.GetCombateAblility().GetBattlePower();
            }

            request.needUpdates = (int)m_PowerChangeType;
        }
    }

    /// <summary>
    /// result and response are not examined; the screen closes and the lobby is restored in every
    /// case.
    /// </summary>
    void OnCompleteChangeCombatPower(int result,
            PelveBex.EvilOfDarkness.Protocol.Game.SaveCombatPower.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
		
		if (noticeState != null)
		{
			noticeState.CloseSkill();
		}


		SetLobbyUIState(true, true);
		SetTutorialState();
		
		EodUIManager.Get.RemoveUI("Skill");

		if (onEndCombatUpdate != null)
		{
			onEndCombatUpdate();
			onEndCombatUpdate = null;
		}
    }
    #endregion

    
}
