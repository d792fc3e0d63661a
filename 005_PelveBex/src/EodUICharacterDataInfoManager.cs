/*
 * Fills a character summary panel from EodDataManager values and localized text-table entries.
 * SetEodUICharacterDataInfoManager first blanks every label. It then fills them only when a
 * nickname is set and SelectCharacterID is 0 or more; otherwise the panel stays empty. Each Set
 * method clears its own label first, so any one of them can also be called alone to refresh a
 * single field. Level and class come from the character at SelectCharacterID, while guardian level
 * comes from the parameterless GetCharacterInfo overload.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodUICharacterDataInfoManager : MonoBehaviour
{
	#region UnityText
	public UILabel m_labelNickName;
	public UILabel m_labelGuildName;
	public UILabel m_labelCharacterLevel;
	public UILabel m_labelGuardianLevel;
	public UILabel m_labelPvPRanking;	
	public UILabel m_labelCharacterType;
	public UILabel m_labelCharacterTypeDesc;
	#endregion
	// Use this for initialization
	void Awake()
	{
	}

	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
	
	/// <summary>
	/// Only blanks the labels; SetEodUICharacterDataInfoManager is what fills them.
	/// </summary>
	public void Initialize()
	{		
		this.InitializeText();
	}
	
	void InitializeText()
	{
		this.m_labelNickName.text = string.Empty;
		this.m_labelGuildName.text = string.Empty;
		this.m_labelCharacterLevel.text = string.Empty;
		this.m_labelGuardianLevel.text = string.Empty;
		this.m_labelPvPRanking.text = string.Empty;
		this.m_labelCharacterType.text = string.Empty;
		this.m_labelCharacterTypeDesc.text = string.Empty;
	}

	public void SetEodUICharacterDataInfoManager()
	{
		this.InitializeText();
		
		// An empty or null nickname leaves every label blank, and so does a SelectCharacterID of
		// -1 or lower.
		if(EodDataManager.Get.Nickname == string.Empty || EodDataManager.Get.Nickname == null)
		{
		}
		else if(EodDataManager.Get.SelectCharacterID > -1)
		{
			this.SetNickName();
			this.SetGuildName();
			this.SetCharacterLevel();
			this.SetGuardianLevel();
			this.SetPvPRanking();
			this.SetCharacterType();
			this.SetCharacterTypeDesc();
		}
	}

	public void SetNickName()
	{
		this.m_labelNickName.text = string.Empty;
		this.m_labelNickName.text = EodDataManager.Get.Nickname;
	}

	public void SetGuildName()
	{
		this.m_labelGuildName.text = string.Empty;
		
		// With no guild name, a localized placeholder text is shown instead.
		if(string.IsNullOrEmpty(EodDataManager.Get.m_GuildName) == true)
		{
			this.m_labelGuildName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21266);
		}
		else
		{
			this.m_labelGuildName.text = EodDataManager.Get.m_GuildName;
		}
	}

	public void SetCharacterLevel()
	{
		this.m_labelCharacterLevel.text = string.Empty;
		
		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(null != characterInfo)
		{
			// Levels of 0 or below are shown as 1 through the same format text, where the level is
			// the single format argument.
			if((int)characterInfo.Level <= 0)
			{
				this.m_labelCharacterLevel.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21259), 1);
			}
			else
			{
				this.m_labelCharacterLevel.text = string.Format( EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21259), characterInfo.Level);
			}
		}
		else
		{
		}
	}

	public void SetGuardianLevel()
	{
		this.m_labelGuardianLevel.text = string.Empty;
		
		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
		if(null != characterInfo)
		{
			// Guardian levels below 1 show a dash in place of the number, e.g. 0 gives "-" and 5
			// gives "5".
			this.m_labelGuardianLevel.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21260), (int)characterInfo.GuardianLevel >= 1 ? characterInfo.GuardianLevel.ToString() : "-");
		}
	}

	public void SetPvPRanking()
	{	
		this.m_labelPvPRanking.text = string.Empty;
		// The ranking argument is always a dash; no ranking value is read.
		this.m_labelPvPRanking.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21261), "-");
	}

	public void SetCharacterType()
	{
		this.m_labelCharacterType.text = string.Empty;
		
		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(null != characterInfo)
		{
			// Each of the four listed classes maps to its own text entry. Any other ClassType
			// leaves the label empty.
			switch (characterInfo.ClassType)
			{
			case eClass.Berserker:
				this.m_labelCharacterType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21262);
				break;
			case eClass.DemonHunter:
				this.m_labelCharacterType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21263);
				break;
			case eClass.Archon:
				this.m_labelCharacterType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21264);
				break;
			case eClass.Knight:
				this.m_labelCharacterType.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21265);
				break;
			}
		}
		else
		{
		}
	}

	public void SetCharacterTypeDesc()
	{
		this.m_labelCharacterTypeDesc.text = string.Empty;
		
		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(null != characterInfo)
		{
			// Same class mapping as SetCharacterType but with description entries. Unlisted
			// classes leave the description blank.
			switch (characterInfo.ClassType)
			{
			case eClass.Berserker:
				this.m_labelCharacterTypeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 1007 );
				break;
			case eClass.DemonHunter:
				this.m_labelCharacterTypeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 1008 );
				break;
			case eClass.Archon:
				this.m_labelCharacterTypeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 1009 );
				break;
			case eClass.Knight:
				this.m_labelCharacterTypeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 1010 );
				break;
			}
		}
		else
		{
		}
	}

	public void OnClose()
	{
	
	}
}
