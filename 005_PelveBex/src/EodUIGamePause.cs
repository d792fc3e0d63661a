/*
 * Controls an in-game pause overlay made of a pause button, a pause popup and a give-up popup.
 * Start fills five labels from the text table, saves the current Time.timeScale and shows only the
 * pause button. Pause(flag) swaps the button and the popup, always hides the give-up popup and
 * mirrors the flag into EodEntityManager's PauseState. It freezes time only in single normal mode
 * and restores the saved scale on resume. OnConfirm restores time, clears pause, leaves any
 * transcendence party or occupation match, resets the mode to single normal and then loads the
 * lobby.
 */
using UnityEngine;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIGamePause : EodUIBase
{
    #region UI Widget To Edit
    public GameObject pauseButton;
    public GameObject pausePopup;
    public GameObject giveUpPopup;
    public GameObject btnPuse;

    public UILabel m_LabelGameOutDesc;
    public UILabel m_LabelBtnGameOutOK;
    public UILabel m_LabelBtnGameOutCancel;
    public UILabel m_LabelBtnGameOut;
    public UILabel m_LabelBtnGamePlay;
    
    #endregion

    #region private Method
    /// <summary>
    /// Captured in Start and written back on resume and confirm; if Start runs while the time scale
    /// is already 0, those restores keep it at 0.
    /// </summary>
    float originTimeScale;
    #endregion

    #region Unity Framework Methods

    void Start()
    {
        InitializeText();

        originTimeScale = Time.timeScale;
        pauseButton.SetActive(true);
        pausePopup.SetActive(false);
        giveUpPopup.SetActive(false);
    }
    #endregion

    #region [EodUIGamePause Initialize Method]

    private void InitializeText()
    {
        m_LabelGameOutDesc.text = string.Empty;
        m_LabelBtnGameOutOK.text = string.Empty;
        m_LabelBtnGameOutCancel.text = string.Empty;
        m_LabelBtnGameOut.text = string.Empty;
        m_LabelBtnGamePlay.text = string.Empty;

        // Each label is replaced by the current-language text stored under its numeric key.
        m_LabelGameOutDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(82);
        m_LabelBtnGameOutOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21142); //STR_BTN_GAMEOUT_OK
        m_LabelBtnGameOutCancel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21141); //STR_BTN_GAMEOUT_CANCLE
        m_LabelBtnGameOut.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21143); //STR_BTN_GAMEOUT
        m_LabelBtnGamePlay.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21144); //STR_BTN_GAMEPLAY
    }
    #endregion

    #region [EodUIGamePause private Method]
	private void Pause(bool flag)
	{
		pauseButton.SetActive(!flag);
		pausePopup.SetActive(flag);
        // The give-up popup is hidden on both pause and resume, so cancelling a give-up also
        // closes it.
        giveUpPopup.SetActive(false);
		EodEntityManager.Get.PauseState = flag;

		if (flag)
		{
			// Other network modes keep game time running while the popup is shown; only PauseState
			// is set for them.
			if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eSingle_Normal)
			{
				Time.timeScale = 0;
			}
		}
		else
		{
			Time.timeScale = originTimeScale;
		}
	}

    /// <summary>
    /// True exactly when the pause popup is active, which Pause(true) sets and Pause(false) clears.
    /// </summary>
    public bool IsOnPuase()
    {
        if (pausePopup.active == false)
            return false;

        return true;
    }
    #endregion

    #region [EodUIGamePause - Button Events]
	public void OnPause()
	{
		// Pausing is ignored while a tutorial is in progress and its code matches the scene
		// manager's current tutorial code.
		if (EodTutorialManager.Get.m_nowProgressTutorialData != null && EodTutorialManager.Get.GetNowTutorialGeneralCode() == EodSceneManager.Get.m_progressTutorialCode)
            return;

		Pause(true);
	}

	public void OnResume()
	{
		Pause(false);
	}

	public void OnGiveUp()
	{
		// Only opens the confirmation popup; time scale and PauseState stay as Pause left them
		// until OnConfirm or OnCancel.
		giveUpPopup.SetActive(true);
	}

	public void OnConfirm()
	{
		// Time is restored before leaving so the lobby does not start at a time scale of 0.
		Time.timeScale = originTimeScale;
		EodEntityManager.Get.PauseState = false;
        
        // 현제 게임 모드가 '초월 일때
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
        {
            // 레지스 드 제거
            EodPartyClientManager.Get.RemoveRegistryTranscendencePartyPlay();
            // 매칭 종료
            EodPartyClientManager.Get.EndMatching();
            // 일반 게임 싱글모드로 변경
            EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
        }
        // 현제 게임 모드가 '점령전 일때
        else if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eOccupationMode)
        {
            // 레지스 드 제거
            EodOccupationManager.Get.RemoveRegistryOuucpationData();
            // 매칭 종료
            EodOccupationManager.Get.EndMatching();
            // 점령전 들어가기 상태로 변경
            EodOccupationManager.Get.OccupationRejoinState = ENetReJoinState.eFirst_Join;
            // 일반 게임 싱글모드로 변경
            EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
        }

		// Stops coroutines started on this component so none keep running during the scene change.
		StopAllCoroutines();
		EodSceneManager.Get.LoadScene(TableEnum.Type.LobbyScene, TableEnum.eInGameMode.Lobby);
	}

	public void OnCancel()
	{
		Pause(false);
	}
	#endregion
}
