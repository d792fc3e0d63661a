/*
 * Runs the nickname-entry panel, which checks a typed name locally and then submits it to the
 * server. While the input is focused, Update copies its text into m_strCharacterName. On confirm,
 * OnClickcharacterNameSelect checks the name against an allowed-character list, rejects an empty
 * name, then runs it through the ban-word table. If all checks pass, it sends a ChangeNickname
 * request whose fields are filled in the OnTransfer callback. OnComplete either hands off to the
 * character-select UI or shows the message for a failure code, and both paths remove the waiting
 * overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using _Random = UnityEngine.Random;
using Random=System.Random;

using PelveBex;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Item;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname;
using static PelveBex.Utility;

public sealed class EodUICharacterName		:	EodUIBase
{
	ChangeNicknameEvent				changeNicknameEvent						=	null;
	GetPlayerDataEvent				getPlayerDataEvent						=	null;

	public UILabel					m_LabelCharacterNameTitle				=	null;
	public UIInput 					m_InputCharacterName					=	null;
	public TextAsset				m_TextIDAsset							=	null;

	/// <summary>
	/// Holds the result of the last allowed-character check; it is reset to true whenever the panel
	/// opens or the input is edited.
	/// </summary>
	public bool						m_CheckCharacterNameAsciiCode			=	true;
	
	/// <summary>
	/// Counts the retry prompts shown by ReSendNetworkCreateCharacterName; Initialize resets it to
	/// zero each time the panel becomes visible.
	/// </summary>
	public int						m_networkNameRequestCount				=	0;

	/// <summary>
	/// The name that gets validated and sent; it is copied from the input only while the input is
	/// selected, so it holds the last text typed with focus.
	/// </summary>
	public string					m_strCharacterName						=	string.Empty;

	void Awake()
	{
	}
	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
		// Polling every frame keeps m_strCharacterName in step with typing without a change
		// callback.
		if( m_InputCharacterName.isSelected )
		{
			UpdateCharacterName();
		}
	}

	public override void SetVisible ( bool Visible )
	{
		base.SetVisible(Visible);
		
		if( Visible )
		{
			Initialize();
		}
		else
		{
		}
	}

	void UpdateCharacterName()
	{
		m_CheckCharacterNameAsciiCode = true;

		if( m_strCharacterName != m_InputCharacterName.value )
		{
			m_strCharacterName = m_InputCharacterName.value;
		}
	}

	public void Initialize()
	{
		InitializeText();

		// The retry counter, check flag and cached name all start fresh on each show, so a
		// reopened panel never carries over an earlier attempt.
		m_networkNameRequestCount = 0;
		m_CheckCharacterNameAsciiCode = true;
		m_strCharacterName = string.Empty;
	}

	void InitializeText()
	{
		m_InputCharacterName.label.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(157);

		m_LabelCharacterNameTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(87);
	}

	public bool CheckCharacterNameInputString( string str )
	{
		// The allowed-character list is loaded from Resources once and cached in the field, so
		// later checks reuse it.
		if( m_TextIDAsset == null )
		{
			string strPath = "CheckData/IDCheckText";
			
			m_TextIDAsset = Resources.Load(strPath) as TextAsset;
		}

		string strIDCheckList = m_TextIDAsset.text;

		// Each character must appear somewhere in the asset text. For example, with a list of
		// "ab", the name "aab" passes and "abc" fails. An empty name passes because the loop never
		// runs, which is why the caller tests for empty separately.
		for( int i = 0; i < str.Length; ++i )
		{
			char c = str[i];

			if( strIDCheckList.Contains(c) == false )
			{
				return false;
			}
		}

		return true;
	}

	public bool CheckBanFilter()
	{
		bool bIsBanFilter = false;

		List<BanFilterText> banFilterList = EodGameDatascriptManager.Get.BanFilterTextTable.BanFilterList;

		// A plain substring match, so a banned entry anywhere inside the name rejects it, and the
		// first match stops the search.
		foreach (BanFilterText item in banFilterList) {
			if (m_strCharacterName.Contains(item.text)) {
				bIsBanFilter = true;
				return bIsBanFilter;
			}
		}

		return bIsBanFilter;
	}

	public void ReSendNetworkCreateCharacterName()
	{
		// The first two calls each offer a retry, raising the count to 1 and then 2. Cancelling
		// either prompt quits. From the third call on, only the quit prompt is shown.
		if( m_networkNameRequestCount < 2 )
		{
            m_networkNameRequestCount++;
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(174), OnMessageOk, OnMessageCancel);
        }
		else
		{
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(175), OnMessageQuit);
        }
	}

    void OnMessageOk()
    {
		SendNetworkCreateCharacterName();
    }

    void OnMessageCancel()
    {
        EodGameManager.Get.QuitApplication();
    }

    void OnMessageQuit()
    {
        EodGameManager.Get.QuitApplication();
    }

	public void OnClose()
	{
		SetVisible(false);
	}

	public void OnClickcharacterNameSelect()
	{

		// Ignores the tap while more than one finger is down.
		if( Input.touchCount > 1)
		{
			return;
		}

		// The order of checks is fixed: allowed characters first, then empty, then ban words. Each
		// failure shows its own message and returns before anything is sent.
		m_CheckCharacterNameAsciiCode 	= 	CheckCharacterNameInputString( m_strCharacterName );

		if(m_CheckCharacterNameAsciiCode == true)
		{
			if( m_strCharacterName == string.Empty )
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				
				EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK,
								EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(87), null, null );
				return;
			}
		}
		else
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK,
								EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(88), null, null );
			return;
		}

		if (CheckBanFilter()) {
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			
			EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK,
			                               EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(363), null, null );
			return;
		}

		// Reaching this line means the character check passed, so the request is always sent here.
		if( m_CheckCharacterNameAsciiCode == true)
		{
			SendNetworkCreateCharacterName();
		}
	}

	void SendNetworkCreateCharacterName()
	{
		// The waiting overlay stays up until OnCompleteCreateCharacterName removes it.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		changeNicknameEvent = EodNetworkManager.Get.GetEventHandlerTest<ChangeNicknameEvent>(eProtocolCode.ChangeNickname_GameCS);
		// The callbacks are assigned before Transfer so that the request is filled in and the
		// reply is handled by this panel.
		changeNicknameEvent.OnTransfer = OnTransferCreateCharacterName;
		changeNicknameEvent.OnComplete = OnCompleteCreateCharacterName;
		changeNicknameEvent.Transfer();
	}

	void OnTransferCreateCharacterName(PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname.Request request)
	{
		CAutoLoginAccount accout = new CAutoLoginAccount();

		// The request gets the stored auto-login number, parsed as an unsigned 64-bit value, and
		// the validated name. If the stored account cannot be loaded, both fields are left as they
		// are.
		if( EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, accout) == true )
		{
			request.authenticationNumber 	= 		ulong.Parse(accout.strAutoLoginNumber);
			request.nickname				=		m_strCharacterName;
		}
		else
		{
		}
	}

	void OnCompleteCreateCharacterName(int _result, PelveBex.EvilOfDarkness.Protocol.Game.ChangeNickname.Response response)
	{
			if( response != null )
			{
				// A non-null response counts as success. The nickname is taken from the server's
				// reply rather than the local text.
				EodDataManager.Get.Nickname			=		response.nickname;

				// The character-select panel is moved to its select-character state and asked to
				// fetch player data. The call is skipped if that panel is not registered.
				EodUICharacterSelect characterSelect = EodUIManager.Get.GetUIUnit("SelectCharacter") as EodUICharacterSelect;

				if( characterSelect != null )
				{
					characterSelect.m_networkState	=	eNetworkState.eSelectCharacter;
					
					characterSelect.SendNetworkGetPlayerData();
				}

				EodUIManager.Get.SetVisible("CharacterName", false);
			}
        else if (_result == 1101) {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            
            EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, 
                                           EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(167), null, null );
        } else if (_result == 1102) {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            
            EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, 
                                           EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(168), null, null );
        } else if (_result == 1103) {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            
            EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, 
                                           EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(169), null, null );
        } else if (_result == 1104) {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            
            EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, 
                                           EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(170), null, null );
        } else if (_result == 1105) {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            
            EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, 
                                           EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(171), null, null );
        } else if (_result == 1106) {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            
            EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, 
                                           EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(172), null, null );
        } else if (_result == 1107) {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            
            EodUISystemMessage.Get.SetText( EodUISystemMessage.eState.OK, 
                                           EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(173), null, null );
        }
	
		// Runs on every outcome, so the overlay from SendNetworkCreateCharacterName is always
		// cleared.
		EodUIManager.Get.RemoveWaitingUI();
	}
}
