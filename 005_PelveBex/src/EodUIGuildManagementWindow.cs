/*
 * Lets a guild manager change the shown guild's join rule, name, mark, officers and master, and
 * delete the guild. SetEodUIGuildManagementWindow stores the Guild and fills the label, mark,
 * prices and join-type buttons, and later handlers read and update that same guildData. A
 * join-type click records the wanted enableToJoin and needJoinPermission in fields and asks for
 * confirmation. On OK it sends ChangeEnableToJoinGuild, whose transfer handler copies those fields
 * into the request. A successful deletion clears the player's guild data in EodDataManager and
 * starts a one-day rejoin wait.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.DeleteGuild;
using System;
using UnityEngine;

public sealed class EodUIGuildManagementWindow : EodUIBase
{
	public GameObject guildMarkRoot;

	public EodUIButtonExtension buttonJoinBasic;

	public EodUIButtonExtension buttonJoinPublic;

	public EodUIButtonExtension buttonJoinImpossible;

	public UILabel labelGuildName;

	public UILabel labelBtnGuildNameChangePrice;

	public UILabel labelBtnGuildMarkChangePrice;

	private EodUIGuildMark guildMark;

	/// <summary>
	/// Together with needJoinPermission, these are pending values chosen by a join-type click and
	/// copied into the request by OnTransferChangeEnableToJoinGuild. Nothing changes locally until
	/// the server replies.
	/// </summary>
	private bool enableToJoin;

	private bool needJoinPermission;

	private Guild guildData;

	private DeleteGuildEvent deleteGuildEvent;

	private ChangeEnableToJoinGuildEvent changeEnableToJoinGuildEvent;

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		if (visible)
		{
			Initialize();
		}
	}

	private void Initialize()
	{
		InitailizeText();
	}

	private void InitailizeText()
	{
	}

	/// <summary>
	/// Initialize runs before guildData is stored; with a null guild nothing is filled.
	/// </summary>
	public void SetEodUIGuildManagementWindow(Guild guildData)
	{
		Initialize();
		this.guildData = guildData;
		if (guildData != null)
		{
			SetGuildName(guildData.name);
			SetGuildMark(guildData);
			SetGuildJoinType();
			SetGuildNameChangePrice();
			SetGuildMarkChangePrice();
		}
	}

	public void OnClose()
	{
		EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
		if (eodUIGuild != null)
		{
			// Any membership above Invalid returns to the member view. After OnCompleteDeleteGuild
			// sets Invalid, closing lands on the join view.
			if (EodDataManager.Get.m_GuildMembership > eGuildMembership.Invalid)
			{
				eodUIGuild.SetChangeUIType(EodUIGuild.eGuildUIType.GuildMembership);
			}
			else
			{
				eodUIGuild.SetChangeUIType(EodUIGuild.eGuildUIType.GuildJoin);
			}
		}
		// The window removes itself after the Guild UI mode is switched.
		EodUIManager.Get.RemoveUI("GuildManagementWindow");
	}

	public void SetGuildName(string name)
	{
		labelGuildName.text = name;
	}

	public void SetGuildMark(Guild guildData)
	{
		// The mark object is created once and reused; a failed CreateSubUI leaves guildMark null,
		// so the next call retries.
		if (guildMark != null)
		{
			guildMark.SetEodUIGuildMark(guildData);
			return;
		}
		GameObject gameObject = EodUIManager.Get.CreateSubUI("GuildMark");
		if (gameObject == null)
		{
			return;
		}
		GameObject markObject = NGUITools.AddChild(guildMarkRoot, gameObject);
		guildMark = markObject.GetComponent<EodUIGuildMark>();
		guildMark.SetEodUIGuildMark(guildData);
	}

	private void SetGuildNameChangePrice()
	{
		// The price comes from default-value entry 1002014 and is shown with digit grouping, so
		// 12500 shows as 12,500 under a culture that groups with commas. A missing entry leaves
		// the label unchanged.
		global::PelveBex.EvilOfDarkness.GameDatascript.DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002014);
		if (data != null)
		{
			labelBtnGuildNameChangePrice.text = data.value.ToString("#,##0");
		}
	}

	private void SetGuildMarkChangePrice()
	{
		// Same lookup and formatting, for entry 1002015.
		global::PelveBex.EvilOfDarkness.GameDatascript.DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002015);
		if (data != null)
		{
			labelBtnGuildMarkChangePrice.text = data.value.ToString("#,##0");
		}
	}

	private void SetGuildJoinType()
	{
		// All three buttons are dimmed first so exactly one stays lit. Public with approval lights
		// Basic, Public without approval lights Public, and any other state lights Impossible.
		buttonJoinBasic.ActiveOnlyColor(false);
		buttonJoinPublic.ActiveOnlyColor(false);
		buttonJoinImpossible.ActiveOnlyColor(false);
		eGuildState eGuildState = (eGuildState)guildData.state;
		if (eGuildState == eGuildState.Public)
		{
			if (guildData.needJoinPermission)
			{
				buttonJoinBasic.ActiveOnlyColor(true);
			}
			else
			{
				buttonJoinPublic.ActiveOnlyColor(true);
			}
		}
		else
		{
			buttonJoinImpossible.ActiveOnlyColor(true);
		}
	}

	public void OnClickChangeGuildName()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		EodStateManager.Get.InState(eStatePosition.GuildChangeNamePopup);
		// The popup state is entered first; the popup is then generated under this window's
		// transform and given the current guildData.
		EodUIGuildChangeNamePopup eodUIGuildChangeNamePopup = EodUIManager.Get.GenerateUIUnit("GuildChangeNamePopup", base.transform) as EodUIGuildChangeNamePopup;
		if (eodUIGuildChangeNamePopup != null)
		{
			eodUIGuildChangeNamePopup.SetVisible(true);
			eodUIGuildChangeNamePopup.SetEodUIGuildChangeNamePopup(guildData);
		}
	}

	public void OnClickChangeGuildMark()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		EodStateManager.Get.InState(eStatePosition.GuildMarkChangePopup);
		EodUIGuildMarkChangePopup eodUIGuildMarkChangePopup = EodUIManager.Get.GenerateUIUnit("GuildMarkChangePopup", base.transform) as EodUIGuildMarkChangePopup;
		if (eodUIGuildMarkChangePopup != null)
		{
			eodUIGuildMarkChangePopup.SetVisible(true);
			eodUIGuildMarkChangePopup.SetEodUIGuildMarkChangePopup(guildData);
		}
	}

	public void OnClickNominateGuildElider()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		EodStateManager.Get.InState(eStatePosition.GuildChangeMembershipPopup);
		// Opens the membership popup without a parent transform, passing all members and
		// eGuildMembership.Officer. OnClickChangeGuildMaster uses the same popup with Master.
		EodUIGuildChangeMembershipPopup eodUIGuildChangeMembershipPopup = EodUIManager.Get.GenerateUIUnit("GuildChangeMembershipPopup", null) as EodUIGuildChangeMembershipPopup;
		if (eodUIGuildChangeMembershipPopup != null)
		{
			eodUIGuildChangeMembershipPopup.SetVisible(true);
			eodUIGuildChangeMembershipPopup.SetEodUIGuildChangeMembershipPopup(guildData.members, eGuildMembership.Officer);
		}
	}

	public void OnClickChangeGuildMaster()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		EodStateManager.Get.InState(eStatePosition.GuildChangeMembershipPopup);
		EodUIGuildChangeMembershipPopup eodUIGuildChangeMembershipPopup = EodUIManager.Get.GenerateUIUnit("GuildChangeMembershipPopup", null) as EodUIGuildChangeMembershipPopup;
		if (eodUIGuildChangeMembershipPopup != null)
		{
			eodUIGuildChangeMembershipPopup.SetVisible(true);
			eodUIGuildChangeMembershipPopup.SetEodUIGuildChangeMembershipPopup(guildData.members, eGuildMembership.Master);
		}
	}

	public void OnClickPurchaseGuildItem()
	{
	}

	public void OnClickChangToBasicJoinType()
	{
		// Acts only when the guild is not already Public with approval; the pending pair is
		// enableToJoin true and needJoinPermission true.
		eGuildState eGuildState = (eGuildState)guildData.state;
		if (eGuildState != eGuildState.Public || !guildData.needJoinPermission)
		{
			enableToJoin = true;
			needJoinPermission = true;
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72061), SendNetworkEventChangeEnableToJoinGuild, null, null);
		}
	}

	public void OnClickChangeToPublicJoinType()
	{
		// Acts only when the guild is not already Public without approval; the pending pair is
		// enableToJoin true and needJoinPermission false.
		eGuildState eGuildState = (eGuildState)guildData.state;
		if (eGuildState != eGuildState.Public || guildData.needJoinPermission)
		{
			enableToJoin = true;
			needJoinPermission = false;
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72062), SendNetworkEventChangeEnableToJoinGuild, null, null);
		}
	}

	public void OnClickChangeToImpossibleJoinType()
	{
		eGuildState eGuildState = (eGuildState)guildData.state;
		// Acts only from a Public state and sends enableToJoin as false.
		if (eGuildState == eGuildState.Public)
		{
			enableToJoin = false;
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72063), SendNetworkEventChangeEnableToJoinGuild, null, null);
		}
	}

	public void OnClickDeleteGuild()
	{
		// More than one touch does nothing. A members array with more than one entry gets the
		// OK-only message 72064, so 3 members are refused. One entry or none opens a confirmation
		// whose OK sends DeleteGuild.
		if (Input.touchCount <= 1)
		{
			if (guildData.members.Length > 1)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72064), null, null, null);
			}
			else
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72065), SendNetworkEventDeleteGuild, null, null);
			}
		}
	}

	private void SendNetworkEventChangeEnableToJoinGuild()
	{
		// The waiting UI is shown here and removed first in the completion handler, for every
		// result.
		EodUIManager.Get.CreateWaitingUI(true);
		changeEnableToJoinGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<ChangeEnableToJoinGuildEvent>(eProtocolCode.ChangeEnableToJoinGuild);
		changeEnableToJoinGuildEvent.OnTransfer = OnTransferChangeEnableToJoinGuild;
		changeEnableToJoinGuildEvent.OnComplete = OnCompleteChangeEnableToJoinGuild;
		changeEnableToJoinGuildEvent.Transfer();
	}

	private void OnTransferChangeEnableToJoinGuild(global::PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount))
		{
			// Same preamble as the other guild requests: the parsed auto-login number, the
			// selected character id, then the pending join values. If the registry read fails or
			// no character is selected, this handler leaves those fields unset.
			request.authenticationNumber = ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);
			global::PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.enableToJoin = enableToJoin;
				request.needJoinPermission = needJoinPermission;
			}
		}
	}

	private void OnCompleteChangeEnableToJoinGuild(int result, global::PelveBex.EvilOfDarkness.Protocol.Game.ChangeEnableToJoinGuild.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (result == 0)
		{
			if (response != null)
			{
				// The reply, not the pending fields, decides the new settings. enableToJoin true
				// stores state 0 and false stores 1 on guildData, which SetGuildJoinType then
				// reads back as eGuildState.
				guildData.needJoinPermission = response.needJoinPermission;
				guildData.state = (sbyte)((!response.enableToJoin) ? 1 : 0);
				EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
				if (eodUIGuild != null)
				{
					// When the Guild UI is available, its info mark is refreshed from the same
					// updated guildData.
					eodUIGuild.guildSelectedInfoWindow.guildInfoMark.SetEodUIGuildInfoMark(guildData);
				}
				SetGuildJoinType();
			}
		}
		else
		{
			// Failure codes go to Result.Common.IsValid, and guildData is left as it was.
			global::PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
		}
	}

	private void SendNetworkEventDeleteGuild()
	{
		EodUIManager.Get.CreateWaitingUI(true);
		deleteGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<DeleteGuildEvent>(eProtocolCode.DeleteGuild);
		deleteGuildEvent.OnTransfer = OnTransferDeleteGuild;
		deleteGuildEvent.OnComplete = OnCompleteDeleteGuild;
		deleteGuildEvent.Transfer();
	}

	private void OnTransferDeleteGuild(global::PelveBex.EvilOfDarkness.Protocol.Game.DeleteGuild.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount))
		{
			request.authenticationNumber = ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);
			global::PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
			}
		}
	}

	private void OnCompleteDeleteGuild(int result, global::PelveBex.EvilOfDarkness.Protocol.Game.DeleteGuild.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		if (result == 0)
		{
			// Clears the player's guild identity, so OnClose and other screens treat the player as
			// having no guild.
			EodDataManager.Get.m_RepresentativeCharacterID = 0uL;
			EodDataManager.Get.m_GuildID = 0uL;
			EodDataManager.Get.m_GuildMembership = eGuildMembership.Invalid;
			EodDataManager.Get.m_GuildName = string.Empty;
			// Sets the rejoin wait to one day from now. EodUIGuildListSlot reads this time to show
			// the remaining hours and minutes when a join request returns 5113.
			EodDataManager.Get.m_GuildReActivetyDateTime = DateTime.Now.AddDays(1.0);
			// The current state is left before the message state is entered.
			EodStateManager.Get.OutState();
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			// A hard-coded message rather than a text table key.
			string text = "길드가 해체되었습니다.";
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, null, null, null);
		}
		else
		{
			global::PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
		}
	}
}
