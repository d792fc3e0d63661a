/*
 * Fills the character detail panel of the item inventory: name, title, level and guardian level
 * with experience bars, option slots and total battle power. SetCharacterInformation is the full
 * refresh path. It resets the texts, fetches the selected character, fills the status labels, then
 * refreshes the own entity's option manager before the option slots and battle power read from it.
 * Removing a title runs as a chain: confirm dialog, network request, then on success the title is
 * cleared locally and the panel is rebuilt through the inventory. m_CharacterInfo holds the
 * character from the last full refresh and is shared by the status methods.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUIInventoryCharacterInfo : MonoBehaviour
{
 	public EodUIItemInventory m_Parent = null;
	public GameObject m_btnDeleteTitle = null;
	/// <summary>
	/// Cached by SetCharacterInformation; ResetCharacterInformation and SetCharacterTitleInfo reuse
	/// it without fetching it again.
	/// </summary>
	public CharacterInfo m_CharacterInfo = null;
	
	public UILabel labelDetailInformation;
	
	public UILabel m_LabelCharacterName = null;
	public UILabel m_labelCharacterNameDesc = null;
	public UILabel m_LabelCharacterTitle = null;
	public UILabel m_labelCharacterTitleDesc = null;
	public UILabel m_LabelCharacterLevel = null;
	public UILabel m_LabelGuardiansLevel = null;
	public UILabel m_LabelWarPowerDesc = null;
	public UILabel m_LabelWarAbility = null;
	
	public UILabel m_labelCharacterNowExp = null;
	public UILabel m_labelGuardiansNowExp = null;
	
	public UILabel m_labelCharacterExpPer = null;
	public UILabel m_labelGuardiansExpPer = null;
	
	public UILabel m_labelAttackTypeTitle = null;
	public UILabel m_labelDefenseTypeTitle = null;
	public UILabel m_labelAssistTypeTitle = null;
	
	public UISlider m_sliderCharacterLevel = null;
	public UISlider m_sliderGuardiansLevel = null;
	
	public List<EodUICharacterOptionInfoSlot> m_characterOptionInfoSlotList;
	
	/// <summary>
	/// Last value computed by SetWarPower; GetWarPower returns 0 until that has run.
	/// </summary>
	private int 				m_WarPower = 0;
    private DeleteCharacterTitleEvent deleteCharacterTitleEvent = null;
	//-------------------------------------------------------------------
	void Awake()
    {
	
	}
	//-------------------------------------------------------------------
	void Start() 
	{
	
	}
	//-------------------------------------------------------------------
	void Update() 
	{
	
	}
	//-------------------------------------------------------------------
	public void ActiveDeleteTitle( bool bCheck )
	{
		NGUITools.SetActive( m_btnDeleteTitle, bCheck );
	}
	
	//---------------------------------------------------------------------
	public void Initialize()
	{
		InitializeText();
		// The delete-title button starts hidden; SetCharacterTitleInfo shows it only when a title
		// exists.
		ActiveDeleteTitle( false );
	}
	//---------------------------------------------------------------------
	private void InitializeText()
	{
		m_LabelWarPowerDesc.text = string.Empty;
		labelDetailInformation.text = string.Empty;
		m_labelAttackTypeTitle.text = string.Empty;
		m_labelDefenseTypeTitle.text = string.Empty;
		m_labelAssistTypeTitle.text = string.Empty;
		
		m_labelCharacterNowExp.text = string.Empty;
		m_labelGuardiansNowExp.text = string.Empty;
		
		m_labelCharacterExpPer.text = string.Empty;
		m_labelGuardiansExpPer.text = string.Empty;
		
		m_LabelWarPowerDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5016); //총 전투력
		labelDetailInformation.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5011); //"케릭터 상세정보"
		
		
		m_labelAttackTypeTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5068); //"물리공격력"
		m_labelDefenseTypeTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5069); //"원거리공격력
		m_labelAssistTypeTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5070); //"마법공격력"
	}
	
	
	
	//---------------------------------------------------------------------
	public void SetCharacterInformation()
	{
		Initialize();
		m_CharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		SetCharacterStatus();		
		
		// Option slots and battle power below read the combat ability, so this refresh has to come
		// before them.
		EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(m_CharacterInfo);
		
		SetCharacterOptionInfo();
		SetWarPower();
	}
	//-------------------------------------------------------------------
	public void ResetCharacterInformation()
	{
		// Uses the cached character, so changes to the selected character since the last full
		// refresh are not picked up.
		SetCharacterStatus();
	}
	
	//-------------------------------------------------------------------
	public void SetCharacterStatus()
	{
		// Every label is cleared first, so a null character leaves only the two description
		// labels, the "-" title and the nickname filled.
		m_LabelWarAbility.text			= string.Empty;
		m_LabelCharacterName.text		= string.Empty;
		m_labelCharacterNameDesc.text 	= string.Empty;
		m_LabelCharacterTitle.text		= string.Empty;
		m_labelCharacterTitleDesc.text  = string.Empty;
		m_LabelCharacterLevel.text		= string.Empty;
		m_LabelGuardiansLevel.text		= string.Empty;
		
		m_labelCharacterNowExp.text		= string.Empty;
		m_labelGuardiansNowExp.text		= string.Empty;
		
		m_labelCharacterExpPer.text		= string.Empty;
		m_labelGuardiansExpPer.text		= string.Empty;
		
		m_labelCharacterNameDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21428);
		m_labelCharacterTitleDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21429);
		m_LabelCharacterTitle.text = "-";
		
		// This line reads the character info only when it is present, so a missing
		// character leaves the guardian level label empty.
		if (m_CharacterInfo != null)
			m_LabelGuardiansLevel.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5072) + " " +  m_CharacterInfo.GuardianLevel; //"가디언 ";
		
            m_LabelCharacterName.text       = EodDataManager.Get.Nickname;
		
		if (m_CharacterInfo != null)
		{
			SetCharacterTitleInfo();
			m_LabelCharacterLevel.text		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5071) + " " + m_CharacterInfo.Level;	
			
			// Sliders start at 0 so a level missing from the experience table leaves an empty bar.
			m_sliderCharacterLevel.value	= 0;
			m_sliderGuardiansLevel.value	= 0;
			PelveBex.EvilOfDarkness.GameDatascript.PlayerLevelExperience characterLevelExp			= EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData((int)m_CharacterInfo.Level);
			long			nowCharacterExp		= (long)m_CharacterInfo.Experience;
			long			nowCharacterLevelMaxExp	= 0;
			int			nExpPer				= 0;
			if(characterLevelExp != null)
			{
				nowCharacterLevelMaxExp = characterLevelExp.needExperienceToNextLevel;
				// Percent is truncated, e.g. 450 of 1000 gives 45%, and 999 of 1000 gives 99%
				// rather than 100%.
				nExpPer = (int)(nowCharacterExp / (float)nowCharacterLevelMaxExp * 100);
				m_sliderCharacterLevel.value = nowCharacterExp / (float)nowCharacterLevelMaxExp;
				
				m_labelCharacterNowExp.text = nowCharacterExp.ToString() + " / " + nowCharacterLevelMaxExp;
				m_labelCharacterExpPer.text = nExpPer.ToString() + "%";
				
				// A level at or past the table's row count is treated as the maximum, e.g. with 60
				// rows level 60 shows a full bar, 100% and no count.
				if((int)m_CharacterInfo.Level >= EodGameDatascriptManager.Get.PlayerLevelExperienceTable.Count)
				{
					m_labelCharacterExpPer.text = "100%";
					m_labelCharacterNowExp.text = "";
					
					m_sliderCharacterLevel.value = 1;
				}
			}
			
			
			PelveBex.EvilOfDarkness.GameDatascript.CharacterGuardianLevel characterGuardianLevelExp			= EodGameDatascriptManager.Get.CharacterGuardianLevelTable.GetData((int)m_CharacterInfo.GuardianLevel);
			long			nowGuardianExp		= (long)m_CharacterInfo.GuardianExperience;
			long			nowGuardianLevelMaxExp	= 0;
			int				nGExpPer				= 0;
			if(characterGuardianLevelExp != null)
			{
				nowGuardianLevelMaxExp = characterGuardianLevelExp.gNeedNextExp;
				// Same calculation as the character bar, using the guardian table's next-level
				// requirement.
				nGExpPer = (int)(nowGuardianExp / (float)nowGuardianLevelMaxExp * 100);
				m_sliderGuardiansLevel.value = nowGuardianExp / (float)nowGuardianLevelMaxExp;
				
				m_labelGuardiansNowExp.text = nowGuardianExp.ToString() + " / " + nowGuardianLevelMaxExp;
				m_labelGuardiansExpPer.text = nGExpPer.ToString() + "%";
				
				// Guardian level at or past the table's row count shows as full, like the
				// character level.
				if((int)m_CharacterInfo.GuardianLevel >= EodGameDatascriptManager.Get.CharacterGuardianLevelTable.Count)
				{
					m_labelGuardiansExpPer.text = "100%";
					m_labelGuardiansNowExp.text = "";
					m_sliderGuardiansLevel.value = 1;
				}
			}
		}
	}
	
	//-------------------------------------------------------------------
	public void SetCharacterTitleInfo()
	{
		// Defaults to no button and "-", so an empty title leaves the color unchanged and no
		// delete option.
		ActiveDeleteTitle(false);
		m_LabelCharacterTitle.text = "-";
		
		if(m_CharacterInfo.Title != string.Empty || m_CharacterInfo.Title != string.Empty)
		{
			ActiveDeleteTitle(true);
			m_LabelCharacterTitle.text		= m_CharacterInfo.Title;
			// Maps each known color key to a fixed palette index 0 to 7; any other key falls back
			// to index 0.
			switch(m_CharacterInfo.TitleColorType)
			{
				case eTextColorKey.eTC_cFFFFFF:m_LabelCharacterTitle.color = EodDataManager.Get.GetCharacterTitleColor(0); break;
				case eTextColorKey.eTC_30BCF9: m_LabelCharacterTitle.color = EodDataManager.Get.GetCharacterTitleColor(1); break;
				case eTextColorKey.eTC_bc9fec: m_LabelCharacterTitle.color = EodDataManager.Get.GetCharacterTitleColor(2); break;
				
				case eTextColorKey.eTC_FFC600: m_LabelCharacterTitle.color = EodDataManager.Get.GetCharacterTitleColor(3); break;
				
				case eTextColorKey.eTC_FF0000: m_LabelCharacterTitle.color = EodDataManager.Get.GetCharacterTitleColor(4); break;
				
				case eTextColorKey.eTC_IMPERIUM: m_LabelCharacterTitle.color = EodDataManager.Get.GetCharacterTitleColor(5); break;
				
				case eTextColorKey.eTC_GUARDIAN: m_LabelCharacterTitle.color = EodDataManager.Get.GetCharacterTitleColor(6); break;
				
				case eTextColorKey.eTC_IMPERIUMNGUARDIAN: m_LabelCharacterTitle.color = EodDataManager.Get.GetCharacterTitleColor(7); break;
								
				default:		m_LabelCharacterTitle.color = EodDataManager.Get.GetCharacterTitleColor(0); break;
			}
		}
	}
	
	//-------------------------------------------------------------------
	public void SetCharacterOptionInfo()
	{
		// The list must be assigned; each slot refreshes itself from data outside this panel.
		if(m_characterOptionInfoSlotList.Count > 0)
		{
			for(int i = 0; i < m_characterOptionInfoSlotList.Count; i++)
			{
				m_characterOptionInfoSlotList[i].SetEodUICharacterOptionInfoSlot();
			}	
		}
	}
	//-------------------------------------------------------------------
	public void SetOptionAbility()
	{
	}
	
	//-------------------------------------------------------------------	
	public void SetWarPower()
	{
		PelveBex.EvilOfDarkness.Client.EodAbilityStatus combateAblility = EodEntityManager.Get.MyEntity.GetCombateAblility();
		// Both callers refresh the option manager first, so the value reflects the current
		// character's options.
		m_WarPower = combateAblility.GetBattlePower();
		m_LabelWarAbility.text = m_WarPower.ToString();
	}
	
	//-------------------------------------------------------------------
	public int GetWarPower()
	{
		return m_WarPower;
	}
	
	private void OnMessageDeleteCharacterTitle()
	{
		// Runs only when the player confirms the dialog opened by OnClickDeleteTitle.
		SendNetworkDeleteCharacterTitle();
	}
	
	//-------------------------------------------------------------------
	public void OnClickCharacterInfo()
	{
		if(Input.touchCount > 1)
			return;
		
		// Recomputes options and battle power but not the status labels before sliding the panel.
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo (EodDataManager.Get.SelectCharacterID);
		EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(characterInfo);
		SetCharacterOptionInfo();
		SetWarPower();
		
		TweenPosition tweenPosition = GetComponent<TweenPosition>();
		if(tweenPosition != null)
		{
			// Toggle plays the position tween forward or back, so one button both opens and closes
			// the panel.
			tweenPosition.Toggle();
		}
	}
		
	public void OnClickDeleteTitle()
	{
		if(Input.touchCount > 1)
			return;
		
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(characterInfo != null)
		{
			// The dialog opens only when the selected character has a title to remove.
			if(characterInfo.Title != string.Empty || characterInfo.Title != string.Empty)
			{
				string strmessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(393); // 캐릭터 칭호를 해제하시겠습니까?
				// The OK-message state is entered before the dialog is shown; Cancel has no
				// callback.
				EodStateManager.Get.InState ( eStatePosition.OkMessageButton );
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OKCancel, strmessage, OnMessageDeleteCharacterTitle, null );
			}
		}
	}
	
	private void SendNetworkDeleteCharacterTitle()
	{
		// The waiting UI stays up until OnCompleteDeleteCharacterTitle removes it.
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		deleteCharacterTitleEvent = EodNetworkManager.Get.GetEventHandlerTest<DeleteCharacterTitleEvent> (PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Base_Game_Eve_DeleteCharacterTitle);
		// Both callbacks are attached before Transfer so the request can be filled and the reply
		// handled.
		deleteCharacterTitleEvent.OnTransfer  = OnTransferDeleteCharacterTitle;
		deleteCharacterTitleEvent.OnComplete  = OnCompleteDeleteCharacterTitle;
		deleteCharacterTitleEvent.Transfer();
	}
	
	//-------------------------------------------------------------------
	private void OnTransferDeleteCharacterTitle(PelveBex.EvilOfDarkness.Protocol.Game.DeleteCharacterTitle.Request request)
	{
		CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount ();
		
		// If the saved auto-login record can't be loaded, the request goes out without the
		// authentication number or character id.
		if (EodRegistManager.Get.LoadReg_Class ( EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount ))
		{
			// UInt64.Parse throws if the stored number is not a plain unsigned integer.
			request.authenticationNumber = System.UInt64.Parse (autoLoginAccount.strAutoLoginNumber);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
			}
		}
	}
	
	//-------------------------------------------------------------------
	private void OnCompleteDeleteCharacterTitle(int result, PelveBex.EvilOfDarkness.Protocol.Game.DeleteCharacterTitle.Response response)
	{
		// Removed first so it goes away for every result code, including unhandled ones.
		EodUIManager.Get.RemoveWaitingUI ();
		
		switch(result)
		{
			// 성공
		case 0:
			if(response != null)
			{
				CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				if(characterInfo != null)
				{
					characterInfo.Title = string.Empty;
					// The color key returns to its default enum value along with the empty title.
					characterInfo.TitleColorType = default(eTextColorKey);
					
					// 캐릭터에 칭호 없이 갱신
					EodUserNameManager.Get.SetUserTitleRefresh(characterInfo.Name, characterInfo.Title, characterInfo.TitleColorType);
					
					// GetUIUnit is used so the panel is rebuilt only if the inventory unit already
					// exists.
					EodUIItemInventory	idInventory		= EodUIManager.Get.GetUIUnit( "ItemInventory" ) as EodUIItemInventory;
					if( idInventory != null )
					{
						idInventory.m_InvenCharacterInfo.SetCharacterInformation();
					}
				}
			}
			break;
		// This code shows text 324 in an OK dialog; any other nonzero result is dropped without a
		// message.
		case 2104:
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(324), null, null);
			break;
		default:
			break;
		}
	}
}
