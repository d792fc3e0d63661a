/*
 * Shows the occupation battle HUD: state icon and description, a blue hold gauge, per-team
 * additional-time sliders, rate and player-count labels, a limit timer and a five-second start
 * countdown. Each SetVisible(true) runs Initialize, which resets the labels, sliders and state to
 * eNone. Callers push values through the setters. SetOccupationStateMake maps a numeric state to
 * eOccupationStateType, but overrides it with eAdditionalTime while either team's last percentage
 * is at least 99 and below 100. Update drives the countdown started by SetStartPlayCount and, at
 * zero, hides the count label and calls the occupation manager's countdown-complete request.
 */
using UnityEngine;

public sealed class EodUIOccupationGage : EodUIBase
{
	public GameObject m_duringBattleIcon;
	public GameObject m_occupiedIcon;
	public GameObject m_additionalTimeIcon;

	public UISlider m_progressOccupationHoldTime;
	public UISlider m_progressRedTeamAdditionalTime;
	public UISlider m_progressBlueTeamAdditionalTime;

	public UISprite m_fprogressOccupationHoldBlue;
	
	public UILabel m_labelOccupationStateDesc;
	public UILabel m_labelRedTeamOccupationRateDesc;
	public UILabel m_labelBlueTeamOccupationRateDesc;

	public UILabel m_labelRedTeamOccupationHoldPlayerCount;
	public UILabel m_labelBlueTeamOccupationHoldPlayerCount;

	public UILabel m_labelLimitTimey;
	public UILabel m_labelStartCount;

	public eOccupationStateType m_eOccupationStateType = eOccupationStateType.eNone;
	
	public float m_nowOccupationHoldTime = 0.0f;

	public float m_nowRedTeamTotalOccupationTime = 0.0f;
	public float m_nowBlueTeamTotalOccupationTime = 0.0f;

	public bool m_checkRedTeamTotalOccupationState = false;
	public bool m_checkBlueTeamTotalOccupationState = false;

	/// <summary>
	/// True from SetStartPlayCount until the countdown reaches zero.
	/// </summary>
	bool m_bCountStart = false;
	/// <summary>
	/// Remaining start-countdown seconds; SetStartPlayCount resets it to 5.
	/// </summary>
	float m_fCountTick = 5.0f;
	/// <summary>
	/// Lets SetTime activate the limit-time label on its first call only.
	/// </summary>
	bool m_bFirstGamePlay = true;

	/// <summary>
	/// Percentages last passed to SetBlueAdditionalRate; SetOccupationStateMake reads them to
	/// detect the 99–100 band.
	/// </summary>
	float m_fBlueGagePercent = 0.0f;
	float m_fRedGagePercent = 0.0f;
	/// <summary>
	/// Blue hold time that fills the gauge completely; 6 gives fillAmount 0.5.
	/// </summary>
	float m_fOccupationHoldMax = 12.0f;
	/// <summary>
	/// Additional time that fills a slider; 3 gives value 0.5.
	/// </summary>
	float m_fAddTimeMax = 6.0f;

	void Awake()
	{
	}

	void Start()
	{
	}

	void Update()
	{
		if (m_bCountStart == true)
		{
			// Whole seconds before and after this frame's step. The label updates only when the
			// integer part drops, showing the old value, so a count from 5.0 reads 5, 4, 3, 2, 1.
			int nOld = (int)m_fCountTick;
			m_fCountTick -= Time.deltaTime;
			int nNow = (int)m_fCountTick;

			// At zero the countdown is clamped and stopped, and the manager is notified once; the
			// return skips any label update.
			if (m_fCountTick <= 0.0f)
			{
				m_fCountTick = 0.0f;
				m_bCountStart = false;
				m_labelStartCount.gameObject.SetActive(false);
				EodOccupationManager.Get.CmdRqOccupationCountdownComplete();
				return;
			}
			else if ( nOld != nNow )
			{
				SetLabelStartCount(nOld);
			}
		}
	}

	private void SetLabelStartCount(int nTime)
	{
		m_labelStartCount.text = nTime.ToString();
	}
	
	public void Initialize()
	{
		InitializeText();

		m_eOccupationStateType = eOccupationStateType.eNone;

		m_nowOccupationHoldTime = 0.5f;

		m_nowRedTeamTotalOccupationTime = 0.0f;
		m_nowBlueTeamTotalOccupationTime = 0.0f;
		
		m_checkRedTeamTotalOccupationState = false;
		m_checkBlueTeamTotalOccupationState = false;

		m_progressRedTeamAdditionalTime.value = 0.0f;
		m_progressBlueTeamAdditionalTime.value = 0.0f;

		// eNone clears the description and hides all three icons.
		SetOcupationState(m_eOccupationStateType);
	}

	void InitializeText()
	{
		m_labelOccupationStateDesc.text = string.Empty;
		m_labelRedTeamOccupationRateDesc.text = string.Empty;
		m_labelBlueTeamOccupationRateDesc.text = string.Empty;
		m_labelRedTeamOccupationHoldPlayerCount.text = string.Empty;
		m_labelBlueTeamOccupationHoldPlayerCount.text = string.Empty;
		// Rate labels start at "0%" and player counts at "0".
		m_labelRedTeamOccupationRateDesc.text = "0%";
		m_labelBlueTeamOccupationRateDesc.text = "0%";
		m_labelRedTeamOccupationHoldPlayerCount.text = "0";
		m_labelBlueTeamOccupationHoldPlayerCount.text = "0";
	}

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		// Showing always resets the gauge; hiding keeps its current values.
		if (visible == true)
		{
			Initialize();
		}
	}

	public void SetOccupationStateMake(int nState)
	{
		// Values outside 0–3 keep the previous state.
		if(nState == 0)
		{
			m_eOccupationStateType = eOccupationStateType.eNonePvP;
		}
		else if(nState == 1)
		{
			m_eOccupationStateType = eOccupationStateType.eOccupied;
		}
		else if(nState == 2)
		{
			m_eOccupationStateType = eOccupationStateType.eDuringBattle;
		}
		else if(nState == 3)
		{
			m_eOccupationStateType = eOccupationStateType.eOccupationComplete;
		}

		// Example: blue at 99.5 forces eAdditionalTime whatever nState is, while exactly 100 is
		// excluded, so a full gauge keeps the mapped state.
		if ( (m_fBlueGagePercent >= 99.0f && m_fBlueGagePercent < 100.0f) || (m_fRedGagePercent >= 99.0f && m_fRedGagePercent < 100.0f))
		{
			m_eOccupationStateType = eOccupationStateType.eAdditionalTime;	
		}

		SetOcupationState(m_eOccupationStateType);
	}

	public void SetOcupationState(eOccupationStateType eOccupationState)
	{
		m_eOccupationStateType = eOccupationState;

		SetOcupationStateDescription();

		// All icons are hidden first, so at most one shows; eNonePvP, eOccupationComplete and
		// unlisted states leave all of them hidden.
		m_duringBattleIcon.gameObject.SetActive(false);
		m_occupiedIcon.gameObject.SetActive(false);
		m_additionalTimeIcon.SetActive(false);

		switch(m_eOccupationStateType)
		{
		case eOccupationStateType.eNonePvP:
			break;		
		case eOccupationStateType.eDuringBattle:
			m_duringBattleIcon.gameObject.SetActive(true);
			break;	
		case eOccupationStateType.eOccupied:
			m_occupiedIcon.gameObject.SetActive(true);
			break;	
		case eOccupationStateType.eAdditionalTime:
			m_additionalTimeIcon.SetActive(true);
			break;	
		case eOccupationStateType.eOccupationComplete:
			break;	
		}	
	}

	public void SetOcupationStateDescription()
	{
		// States not listed below, such as eNone and eNonePvP, leave the description empty.
		m_labelOccupationStateDesc.text = string.Empty;

		switch(m_eOccupationStateType)
		{
		case eOccupationStateType.eDuringBattle:
			m_labelOccupationStateDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(81031);
			break;
		case eOccupationStateType.eOccupied:
			m_labelOccupationStateDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(81032);
			break;
		case eOccupationStateType.eAdditionalTime:
			m_labelOccupationStateDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(81033);
			break;
		case eOccupationStateType.eOccupationComplete:
			m_labelOccupationStateDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(81034);
			break;		
		}
	}

	public void SetOccupationHoldRate(float fBlueTime)
	{
		// Example: fBlueTime 9 gives a fill of 0.75.
		float fRate = fBlueTime / m_fOccupationHoldMax;
		m_fprogressOccupationHoldBlue.fillAmount = fRate;
	}
	
	public void SetBlueAdditionalRate(float fBluePercent, float fRedPercent)
	{
		m_fBlueGagePercent = fBluePercent;
		m_fRedGagePercent = fRedPercent;

		// "0.#" keeps at most one decimal: 50 shows "50" and 33.33 shows "33.3".
		m_labelBlueTeamOccupationRateDesc.text = string.Format("{0}", m_fBlueGagePercent.ToString("0.#")); 
		m_labelRedTeamOccupationRateDesc.text = string.Format("{0}", m_fRedGagePercent.ToString("0.#")); 
	}

	public void SetAddTimeGage(float fBlueAddTimeGage, float fRedAddTimeGage)
	{
		// A negative value skips that team's slider, leaving its last value.
		if (fBlueAddTimeGage >= 0.0f)
		{
			float fRate = fBlueAddTimeGage / m_fAddTimeMax;
			m_progressBlueTeamAdditionalTime.value = fRate;
		}
		if (fRedAddTimeGage >= 0.0f)
		{
			float fRate = fRedAddTimeGage / m_fAddTimeMax;
			m_progressRedTeamAdditionalTime.value = fRate;
		}	
	}

	public void SetPvPZoneBlueTeamCount(int nCount)
	{
		m_labelBlueTeamOccupationHoldPlayerCount.text = string.Format("{0}",nCount);
	}
	
	public void SetPvPZoneRedTeamCount(int nCount)
	{
		m_labelRedTeamOccupationHoldPlayerCount.text = string.Format("{0}",nCount);
	}

	public void SetWinTeam(int nWinTeamd)
	{
	}

	public void SetStartPlayCount()
	{
		EodLogManager.Get.LogToGUI("SetStartPlayCount()", this);
		// Only arms the countdown and shows the label; Update does the ticking and the completion
		// call.
		m_bCountStart = true;
		m_fCountTick = 5.0f;
		m_labelStartCount.gameObject.SetActive(true);
	}

	public void SetTime(int nTime)
	{
		// Returns quietly when no limit-time label is assigned.
		if(m_labelLimitTimey == null)
		{
			return;	
		}

		if(m_bFirstGamePlay == true)
		{
			m_bFirstGamePlay = false;
			
			m_labelLimitTimey.gameObject.SetActive(true);
		}
		m_labelLimitTimey.text = string.Format("{0}", nTime);
	}

	public void OnClickClose()
	{
		if( Input.touchCount > 1)
		{
			return;	
		}
		
		// Hides through SetVisible(false), so a later show re-initializes everything.
		SetVisible(false);
	}
}
