/*
 * Shows the guild battle HUD: team names and emblems, alive counts, one HP bar per side, a
 * countdown clock, a short countdown between rounds, and win marks. Showing it runs Initialize
 * once. Initialize reads the time limit from the default-value table, sizes both teams from the
 * game mode, copies the accumulated maximum HP into the remaining HP and draws everything. HP
 * totals added before Initialize become the starting remaining HP; totals added later only change
 * the bar ratio. The blue side shows guildInfo.data and the red side guildInfo.guildWarEnemy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

using Define=PelveBex.EvilOfDarkness.Define;

public sealed class EodUIGuildBattle : EodUIBase
{
	public GameObject m_GamePlayPanel   = null;
	public GameObject m_BtnBackTown         = null;

	public UISprite m_ProgressBarBlueTeamHP		=null;
	public UISprite m_ProgressBarRedTeamHP		=null;

	public UILabel m_LabelBlueTeamLifeCount		=null;
	public UILabel m_LabelRedTeamLifeCount		=null;

	public UILabel m_LabelBlueTeamGuildName		=null;
	public UILabel m_LabelRedTeamGuildName		=null;

	public GameObject m_ObjectBlueTeamEmblem		=null;
	public GameObject m_ObjectRedTeamEmblem		=null;

	public UILabel m_LabelTimeElapsedLabel		=null;
	public UILabel m_LebelTimeMiddleLabel		=null;

	public List<UISprite> m_SpriteBlueTeamWinMarks	=null;
	public List<UISprite> m_SpriteRedTeamWinMarks	=null;

	public List<EodUIGuildBattleMemberInfo> m_BlueTeamInfoList = null;
	public List<EodUIGuildBattleMemberInfo> m_RedTeamInfoList	= null;

	/// <summary>
	/// Alive counts shown in the life labels; Initialize sets them and each die call lowers them by
	/// one.
	/// </summary>
	public int m_BlueTeamCount = 0;
	public int m_RedTeamCount = 0;

	/// <summary>
	/// Maximum HP per team, summed by the AddHP methods, cleared by SetAllTeamMaxHPReset, and used
	/// as the bar's denominator.
	/// </summary>
	public float m_BlueTeamAllHP = 0;
	public float m_RedTeamAllHP = 0;

	public float m_BlueTeamRemainedHP = 0;
	public float m_RedTeamRemainedHP = 0;

	/// <summary>
	/// Match length in seconds, read from the default-value table in Initialize; SetPlayTime counts
	/// down from it.
	/// </summary>
	private int m_Time_Out_Second = 0;
	private const int Time_Out_DefaultID = 1002104;
	private readonly int MAX_GUILD_PVP_COUNT = 10;
	/// <summary>
	/// Team size in the 4vs4 mode; slots from this index on are hidden.
	/// </summary>
	private readonly int MAX_GUILD_4VS4_COUNT = 4;

	/// <summary>
	/// Seconds counted down by StartMiddleTimeCount.
	/// </summary>
	private readonly float MAX_4VS_WAIT_TIME = 3.0f;

	/// <summary>
	/// Guards Initialize, so showing the HUD again does not reset counts or HP or add a second
	/// emblem under each anchor.
	/// </summary>
	private bool isInitialize = false;

	public void Initialize()
	{
		if( isInitialize == true )
			return;

		isInitialize = true;

		m_Time_Out_Second = (int)EodGameDatascriptManager.Get.DefaultValueTable.GetData( Time_Out_DefaultID ).value;

		switch( EodSceneManager.Get.m_eInGameMode )
		{
		case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GuildWarPvP:
			{
				// Blue counts one more than the war member list, while red uses the enemy list as
				// is. A slot is shown only when its index is below the count, e.g. 3 members give
				// 4 blue slots. Both lists are walked with the blue list's length, so the red list
				// needs at least as many entries.
				m_BlueTeamCount = EodDataManager.Get.GetGuildWarMemberList().Count + 1;
				m_RedTeamCount = EodDataManager.Get.GetGuildWarEnemyList().Count;

				for( int i = 0; i < m_BlueTeamInfoList.Count; ++i )
				{
					m_BlueTeamInfoList[i].gameObject.SetActive( i < m_BlueTeamCount );
					m_RedTeamInfoList[i].gameObject.SetActive( i < m_RedTeamCount );
				}
			}
			break;
		case PelveBex.EvilOfDarkness.TableEnum.eInGameMode.GuildWarPvP4vs4:
			{
				m_BlueTeamCount = MAX_GUILD_4VS4_COUNT;
				m_RedTeamCount = MAX_GUILD_4VS4_COUNT;

				// Slots 0 to 3 keep their current active state; only the higher ones are hidden.
				for( int i = MAX_GUILD_4VS4_COUNT; i < m_BlueTeamInfoList.Count; ++i )
				{
					m_BlueTeamInfoList[i].gameObject.SetActive( false );
					m_RedTeamInfoList[i].gameObject.SetActive( false );
				}
			}
			break;
		}

		m_BlueTeamRemainedHP = m_BlueTeamAllHP;
		m_RedTeamRemainedHP = m_RedTeamAllHP;

		InitializeText();
		InitializeBlueGuildInfo();
		InitializeRedGuildInfo();
		SetBlueTeamProgressBarHP();
		SetRedTeamProgressBarHP();
		SetWinMarks( 0, 0 );
		NGUITools.SetActive( m_BtnBackTown, false );
	}

	private void InitializeText()
	{
		m_LabelBlueTeamLifeCount.text	= m_BlueTeamCount.ToString();
		m_LabelRedTeamLifeCount.text	= m_RedTeamCount.ToString();
	}

	private void InitializeBlueGuildInfo()
	{
		// Reads the name straight from guildInfo.data, so the guild data must be loaded before the
		// HUD is shown.
		m_LabelBlueTeamGuildName.text = EodDataManager.Get.guildInfo.data.name;

		// Emblem
		GameObject emblemUnit = EodUIManager.Get.CreateSubUI( "GuildMark" );

		// If the GuildMark prefab cannot be created, the name is still shown but no emblem is
		// added.
		if( emblemUnit == null )
			return;

		// NGUITools.AddChild instantiates the prefab under the emblem anchor, and the mark is then
		// filled from the guild data.
		GameObject obj = NGUITools.AddChild( m_ObjectBlueTeamEmblem, emblemUnit );
		EodUIGuildMark guildMark = obj.GetComponent<EodUIGuildMark>();
		guildMark.SetEodUIGuildMark(EodDataManager.Get.guildInfo.data);
	}

	private void InitializeRedGuildInfo()
	{
		m_LabelRedTeamGuildName.text = EodDataManager.Get.guildInfo.guildWarEnemy.name;

		// Emblem
		GameObject emblemUnit = EodUIManager.Get.CreateSubUI( "GuildMark" );

		if( emblemUnit == null )
			return;

		GameObject obj = NGUITools.AddChild( m_ObjectRedTeamEmblem, emblemUnit );
		EodUIGuildMark guildMark = obj.GetComponent<EodUIGuildMark>();
		guildMark.SetEodUIGuildMark(EodDataManager.Get.guildInfo.guildWarEnemy);
	}

	public override void SetVisible(bool visible)
	{
		// just override
		base.SetVisible(visible);

		if (visible == false)
			return;

		Initialize();
	}

	public void SetPlayTime( int nTime )
	{
		// nTime is elapsed seconds, and the label shows the time left as mm:ss. For example, a
		// 300-second limit and nTime 75 leave 225, shown as 03:45.
		int remainTime = m_Time_Out_Second - nTime;

		int nAfterSecond = remainTime % 60;
		int nAfterMinute = remainTime / 60;

		m_LabelTimeElapsedLabel.text = string.Format( "{0:00}:{1:00}", nAfterMinute, nAfterSecond );
	}

	public void SetBlueTeamInfo( PelveBex.EvilOfDarkness.GameDatascript.Character pCharacterTable, int nSlotIndex )
	{
		// Resets the slot, then sets its class icon from the character table row; nSlotIndex must
		// lie within the slot list.
		m_BlueTeamInfoList[nSlotIndex].Initialize();
		m_BlueTeamInfoList[nSlotIndex].SetClassInfo( pCharacterTable.iconImageName );
	}

	public void SetRedTeamInfo( PelveBex.EvilOfDarkness.GameDatascript.Character pCharacterTable, int nSlotIndex )
	{
		m_RedTeamInfoList[nSlotIndex].Initialize();
		m_RedTeamInfoList[nSlotIndex].SetClassInfo( pCharacterTable.iconImageName );
	}

	public void SetBlueTeamDie( int nSlotIndex )
	{
		// Lowers the alive count shown in the label and marks that slot as dead.
		m_BlueTeamCount--;
		m_LabelBlueTeamLifeCount.text = m_BlueTeamCount.ToString();
		m_BlueTeamInfoList[nSlotIndex].DeadClassInfo();
	}

	public void SetRedTeamDie( int nSlotIndex )
	{
		m_RedTeamCount--;
		m_LabelRedTeamLifeCount.text = m_RedTeamCount.ToString();
		m_RedTeamInfoList[nSlotIndex].DeadClassInfo();
	}

	public void SetBlueTeamProgressBarHP()
	{
		// The fill is remaining over maximum, e.g. 600 of 2000 HP gives 0.3.
		m_ProgressBarBlueTeamHP.fillAmount = m_BlueTeamRemainedHP / m_BlueTeamAllHP;
	}

	public void SetRedTeamProgressBarHP()
	{
		m_ProgressBarRedTeamHP.fillAmount = m_RedTeamRemainedHP / m_RedTeamAllHP;
	}

	public void SetBlueTeamAddHP( float fBlueTeamAllHP )
	{
		m_BlueTeamAllHP += fBlueTeamAllHP;
	}

	public void SetRedTeamAddHP( float fRedTeamAllHP )
	{
		m_RedTeamAllHP += fRedTeamAllHP;
	}

	public void SetBlueTeamDecreaseHP( float fBlueTeamHP )
	{
		// Damage is subtracted and clamped at 0, and the bar is redrawn on every call.
		m_BlueTeamRemainedHP -= fBlueTeamHP;

		if( m_BlueTeamRemainedHP <= 0 )
			m_BlueTeamRemainedHP = 0;

		SetBlueTeamProgressBarHP();
	}

	public void SetBlueTeamResetHP( float fBlueTeamHP )
	{
		// Sets the remaining HP directly, without changing the maximum.
		m_BlueTeamRemainedHP = fBlueTeamHP;
		SetBlueTeamProgressBarHP();
	}

	public void SetRedTeamDecreaseHP( float fRedTeamHP )
	{
		m_RedTeamRemainedHP -= fRedTeamHP;

		if( m_RedTeamRemainedHP <= 0 )
			m_RedTeamRemainedHP = 0;

		SetRedTeamProgressBarHP();
	}

	public void SetRedTeamResetHP( float fRedTeamHP )
	{
		m_RedTeamRemainedHP = fRedTeamHP;
		SetRedTeamProgressBarHP();
	}

	public void SetAllTeamMaxHPReset()
	{
		// Only clears the maxima; remaining HP and the bars keep their values until the next reset
		// or decrease.
		m_BlueTeamAllHP = 0;
		m_RedTeamAllHP = 0;

	}

	public Coroutine SetMiddleTimeCount()
	{
		// Returns the coroutine so a caller can yield on it until the countdown ends.
		return StartCoroutine( StartMiddleTimeCount() );
	}

	IEnumerator StartMiddleTimeCount()
	{
		// Counts MAX_4VS_WAIT_TIME down by frame time. Whenever the whole-second part drops, the
		// label shows that part plus one. Starting from 3.0: at 2.9 it shows 3, at 1.9 it shows 2,
		// at 0.9 it shows 1, and the label hides once the time passes 0.
		float remainTime = MAX_4VS_WAIT_TIME;
		int oldTime = (int)MAX_4VS_WAIT_TIME;

		m_LebelTimeMiddleLabel.cachedGameObject.SetActive( true );
		m_LebelTimeMiddleLabel.text = oldTime.ToString();

		while( remainTime > 0 )
		{
			yield return null;

			remainTime -= Time.deltaTime;

			int nowTime = (int)remainTime;
			if( nowTime < oldTime )
			{
				oldTime = nowTime;
				m_LebelTimeMiddleLabel.text = ( oldTime + 1 ).ToString();
			}
		}

		m_LebelTimeMiddleLabel.cachedGameObject.SetActive( false );
	}

	public void SetWinMarks( int blueTeamWin, int redTeamWin )
	{
		// Shows the first blueTeamWin blue marks and the first redTeamWin red marks; a count
		// larger than the list simply shows all of them.
		for( int i = 0; i < m_SpriteBlueTeamWinMarks.Count; ++i )
		{
			m_SpriteBlueTeamWinMarks[i].cachedGameObject.SetActive( i < blueTeamWin );
		}

		for( int i = 0; i < m_SpriteRedTeamWinMarks.Count; ++i )
		{
			m_SpriteRedTeamWinMarks[i].cachedGameObject.SetActive( i < redTeamWin );
		}
	}

	public void OnClose()
	{
		// Closing only hides the HUD. Initialize stays guarded, so showing it again keeps the
		// previous counts and HP.
		SetVisible(false);
	}
}
