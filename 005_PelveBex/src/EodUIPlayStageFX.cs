/*
 * Picks a background for the play-stage effect. SetEodUIPlayStageFX stores the act and stage and
 * then sets the two background sprites. Stage 10 turns on the boss sprite and turns off the normal
 * one, and every other stage does the opposite. The act number plays no part in that choice.
 */
using UnityEngine;

public sealed class EodUIPlayStageFX : MonoBehaviour
{
	////* 게임오브젝트.
	public GameObject m_SpriteNormalBack;
	public GameObject m_SpriteBossBack;

	private int m_ActNo;
	private int m_StageNo;

	//***********************************************************************
	// Unity
	//***********************************************************************
	#region Unity
	private void Awake()
	{
	}

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update()
	{
	}
	#endregion
	//***********************************************************************
	// Initialize
	//***********************************************************************
	#region Initialize
	public void Initialize()
	{
		// 텍스트 초기화.
		InitializeText();
	}

	// 텍스트.
	private void InitializeText()
	{
		// 기능 없음.
	}

	// 배경 이미지.
	private void ActiveNormalStageBackground(bool bCheck)
	{
		NGUITools.SetActive(m_SpriteNormalBack, bCheck);
	}

	private void ActiveBossStageBackground(bool bCheck)
	{
		NGUITools.SetActive(m_SpriteBossBack, bCheck);
	}
	#endregion
	//***********************************************************************
	// Reset
	//***********************************************************************
	#region Reset
	/**< 셋팅.*/
	// 스테이지 FX.
	public void SetEodUIPlayStageFX(int nAct, int nStage)
	{
		Initialize();

		m_ActNo		= nAct;
		m_StageNo	= nStage;

		// Both sprites are set on each call, so a reused effect does not keep the background of an
		// earlier stage.
		SetBackground();
	}

	public void SetBackground()
	{
		// 스테이지 보스 배경.
		if(m_StageNo == 10)
		{
			ActiveNormalStageBackground(false);
			ActiveBossStageBackground(true);
		}
		// 스테이지 평배경.
		else
		{
			ActiveNormalStageBackground(true);
			ActiveBossStageBackground(false);
		}
	}
	#endregion
}
