/*
 * Renames a guild in two server round trips: a name check, then a paid rename. OnClickDoubleCheck
 * sends a CheckGuildName request unless the input equals the current guild name. A successful
 * check stores the server's register key and the checked name. OnClickChangeName asks the user to
 * confirm the cost through the consume message, and the confirmation callback sends
 * ChangeGuildName with that register key. Every send shows a waiting UI, and the matching
 * completion handler removes it before acting on the result. Showing the popup clears the check
 * state, so a reopened popup needs a fresh check.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildName;
using static PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildName;
using Data = PelveBex.EvilOfDarkness.Protocol.Common.Data;

public sealed class EodUIGuildChangeNamePopup : EodUIBase
{
	/// <summary>
	/// Result codes compared against the server result in both completion switches.
	/// </summary>
	private const int		RESULT_SUCCESS						= 0;
	/// <summary>
	/// The name-check handler treats this code as a name already in use and shows a fixed message
	/// instead of a text-table entry.
	/// </summary>
	private const int		RESULT_ALREADY_EXIST_GUILD_NAME		= 1106;

	public UIInput			inputChangeName		= null;

	/// <summary>
	/// Supplied by SetEodUIGuildChangeNamePopup and compared with the input so that renaming to the
	/// current name is rejected before any request is sent.
	/// </summary>
	private Data.Guild		guildData			= null;
	private bool			isCheckGuildName	= false;
	/// <summary>
	/// Issued by a successful name check and echoed back in the change request, tying the rename to
	/// that check.
	/// </summary>
	private string			registerKey			= null;
	/// <summary>
	/// Input value captured when the check succeeded; OnClickChangeName compares it against the
	/// current input.
	/// </summary>
	private string			checkedGuildName	= null;

	ChangeGuildNameEvent	changeGuildNameEvent = null;
	CheckGuildNameEvent		checkGuildNameEvent = null;

	public EodUIGuildChangeNamePopup()
	{
	}

	/// <summary>
	/// The check state is reset only when the popup is shown; hiding it leaves the fields as they
	/// are.
	/// </summary>
	public override void SetVisible( bool visible )
	{
		base.SetVisible( visible );
		
		if( visible == true )
		{
			Initialize();
		}
	}

	private void Initialize()
	{
		isCheckGuildName = false;
		registerKey = null;
		checkedGuildName = null;
		
	}

	/// <summary>
	/// Must be called before the user presses the check button; with null guildData the same-name
	/// test in OnClickDoubleCheck is skipped.
	/// </summary>
	public void SetEodUIGuildChangeNamePopup( Data.Guild guildData )
	{
		this.guildData = guildData;

		if( guildData != null )
		{
			
		}
	}

	public void OnClickDoubleCheck()
	{
		// Ignores the click while more than one finger is touching, as every click handler here
		// does.
		if(Input.touchCount > 1)
		{
			return;
		}

		// Example: guild "Alpha" with input "Alpha" shows message 346 and sends no request; input
		// "Beta" goes on to the server check.
		if (guildData != null && guildData.name == inputChangeName.value)
		{
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(346);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);
            return;
        }
		SendNetworkEventCheckGuildName();
	}

	public void OnClickChangeName()
	{
		if(Input.touchCount > 1)
		{
			return;
		}

		// isCheckGuildName becomes true only on a successful name check and is cleared when the
		// popup opens. The rename also requires the input to still match the checked name.
		if (isCheckGuildName == false || checkedGuildName != inputChangeName.value)
		{
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(277);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);
            return;
		}

		// Default-value entry 1002014 supplies the rename price; if the entry is missing, the
		// click does nothing further.
		DefaultValue defaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002014);
		if (defaultValue != null)
		{
			EodStateManager.Get.InState(eStatePosition.ConsnumMessage);
			
			string strMessage = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(278),inputChangeName.value);
			// The consume message receives the Worthes price and SendNetworkEventChangeGuildName
			// as its callback, so the request is sent only through that message.
			EodUIConsumeMessage.Get.SetText(eEquipType.Worthes, (int)defaultValue.value, strMessage, SendNetworkEventChangeGuildName);
		}
	}

	public void OnClickCancel()
	{
		if(Input.touchCount > 1)
		{
			return;
		}
		
		EodStateManager.Get.OutState();
	}

	private void SendNetworkEventChangeGuildName()
	{
		// The waiting UI stays up until OnCompleteChangeGuildName calls RemoveWaitingUI.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		// A handler is fetched on each send; OnTransfer fills the outgoing request and OnComplete
		// receives the result code and response.
		changeGuildNameEvent = EodNetworkManager.Get.GetEventHandlerTest<ChangeGuildNameEvent>(eProtocolCode.Game_ChangeGuildName);
		changeGuildNameEvent.OnTransfer = OnTransferChangeGuildName;
		changeGuildNameEvent.OnComplete = OnCompleteChangeGuildName;
		
		changeGuildNameEvent.Transfer();
	}
	/// <summary>
	/// Builds the request from the stored auto-login number and the selected character; if the
	/// registry load fails or the character is missing, those request fields are left unset.
	/// </summary>
	private void OnTransferChangeGuildName(PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildName.Request request)
	{
		CAutoLoginAccount regAutoLoginAccount	= new CAutoLoginAccount();		
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, regAutoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknown))
		{
			request.authenticationNumber	= ulong.Parse(regAutoLoginAccount.strAutoLoginNumber);
			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.changeGuildName = inputChangeName.value;
				// The key from the successful check goes with the new name.
				request.registerKey = registerKey;
			}
		}
		else
		{

		}
	}
	/// <summary>
	/// On success, deducts the price locally, refreshes the lobby goods display, logs the spend,
	/// and pushes the new name into the management window and the Guild UI.
	/// </summary>
	private void OnCompleteChangeGuildName(int result, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildName.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		switch (result)
		{
			case RESULT_SUCCESS:
			{
				if (response != null)
				{
					// Reads the same entry 1002014 so the local deduction matches the confirmed
					// price, e.g. value 500 gives AddWorthesItemCount(Worthes, -500).
					DefaultValue defaultValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002014);
					if (defaultValue != null)
					{
						PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
						characterInfo.AddWorthesItemCount(eEquipType.Worthes,-(int)defaultValue.value);
						
						EodUILobby eodUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
						if (eodUILobby != null)
						{
							eodUILobby.UpdateGoodsTween();
						}
						AnalyticsManager.Instance.LogGemToResetGuildName((int)defaultValue.value, (int)characterInfo.Level, (int)characterInfo.GuardianLevel);
					}

					EodUIGuildManagementWindow eodUIGuildManagementWindow = EodUIManager.Get.GetUIUnit("GuildManagementWindow") as EodUIGuildManagementWindow;
					if (eodUIGuildManagementWindow != null)
					{
						eodUIGuildManagementWindow.SetGuildName( response.guildName );
					}
					
					EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
					if (eodUIGuild != null)
					{
						eodUIGuild.GuildData.name = response.guildName;
						eodUIGuild.RefreshGuildInfo(eodUIGuild.GuildData);

						// Leaves the popup's state before showing success message 284; this only
						// happens when the Guild UI exists.
						EodStateManager.Get.OutState();
						EodStateManager.Get.InState(eStatePosition.OkMessageButton);
						string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(284);
						EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);
					}
				}
				else
				{

				}
			}
			break;
				
			// Any other result shows generic message 283, and the popup stays open with its check
			// state intact.
			default:
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(283);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);

				if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
				{
				}
			}
			break;
		}
	}

	private void SendNetworkEventCheckGuildName()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		checkGuildNameEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckGuildNameEvent>(eProtocolCode.Game_CheckGuildName);
		checkGuildNameEvent.OnTransfer = OnTransferCheckGuildName;
		checkGuildNameEvent.OnComplete = OnCompleteCheckGuildName;
		
		checkGuildNameEvent.Transfer();
	}

	private void OnTransferCheckGuildName(PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildName.Request request)
	{
		CAutoLoginAccount regAutoLoginAccount	= new CAutoLoginAccount();		
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, regAutoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknown))
		{
			request.authenticationNumber	= ulong.Parse(regAutoLoginAccount.strAutoLoginNumber);
			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.guildName = inputChangeName.value;
			}
		}
		else
		{
			
		}
	}
	/// <summary>
	/// A successful check records the register key and the checked name. The other branches only
	/// show a message.
	/// </summary>
	private void OnCompleteCheckGuildName(int result, PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildName.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		switch (result)
		{
		case RESULT_SUCCESS:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(282);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);
			
			isCheckGuildName = true;
			registerKey = response.registerKey;
			// Records the input as it stands now, so a later edit makes OnClickChangeName reject
			// the rename until the name is checked again.
			checkedGuildName = inputChangeName.value;
		}
		break;

		// Leaves any earlier check state untouched; the name comparison in OnClickChangeName still
		// rejects this input.
		case RESULT_ALREADY_EXIST_GUILD_NAME:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(
				EodUISystemMessage.eState.OK, "이미 존재하는 길드명입니다. 다른 길드명을 사용해주세요.");
		}
		break;

		default:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(283);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);
			
			if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
			{
			}
		}
		break;
		}
	}
}
