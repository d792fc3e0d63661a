/*
 * Drives the character status HUD built on NGUI, showing name, class icon, level, experience,
 * current stage and the life, magic and berserk bars. In transcendence mode it also shows a time
 * gauge and runs a revive countdown. Initialize runs whenever the panel is made visible and
 * chooses the lobby or in-game widget group from the scene type. Update drives two timers: a
 * five-second countdown between StartDelayCount and EndDelayCount, and the transcendence revive
 * flow. In that flow StartRevive counts and saves a death, a one-second delay opens the revive
 * panel, and a countdown of m_fLastReviveTime seconds ends in SetReviveCharacterState. A paid
 * immediate revive sends a network request whose gem price doubles with each revive.
 */
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ReviveInStageTranscendence;
using static PelveBex.EvilOfDarkness.TableEnum;
using System;
using System.Collections.Generic;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Type = PelveBex.EvilOfDarkness.TableEnum.Type;

public sealed class EodUICharMiniInfo : EodUIBase
{
	public GameObject m_AnchorTopLeft;

	public UITable m_UItable;

	public UILabel m_txtLevel;

	public UILabel m_txtName;

	public UILabel m_txtCount;

	public UILabel m_txtNextWaveDesc;

	public UILabel m_LabelLobbyCharLevel;

	public UILabel m_LabelLobbyGuardiansLevel;

	public UILabel m_LabelLobbyCharName;

	public UILabel labelNowStage;

	public UILabel m_LabelPlayTime;

	public UILabel m_labelChanelDesc;

	public UISprite m_imgClass;

	public GameObject m_pCharacterInfo;

	public GameObject m_LobbyObjec;

	public GameObject m_InGameObjec;

	public GameObject m_Transcendent;

	public GameObject m_Revive;

	public GameObject m_ReviveBlock;

	public GameObject m_TownGo;

	public GameObject m_QuitGame;

	/// <summary>
	/// Set by StartDelayCount; while true, Update advances fDelayCountTicm and redraws the
	/// next-wave countdown.
	/// </summary>
	private bool bDelayCountStart;

	public bool m_UpdateReposition;

	private float fDelayCountTicm;

	/// <summary>
	/// Whole seconds last shown by the next-wave countdown; -1 forces a redraw on the first frame
	/// after a start or reset.
	/// </summary>
	private int nOldCount = -1;

	public GameObject experienceInfo;

	public UISlider m_sliderCharacterExp;

	public UISlider m_sliderGuardianExp;

	public UILabel m_labelCharacterExpPer;

	public UILabel m_labelGuardianExpPer;

	public GameObject lifePointInfo;

	public UISlider slider_LifePoint;

	public UILabel label_CurrentLifePoint;

	public UILabel label_MaximumLifePoint;

	public UISlider slider_TranscndentGage;

	public UISprite fill_TimeSprite;

	public UISprite m_TimeLineSprite;

	public UILabel m_TranscendentPlayTime;

	public UILabel m_LabelClearMaxTime;

	public Transform m_GageStart;

	public Transform m_GameEnd;

	/// <summary>
	/// Travel distance of the time-line marker, read from m_GameEnd's local x in Initialize.
	/// </summary>
	public float m_fGageSize;

	/// <summary>
	/// Local x of the time-line marker captured in Awake, so SetPlayerTimeSlider always offsets
	/// from the original spot and not from the last frame's spot.
	/// </summary>
	private float m_fLineStartX;

	/// <summary>
	/// Minutes and seconds stored by SetPlayTime and reused by SetPlayerTimeSlider for the
	/// transcendence time label.
	/// </summary>
	private int m_nPlayMinitue;

	private int m_nPlaySeccond;

	/// <summary>
	/// Once set by SetOverTime, every later StartRevive restarts the revive count at 1 and the
	/// countdown length at zero.
	/// </summary>
	private bool m_bOverTime;

	public GameObject magicPointInfo;

	public UISlider slider_MagicPoint;

	public UILabel label_CurrentMagicPoint;

	public UILabel label_MaximumMagicPoint;

	public GameObject berserkPointInfo;

	public UISlider slider_BerserkPoint;

	public UILabel label_CurrentBerserkPoint;

	public UILabel label_MaximumBerserkPoint;

	public UISlider slider_Revive;

	public UILabel label_ReviveTitle;

	public UILabel label_ReviveCount;

	public UILabel label_ReviveRemainTime;

	public UILabel label_ReQuestDropGame;

	public UILabel label_ReturnTownBtn;

	public UILabel label_ReviveBtn;

	public UILabel label_ReQuestBtnYes;

	public UILabel label_ReQuestBtnNo;

	public UILabel m_labelImmedialtlyRevive;

	public UILabel m_labelImmedialtlyRevivePrice;

	/// <summary>
	/// Index 0 is the experience block position in the lobby and index 1 in any other scene, so the
	/// array needs at least two entries.
	/// </summary>
	public Vector3[] m_vecExpPosition;

	private bool m_bReviveDelayStart;

	private float m_fReviveDelayTick;

	private bool m_bReviveStart;

	private int m_immediatlyRevivePrice;

	/// <summary>
	/// Ceiling of the remaining revive seconds as last drawn, or -1 when no countdown has drawn
	/// yet.
	/// </summary>
	private int m_nOldReviveTick;

	/// <summary>
	/// Seconds left in the running revive countdown.
	/// </summary>
	private float m_fReviveTick;

	private float m_fNowReviveTime;

	/// <summary>
	/// Length of the next revive countdown; it starts at 0 and grows by 5 after each countdown that
	/// runs out.
	/// </summary>
	private float m_fLastReviveTime;

	/// <summary>
	/// Deaths counted in this run; it is restored from the registry in challenge stages and saved
	/// on each StartRevive.
	/// </summary>
	private int m_nReviveCount;

	private ReviveInStageTranscendenceEvent reviveInStageTranscendenceEvent;

	/// <summary>
	/// Live buff slot widgets keyed by the caller's buff index; at most one slot exists per index.
	/// </summary>
	private Dictionary<int, EodUIBuffSlot> dic_BuffUI = new Dictionary<int, EodUIBuffSlot>();

	private int EditLevelUp = 1;

	/// <summary>
	/// Blanks the labels and resets the gauges before first display. It also captures the time-line
	/// origin, so this must run before any SetPlayerTimeSlider call.
	/// </summary>
	private void Awake()
	{
		m_txtCount.text = string.Empty;
		m_txtNextWaveDesc.text = string.Empty;
		label_ReviveTitle.text = string.Empty;
		label_ReviveCount.text = string.Empty;
		label_ReviveRemainTime.text = string.Empty;
		label_ReQuestDropGame.text = string.Empty;
		label_ReturnTownBtn.text = string.Empty;
		label_ReviveBtn.text = string.Empty;
		label_ReturnTownBtn.text = string.Empty;
		label_ReviveBtn.text = string.Empty;
		label_ReQuestBtnYes.text = string.Empty;
		label_ReQuestBtnNo.text = string.Empty;
		m_labelImmedialtlyRevive.text = string.Empty;
		m_labelImmedialtlyRevivePrice.text = string.Empty;
		slider_TranscndentGage.value = 0f;
		fill_TimeSprite.fillAmount = 0f;
		m_TimeLineSprite.fillAmount = 1f;
		m_immediatlyRevivePrice = 0;
		m_TranscendentPlayTime.text = string.Empty;
		m_fLineStartX = m_TimeLineSprite.transform.localPosition.x;
	}

	/// <summary>
	/// Each time the panel becomes visible its whole contents are rebuilt through Initialize;
	/// hiding it resets nothing.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		if (visible)
		{
			Initialize();
		}
	}

	public void ActiveReviveObject(bool bCheck)
	{
		NGUITools.SetActive(m_Revive, bCheck);
	}

	public void ActiveReviveBlockObject(bool bCheck)
	{
		NGUITools.SetActive(m_ReviveBlock, bCheck);
	}

	/// <summary>
	/// Formats a text table entry with the channel the chat server manager reports as connected.
	/// The text is only refreshed when showing.
	/// </summary>
	public void ActiveChannelDesc(bool bCheck)
	{
		NGUITools.SetActive(m_labelChanelDesc.gameObject, bCheck);
		if (bCheck)
		{
			m_labelChanelDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21370), EodChatServerManager.Get.m_nowConnecktingChannel);
		}
	}

	private void InitCharStatusSlider()
	{
	}

	public void InitLabel()
	{
		labelNowStage.text = string.Empty;
		m_LabelPlayTime.text = string.Empty;
		m_labelCharacterExpPer.text = string.Empty;
		m_labelGuardianExpPer.text = string.Empty;
	}

	/// <summary>
	/// Stops the countdown and rewinds it to the current countdown length. The -1 makes the next
	/// tick redraw the remaining-seconds label.
	/// </summary>
	private void InitRevive()
	{
		m_bReviveStart = false;
		m_fReviveTick = m_fLastReviveTime;
		m_nOldReviveTick = -1;
	}

	/// <summary>
	/// Hides every mode-specific group and then turns back on only those the current scene and game
	/// mode need. The character shown is the one selected in the data manager.
	/// </summary>
	public void Initialize()
	{
		InitLabel();
		InitCharStatusSlider();
		EditLevelUp = 1;
		m_sliderCharacterExp.value = 0f;
		m_sliderGuardianExp.value = 0f;
		ActiveReviveObject(false);
		ActiveReviveBlockObject(true);
		NGUITools.SetActive(m_LobbyObjec, false);
		NGUITools.SetActive(m_InGameObjec, false);
		NGUITools.SetActive(m_Transcendent, false);
		NGUITools.SetActive(m_TownGo, false);
		NGUITools.SetActive(m_QuitGame, false);
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		switch (EodSceneManager.Get.CurrentScene.SceneType)
		{
		case Type.Lobby:
			NGUITools.SetActive(m_LobbyObjec, true);
			SetGuardiansLevel(characterInfo.GuardianLevel);
			break;
		case Type.GamePlay:
			NGUITools.SetActive(m_InGameObjec, true);
			break;
		}
		// The transcendence revive timing starts fresh here, so the first death in a run gets a
		// zero-length countdown.
		if (EodSceneManager.Get.m_eInGameMode == eInGameMode.eTranscendence)
		{
			NGUITools.SetActive(m_Transcendent, true);
			m_fLastReviveTime = 0f;
			m_fNowReviveTime = 0f;
			InitRevive();
			float limitTime = EodSceneManager.Get.CurrentScene.GetStage().GetLimitTime();
			m_LabelClearMaxTime.text = GetTimeString((int)limitTime);
		}
		PelveBex.EvilOfDarkness.GameDatascript.Character data = EodGameDatascriptManager.Get.CharacterTable.GetData(characterInfo.GeneralTypeCode);
		SetStage();
		SetClass(data.iconImageName);
		SetCharacterName(characterInfo.Name);
		SetPlayerLevel(characterInfo);
		SetExperience(characterInfo);
		SetTranscendentGage(0f, 1f);
		// Set after the gauge reset, so the time-line marker uses m_GameEnd's position from this
		// layout.
		m_fGageSize = m_GameEnd.localPosition.x;
		// Challenge stages carry the revive count across scene loads through the registry entry
		// that StartRevive writes.
		if (EodSceneManager.Get.m_eInGameMode == eInGameMode.eChallengeStage)
		{
			CMyLastReviveCount destVal = new CMyLastReviveCount();
			if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eMainPlayerLastReviveCount, destVal))
			{
				m_nReviveCount = destVal.nReviveCount;
			}
		}
	}

	/// <summary>
	/// Destroys the slot widget and forgets it; unknown indices are ignored.
	/// </summary>
	public void DeleteBuffSlot(int nIndex)
	{
		if (dic_BuffUI.ContainsKey(nIndex))
		{
			dic_BuffUI[nIndex].DeleteInvenItemSlot();
			dic_BuffUI.Remove(nIndex);
		}
	}

	/// <summary>
	/// For a new index, a BuffSlot prefab is placed under the UITable and the table is told to
	/// relayout. The icon comes from the base or precondition image index of the table row. A known
	/// index only gets its count and time refreshed. If the prefab cannot be created, nothing is
	/// registered and a later call with that index will try again.
	/// </summary>
	public void CreateBuffItemSlot(bool bBase, GuardianStone pTable, int nIndex, int nCount, float fTime)
	{
		EodUIBuffSlot eodUIBuffSlot = null;
		if (!dic_BuffUI.ContainsKey(nIndex))
		{
			GameObject gameObject = EodUIManager.Get.CreateSubUI("BuffSlot");
			if (!(gameObject == null))
			{
				GameObject slotObject = NGUITools.AddChild(m_UItable.gameObject, gameObject);
				eodUIBuffSlot = slotObject.GetComponent<EodUIBuffSlot>();
				if (bBase)
				{
					eodUIBuffSlot.InitIcon(pTable.baseBuffImageIndex);
				}
				else
				{
					eodUIBuffSlot.InitIcon(pTable.preconditionBuffImageIndex);
				}
				eodUIBuffSlot.SetIndex(this, nIndex);
				eodUIBuffSlot.transform.localPosition = Vector3.zero;
				eodUIBuffSlot.transform.localRotation = Quaternion.identity;
				eodUIBuffSlot.transform.localScale = Vector3.one;
				dic_BuffUI[nIndex] = eodUIBuffSlot;
				m_UItable.repositionNow = true;
				eodUIBuffSlot.InitInfo(nCount, fTime);
			}
			return;
		}
		eodUIBuffSlot = dic_BuffUI[nIndex];
		eodUIBuffSlot.InitInfo(nCount, fTime);
	}

	public void ActivePlayTime(bool bActive = true)
	{
		m_LabelPlayTime.gameObject.active = bActive;
	}

	/// <summary>
	/// Formats seconds as zero-padded "mm:ss"; for example 125 gives 2 minutes and 5 seconds, so
	/// "02:05". Minutes over 99 keep all their digits.
	/// </summary>
	private string GetTimeString(int nTime)
	{
		string text = string.Empty;
		int num = nTime % 60;
		int minutes = nTime / 60;
		string secondsText = num.ToString();
		string minutesText = minutes.ToString();
		if (secondsText.Length == 1)
		{
			secondsText = "0" + secondsText;
		}
		if (minutesText.Length == 1)
		{
			minutesText = "0" + minutesText;
		}
		return text = minutesText + ":" + secondsText;
	}

	/// <summary>
	/// For example 75 shows "01:15"; the parts are also stored for the transcendence label drawn in
	/// SetPlayerTimeSlider.
	/// </summary>
	public void SetPlayTime(int nTime)
	{
		int num = nTime % 60;
		int minutes = nTime / 60;
		m_nPlayMinitue = minutes;
		m_nPlaySeccond = num;
		m_LabelPlayTime.text = $"{minutes:00}:{num:00}";
	}

	/// <summary>
	/// Clamps the elapsed time to the limit, fills the time sprite by the ratio and slides the
	/// marker along the gauge. For example, a start x of -200, a size of 400 and 30 of 60 seconds
	/// put it at x 0.
	/// </summary>
	public void SetPlayerTimeSlider(float fTime, float fMaxTime)
	{
		if (fTime >= fMaxTime)
		{
			fTime = fMaxTime;
		}
		float num = fTime / fMaxTime;
		fill_TimeSprite.fillAmount = num;
		Vector3 zero = Vector3.zero;
		zero.x = m_fLineStartX + m_fGageSize * num;
		m_TimeLineSprite.transform.localPosition = zero;
		if (EodSceneManager.Get.m_eInGameMode == eInGameMode.eTranscendence)
		{
			m_TranscendentPlayTime.text = $"{m_nPlayMinitue:00}:{m_nPlaySeccond:00}";
		}
	}

	/// <summary>
	/// Same mm:ss formatting as GetTimeString, written straight into the transcendence time label.
	/// </summary>
	public void SetPlayerTimeLabelUpdate(float fTime)
	{
		int num = (int)fTime;
		int seconds = num % 60;
		int minutes = num / 60;
		string text = minutes.ToString();
		string secondsText = seconds.ToString();
		if (secondsText.Length == 1)
		{
			secondsText = "0" + secondsText;
		}
		if (text.Length == 1)
		{
			text = "0" + text;
		}
		string str = text + ":" + secondsText;
		m_TranscendentPlayTime.text = str;
	}

	public void SetVisibleCharacterInfo(bool bVisible)
	{
		m_pCharacterInfo.SetActive(bVisible);
	}

	/// <summary>
	/// Begins the death sequence: movement input stays off until SetReviveCharacterState, and the
	/// revive panel opens after a one-second delay counted down in Update_Revive. The count is
	/// incremented before the over-time reset, so after overtime it is exactly 1. The count is then
	/// saved for challenge-stage reloads.
	/// </summary>
	public void StartRevive()
	{
		EodInputManager.Get.EnableMoveInput = false;
		m_bReviveDelayStart = true;
		m_fReviveDelayTick = 1f;
		m_nReviveCount++;
		if (m_bOverTime)
		{
			m_nReviveCount = 1;
			m_fLastReviveTime = 0f;
		}
		CMyLastReviveCount source = new CMyLastReviveCount
		{
			nReviveCount = m_nReviveCount
		};
		EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eMainPlayerLastReviveCount, source);
	}

	public void SetOverTime()
	{
		m_bOverTime = true;
	}

	/// <summary>
	/// The next-wave countdown runs in every mode, but the revive flow only runs in transcendence
	/// mode.
	/// </summary>
	public void Update()
	{
		if (bDelayCountStart)
		{
			fDelayCountTicm += Time.deltaTime;
			// Labels change only when the whole-second count changes, showing 5, 4, 3, 2, 1; at
			// five elapsed seconds EndDelayCount clears them.
			int num = (int)fDelayCountTicm;
			if (nOldCount != num)
			{
				nOldCount = num;
				int secondsLeft = 5 - num;
				m_txtCount.text = secondsLeft.ToString();
				m_txtNextWaveDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(12019);
			}
			if (fDelayCountTicm >= 5f)
			{
				EndDelayCount();
			}
		}
		if (EodSceneManager.Get.m_eInGameMode == eInGameMode.eTranscendence)
		{
			Update_Revive();
		}
	}

	/// <summary>
	/// Works in two phases. First the one-second delay from StartRevive runs down and then fills
	/// the revive panel with the count, the price and localized texts. After that the countdown
	/// runs each frame until it reaches zero, and then the character is revived.
	/// </summary>
	private void Update_Revive()
	{
		if (m_bReviveDelayStart)
		{
			m_fReviveDelayTick -= Time.deltaTime;
			if (m_fReviveDelayTick <= 0f)
			{
				m_bReviveDelayStart = false;
				m_fReviveDelayTick = 0f;
				m_bReviveStart = true;
				m_fReviveTick = m_fLastReviveTime;
				m_nOldReviveTick = (int)m_fReviveTick;
				ActiveReviveObject(true);
				// From the second revive on, the block object is hidden; on the first revive it is
				// shown, which matches OnClickImmediatlyRevive refusing a paid revive while the
				// count is 1.
				if (m_nReviveCount > 1)
				{
					if (m_nReviveCount >= 32)
					{
						ActiveReviveBlockObject(false);
					}
					else
					{
						ActiveReviveBlockObject(false);
					}
				}
				else
				{
					ActiveReviveBlockObject(true);
				}
				SetImmediatlyRevivePrice();
				// The return-to-town button is offered only outside multiplayer transcendence.
				if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
				{
					NGUITools.SetActive(m_TownGo, false);
				}
				else
				{
					NGUITools.SetActive(m_TownGo, true);
				}
				Update_ReviveSlider(true);
				label_ReQuestDropGame.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(82);
				label_ReviveTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(130);
				label_ReviveCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(131), m_nReviveCount);
				label_ReviveRemainTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(132), m_fReviveTick);
				label_ReturnTownBtn.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(142);
				label_ReviveBtn.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(143);
				m_labelImmedialtlyRevive.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(347);
			}
		}
		if (!m_bReviveStart)
		{
			return;
		}
		m_fReviveTick -= Time.deltaTime;
		bool bRefresh = false;
		// The drawn value is the truncated remainder plus one, so 4.3 seconds shows 5 until the
		// remainder drops below 4. The slider and label only redraw when that value changes.
		if (m_nOldReviveTick != (int)m_fReviveTick + 1)
		{
			bRefresh = true;
			m_nOldReviveTick = (int)m_fReviveTick + 1;
		}
		// When the countdown ends, the next one is made 5 seconds longer. For example, the first
		// death has a length of 0 and revives about one second after dying, and the second death
		// waits 5 seconds. With the remainder at zero, the refresh above leaves the slider at
		// zero, so this path revives the character.
		if (m_fReviveTick <= 0f)
		{
			m_nOldReviveTick = 0;
			m_fReviveTick = 0f;
			Update_ReviveSlider(true);
			m_fLastReviveTime += 5f;
			InitRevive();
			m_nOldReviveTick = -1;
			if (slider_Revive.value <= 0f)
			{
				SetReviveCharacterState();
			}
		}
		else
		{
			Update_ReviveSlider(bRefresh);
		}
	}

	/// <summary>
	/// The slider shows the remaining fraction, for example 2.5 of 5 seconds gives 0.5. A
	/// zero-length countdown is shown as an empty slider so that no division by zero takes place.
	/// </summary>
	private void Update_ReviveSlider(bool bRefresh)
	{
		if (bRefresh)
		{
			if (m_fLastReviveTime <= 0f)
			{
				slider_Revive.value = 0f;
				label_ReviveRemainTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(132), m_nOldReviveTick);
				return;
			}
			slider_Revive.value = m_fReviveTick / m_fLastReviveTime;
			label_ReviveRemainTime.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(132), m_nOldReviveTick);
		}
	}

	/// <summary>
	/// Restarts the five-second next-wave countdown from zero, even if one is already running.
	/// </summary>
	public void StartDelayCount()
	{
		bDelayCountStart = true;
		fDelayCountTicm = 0f;
		nOldCount = -1;
	}

	public void EndDelayCount()
	{
		bDelayCountStart = false;
		fDelayCountTicm = 0f;
		nOldCount = -1;
		m_txtCount.text = string.Empty;
		m_txtNextWaveDesc.text = string.Empty;
	}

	public void SetVisibleSceneUI(bool visible)
	{
		NGUITools.SetActive(m_AnchorTopLeft, visible);
	}

	/// <summary>
	/// Picks the stage title from the table that belongs to the game mode. Rift stages look up
	/// their row by the stage's wave count and add the wave number, where GetAddWave's zero-based
	/// value is shown plus one. Other modes leave the label empty.
	/// </summary>
	public void SetStage()
	{
		labelNowStage.text = string.Empty;
		switch (EodSceneManager.Get.m_eInGameMode)
		{
		case eInGameMode.eStage:
		{
			PelveBex.EvilOfDarkness.GameDatascript.Stage data2 = EodGameDatascriptManager.Get.StageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
			labelNowStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data2.nameTextKey);
			break;
		}
		case eInGameMode.eEliteStage:
		{
			EliteStage data3 = EodGameDatascriptManager.Get.EliteStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
			labelNowStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data3.nameTextKey);
			break;
		}
		case eInGameMode.eRiftStage:
		{
			int waveCount = EodSceneManager.Get.CurrentScene.GetStage().WaveCount;
			RiftStage dataByWaveLevel = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(waveCount);
			string textByCurrentLanguage4 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(dataByWaveLevel.nameTextKey);
			labelNowStage.text = $"{textByCurrentLanguage4} - Wave {EodSceneManager.Get.CurrentScene.GetAddWave() + 1}";
			break;
		}
		case eInGameMode.eWeeklyStage:
		{
			WeeklyStage data = EodGameDatascriptManager.Get.WeeklyStageTable.GetData(EodDataManager.Get.CurrentSelectedStageCode);
			labelNowStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data.nameTextKey);
			break;
		}
		case eInGameMode.eTranscendence:
		{
			TranscendentStage dataByDifficultyLevel = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.CurrentSelectedStageCode);
			labelNowStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(dataByDifficultyLevel.nameTextKey);
			break;
		}
		}
	}

	/// <summary>
	/// An empty icon name leaves the previous sprite in place.
	/// </summary>
	public void SetClass(string IconImageName)
	{
		if (!(IconImageName == string.Empty))
		{
			m_imgClass.spriteName = IconImageName;
			m_imgClass.MakePixelPerfect();
		}
	}

	public void SetCharacterName(string Name)
	{
		m_txtName.text = Name;
		m_LabelLobbyCharName.text = Name;
	}

	/// <summary>
	/// Below level 50 the plain level is shown; from 50 up the small label shows the guardian level
	/// in another color. The lobby label always shows the plain level.
	/// </summary>
	public void SetPlayerLevel(CharacterInfo characterInfo)
	{
		if (characterInfo.Level < 50)
		{
			m_txtLevel.text = $"Lv.{characterInfo.Level}";
			m_txtLevel.color = EodDataManager.Get.GetLabelTextColor(3);
		}
		else
		{
			m_txtLevel.text = $"GD Lv.{characterInfo.GuardianLevel}";
			m_txtLevel.color = EodDataManager.Get.GetLabelTextColor(6);
		}
		m_LabelLobbyCharLevel.text = $"{EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5071)} {characterInfo.Level}";
	}

	public void SetGuardiansLevel(int vipLevel)
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
		m_LabelLobbyGuardiansLevel.text = $"{EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5072)} {characterInfo.GuardianLevel}";
	}

	/// <summary>
	/// Shows the character experience bar below level 50 and the guardian experience bar from 50
	/// up, never both. The percent is truncated; for example 450 of 1000 needed gives "Exp : 45%"
	/// and a slider of 0.45. At or beyond the last table level the bar is forced full. If no table
	/// row exists, the bar is shown empty with no label.
	/// </summary>
	public void SetExperience(CharacterInfo characterInfo)
	{
		switch (EodSceneManager.Get.CurrentScene.SceneType)
		{
		case Type.Lobby:
			experienceInfo.transform.localPosition = m_vecExpPosition[0];
			break;
		case Type.GamePlay:
			experienceInfo.transform.localPosition = m_vecExpPosition[1];
			break;
		default:
			experienceInfo.transform.localPosition = m_vecExpPosition[1];
			break;
		}
		m_sliderCharacterExp.value = 0f;
		m_sliderGuardianExp.value = 0f;
		m_labelCharacterExpPer.text = string.Empty;
		m_labelGuardianExpPer.text = string.Empty;
		NGUITools.SetActive(m_sliderCharacterExp.gameObject, false);
		NGUITools.SetActive(m_sliderGuardianExp.gameObject, false);
		if (characterInfo.Level < 50)
		{
			NGUITools.SetActive(m_sliderCharacterExp.gameObject, true);
			PlayerLevelExperience data = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(characterInfo.Level);
			long experience = characterInfo.Experience;
			long num = 0L;
			int expPercent = 0;
			if (data != null)
			{
				num = data.needExperienceToNextLevel;
				expPercent = (int)(experience / (float)num * 100f);
				m_sliderCharacterExp.value = experience / (float)num;
				m_labelCharacterExpPer.text = $"Exp : {expPercent}%";
				if (characterInfo.Level >= EodGameDatascriptManager.Get.PlayerLevelExperienceTable.Count)
				{
					m_labelCharacterExpPer.text = "Exp :100%";
					m_sliderCharacterExp.value = 1f;
				}
			}
			return;
		}
		NGUITools.SetActive(m_sliderGuardianExp.gameObject, true);
		CharacterGuardianLevel data2 = EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData(characterInfo.GuardianLevel);
		long guardianExperience = characterInfo.GuardianExperience;
		long guardianNeedExp = 0L;
		int guardianExpPercent = 0;
		if (data2 != null)
		{
			guardianNeedExp = data2.gNeedNextExp;
			guardianExpPercent = (int)(guardianExperience / (float)guardianNeedExp * 100f);
			m_sliderGuardianExp.value = guardianExperience / (float)guardianNeedExp;
			m_labelGuardianExpPer.text = $"Exp : {guardianExpPercent}%";
			if (characterInfo.GuardianLevel >= EodGameDatascriptManager.Get.CharacterGuardianLevelTable.Count)
			{
				m_labelGuardianExpPer.text = "Exp : 100%";
				m_sliderGuardianExp.value = 1f;
			}
		}
	}

	public void SetData(string Name)
	{
		m_txtName.text = Name;
	}

	/// <summary>
	/// Only gameplay scenes update the bar; a maximum within epsilon of zero gives an empty bar
	/// instead of a division. For example 750 of 1000 gives 0.75, and the labels show truncated
	/// whole numbers.
	/// </summary>
	public void SetLifePoint(float CurrentValue, float MaxValue)
	{
		switch (EodSceneManager.Get.CurrentScene.SceneType)
		{
		case Type.Lobby:
			break;
		case Type.GamePlay:
		{
			float value = 0f;
			if (!PelveBex.Utility.EqualEpsilon(MaxValue, 0f))
			{
				value = CurrentValue / MaxValue;
			}
			slider_LifePoint.value = value;
			label_CurrentLifePoint.text = $"{(int)CurrentValue}";
			label_MaximumLifePoint.text = $"{(int)MaxValue}";
			break;
		}
		}
	}

	/// <summary>
	/// Only transcendence mode updates this gauge; IsTranscendentGageFull reads the resulting
	/// slider value.
	/// </summary>
	public void SetTranscendentGage(float CurrentValue, float MaxValue)
	{
		if (EodSceneManager.Get.m_eInGameMode == eInGameMode.eTranscendence)
		{
			float value = 0f;
			if (!PelveBex.Utility.EqualEpsilon(MaxValue, 0f))
			{
				value = CurrentValue / MaxValue;
			}
			slider_TranscndentGage.value = value;
		}
	}

	public bool IsTranscendentGageFull()
	{
		if (slider_TranscndentGage.value >= 1f)
		{
			return true;
		}
		return false;
	}

	public void SetMagicPoint(float CurrentValue, float MaxValue)
	{
		switch (EodSceneManager.Get.CurrentScene.SceneType)
		{
		case Type.Lobby:
			break;
		case Type.GamePlay:
		{
			float value = 0f;
			if (!PelveBex.Utility.EqualEpsilon(MaxValue, 0f))
			{
				value = CurrentValue / MaxValue;
			}
			slider_MagicPoint.value = value;
			label_CurrentMagicPoint.text = $"{(int)CurrentValue}";
			label_MaximumMagicPoint.text = $"{(int)MaxValue}";
			break;
		}
		}
	}

	public void SetBerserkPoint(float CurrentValue, float MaxValue)
	{
		switch (EodSceneManager.Get.CurrentScene.SceneType)
		{
		case Type.Lobby:
			break;
		case Type.GamePlay:
		{
			float value = 0f;
			if (!PelveBex.Utility.EqualEpsilon(MaxValue, 0f))
			{
				value = CurrentValue / MaxValue;
			}
			slider_BerserkPoint.value = value;
			label_CurrentBerserkPoint.text = $"{(int)CurrentValue}";
			label_MaximumBerserkPoint.text = $"{(int)MaxValue}";
			break;
		}
		}
	}

	/// <summary>
	/// Price for the current revive count. It equals the table's base value for the first two
	/// revives and then doubles each time, with at most 32 doubling steps. For example, a base of
	/// 100 and a count of 4 give 3 steps, so 100, 200, 400. The color shows whether the player's
	/// gems cover it.
	/// </summary>
	public void SetImmediatlyRevivePrice()
	{
		DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014004);
		if (data != null)
		{
			m_immediatlyRevivePrice = (int)data.value;
			int num = m_nReviveCount - 1;
			if (num >= 32)
			{
				num = 32;
			}
			for (int i = 0; i < num; i++)
			{
				if (i == 0)
				{
					m_immediatlyRevivePrice = (int)data.value;
				}
				else
				{
					m_immediatlyRevivePrice *= 2;
				}
			}
			m_labelImmedialtlyRevivePrice.text = m_immediatlyRevivePrice.ToString();
			if (CheckWortheGem())
			{
				m_labelImmedialtlyRevivePrice.color = EodDataManager.Get.GetLabelTextColor(0);
			}
			else
			{
				m_labelImmedialtlyRevivePrice.color = EodDataManager.Get.GetLabelTextColor(1);
			}
		}
	}

	/// <summary>
	/// Brings the local entity back: it hides the revive panel, sets the spawn state, clears the
	/// dead flag and applies the invincible-state option. When the model component is present it
	/// also refills life and stamina to their maximum. In multiplayer transcendence the party is
	/// told about the revive and the new life. Movement input, turned off by StartRevive, is turned
	/// back on here.
	/// </summary>
	public void SetReviveCharacterState()
	{
		ActiveReviveObject(false);
		EodSceneManager.Get.CurrentScene.GetMyEntity().ChangeState(EodEntity.eState.Spawn, false);
		EodSceneManager.Get.CurrentScene.GetMyEntity().IsDead = false;
		if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
		{
			EodPartyClientManager.Get.SendNetReviveStart(EodSceneManager.Get.CurrentScene.GetMyEntity()._EntityKey);
		}
		EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().GetOptMngSum.SetEctOption(null, EOptionBase.Invincible_State, 0f, 3f, true);
		if (EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>() != null)
		{
			EodSceneManager.Get.CurrentScene.GetMyEntity().transform.GetComponent<EodEntityModelComponent>().SetDarkState(1);
			float lifeMax = EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().LifeMax;
			float staminaMax = EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().StaminaMax;
			EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Life = lifeMax;
			EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().Stamina = staminaMax;
			EodSceneManager.Get.CurrentScene.GetMyEntity().GetCombateAblility().RefreshUpdate();
			if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
			{
				EodPartyClientManager.Get.SendNetLifeChange(EodSceneManager.Get.CurrentScene.GetMyEntity()._EntityKey, lifeMax, lifeMax);
			}
		}
		EodInputManager.Get.EnableMoveInput = true;
		if (EodUIManager.Get.GetUIUnit("GameButtons") is EodUIGameButtons eodUIGameButtons)
		{
			eodUIGameButtons.ReviveAutoCheck();
		}
	}

	/// <summary>
	/// Compares the gem count with the price for the count minus one, the same argument the request
	/// and SetImmediatlyRevivePrice use. Without character info it returns false.
	/// </summary>
	public bool CheckWortheGem()
	{
		bool result = false;
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			int immediatlyRevivePrice = GetImmediatlyRevivePrice(m_nReviveCount - 1);
			int num = 0;
			num = characterInfo.GetWorthesItemCount(eEquipType.Gem);
			if (num >= immediatlyRevivePrice)
			{
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// True once 32 or more revives are counted; immediate revive is refused from then on.
	/// </summary>
	public bool CheckRiviveEndCount()
	{
		bool result = false;
		if (m_nReviveCount >= 32)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Argument 0 or 1 gives the base value, and each step above 1 doubles it: 2 gives twice the
	/// base and 3 gives four times. It returns 0 if the table row is missing.
	/// </summary>
	public int GetImmediatlyRevivePrice(int nReviveCount)
	{
		int result = 0;
		DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1014004);
		if (data != null)
		{
			result = (int)data.value;
			int num = nReviveCount;
			for (int i = 0; i < num; i++)
			{
				if (i == 0)
				{
					result = (int)data.value;
				}
				else
				{
					result *= 2;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Accepts the press only while the revive slider reads zero and at most one touch is down.
	/// </summary>
	public void OnClickRevive()
	{
		if (UnityEngine.Input.touchCount <= 1 && slider_Revive.value == 0f)
		{
			SetReviveCharacterState();
		}
	}

	/// <summary>
	/// A paid revive needs a second or later death, enough gems and a count below 32. The gems are
	/// only deducted when the server confirms.
	/// </summary>
	public void OnClickImmediatlyRevive()
	{
		if (UnityEngine.Input.touchCount <= 1 && m_nReviveCount > 1 && CheckWortheGem() && !CheckRiviveEndCount())
		{
			SendNetworkReviveInStageTranscendence();
		}
	}

	/// <summary>
	/// Opens the quit confirmation; Yes loads the lobby scene and No only closes the dialog.
	/// </summary>
	public void OnDropGame()
	{
		if (UnityEngine.Input.touchCount <= 1)
		{
			NGUITools.SetActive(m_QuitGame, true);
			label_ReQuestBtnYes.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21142);
			label_ReQuestBtnNo.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21141);
		}
	}

	public void OnDropGame_Yes()
	{
		if (UnityEngine.Input.touchCount <= 1)
		{
			NGUITools.SetActive(m_QuitGame, false);
			EodSceneManager.Get.LoadScene(Type.Lobby, eInGameMode.eNone);
		}
	}

	public void OnDropGame_No()
	{
		if (UnityEngine.Input.touchCount <= 1)
		{
			NGUITools.SetActive(m_QuitGame, false);
		}
	}

	/// <summary>
	/// In the lobby this opens the inventory's character info with names and speech bubbles hidden.
	/// Elsewhere it cycles to the next camera config unless the local entity is in its camera focus
	/// mode.
	/// </summary>
	public void OnButtonCameraMode()
	{
		if (UnityEngine.Input.touchCount <= 1)
		{
			if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
			{
				EodUserNameManager.Get.AllVisible(false);
				EodSpeechBubbleManager.Get.AllVisibleSpeechBubble(false);
				EodStateManager.Get.InState(eStatePosition.InventoryWindow);
				EodUIManager.Get.SetVisible("ItemInventory", true);
				if (EodUIManager.Get.GenerateUIUnit("ItemInventory", null) is EodUIItemInventory eodUIItemInventory)
				{
					eodUIItemInventory.SetVisible(true);
					eodUIItemInventory.m_InvenCharacterInfo.OnClickCharacterInfo();
				}
			}
			else if (EodSceneManager.Get.CurrentScene == null || EodSceneManager.Get.CurrentScene.GetMyEntity() == null || !EodSceneManager.Get.CurrentScene.GetMyEntity().cameraenterfocususe)
			{
				EodGameSettings.Get.SetCameraConfigIndex();
				EodCamera.Get.SetChangeCameraConfig(EodGameSettings.Get.GetCameraConfig(), 0f);
				EodCamera.Get.SetReturnRotateCamera(5f);
			}
		}
	}

	public void OnMessageOk()
	{
	}

	public void OnCharInfo()
	{
	}

	public void OnQuest()
	{
	}

	/// <summary>
	/// A waiting UI covers the screen until OnCompleteReviveInStageTranscendence removes it. The
	/// handlers are attached before Transfer so both callbacks are in place when the request goes
	/// out.
	/// </summary>
	private void SendNetworkReviveInStageTranscendence()
	{
		EodUIManager.Get.CreateWaitingUI();
		reviveInStageTranscendenceEvent = EodNetworkManager.Get.GetEventHandlerTest<ReviveInStageTranscendenceEvent>(eProtocolCode.C5403_REQ_REVIVE_IN_STAGE_TRANSCENDENCE);
		reviveInStageTranscendenceEvent.OnTransfer = OnTransferReviveInStageTranscendence;
		reviveInStageTranscendenceEvent.OnComplete = OnCompleteReviveInStageTranscendence;
		reviveInStageTranscendenceEvent.Transfer();
	}

	/// <summary>
	/// Fills the request only if the saved auto-login account loads, and ulong.Parse throws if its
	/// stored number is not numeric. The revive count sent is the count minus one, matching the
	/// price shown to the player.
	/// </summary>
	private void OnTransferReviveInStageTranscendence(Request request)
	{
		CAutoLoginAccount destVal = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, destVal))
		{
			request.authenticationNumber = ulong.Parse(destVal.strAutoLoginNumber);
			TranscendentStage dataByDifficultyLevel = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.CurrentSelectedStageCode);
			if (dataByDifficultyLevel != null)
			{
				request.stageCode = dataByDifficultyLevel.generalTypeCode;
			}
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.reviveInstantlyCount = m_nReviveCount - 1;
			}
		}
	}

	/// <summary>
	/// On success the gems deducted are priced from the server's returned count, not the local one.
	/// The countdown and delay are then stopped before reviving, so Update_Revive does not revive a
	/// second time. Result 2166 only shows an OK system message; any other code just closes the
	/// waiting UI.
	/// </summary>
	private void OnCompleteReviveInStageTranscendence(int result, Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		switch (result)
		{
		case 0:
			if (response != null)
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				if (characterInfo != null)
				{
					int immediatlyRevivePrice = GetImmediatlyRevivePrice(response.reviveInstantlyCount);
					characterInfo.AddWorthesItemCount(eEquipType.Gem, -immediatlyRevivePrice);
					InitRevive();
					m_bReviveDelayStart = false;
					m_fReviveDelayTick = 0f;
					SetReviveCharacterState();
				}
			}
			break;
		case 2166:
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(315), OnMessageOk);
			break;
		}
	}
}
