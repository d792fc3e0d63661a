/*
 * Creates a guild. The user picks a mark, border and effect from slots built from the guild mark
 * table, has the name checked by the server, then confirms creation. Showing the window builds the
 * slots under three tables by mark type; each slot gets a reference to this window, and
 * MakeGuildMark sets the preview texture for a mark's type. A successful name check sets
 * isCheckGuildName and registerKey. OnClickGuildCreate requires that check, a selected slot and
 * the minimum level, then shows an OK/Cancel prompt whose callback sends CreateGuild. The request
 * carries the register key and the selected slot codes. Success stores the new guild in
 * EodDataManager and passes it to the Guild UI.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Data = PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.CreateGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildName;

public sealed class EodUIGuildCreateWindow : EodUIBase 
{
	/// <summary>
	/// Result codes matched by the completion switches below.
	/// </summary>
	private const int RESULT_SUCCESS = 0;
	private const int RESULT_ALREADY_EXIST_GUILD_NAME = 1106;
	/// <summary>
	/// Penalty result; its handler shows the remaining wait computed from EodDataManager's
	/// reactivation time.
	/// </summary>
	private const int RESULT_GUILD_REACTIVITY_PENALTY = 5113;

    [SerializeField]
    public UIInput		inputGuildName		= null;
	/// <summary>
	/// The three tables parent mark, border and effect slots respectively.
	/// </summary>
	public UITable		tableGuildMark		= null;
	public UITable		tableGuildMarkBorder= null;
	public UITable		tableGuildMarkEffect= null;
	/// <summary>
	/// Indexed by (int)guildMarkType, so the array order must follow the enum values.
	/// </summary>
	public UITexture[]	textureGuildMark	= null;
	
	/// <summary>
	/// Holds every created slot; searched by type and toggle state when validating and building the
	/// create request.
	/// </summary>
	private List<EodUIGuildMarkSlot> guildMarkSlots = new List<EodUIGuildMarkSlot>();
	
	/// <summary>
	/// Set true by a successful name check and required by OnClickGuildCreate.
	/// </summary>
	private bool isCheckGuildName = false;
	private string registerKey = null;
	
	CreateGuildEvent createGuildEvent = null;
	CheckGuildNameEvent checkGuildNameEvent = null;
	
	public EodUIGuildCreateWindow()
	{
	}
	
	/// <summary>
	/// Initialize, and with it slot creation, runs each time the window is shown.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible == true)
		{
			Initialize();
		}
	}
	
	private void Initialize()
	{
		CreateGuildMarkSlots();
	}
	
	/// <summary>
	/// Returns the Guild UI to its membership view when membership ranks above GuildRequested,
	/// otherwise to the join view, then removes this window.
	/// </summary>
	public void OnClose()
	{
		EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
		if (eodUIGuild != null)
		{
			// Relies on the enum ordering of eGuildMembership values.
			if (EodDataManager.Get.m_GuildMembership > eGuildMembership.GuildRequested)
			{
				eodUIGuild.SetChangeUIType(EodUIGuild.eGuildUIType.GuildMembership);
			}
			else
			{
				eodUIGuild.SetChangeUIType(EodUIGuild.eGuildUIType.GuildJoin);
			}
		}
		EodUIManager.Get.RemoveUI("GuildCreateWindow");
	}
	
	/// <summary>
	/// Without the slot prefab, the method returns and no slots are created.
	/// </summary>
	private void CreateGuildMarkSlots()
	{
		GameObject guildMarkSlot = EodUIManager.Get.CreateSubUI("GuildMarkSlot");
		if (guildMarkSlot == null)
		{
			return;
		}
		
		List<GuildMark> listDataGuildMark = EodGameDatascriptManager.Get.GuildMarkTable.GetDataList();
		foreach (GuildMark guildMark in listDataGuildMark)
		{
			GameObject myParent = this.tableGuildMark.gameObject;
			// Border and Effect override the default parent, so any other type lands in the mark
			// table.
			myParent = guildMark.guildMarkType == eGuildMarkType.Border ? this.tableGuildMarkBorder.gameObject : myParent;
			myParent = guildMark.guildMarkType == eGuildMarkType.Effect ? this.tableGuildMarkEffect.gameObject : myParent;
			
			GameObject guildMarkGameObject = NGUITools.AddChild(myParent, guildMarkSlot);
			EodUIGuildMarkSlot eodUIGuildMarkSlot = guildMarkGameObject.GetComponent<EodUIGuildMarkSlot>();
			eodUIGuildMarkSlot.SetEodUIGuildMarkSlot(guildMark, this);
			this.guildMarkSlots.Add(eodUIGuildMarkSlot);
		}
		
		// Asks each table to lay out the children just added.
		this.tableGuildMark.repositionNow	= true;
		this.tableGuildMarkBorder.repositionNow	= true;
		this.tableGuildMarkEffect.repositionNow	= true;
		
		// The first slot of each type starts active, giving a default mark, border and effect.
		EodUIGuildMarkSlot markEodUIGuildMarkSlot = this.guildMarkSlots.FirstOrDefault(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Mark);
		markEodUIGuildMarkSlot.toggle.startsActive= true;
		
		EodUIGuildMarkSlot borderEodUIGuildMarkSlot = this.guildMarkSlots.FirstOrDefault(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Border);
		borderEodUIGuildMarkSlot.toggle.startsActive= true;
		
		EodUIGuildMarkSlot effectEodUIGuildMarkSlot = this.guildMarkSlots.FirstOrDefault(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Effect);
		effectEodUIGuildMarkSlot.toggle.startsActive= true;
	}

	public void MakeGuildMark(GuildMark data)
	{
		// Example: a mark whose type converts to 1 replaces the texture of textureGuildMark[1].
		this.textureGuildMark[(int)data.guildMarkType].mainTexture = EodUIBase.GetTexture(data.iconImageCode);
	}

	public void OnClickGuildNameCheck()
	{
		if(Input.touchCount > 1)
		{
			return;
		}
		SendNetworkEventCheckGuildName();
	}

	public void OnClickGuildCreate()
	{
		if(Input.touchCount > 1)
		{
			return;
		}
		
		// Passes if any slot of any type is toggled on.
		bool isCheckGuildMark = this.guildMarkSlots.Exists(target=>target.toggle.value == true);
		if (isCheckGuildMark == false)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(281);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);
			return;
		}
		if (isCheckGuildName == false)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			string strMessage = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(277);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);
			return;
		}
		PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// Entry 1002001 is the minimum level, e.g. value 10 with level 9 shows message 280
		// formatted with 10 and stops.
		DefaultValue defaultChracterLevel = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1002001);
		if ( defaultChracterLevel.value > characterInfo.Level)
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			string strMessage = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(280), defaultChracterLevel.value);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);
			return;
		}
		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		string strMessage1 = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(279), inputGuildName.value);
		// The OK/Cancel message is given SendNetworkEventCreateGuild as its callback, so the
		// request is sent only through that message.
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, strMessage1, SendNetworkEventCreateGuild);
	}
	
	#region networkEvent - 길드 창설하기
	
	private void SendNetworkEventCreateGuild()
	{
		// The waiting UI stays up until OnCompleteCreateGuild removes it.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		createGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<CreateGuildEvent>(eProtocolCode.Game_CreateGuild);
		createGuildEvent.OnTransfer = OnTransferCreateGuild;
		createGuildEvent.OnComplete = OnCompleteCreateGuild;
		
		createGuildEvent.Transfer();
	}
	/// <summary>
	/// Fills the request from the stored auto-login number and the selected character; if either is
	/// unavailable, the request fields stay unset.
	/// </summary>
	private void OnTransferCreateGuild(PelveBex.EvilOfDarkness.Protocol.Game.CreateGuild.Request request)
	{
		CAutoLoginAccount regAutoLoginAccount	= new CAutoLoginAccount();		
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, regAutoLoginAccount, PelveBex.EvilOfDarkness.Define.Character.eClass.Unknown))
		{
			request.authenticationNumber	= ulong.Parse(regAutoLoginAccount.strAutoLoginNumber);
			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if(characterInfo != null)
			{
				request.characterId = characterInfo.CharacterID;
				request.guildName = inputGuildName.value;
				
				// Each code is taken from the first toggled slot of that type; without one, that
				// code is left unset.
				EodUIGuildMarkSlot markGuildMarkSlot = guildMarkSlots.Find(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Mark && target.toggle.value == true);
				if (markGuildMarkSlot != null)
				{
					request.guildMarkCode = markGuildMarkSlot.GuildMarkData.generalTypeCode;
				}
				
				EodUIGuildMarkSlot borderGuildMarkSlot = guildMarkSlots.Find(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Border && target.toggle.value == true);
				if (borderGuildMarkSlot != null)
				{
					request.guildMarkBorderCode = borderGuildMarkSlot.GuildMarkData.generalTypeCode;
				}
				
				EodUIGuildMarkSlot effectGuildMarkSlot = guildMarkSlots.Find(target=>target.GuildMarkData.guildMarkType == eGuildMarkType.Effect && target.toggle.value == true);
				if (effectGuildMarkSlot != null)
				{
					request.guildMarkEffectCode = effectGuildMarkSlot.GuildMarkData.generalTypeCode;
				}
				// Sends the key from the name check with the create request.
				request.registerKey = registerKey;
			}
		}
		else
		{
			
		}
	}
	/// <summary>
	/// On success, records the guild id, master membership and name, leaves the current state,
	/// refreshes the Guild UI and shows message 285 with the guild name.
	/// </summary>
	private void OnCompleteCreateGuild(int result, PelveBex.EvilOfDarkness.Protocol.Game.CreateGuild.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch (result)
		{
			case RESULT_SUCCESS:
			{
				if (response != null)
				{
					if (response.guild != null)
					{
						EodDataManager.Get.m_GuildID	= response.guild.guildId;
						EodDataManager.Get.m_GuildMembership = eGuildMembership.GuildMaster;
						EodDataManager.Get.m_GuildName = response.guild.name;
                        
						// Leaves the current state before the Guild UI refresh and the success
						// message.
						EodStateManager.Get.OutState();

						EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
						if (eodUIGuild != null)
						{
							eodUIGuild.ResponseGetGuild(response.guild);				
						}
						
						EodStateManager.Get.InState(eStatePosition.OkMessageButton);
						string strMessage = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(285), response.guild.name);
						EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);
                    }
				}
				else
				{
					
				}
			}
			break;

		case RESULT_GUILD_REACTIVITY_PENALTY:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			// Remaining wait is the stored reactivation time minus local now; only the Hours and
			// Minutes parts are formatted, with {0:0#} padding, e.g. 2h 5m gives "02" and "05".
			System.TimeSpan timeSpan =  EodDataManager.Get.m_GuildReActivetyDateTime.Subtract(System.DateTime.Now);
			string strMessage =  
				string.Format("길드 재가입 및 창설에 대한 패널티 적용 대상입니다.\n 대기 시간이 {0:0#}시간 {1:0#}분 남았습니다.",timeSpan.Hours, timeSpan.Minutes);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage);	
		}
			break;
		// Other results show no message from this handler.
		default:
			{
				if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
				{
				}
			}
		break;
		}
	}

	private void SendNetworkEventCheckGuildName()
	{
		// The waiting UI stays up until OnCompleteCheckGuildName removes it.
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		
		checkGuildNameEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckGuildNameEvent>(eProtocolCode.Game_CheckGuildName);
		checkGuildNameEvent.OnTransfer = OnTransferCheckGuildName;
		checkGuildNameEvent.OnComplete = OnCompleteCheckGuildName;
		
		checkGuildNameEvent.Transfer();
	}
	
	/// <summary>
	/// Sends the current input as the name to check, with the same account and character fields as
	/// the create request.
	/// </summary>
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
				request.guildName = inputGuildName.value;
			}
		}
		else
		{
			
		}
	}
	/// <summary>
	/// A successful check marks the name as checked and keeps the register key for the create
	/// request.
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
		}
		break;

		// Leaves any earlier successful check state as it was.
		case RESULT_ALREADY_EXIST_GUILD_NAME:
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(
				EodUISystemMessage.eState.OK, "이미 존재하는 길드명입니다. 다른 길드명을 사용해주세요.");
		}
		break;

		default:
		{
			// Unexpected results show generic message 283 without changing the check state.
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
	
	#endregion
}
