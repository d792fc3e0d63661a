/*
 * Shows a waiting overlay, made of a loading sprite and an input blocker, with a timeout.
 * SetWaitingStart shows the chosen sprites and can start a 10-second timer, which Update advances.
 * On timeout, Update first stops the timer through Initialize and then reacts to the current game
 * state. In character select it resends pending network requests; in gameplay it reports a
 * guardian stone upgrade error; otherwise it shows a network error. SetVisible(true) calls
 * Initialize, which turns the timer off, so the timer runs only if SetWaitingStart is called after
 * the overlay becomes visible. OnClose resets the state and removes the UI from EodUIManager under
 * the key "Waiting".
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIWaiting : EodUIBase {
    public GameObject spriteLoading;
    public GameObject spriteBlock;

    /// <summary>
    /// Elapsed and limit times in seconds. The limit is set to 40 by Awake, 20 by Initialize and 10
    /// by SetWaitingStart.
    /// </summary>
    public float nowDelayTime;
    public float delayMaxTime;

    public bool checkDelayTime;
    /// <summary>
    /// While this is true, Update returns early, so the timer neither advances nor fires.
    /// </summary>
    public bool m_bRejoinMultyGame = false;

    public bool RejoinMultyGame
    {
        get { return m_bRejoinMultyGame; }
        set { m_bRejoinMultyGame = value; }
    }

	// Use this for initialization
	void Awake ()
    {
        nowDelayTime = 0.0f;
        delayMaxTime = 40.0f;
	}

    void Start()
    {

    }

    // Update is called once per frame
    public void Update()
    {
        if (m_bRejoinMultyGame)
            return;

        if (checkDelayTime)
        {
            nowDelayTime += Time.deltaTime;

            if (nowDelayTime >= delayMaxTime)
            {
                // Resetting before branching clears checkDelayTime, so each start fires its
                // timeout only once.
                Initialize();
                switch (EodStateManager.Get.GetNowState())
                {
                    case eStatePosition.CharacterSel:
                        // Both screens are checked. The name request is resent whenever the name
                        // UI exists, but character info only while the select UI is waiting in
                        // eSelectCharacter.
                        EodUICharacterName pCharacterNameUi = EodUIManager.Get.GetUIUnit("CharacterName") as EodUICharacterName;
                        if (pCharacterNameUi != null)
                        {
                            pCharacterNameUi.ReSendNetworkCreateCharacterName();
                        }

                        EodUICharacterSelect pCharacterSelectUi = EodUIManager.Get.GetUIUnit("SelectCharacter") as EodUICharacterSelect;
                        if( pCharacterSelectUi!=null )
                        {
                            if (pCharacterSelectUi.m_networkState == eNetworkState.eSelectCharacter)
                            {
                                pCharacterSelectUi.ReSendNetworkConnectionCharInfoData();
                            }
                        }
                        break;

                    case eStatePosition.InGamePlay:
                        EodUIGuardianStoneUpgradePopup pGuardianStoneUp = EodUIManager.Get.GetUIUnit("GuardianStoneUpgradePopup") as EodUIGuardianStoneUpgradePopup;
                        // If the upgrade popup is not open, nothing is shown and the overlay stays
                        // up with its timer stopped.
                        if (pGuardianStoneUp != null)
                        {
                            EodUISystemMessage.Get.SetText_NotOutState(
                                EodUISystemMessage.eState.OK,
                                EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(272), OnGuardianStroneUpgradeError, null );
                        }
                        break;

                    default:
                        SetStageNetworkError();
                        break;
                }
                
            }
        }
    }

    public void Initialize()
    {
        InitializeText();

        nowDelayTime = 0.0f;
        delayMaxTime = 20.0f;
        checkDelayTime = false;
    }

    void InitializeText()
    {

    }

    public override void SetVisible( bool visible )
    {
        base.SetVisible( visible );

        if( visible )
        {
            Initialize();
        }
    }

    /// <summary>
    /// By default this shows both sprites and starts the timer.
    /// </summary>
    public void SetWaitingStart(bool showLoadingUI = true, bool showBlock=true, bool bDelayTime = true)
    {
        NGUITools.SetActive(spriteLoading, showLoadingUI);
        NGUITools.SetActive(spriteBlock, showBlock);

        nowDelayTime = 0.0f;
        delayMaxTime = 10.0f;
        checkDelayTime = bDelayTime;
    }

    public void SetStageNetworkError()
    {
        // Town-like and arena modes get a message whose OK loads the Town scene. Every other mode
        // gets a message whose OK closes this overlay.
        switch (EodSceneManager.Get.m_eInGameMode)
        {
            case eInGameMode.Town:
            case eInGameMode.Guild:
            case eInGameMode.SkyCastle:
            case eInGameMode.HolyLand:
            case eInGameMode.Forge:
            case eInGameMode.GameMode_1vs1:
            case eInGameMode.GameMode_1vs1_AI:
            case eInGameMode.GameMode_3vs3:
                EodUISystemMessage.Get.SetText_NotOutState(
                 EodUISystemMessage.eState.OK,
                 EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(345), OnMessageTownOk, null);
                break;

            default:
                EodUISystemMessage.Get.SetText_NotOutState(
                    EodUISystemMessage.eState.OK,
                    EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(34), OnMessageOk, null );
                break;
        } 
    }

    public void RemoveWaitingStart()
    {
        OnClose();
    }

    public void OnMessageOk()
    {
        // Hides the system message and removes this overlay.
        EodUISystemMessage pUI = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
        if (pUI != null)
            pUI.OnHide();

        OnClose();

        // From PvP, it additionally leaves the current state.
        if (EodStateManager.Get.GetNowState() == eStatePosition.PvP)
        {
            EodStateManager.Get.OutState();
        }
    }

    public void OnMessageTownOk()
    {
        // This loads Town with eInGameMode.None; it does not hide the message or remove this UI
        // itself.
        EodSceneManager.Get.LoadScene(PelveBex.EvilOfDarkness.TableEnum.Type.Town, eInGameMode.None);
    }

    public void OnGuardianStroneUpgradeError()
    {
        EodUISystemMessage pUI = EodUIManager.Get.GetUIUnit("SystemMessage") as EodUISystemMessage;
        if (pUI != null)
            pUI.OnHide();

        OnClose();

        // After the message is hidden and the overlay removed, the upgrade popup is closed if it
        // is open.
        EodUIGuardianStoneUpgradePopup pCheckPopup = EodUIManager.Get.GetUIUnit("GuardianStoneUpgradePopup") as EodUIGuardianStoneUpgradePopup;
        if (pCheckPopup != null)
            pCheckPopup.ClosePopup();
    }

    public void OnClose()
    {
        Initialize();
        EodUIManager.Get.RemoveUI("Waiting");
    }
}
