/*
 * Panel showing the boss's HP gauge and name. SetNewBoss locks ChangeAble, and Update unlocks it
 * once m_fCheckTime seconds have passed. The stored name lets callers test with IsEqualBossName
 * whether the boss changed. Hiding the panel clears the label but keeps the stored name.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;

public class EodUIBossMonsterMainInfo : EodUIBase
{
	public UISlider m_SliderBossGage = null;		// Boss 게이지
	public UILabel m_MonsterName = null;			// 보스 몬스터 이름

	private EodEntity entity = null;
	private float m_fTick = 0.0f;

	private bool m_bChangeAble = true;

	private float m_fCheckTime = 1.0f;

	private string m_strOldBossName = string.Empty;

	#region Public Variables

	public bool ChangeAble
	{
		get { return m_bChangeAble; }
		set { m_bChangeAble = value; }
	}

	public EodEntity Owner
	{
		get { return entity; }
		set { entity = value; }
	}

	public bool IsEqualBossName( string strNowBossName )
	{
		if( m_strOldBossName == strNowBossName )
		{
			return true;
		}
		return false;
	}
	#endregion

	public void SetNewBoss()
	{
		ChangeAble = false;
		m_fTick = 0.0f;
		m_fCheckTime = 1.0f;
	}

    private void Start()
    {

    }

    private void Update()
    {
		if(ChangeAble == false)
		{
			m_fTick += Time.deltaTime;
			// With a check time of 1.0 and frames of 0.02 seconds, ChangeAble returns to true
			// after 50 frames.
			if( m_fTick >= m_fCheckTime)
			{
				m_fTick = 0.0f;
				ChangeAble = true;
			}
		}
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (!visible)
        {
            m_MonsterName.text = string.Empty;
        }
    }

	public void SetBossName( string strName )
	{
		m_MonsterName.text = strName;
		m_strOldBossName = strName;
    }

	public void SetBossGage( float fNowHP )
	{
		// The value goes straight to the NGUI slider, whose value runs from 0 to 1, so the caller
		// passes the HP as a fraction.
		m_SliderBossGage.value = fNowHP;
	}
}
