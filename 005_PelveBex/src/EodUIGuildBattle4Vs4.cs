/*
 * Drives the guild battle HUD for a blue and a red team: two HP bars, two life-count labels and a
 * portrait per member slot. Callers first build each team's total HP through the add methods.
 * Showing the panel then runs Initialize, which copies those totals into the remaining HP, resets
 * both life counts and redraws the bars. During play, decrease and reset calls move a team's
 * remaining HP and redraw its bar, while die calls lower a team's count and swap one slot to its
 * dead portrait.
 */
using UnityEngine;
using System.Collections.Generic;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIGuildBattle4Vs4 : EodUIBase
{
    public GameObject m_GamePlayPanel;
    public GameObject m_BtnBackTown;
    
    public UISprite m_ProgressBarBlueTeamHP;
    public UISprite m_ProgressBarRedTeamHP;

    public UILabel m_LabelBlueTeamLifeCount;
    public UILabel m_LabelRedTeamLifeCount;
    public UILabel m_TimeLabel;

    public List<EodUIGuildBattleMemberInfo> m_BlueTeamInfoList;
    public List<EodUIGuildBattleMemberInfo> m_RedTeamInfoList;

    public int m_BlueTeamCount;
    public int m_RedTeamCount;

    /// <summary>
    /// Total HP per team, built up only by SetBlueTeamAddHP and SetRedTeamAddHP; it is the divisor
    /// for the bar fill, so it must be filled before the panel is shown.
    /// </summary>
    public float m_BlueTeamAllHP;
    public float m_RedTeamAllHP;

    public float m_BlueTeamRemainedHP;
    public float m_RedTeamRemainedHP;

    public EodUIGuildBattle4Vs4()
    {
    }

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Initialize()
    {
		// Both counters restart at 10 on every show, whatever number of slots were filled.
		m_BlueTeamCount = 10;
		m_RedTeamCount = 10;

		// Remaining HP starts full, so both bars read 1.0 right after showing.
		m_BlueTeamRemainedHP = m_BlueTeamAllHP;
		m_RedTeamRemainedHP = m_RedTeamAllHP;

        InitializeText();
		SetBlueTeamProgressBarHP();
		SetRedTeamProgressBarHP();

        // The return-to-town button is hidden at the start of each show.
        NGUITools.SetActive(m_BtnBackTown, false);
    }

    private void InitializeText()
    {
        m_LabelBlueTeamLifeCount.text = m_BlueTeamCount.ToString();
        m_LabelRedTeamLifeCount.text = m_RedTeamCount.ToString();
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            Initialize();
        }
    }

    public void SetBlueTeamInfo(Character pCharacterTable, int nSlotIndex)
    {
        m_BlueTeamInfoList[nSlotIndex].Initialize();
        m_BlueTeamInfoList[nSlotIndex].SetClassInfo(pCharacterTable.iconImageName);
    }

    public void SetRedTeamInfo(Character pCharacterTable, int nSlotIndex)
    {
        m_RedTeamInfoList[nSlotIndex].Initialize();
        m_RedTeamInfoList[nSlotIndex].SetClassInfo(pCharacterTable.iconImageName);
    }

    public void SetBlueTeamDie(int nSlotIndex)
    {
		// No floor is applied; each call lowers the count by one and the label shows the new
		// value.
		m_BlueTeamCount--;
        m_LabelBlueTeamLifeCount.text = m_BlueTeamCount.ToString();
        m_BlueTeamInfoList[nSlotIndex].DeadClassInfo();
    }

    public void SetRedTeamDie(int nSlotIndex)
    {
		m_RedTeamCount--;
        m_LabelRedTeamLifeCount.text = m_RedTeamCount.ToString();
        m_RedTeamInfoList[nSlotIndex].DeadClassInfo();
    }

	public void SetBlueTeamProgressBarHP()
	{
        // Fill is remaining over total, e.g. 300 left of 1200 gives 0.25.
        m_ProgressBarBlueTeamHP.fillAmount = m_BlueTeamRemainedHP / m_BlueTeamAllHP;
	}

	public void SetRedTeamProgressBarHP()
	{
        m_ProgressBarRedTeamHP.fillAmount = m_RedTeamRemainedHP / m_RedTeamAllHP;
	}

	public void SetBlueTeamAddHP(float fBlueTeamAllHP)
	{
		m_BlueTeamAllHP += fBlueTeamAllHP;
	}

	public void SetRedTeamAddHP(float fRedTeamAllHP)
	{
		m_RedTeamAllHP += fRedTeamAllHP;
	}

	public void SetBlueTeamDecreaseHP(float fBlueTeamHP)
	{
		m_BlueTeamRemainedHP -= fBlueTeamHP;

		// Clamped at zero so a hit larger than the remaining HP leaves an empty bar rather than a
		// negative fill.
		if (m_BlueTeamRemainedHP <= 0)
		{
			m_BlueTeamRemainedHP = 0;
		}

        SetBlueTeamProgressBarHP();
	}

	public void SetBlueTeamResetHP(float fBlueTeamHP)
	{
		// Sets remaining HP directly, without the zero clamp used by the decrease path.
		m_BlueTeamRemainedHP = fBlueTeamHP;

        SetBlueTeamProgressBarHP();
	}

	public void SetRedTeamDecreaseHP(float fRedTeamHP)
	{
		m_RedTeamRemainedHP -= fRedTeamHP;

		if (m_RedTeamRemainedHP <= 0)
		{
			m_RedTeamRemainedHP = 0;
		}

        SetRedTeamProgressBarHP();
	}

	public void SetRedTeamResetHP(float fBlueTeamHP)
	{
		m_RedTeamRemainedHP = fBlueTeamHP;

        SetRedTeamProgressBarHP();
	}

    public void OnClose()
    {
        SetVisible(false);
    }
}
