/*
 * Builds a popup where a guild picks a mark, border and effect, charges gems after a confirmation
 * dialog, and sends the change to the server. SetEodUIGuildMarkChangePopup fills three NGUI tables
 * with one slot per guild-mark table row and preselects the guild's current choices. Slots call
 * MakeGuildMark to update the preview when their toggle turns on. OK opens a gem-cost confirmation
 * whose callback starts the network event. OnTransfer fills the request from the checked toggles.
 * OnComplete stores the server's codes, deducts the gems and refreshes the open guild screens.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public sealed class EodUIGuildMarkChangePopup : EodUIBase
{
	/// <summary>
	/// Indexed by the integer value of eGuildMarkType, so the array order must follow the enum's
	/// values.
	/// </summary>
	public UITexture[]	textureGuildMark;
	/// <summary>
	/// Holds every slot that CreateGuildMarkSlots creates. It is searched to preselect the current
	/// marks and to read the checked toggles into the request.
	/// </summary>
	private List<EodUIGuildMarkSlot> guildMarkSlots = new List<EodUIGuildMarkSlot>();


	public UITable tableGuildMark;
	public UITable tableGuildMarkBorder;
	public UITable tableGuildMarkEffect;

	public override void SetVisible( bool visible )
	{
		base.SetVisible( visible );

		if( visible )
			Initialize();
	}

	private void Initialize()
	{
	}

	public void SetEodUIGuildMarkChangePopup(PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild guildData)
	{	
		CreateGuildMarkSlots(guildData);
	}

	private void CreateGuildMarkSlots(PelveBex.EvilOfDarkness.Protocol.Common.Data.Guild guildData)
	{
		// One prefab is instantiated once per table row. If it can't be created, no slots are
		// built and nothing is preselected.
		GameObject goGuildMarkSlot = EodUIManager.Get.CreateSubUI("GuildMarkSlot");
		if(goGuildMarkSlot == null) return;

		//길드마크
		List<PelveBex.EvilOfDarkness.GameDatascript.GuildMark> guildMarks = EodGameDatascriptManager.Get.GuildMarkTable.GetDataList();
		foreach(PelveBex.EvilOfDarkness.GameDatascript.GuildMark guildMark in guildMarks)
		{
			// Rows that are neither Border nor Effect stay in the mark table.
			GameObject parentObject = tableGuildMark.gameObject;
			parentObject = guildMark.guildMarkType == eGuildMarkType.Border? tableGuildMarkBorder.gameObject : parentObject;
			parentObject = guildMark.guildMarkType == eGuildMarkType.Effect? tableGuildMarkEffect.gameObject : parentObject;

			GameObject go = NGUITools.AddChild(parentObject, goGuildMarkSlot);
			EodUIGuildMarkSlot slot = go.GetComponent<EodUIGuildMarkSlot>();
			slot.SetEodUIGuildMarkSlot(guildMark, this);
			guildMarkSlots.Add(slot);
		}

		
		// Repositioning is requested after all children are added, so each table lays out its full
		// set of slots.
		tableGuildMark.repositionNow = true;
		tableGuildMarkBorder.repositionNow = true;
		tableGuildMarkEffect.repositionNow = true;

		//내가가진 마크 선택
		var mark = guildMarkSlots.Find(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Mark && target.GuildMarkData.generalTypeCode == guildData.markCode);
		if(mark != null) mark.toggle.startsActive = true;
		
		// Border and effect fall back to the first slot of their type in table order when the
		// guild's code has no matching row.
		var border = guildMarkSlots.Find(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Border && target.GuildMarkData.generalTypeCode == guildData.markBorderCode);
		if(border != null)
			border.toggle.startsActive = true;
		else
			guildMarkSlots.FirstOrDefault(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Border).toggle.startsActive = true;
		
		var effect = guildMarkSlots.FirstOrDefault(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Effect && target.GuildMarkData.generalTypeCode == guildData.markEffectCode);
		if(effect != null)
			effect.toggle.startsActive = true;
		else
			guildMarkSlots.FirstOrDefault(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Effect).toggle.startsActive = true;
	}

	public void MakeGuildMark(PelveBex.EvilOfDarkness.GameDatascript.GuildMark data)
	{
		// Reached through SendMessage from a slot whose toggle turned on. Each type overwrites
		// only its own preview texture.
		textureGuildMark[(int)data.guildMarkType].mainTexture = EodUIBase.GetTexture(data.iconImageCode);
	}

	//! 확인.
	public void OnClickOK()
	{
		// Clicks made with more than one finger touching are ignored.
		if( Input.touchCount > 1 ) return;
		// This entry's value is the gem cost shown in the dialog, and the same entry is read again
		// on success to deduct gems. If it is missing, no dialog opens and nothing is sent.
		var data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002015);
		if(data != null)
		{
			EodStateManager.Get.InState(eStatePosition.ConsnumMessage);
			EodUIConsumeMessage.Get.SetText(eEquipType.Gem, (int)data.value, "정말 길드마크를 변경하시겠습니까?",SendNetworkEventChangeGuildMark,null);
		}
	}
	
	//! 취소.
	public void OnClickCancel()
	{
		if( Input.touchCount > 1 ) return;
		EodStateManager.Get.OutState();
	}

	/// <summary>
	/// The handler is fetched again on each send, and its callbacks are reassigned before every
	/// Transfer.
	/// </summary>
	ChangeGuildMarkEvent changeGuildMarkEvent;

	private void SendNetworkEventChangeGuildMark()
	{
		// Removed again in OnCompleteChangeGuildMark.
		EodUIManager.Get.CreateWaitingUI( true, true, true );
		
		changeGuildMarkEvent = EodNetworkManager.Get.GetEventHandlerTest<ChangeGuildMarkEvent>( PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.Guild_ChangeGuildMark );
		changeGuildMarkEvent.OnTransfer = OnTransferChangeGuildMark;
		changeGuildMarkEvent.OnComplete = OnCompleteChangeGuildMark;
		changeGuildMarkEvent.Transfer();
	}
	
	private void OnTransferChangeGuildMark( PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Request request )
	{
		// If the registry load fails or the character isn't found, the request goes out without
		// these fields set. ulong.Parse throws on a non-numeric stored number.
		CAutoLoginAccount autoLoginInfo = new CAutoLoginAccount();
		if( EodRegistManager.Get.LoadReg_Class( EodRegistManager.ERegID.eAutoLoginAccount, autoLoginInfo , PelveBex.EvilOfDarkness.Define.Character.eClass.eClass_NONE ) )
		{
			request.authenticationNumber = ulong.Parse( autoLoginInfo.strAutoLoginNumber );

			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo	= EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
			if( characterInfo != null )
			{
				request.characterId = characterInfo.CharacterID;
				// Each type forms its own toggle group, so at most one slot per type should be
				// checked. Find takes the first one it meets.
				var slot = guildMarkSlots.Find(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Mark && target.toggle.value == true);
				if(slot != null) request.guildMarkCode = slot.GuildMarkData.generalTypeCode;

				slot = guildMarkSlots.Find(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Border && target.toggle.value == true);
				if(slot != null) request.guildMarkBorderCode = slot.GuildMarkData.generalTypeCode;

				slot = guildMarkSlots.Find(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Effect && target.toggle.value == true);
				if(slot != null) request.guildMarkEffectCode = slot.GuildMarkData.generalTypeCode;
			}
		}
	}
	
	private void OnCompleteChangeGuildMark( int result, PelveBex.EvilOfDarkness.Protocol.Game.ChangeGuildMark.Response response )
	{		
		EodUIManager.Get.RemoveWaitingUI();

		// Cached guild data is taken from the server's response, not from the local selection.
		if(result == PelveBex.EvilOfDarkness.Result.Common.Success)
		{
			if(response != null)
			{
				EodDataManager.Get.guildInfo.data.markCode = response.guildMarkCode;
				EodDataManager.Get.guildInfo.data.markBorderCode = response.guildMarkBorderCode;
				EodDataManager.Get.guildInfo.data.markEffectCode = response.guildMarkEffectCode;
				
				var data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002015);
				if(data != null)
				{
					var characterInfo	= EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
					// Adds a negative count, so a cost of 100 lowers the gem count by 100.
					characterInfo.AddWorthesItemCount(eEquipType.Gem, -(int)data.value);
					EodUILobby ui	= EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
					if( ui != null )
					{
						ui.UpdateGoodsTween();
					}

					AnalyticsManager.Instance.LogGemToResetGuildMark((int)data.value, (int)characterInfo.Level, (int)characterInfo.GuardianLevel);
				}

				var uiGuildManagementWindow = EodUIManager.Get.GetUIUnit("GuildManagementWindow") as EodUIGuildManagementWindow;
				if(uiGuildManagementWindow != null) uiGuildManagementWindow.SetGuildMark(EodDataManager.Get.guildInfo.data);
				
				EodUIGuild uiGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
				// The popup state is closed and the OK message opened only when the Guild UI
				// exists.
				if(uiGuild != null)
				{	
					uiGuild.RefreshGuildInfo(uiGuild.GuildData);
					
					EodStateManager.Get.OutState();
					EodStateManager.Get.InState(eStatePosition.OkMessageButton);
					EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, "길드마크가 변경됐습니다.");
				}
			}
		}
		else if(result == 5124)
		{
			// This specific result code shows a localized text entry instead of the generic result
			// handling.
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(410));
		}
		else
		{
			// All other results go to the common result check.
			PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
		}
	}
}
