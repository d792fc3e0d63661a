/*
 * Drives the guild screen. Showing it first asks the server whether the player belongs to a guild,
 * and that answer decides two things: whether the full guild record is fetched, and whether the
 * join view or the membership view opens. SetVisible(true) calls Initialize, which hides the
 * object and sends CheckGuildMembership. Its completion stores the joined guild id and, for a
 * valid id, sends GetGuild; otherwise it goes straight to ResponseGetGuild(null). ResponseGetGuild
 * hides the lobby UI, picks the starting view from the stored guild id, re-activates the object
 * and, when data arrived, pushes it into the child windows. The guild record lives in the shared
 * data manager behind GuildData, so other screens read the same copy.
 */
using UnityEngine;
using System.Linq;
using System.Text;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.SearchGuild;
using static PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildMembership;

using Define=PelveBex.EvilOfDarkness.Define;
using TbSceneEnum = PelveBex.EvilOfDarkness.TableEnum.eNowSceneUIState;
using TbInGameMode = PelveBex.EvilOfDarkness.TableEnum.eInGameMode;
using static PelveBex.EvilOfDarkness.Data.EodQuestEvent;

public sealed class EodUIGuild : EodUIBase
{
	/// <summary>
	/// Child windows assigned in the inspector. InitActivateUI and SetChangeUIType toggle their
	/// GameObjects to switch views and call into them directly, so they must be assigned before the
	/// screen opens.
	/// </summary>
	public EodUIGuildJoinWindow		guildJoinWindow = null;
	public EodUIGuildMembershipInfoWindow	guildMembershipInfoWindow = null;
	public EodUIGuildSelectedInfoWindow	guildSelectedInfoWindow = null;
	public EodUIGuildRankingWindow		guildRankingWindow = null;
	public UILabel	labelTitleName = null;

	/// <summary>
	/// Reads and writes the record held in EodDataManager rather than a field of this class. A
	/// value set here is seen by every other reader of guildInfo.data and outlives this UI being
	/// removed.
	/// </summary>
	public Guild GuildData { set { EodDataManager.Get.guildInfo.data = value; } get { return EodDataManager.Get.guildInfo.data; } }

	/// <summary>
	/// The requested name is kept here because the search request is filled in a later callback,
	/// OnTransferSearchGuild, not when SetGuildSearch runs.
	/// </summary>
	private string searchGuildName = string.Empty;

	/// <summary>
	/// Views the screen can switch to, numbered from GuildJoin = 0 upward; SetChangeUIType has a
	/// case for every member.
	/// </summary>
	public enum eGuildUIType : int
	{
		GuildJoin = 0,
		GuildRanking,
		GuildMembership,
		GuildSkill,
		GuildManagement,
		GuildCreate,
		GuildBattle,
		GuildRaid
	}

	/// <summary>
	/// Optional component on the same GameObject; OnClose checks it for null before use.
	/// </summary>
	private EodUIGuildNoticeStates	noticeStates = null;

	private void Awake()
	{
		noticeStates = GetComponent<EodUIGuildNoticeStates>();
	}

	/// <summary>
	/// Only showing triggers Initialize and the server round trip; hiding just forwards to the
	/// base.
	/// </summary>
	public override void SetVisible(bool visible)
	{
		// just override
		base.SetVisible(visible);

		if (visible == false)
			return;

		Initialize();
	}

	/// <summary>
	/// Deactivates the object so nothing shows while the membership check is in flight;
	/// ResponseGetGuild activates it again when an answer leads there.
	/// </summary>
	public void Initialize()
	{
		gameObject.SetActive(false);

		SendNetworkEventCheckGuildMembership();
	}

	private void InitializeText()
	{

	}


	/// <summary>
	/// Called both with fetched guild data and with null (no guild, or a failed request). In both
	/// cases it hides the lobby, picks the starting view, shows this screen and sets the map
	/// camera's culling mode to Nothing. The child windows are only filled when data is given.
	/// </summary>
	public void ResponseGetGuild(Guild guildData)
	{
		InitializeText();
		
		SetHideUI();
		InitActivateUI();
		
		gameObject.SetActive(true);

		EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Nothing);

		// Hides whatever was recorded as the previous state, except when that state was the guild
		// window itself.
		if(EodStateManager.Get.GetOneTimeOldState() != eStatePosition.GuildWindow)
		{
			EodStateManager.Get.SetHideVisibleOldState(EodStateManager.Get.GetOneTimeOldState(), false);
		}
		
		if(guildData != null)
		{
			GuildData = guildData;
			
			
			guildSelectedInfoWindow.SetEodUIGuildSelectedInfoWindow(this, guildData);
			guildMembershipInfoWindow.SetEodUIGuildMembershipInfoWindow(this, guildData);

		}
	}

	/// <summary>
	/// Pushes new data into the two info windows without touching view selection, visibility or the
	/// camera; a null argument changes nothing.
	/// </summary>
	public void RefreshGuildInfo(Guild guildData)
	{
		if (guildData != null)
		{
			GuildData = guildData;

			guildSelectedInfoWindow.SetEodUIGuildSelectedInfoWindow(this, guildData);
			guildMembershipInfoWindow.SetEodUIGuildMembershipInfoWindow(this, guildData);
		}
	}

	/// <summary>
	/// Both windows are hidden first so that only the view chosen here ends up active. A stored
	/// guild id of 0 opens the join view; any other value opens the membership view.
	/// </summary>
	private void InitActivateUI()
	{
		guildMembershipInfoWindow.gameObject.SetActive(false);
		guildJoinWindow.gameObject.SetActive(false);
		
		if (EodDataManager.Get.m_GuildID == 0)
		{
			SetChangeUIType(eGuildUIType.GuildJoin);
		}
		else
		{
			SetChangeUIType(eGuildUIType.GuildMembership);
		}
		
	}

	private void SetHideUI()
	{
		// Looks the lobby up by name without creating it; if none exists, nothing is hidden.
		EodUILobby LobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

		if(LobbyUI != null)
		{
			LobbyUI.SetVisibleLobbyButtonUI(false);
			LobbyUI.SetVisibleSceneUI(false);
		}
	}

	/// <summary>
	/// Order: the scene state goes back to lobby and this UI is removed before the lobby is fetched
	/// (generated if needed). Its buttons and contents are only restored when it is already
	/// visible.
	/// </summary>
	public void OnClose()
	{
		if(noticeStates != null)
		{
			noticeStates.CloseGuild();
		}

		EodSceneManager.Get.eNowSceneUIState = TbSceneEnum.eNowSceneUIState_Lobby;

		EodUIManager.Get.RemoveUI("Guild");

		EodUILobby LobbyUI = EodUIManager.Get.GenerateUIUnit("Lobby", default(Transform)) as EodUILobby;

		if (LobbyUI && LobbyUI.Visible)
		{
			LobbyUI.SetVisibleLobbyButtonUI(true);
			LobbyUI.ContentsUIReset();
		}
	}

	/// <summary>
	/// The selected-info window is told about every switch first, then each case sets the title
	/// from the text table and shows its view. Join, Ranking and Membership use the serialized
	/// child windows. Management, Create, Skill, Battle and Raid generate sub-windows parented
	/// under this transform and push their state only when generation succeeded.
	/// </summary>
	public void SetChangeUIType(eGuildUIType guildUIType)
	{
		guildSelectedInfoWindow.SetChangeUIType(guildUIType);

		switch (guildUIType)
		{
			case eGuildUIType.GuildJoin:
				{
					labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72001);
					guildJoinWindow.gameObject.SetActive(true);
					guildJoinWindow.SetEodUIGuildListWindow(this);
				}
				break;
			case eGuildUIType.GuildRanking:
				{
					labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72002);
					EodStateManager.Get.InState(eStatePosition.GuildRankingWindow);
					guildMembershipInfoWindow.gameObject.SetActive(false);
					guildJoinWindow.gameObject.SetActive(false);
					guildRankingWindow.gameObject.SetActive(true);
					guildRankingWindow.SetEodUIGuildRankingWindow(this);
				}
				break;
			case eGuildUIType.GuildMembership:
				{
					labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72003);
					guildMembershipInfoWindow.gameObject.SetActive(true);
					guildMembershipInfoWindow.SetEodUIGuildMembershipInfoWindow(this, null);
				}
				break;
			case eGuildUIType.GuildManagement:
				{
					labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72004);
					guildMembershipInfoWindow.gameObject.SetActive(false);
					guildJoinWindow.gameObject.SetActive(false);

					EodUIGuildManagementWindow guildManagementWindow = EodUIManager.Get.GenerateUIUnit("GuildManagementWindow", this.transform) as EodUIGuildManagementWindow;

					if(guildManagementWindow != null)
					{
						guildManagementWindow.SetVisible(true);
						// Hands over the data held by the membership window, not GuildData.
						guildManagementWindow.SetEodUIGuildManagementWindow(guildMembershipInfoWindow.GuildData);

						EodStateManager.Get.InState(eStatePosition.GuildManagementWindow);
					}
				}
				break;
			case eGuildUIType.GuildCreate:
				{
					labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72005);

					guildMembershipInfoWindow.gameObject.SetActive(false);
					guildJoinWindow.gameObject.SetActive(false);

					EodUIGuildCreateWindow CreateWindow = EodUIManager.Get.GenerateUIUnit("GuildCreateWindow", this.transform) as EodUIGuildCreateWindow;

					if (CreateWindow != null)
					{
						CreateWindow.SetVisible(true);

						EodStateManager.Get.InState(eStatePosition.GuildCreateWindow);
					}

				}
				break;
			case eGuildUIType.GuildSkill:
				{
					labelTitleName.text	= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72006);
					guildMembershipInfoWindow.gameObject.SetActive(false);

					EodUIGuildSkillWindow guildSkillWindow = EodUIManager.Get.GenerateUIUnit("GuildSkillWindow", this.transform) as EodUIGuildSkillWindow;

					if (guildSkillWindow != null)
					{
						guildSkillWindow.SetVisible(true);
						guildSkillWindow.SetEodUIGuildSkillWindow(GuildData);
						EodStateManager.Get.InState(eStatePosition.GuildSkillWindow);
					}
				}
				break;
			case eGuildUIType.GuildBattle:
				{
					labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72007);

					EodUIGuildBattleWindow guildBattleWindow = EodUIManager.Get.GenerateUIUnit("GuildBattleWindow", this.transform) as EodUIGuildBattleWindow;

					if(guildBattleWindow != null)
					{
						guildBattleWindow.SetVisible(true);
						EodStateManager.Get.InState(eStatePosition.GuildBattleWindow);
					}
				}
				break;
			case eGuildUIType.GuildRaid:
				{
					labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72009);

					guildMembershipInfoWindow.gameObject.SetActive(false);
					// Raid is the only view that also hides the selected-info window.
					guildSelectedInfoWindow.gameObject.SetActive(false);

					EodUIGuildRaidWindow guildRaidWindow = EodUIManager.Get.GenerateUIUnit("GuildRaidWindow", this.transform) as EodUIGuildRaidWindow;

					if (guildRaidWindow != null)
					{
						guildRaidWindow.SetVisible(true);
						EodStateManager.Get.InState(eStatePosition.GuildRaidWindow);
					}
				}
				break;
		}
		
	}
	
	/// <summary>
	/// Stores the name for OnTransferSearchGuild to read when the request is built, then sends the
	/// search at once.
	/// </summary>
	public void SetGuildSearch(string value, eGuildUIType guildUIType)
	{
		searchGuildName = value;
		SendNetworkEventSearchGuild();
	}

	/// <summary>
	/// Forwards a member's state change to the membership window when it is assigned.
	/// </summary>
	public void SetUserLobbyState(string strName, int nState)
	{
		if( guildMembershipInfoWindow != null )
		{
			guildMembershipInfoWindow.SetGuildUserState( strName, nState );
		}
	}

	/// <summary>
	/// Pops one level from the state manager.
	/// </summary>
	public void OnClickBack()
	{
		EodStateManager.Get.OutState();
	}

	public void OnClickGuide()
	{
		// Ignores the tap while more than one finger is down.
		if (Input.touchCount > 1)
			return;

		EodUIGuidebook guidebookUI = EodUIManager.Get.GenerateUIUnit("Guidebook") as EodUIGuidebook;
		if (guidebookUI != null)
		{
			// The Guidebook state is pushed before the guide is shown and linked to a fixed
			// category id.
			EodStateManager.Get.InState(eStatePosition.Guidebook);
			guidebookUI.SetVisible(true);
			guidebookUI.LinkGuideCatagory(1013001);
		}
	}

	// Network
	//---------------------------------------------------------------------------------------------------
	private GetGuildEvent getGuildEvent = null;

	/// <summary>
	/// Shows a waiting UI that OnCompleteGetGuild removes. The handler is fetched by protocol code
	/// and its two callbacks are rebound on every send, so this screen fills the request and
	/// receives the answer.
	/// </summary>
	private void SendNetworkEventGetGuild()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		getGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<GetGuildEvent>(eProtocolCode.GetGuild_GameToClient);
		getGuildEvent.OnTransfer = OnTransferGetGuild;
		getGuildEvent.OnComplete = OnCompleteGetGuild;
		getGuildEvent.Transfer();
	}
	/// <summary>
	/// Fills the request from the saved auto-login record and the selected character; if either
	/// cannot be loaded, it returns early with the remaining fields unset. The guild id sent is the
	/// one OnCompleteCheckGuildMembership stored.
	/// </summary>
	void OnTransferGetGuild(PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Request request)
	{
		CAutoLoginAccount tAutoLogin = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tAutoLogin))
		{
			return;
		}
		request.authenticationNumber = ulong.Parse(tAutoLogin.strAutoLoginNumber);

		
		PelveBex.EvilOfDarkness.Data.CharacterInfo tCharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (tCharInfo == null)
		{
			return;
		}
		request.characterId = tCharInfo.CharacterID;
		request.guildId = EodDataManager.Get.m_GuildID;
	}
	/// <summary>
	/// On success with a guild, it stores the rank, server time, guild id, name and the player's
	/// own membership, then ResponseGetGuild builds the UI and two guild quests are set to
	/// Completed. On success without a guild, nothing further happens. On failure, the screen still
	/// opens with no data, and a result that passes Common.IsValid shows the join-rejected message.
	/// </summary>
	void OnCompleteGetGuild(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetGuild.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch (ErrorCode2Message(result, eProtocolCode.GetGuild_GameToClient))
		{
			case eGameErrorCode.eErr_None:
				{
					if(response != null)
					{
						if(response.guild != null)
						{
							EodDataManager.Get.guildInfo.rankByGuildLevel = response.rankByGuildLevel;
							EodGameManager.Get.ServerdateTime = response.nowTime;
							EodDataManager.Get.m_GuildID = response.guild.guildId;
							EodDataManager.Get.m_GuildName = response.guild.name;

							if(response.guild.members != null)
							{
								// Matches the member whose userId equals PlayerID. FirstOrDefault
								// gives null when the player is not in the list, and the stored
								// membership is then left as it was.
								PlayerCache myMemberData = response.guild.members.Where(target => target.userId == EodDataManager.Get.PlayerID).FirstOrDefault();

								if(myMemberData != null)
									EodDataManager.Get.m_GuildMembership = (eGuildMembership)myMemberData.guildMembership;
							}

							ResponseGetGuild(response.guild);

							EodQuestManager.Get.SetState(eQuestKindType.GuildGuide, EodQuestEvent.eQuestState.Completed);
							EodQuestManager.Get.SetState(eQuestKindType.GuildJoinApprove, EodQuestEvent.eQuestState.Completed);
						}
					}
				}
				break;
			default:
				{
					ResponseGetGuild(null);

					if(Common.IsValid(result))
					{
						switch((eGuildError)result)
						{
							case eGuildError.eGuildError_JoinedGuildUnitMember:
								{
									EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.GUILD_JOIN_REJECT));
								}
								break;
							default:
								{
									EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage((int)eTextCommon.GUILD_JOIN_REJECT));
								}
								break;
						}
					}
				}
				break;
		}
	}

	// CheckGuildMembership Event
	//--------------------------------------------------------------------------------------------------
	private CheckGuildMembershipEvent checkGuildMembershipEvent = null;

	/// <summary>
	/// Start of the flow, called from Initialize. The waiting UI shown here is removed in
	/// OnCompleteCheckGuildMembership, and a second one follows if GetGuild is sent.
	/// </summary>
	private void SendNetworkEventCheckGuildMembership()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		checkGuildMembershipEvent = EodNetworkManager.Get.GetEventHandlerTest<CheckGuildMembershipEvent>(eProtocolCode.CheckGuildMembership_GameToClient);
		checkGuildMembershipEvent.OnTransfer = OnTransferCheckGuildMembership;
		checkGuildMembershipEvent.OnComplete = OnCompleteCheckGuildMembership;
		checkGuildMembershipEvent.Transfer();
	}
	/// <summary>
	/// Same login and character fill as the GetGuild request, but without a guild id, since that is
	/// what this request returns.
	/// </summary>
	void OnTransferCheckGuildMembership(PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildMembership.Request request)
	{
		CAutoLoginAccount tAutoLogin = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tAutoLogin))
		{
			return;
		}
		request.authenticationNumber = ulong.Parse(tAutoLogin.strAutoLoginNumber);

		PelveBex.EvilOfDarkness.Data.CharacterInfo tCharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (tCharInfo == null)
		{
			return;
		}
		request.characterId = tCharInfo.CharacterID;
	}
	/// <summary>
	/// Success overwrites the stored guild id with the joined one. An id that passes
	/// Define.Guild.IsValidID leads to GetGuild; otherwise the cached guild is cleared and the
	/// screen opens with no data. On failure, the previously stored id decides the same way, but
	/// GuildData is not cleared.
	/// </summary>
	void OnCompleteCheckGuildMembership(int result, PelveBex.EvilOfDarkness.Protocol.Game.CheckGuildMembership.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();

		switch ((eGameErrorCode)result)
		{
			case eGameErrorCode.eErr_None:
				{
					if (response != null)
					{
						StringBuilder resultMsg = new StringBuilder();
						resultMsg.AppendLine("response.joinedGuildId : " + response.joinedGuildId);
						resultMsg.AppendLine("response.joinedGuildMarkCode : " + response.joinedGuildMarkCode);
						resultMsg.AppendLine("response.joinedGuildName : " + response.joinedGuildName);
						resultMsg.AppendLine("response.membership : " + response.membership);

						EodDataManager.Get.m_GuildID = response.joinedGuildId;

						if (Define.Guild.IsValidID(EodDataManager.Get.m_GuildID))
						{
							SendNetworkEventGetGuild();
						}
						else
						{
							GuildData = null;
							ResponseGetGuild(null);
						}
					}
				}
				break;
			default:
				{
					if (Define.Guild.IsValidID(EodDataManager.Get.m_GuildID))
					{
						SendNetworkEventGetGuild();
					}
					else
					{
						ResponseGetGuild(null);
					}
				}
				break;
		}
	}

	// Search_Guild Event
	private SearchGuildEvent searchGuildEvent = null; 

	/// <summary>
	/// Same handler pattern as the other two requests; the answer is only shown in the join window.
	/// </summary>
	private void SendNetworkEventSearchGuild()
	{
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		searchGuildEvent = EodNetworkManager.Get.GetEventHandlerTest<SearchGuildEvent>(eProtocolCode.SearchGuild_GameToClient);
		searchGuildEvent.OnTransfer = OnTransferSearchGuild;
		searchGuildEvent.OnComplete = OnCompleteSearchGuild;
		searchGuildEvent.Transfer();
	}
	void OnTransferSearchGuild(PelveBex.EvilOfDarkness.Protocol.Game.SearchGuild.Request request)
	{
		CAutoLoginAccount tAutoLogin = new CAutoLoginAccount();
		if (!EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, tAutoLogin))
		{
			return;
		}
		request.authenticationNumber = ulong.Parse(tAutoLogin.strAutoLoginNumber);

		
		PelveBex.EvilOfDarkness.Data.CharacterInfo tCharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (tCharInfo == null)
		{
			return;
		}
		request.characterId = tCharInfo.CharacterID;
		request.name = searchGuildName;
	}
	/// <summary>
	/// A match is wrapped in a one-element array for the join window's slot list. No match, or any
	/// error code, leaves that list untouched.
	/// </summary>
	void OnCompleteSearchGuild(int result, PelveBex.EvilOfDarkness.Protocol.Game.SearchGuild.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();


		switch ((eGameErrorCode)result)
		{
			case eGameErrorCode.eErr_None:
				{
					if(response != null)
					{
						if(response.findGuild != null)
						{
							Guild[] guild = new Guild[1];
							guild[0] = response.findGuild;

							guildJoinWindow.CreateFindGuildSlot(guild);
						}
					}
				}
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Logs a failed answer of the given protocol and hands the result back as a game error code.
	/// </summary>
	eGameErrorCode ErrorCode2Message(int result, eProtocolCode protocolCode)
	{
		// Only non-success results are logged. The int is cast back without a check, so codes
		// outside the enum come through as raw numbers.
		if (result != (int)eGameErrorCode.eErr_None)
			Debug.LogWarning(protocolCode + " failed: " + result);
		return (eGameErrorCode)result;
	}
}
