/*
 * One row in the occupation party invite popup, showing a matching candidate's class icon, name
 * with optional guild, level and guardian level. SetEodUIOccupationInviteUserSlot resets the row,
 * stores the parent popup and the candidate, reads a minimum level from the first occupation stage
 * entry, and fills the labels. SetLobbyState records the candidate's state code and chooses the
 * select button text. Selecting adds the candidate's nickname to the parent's
 * m_listMatchingUserNickName and swaps to the inviting button; clicking that removes the name and
 * swaps back. Each click asks the parent to refresh through SelectUserInviteState.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;


public sealed class EodUIOccupationInviteUserSlot : MonoBehaviour
{
	/// <summary>
	/// Popup whose m_listMatchingUserNickName this slot edits and which it notifies after each
	/// click.
	/// </summary>
	public EodUIOccupationPartyInvitePopup m_mainParent;

	/// <summary>
	/// Candidate shown by this row; null after Initialize. The label setters and click checks read
	/// it without null checks, so it must be set before they run.
	/// </summary>
	public CMatchingUserInfo m_matchingUserInfo;
	public GameObject m_btnUserSelect;
	public GameObject m_btnUserserInviting;

	public UISprite spriteClassIcon;
	public UILabel m_labelNickName;
	public UILabel m_labelCharacterLevel;
	public UILabel m_labelGuardianLevel;
	public UILabel m_labelBtnSelectUser;
	public UILabel m_labelBtnUserInvition;
	
	public UISprite m_imgClass;

	public string m_strNickName;
	/// <summary>
	/// Flipped by each click on either button that passes its checks.
	/// </summary>
	public bool m_checkSelectInvite = false;
	/// <summary>
	/// Minimum level taken from the first stage entry, compared by CheckCharacterLevel and
	/// SetLobbyState; it keeps its previous value when the table has no first entry.
	/// </summary>
	public int m_StateGrade = 0;
	/// <summary>
	/// Lobby state code; -1 after Initialize. Only 2 lets OnClickUserSelect proceed.
	/// </summary>
	public int m_userState = 0;

	void Awake()
	{
	}
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	public void Initialize()
	{
		InitializeText();
		
		m_strNickName = string.Empty;
		
		// A fresh row shows the select button and hides the inviting one.
		ActiveBtnSelectUser(true);
		ActiveBtnUserInviting(false);
		
		m_matchingUserInfo = null;
		m_userState = -1;
		
		m_checkSelectInvite = false;
	}

	void InitializeText()
	{
		m_labelNickName.text = string.Empty;
		m_labelCharacterLevel.text = string.Empty;
		m_labelGuardianLevel.text = string.Empty;

		m_labelBtnSelectUser.text = string.Empty;
		m_labelBtnUserInvition.text = string.Empty;
		
		m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21296 );						
		m_labelBtnUserInvition.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21383 );	
	}

	public void ActiveBtnSelectUser(bool bCheck)
	{
		NGUITools.SetActive(m_btnUserSelect, bCheck);
	}

	public void ActiveBtnUserInviting(bool bCheck)
	{
		NGUITools.SetActive(m_btnUserserInviting, bCheck);
	}

	public void SetClassImage()
	{
		// Uses the local player's selected character, not the candidate; the sprite is kept when
		// the icon name is empty.
		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if( characterInfo != null)
		{
			PelveBex.EvilOfDarkness.GameDatascript.Character characterData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(characterInfo.ClassType);
			if( characterData.iconImageName == string.Empty)
			{
				return;
			}

			m_imgClass.spriteName = characterData.iconImageName;

		}
		else
		{
			
		}
	}
	
	public void SetEodUIOccupationInviteUserSlot( EodUIOccupationPartyInvitePopup pParent, CMatchingUserInfo pMatchingUserInfo)
	{
		Initialize();

		m_matchingUserInfo = pMatchingUserInfo;
		m_mainParent = pParent;

		PelveBex.EvilOfDarkness.GameDatascript.OccupationStage stageData = EodGameDatascriptManager.Get.OccupationtStageTable.GetDataFirst();
		if( stageData != null)
		{
			m_StateGrade = stageData.recommendLevelMin;
		}
		else
		{
			
		}
		
		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		
		// Labels are filled only when a candidate is given; otherwise the row stays blank from
		// Initialize.
		if( m_matchingUserInfo != null)
		{
			SetCharacterIcon();
			SetCharacterName();
			SetCharacterLevel();
			SetGuarianLevel();
		}
		else
		{
			
		}
	}

	public void SetCharacterIcon()
	{
		// The candidate's numeric class is cast to the class enum; the current icon is kept when
		// no table row exists or the icon name is empty.
		PelveBex.EvilOfDarkness.GameDatascript.Character classdata = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass( (PelveBex.EvilOfDarkness.Define.Character.eClass)m_matchingUserInfo.characterClass );
		if( classdata != null )
		{
			if( string.IsNullOrEmpty( classdata.iconImageName ) == false )
			{
				spriteClassIcon.spriteName = classdata.iconImageName;	
			}
		}
	}

	public void SetCharacterName()
	{
		m_strNickName = m_matchingUserInfo.strNickName;

		// A non-empty guild name is combined with the nickname through a localized format string;
		// otherwise the nickname is shown alone.
		if (m_matchingUserInfo.strGuildName != string.Empty)
		{
			// The format uses the candidate's own strGuildName.
			m_labelNickName.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21295 ), m_matchingUserInfo.strGuildName, m_matchingUserInfo.strNickName );			
		}
		else
		{
			m_labelNickName.text = m_matchingUserInfo.strNickName;	
		}
	}

	public void SetCharacterLevel()
	{
		m_labelCharacterLevel.text = string.Format("Lv.{0}", m_matchingUserInfo.characterLevel);

		// Level 30 or higher takes text color 0 and lower levels take color 1; for example, 30
		// takes 0 and 29 takes 1.
		if (m_matchingUserInfo.characterLevel >= 30)
		{
			m_labelCharacterLevel.color = EodDataManager.Get.GetLabelTextColor(0);
		}
		else
		{
			m_labelCharacterLevel.color = EodDataManager.Get.GetLabelTextColor(1);
		}
	}

	public void SetGuarianLevel()
	{
		m_labelGuardianLevel.text = string.Format("GD Lv.{0}", m_matchingUserInfo.guardianLevel);
		m_labelGuardianLevel.color = EodDataManager.Get.GetLabelTextColor(3);
	}
	
	public void RemoveUserNickName(string strNickName)
	{
		foreach(string strNickNameData in m_mainParent.m_listMatchingUserNickName)
		{
			if(strNickNameData == strNickName)
			{
				// Breaking right after Remove is required, because continuing a foreach over a
				// modified List throws; only the first matching entry is removed.
				m_mainParent.m_listMatchingUserNickName.Remove(strNickName);
				break;
			}
		}
	}

	public void SetLobbyState(int nState)
	{
		m_userState = nState;

		// Codes 0–10 each pick a localized text, with 0 and unknown codes sharing one. Code 2
		// picks between two texts by comparing the candidate's level with m_StateGrade.
		switch (nState)
		{
		case 0:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21296 );
			}
			break;
		case 1:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21373 );
			}
			break;
		case 2:
			{
				if (m_matchingUserInfo.characterLevel >= m_StateGrade)
				{
					m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21303 );
				}
				else
				{
					m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21374 );
				}
			}
			break;
		case 3:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21375 );
			}
			break;
		case 4:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21376 );
			}
			break;
		case 5:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21377 );
			}
			break;
		case 6:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21378 );
			}
			break;
		case 7:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21379 );
			}
			break;
		case 8:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21380 );
			}
			break;
		case 9:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21381 );
			}
			break;
		case 10:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21382 );
			}
			break;
		default:
			{
				m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21296 );
			}
			break;		
		}
	}

	public bool CheckCharacterLevel()
	{
		bool checkCharacterLevelGrade = false;

		if (m_matchingUserInfo.characterLevel >= m_StateGrade)
		{
			checkCharacterLevelGrade = true;
		}

		return checkCharacterLevelGrade;
	}

	public bool CheckUseState()
	{
		bool checkUseState = false;

		// True only for lobby state 2, the one state in which selection is allowed.
		if (m_userState == 2)
		{
			checkUseState = true;
		}

		return checkUseState;
	}

	public void OnClickUserSelect()
	{
		// Guards run in order: multi-touch, minimum level, then lobby state 2.
		if( Input.touchCount > 1)
		{
			return;	
		}

		if(!CheckCharacterLevel())
		{
			return;	
		}

		if (!CheckUseState())
		{
			return;	
		}

		if(m_checkSelectInvite)
		{
			m_checkSelectInvite = false;
		}
		else
		{
			m_checkSelectInvite = true;
		}

		// The nickname is appended without checking for an existing entry; the button swap below
		// routes the next click to OnClickInviting.
		m_mainParent.m_listMatchingUserNickName.Add(m_matchingUserInfo.strNickName);
		
		m_mainParent.SelectUserInviteState();

		ActiveBtnSelectUser(false);
		ActiveBtnUserInviting(true);
	}

	public void OnClickInviting()
	{
		if( Input.touchCount > 1)
		{
			return;	
		}

		// Checks the level but not the lobby state before withdrawing the selection.
		if(!CheckCharacterLevel())
		{
			return;	
		}

		if(m_checkSelectInvite)
		{
			m_checkSelectInvite = false;
		}
		else
		{
			m_checkSelectInvite = true;
		}

		m_mainParent.SelectUserInviteState();

		// Removes the name after the parent is notified, so SelectUserInviteState still sees it in
		// the list.
		RemoveUserNickName(m_matchingUserInfo.strNickName);
		
		ActiveBtnSelectUser(true);
		ActiveBtnUserInviting(false);
	}
}
