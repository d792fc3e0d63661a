/// <summary>
/// Drains a slider from 1 to 0 over a cooldown. SetMatrixCoolTime starts the timer with a maximum
/// but keeps the elapsed time. Each Update adds deltaTime and sets the slider to 1 minus elapsed
/// over maximum, so with a maximum of 2 the value is 0.75 after 0.5 seconds. When elapsed reaches
/// the maximum, the timer stops and elapsed returns to 0, so the last write puts the slider back at
/// 1. Showing the effect through SetVisible(true) resets it to idle with the slider full.
/// </summary>
public class EodUIMatrix_Fade_FX : EodUIBase
{
	public UISlider m_sliderMatrix;
	public bool		m_checkMatrixStart;
	public float	m_nowMatrixCoolTime;
	public float	m_maxMatrixCoolTime;

	//***********************************************************************
	// Unity
	//***********************************************************************
	#region Unity
	// Use this for initialization
	private void Start()
	{
		// 기능 없음.
	}

	private void Update()
	{
		///* 시작.
		if(m_checkMatrixStart)
		{
			///* 설정한 최대 쿨타임 보다 클 경우 효과 숨기기.
			m_nowMatrixCoolTime += UnityEngine.Time.deltaTime;

			if(m_nowMatrixCoolTime >= m_maxMatrixCoolTime)
			{
				m_checkMatrixStart		= false;

				m_nowMatrixCoolTime		= 0.0f;
			}

			m_sliderMatrix.value		= 1.0f - (m_nowMatrixCoolTime / m_maxMatrixCoolTime);
		}
	}
	#endregion
	//***********************************************************************
	// Initialize
	//***********************************************************************
	#region Initialize
	private void Initialize()
	{
		m_checkMatrixStart		= false;
		m_nowMatrixCoolTime		= 0.0f;
		m_maxMatrixCoolTime		= 0.0f;
		m_sliderMatrix.value	= 1.0f;
	}

	public override void SetVisible(bool visible)
	{
		// 기초 활성, 비활성.
		base.SetVisible(visible);

		if(visible)
		{
			////* 초기화.
			Initialize();
		}
		else
		{
		}
	}
	#endregion
	//***********************************************************************
	// Reset
	//***********************************************************************
	#region Reset
	/**< 셋팅.*/
	public void SetMatrixCoolTime(float fMatrixCoolTime)
	{
		m_checkMatrixStart		= true;

		m_maxMatrixCoolTime		= fMatrixCoolTime;
	}
	#endregion
}
