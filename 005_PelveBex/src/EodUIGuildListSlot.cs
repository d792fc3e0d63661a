/*
 * Fills one row of the guild join list from a Guild record and sends the join request for that
 * guild. SetEodUIGuildListSlot stores the parent window and the guild, then fills the mark, name,
 * master, member count and join-button text. A click first checks the parent's RequestGuilds and
 * the guild's state, then opens a confirmation message whose OK callback sends the network
 * request. The transfer handler fills the request from the stored auto-login number and the
 * selected character. On a join, the completion handler updates EodDataManager, the chat server
 * and the Guild UI.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.RequestJoinGuild;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Action = System.Action;

public sealed class EodUIGuildListSlot : MonoBehaviour
{
	public GameObject guildMarkRoot;

	public UILabel labelGuildName;

	public UILabel labelGuildMasterName;

	public UILabel labelGuildAmount;

	public UILabel labelBtnGuildJoin;

	/// <summary>
	/// Created on the first SetGuildMark call and reused whenever the slot is refilled with another
	/// guild.
	/// </summary>
	private EodUIGuildMark guildMark;

	private Guild guildData;

	private EodUIGuildJoinWindow parent;

	/// <summary>
	/// Holds the handler from the latest send; its OnTransfer and OnComplete point back at this
	/// slot.
	/// </summary>
	private RequestJoinGuildEvent requestJoinGuildEvent;

	public void SetEodUIGuildListSlot(EodUIGuildJoinWindow parent, Guild guildData)
	{
		this.parent = parent;
		this.guildData = guildData;
		// Both fields are stored even for a null guild, but then no label or mark is touched, so
		// the slot keeps what it showed before.
		if (guildData != null)
		{
			SetGuildMark();
			SetGuildName();
			SetGuildMasterName();
			SetGuildAmount();
			SetGuildJoinState();
		}
	}

	private void SetGuildMark()
	{
		// Reuse path: an existing mark only needs new images.
		if (guildMark != null)
		{
			guildMark.SetEodUIGuildMark(guildData);
			return;
		}
		// If the sub-UI cannot be created, no mark is attached and guildMark stays null, so the
		// next call tries again.
		GameObject gameObject = EodUIManager.Get.CreateSubUI("GuildMark");
		if (gameObject == null)
		{
			return;
		}
		GameObject markObject = NGUITools.AddChild(guildMarkRoot, gameObject);
		guildMark = markObject.GetComponent<EodUIGuildMark>();
		guildMark.SetEodUIGuildMark(guildData);
	}

	private void SetGuildName()
	{
		labelGuildName.text = $"Lv.{guildData.level} {guildData.name}";
	}

	private void SetGuildMasterName()
	{
		PlayerCache masterPlayer = guildData.masterPlayer;
		if (masterPlayer != null)
		{
			labelGuildMasterName.text = $"Lv.{masterPlayer.characterLevel} {masterPlayer.nickname}";
		}
	}

	private void SetGuildAmount()
	{
		// Text 72041 is followed by a new line and the member count against a fixed cap of 50, so
		// 37 members shows "37 / 50".
		labelGuildAmount.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72041) + $"\n{guildData.memberCount} / 50";
	}

	private void SetGuildJoinState()
	{
		eGuildState eGuildState = (eGuildState)guildData.state;
		// Only a Public guild below 50 members counts as joinable, and the guild's approval
		// setting picks 72053 or 72054. Anything else, such as a guild at exactly 50 members, gets
		// 72055. OnClickGuildJoin repeats the same test, so the label and the click agree.
		if (eGuildState == eGuildState.Public && guildData.memberCount < 50)
		{
			if (guildData.needJoinPermission)
			{
				labelBtnGuildJoin.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72053);
			}
			else
			{
				labelBtnGuildJoin.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72054);
			}
		}
		else
		{
			labelBtnGuildJoin.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72055);
		}
	}

	public void OnClickGuildJoin()
	{
		// Ignored while more than one finger touches the screen.
		if (Input.touchCount > 1)
		{
			return;
		}
		// If this guild's id already appears in the parent's RequestGuilds, message 72056 is shown
		// and no new request is offered. A null or empty array skips the check.
		if (parent.RequestGuilds != null && parent.RequestGuilds.Length > 0)
		{
			Guild guild = parent.RequestGuilds.FirstOrDefault((Guild target) => target.guildId == guildData.guildId);
			if (guild != null)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72056), null, null, null);
				return;
			}
		}
		eGuildState eGuildState = (eGuildState)guildData.state;
		// Same joinable test as SetGuildJoinType. Both approval settings open an OK/Cancel message
		// whose OK sends the request, with the guild name tinted by NGUI colour markup ahead of
		// text 72057.
		if (eGuildState == eGuildState.Public && guildData.memberCount < 50)
		{
			if (guildData.needJoinPermission)
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, $"[F9D973FF]{guildData.name}[-]" + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72057), new Action(SendNetworkEventRequestJoinGuild), null, null);
			}
			else
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, $"[F9D973FF]{guildData.name}[-]" + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72057), new Action(SendNetworkEventRequestJoinGuild), null, null);
			}
		}
		else
		{
			// Not joinable: a plain OK message 72059 and no request.
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72059), null, null, null);
		}
	}

	private void SendNetworkEventRequestJoinGuild()
	{
		// The waiting UI is shown before the transfer and removed first in
		// OnCompleteRequestJoinGuild, whatever the result.
		EodUIManager.Get.CreateWaitingUI(true);
		requestJoinGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<RequestJoinGuildEvent>(eProtocolCode.RequestJoinGuild);
		// Callbacks are set before Transfer so the request can be filled and the reply routed back
		// to this slot.
		requestJoinGuildEvent.OnTransfer = OnTransferRequestJoinGuild;
		requestJoinGuildEvent.OnComplete = OnCompleteRequestJoinGuild;
		requestJoinGuildEvent.Transfer();
	}

	private void OnTransferRequestJoinGuild(global::PelveBex.EvilOfDarkness.Protocol.Game.RequestJoinGuild.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		// If the auto-login record cannot be loaded or no character is selected, the request goes
		// out without the fields this handler would set.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount))
		{
			// The stored number is text and is parsed as an unsigned 64-bit value; ulong.Parse
			// throws on non-numeric text.
			request.authenticationNumber = ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);
			global::PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.guildId = guildData.guildId;
			}
		}
	}

	private void OnCompleteRequestJoinGuild(int result, global::PelveBex.EvilOfDarkness.Protocol.Game.RequestJoinGuild.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		switch (result)
		{
		// Result 0 with a null response does nothing beyond removing the waiting UI.
		case 0:
		{
			if (response == null)
			{
				return;
			}
			// Marked complete for every successful reply that carries a response, before the join
			// state is examined.
			EodQuestManager.Get.SetState(eQuestKindType.GuildJoin, EodQuestEvent.eQuestState.Completed);
			eGuildJoinState eGuildJoinState = (eGuildJoinState)response.joinState;
			switch (eGuildJoinState)
			{
			case eGuildJoinState.JOINED:
			{
				// Joined at once: the slot's guildData is replaced by the returned guild. The
				// player's guild id, Member rank and guild name are then written to EodDataManager
				// before the guild chat is joined under that name.
				guildData = response.joinedGuild;
				EodDataManager.Get.m_GuildID = guildData.guildId;
				EodDataManager.Get.m_GuildMembership = eGuildMembership.Member;
				EodDataManager.Get.m_GuildName = guildData.name;
				EodChatServerManager.Get.CmdGuildChat(string.Empty, EodDataManager.Get.m_GuildName);
				// The Guild UI refresh and the GuildJoinApprove quest step happen only if that UI
				// unit is currently available.
				EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
				if (eodUIGuild != null)
				{
					List<PlayerCache> list = guildData.members.ToList();
					guildData.members = list.ToArray();
					eodUIGuild.ResponseGetGuild(guildData);
					EodQuestManager.Get.SetState(eQuestKindType.GuildJoinApprove, EodQuestEvent.eQuestState.Completed);
				}
				EodChatServerManager.Get.SetGuildMembershipInfo();
				break;
			}
			case eGuildJoinState.WAIT:
			{
				// Awaiting approval: the Guild UI is refreshed with the listed guild this slot was
				// built from, not with a returned one.
				EodUIGuild eodUIGuild2 = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
				if (eodUIGuild2 != null)
				{
					eodUIGuild2.ResponseGetGuild(guildData);
				}
				break;
			}
			}
			break;
		}
		case 5113:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			// The remaining wait is m_GuildReActivetyDateTime minus now, and OnCompleteDeleteGuild
			// sets that time one day ahead. A remaining 2 h 5 min prints as 02 and 05 through the
			// 0# format.
			TimeSpan timeSpan = EodDataManager.Get.m_GuildReActivetyDateTime.Subtract(DateTime.Now);
			string text = string.Format("길드 재가입 및 창설에 대한 패널티 적용 대상입니다.\n 대기 시간이 {0:0#}시간 {1:0#}분 남았습니다.", timeSpan.Hours, timeSpan.Minutes);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, null, null, null);
			break;
		}
		default:
			// Any other code is passed to Result.Common.IsValid.
			global::PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
			break;
		}
	}
}
