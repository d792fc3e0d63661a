/*
 * Shows a guild's member list and the action buttons to someone who belongs to that guild.
 * SetEodUIGuildMembershipInfoWindow stores the parent guild UI and the guild. It rebuilds one slot
 * per member, ordered as boss, then elders by level, then everyone else by level. It sends the
 * members' nicknames to the chat server for their lobby state, and SetGuildUserState pushes each
 * reply into the matching slot. Update resends that query every ten seconds once a list has been
 * sent. Withdrawal goes through a confirm dialog and then a network request; on success the local
 * guild fields are cleared and the guild UI is redrawn with no guild.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using static PelveBex.EvilOfDarkness.Protocol.Game.CancelGuildMembership;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIGuildMembershipInfoWindow : MonoBehaviour
{
	/// <summary>
	/// Guild UI used to switch panels; it is only set by SetEodUIGuildMembershipInfoWindow, so the
	/// management and battle buttons need that call first.
	/// </summary>
	private EodUIGuild parent;

	public GameObject buttonGuildManagement;

	public GameObject buttonGuildWithdrawal;

	public UITable tableGuildMember;

	private Guild guildData;

	private CancelGuildMembershipEvent cancelGuildMembershipEvent;

	/// <summary>
	/// One slot per member, in display order; destroyed and rebuilt on every refresh.
	/// </summary>
	private List<EodUIGuildMembershipSlot> guildMembershipSlots = new List<EodUIGuildMembershipSlot>();

	//길드 가입을 가입신청중이 아닌 실제 가입자가 있으면 로비에서 해당 유저가 몇번에 존재하는지 알려주는 기능 사용시 서버에 보낸 유저의 닉네임 리스트
	private List<string> m_strGuildUserName = new List<string>();
	
	/// <summary>
	/// Accumulates Time.deltaTime and is reset each time it reaches ten seconds.
	/// </summary>
	private float m_userLobbyStateTime = 0.0f;
	
	/// <summary>
	/// Turned on after the first nickname list is sent; nothing here turns it off, so polling
	/// continues while the component updates.
	/// </summary>
	private bool m_checkUserState = false;

	public UILabel labelBtnGuildManagement;	//길드 관리	
	public UILabel labelBtnGuildWithdrawal;	//가입 취소
	public UILabel labelBtnGuildSkill;	//길드 스킬
	public UILabel labelBtnGuildRanking;	//길드 순위
	public UILabel labelBtnGuildRaid;	//길드 레이드
	public UILabel labelBtnGuildBattle;	//길드 전쟁

	public Guild GuildData
	{
		get
		{
			return guildData;
		}
	}

	void Update()
	{
		//길드 입장 버튼관면 제일 상단에 입력한 유저상태확인
		if (m_checkUserState) {
			//10초에 한번 체크함 50명의 유저체크를 하므로 부하량이 큰거 같아 시간으로 컨트롤
			m_userLobbyStateTime += Time.deltaTime;
			// At 60 frames per second this resends about every 600 frames; the timer also resets
			// when the name list is empty.
			if (m_userLobbyStateTime >= 10) {
				m_userLobbyStateTime = 0.0f;
				if(m_strGuildUserName.Count > 0) {
					m_checkUserState = true;
					// CmdUserState takes a string array, so the list is copied into one.
					string[] strA = new string[m_strGuildUserName.Count];
					for (int i = 0; i < m_strGuildUserName.Count; i++) {
						strA [i] = m_strGuildUserName [i];
					}
					SendChatServerUserState(strA);
				}
			}
		}
	}

	void InitailizeText()
	{
		labelBtnGuildManagement.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72004);
		labelBtnGuildWithdrawal.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72048);
		labelBtnGuildRanking.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72002);
		labelBtnGuildSkill.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72006);
		labelBtnGuildRaid.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72009);
		labelBtnGuildBattle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(72007);
	}
	
	/// <summary>
	/// With a null guild only the parent is stored; the previous guild, slots and button states
	/// stay as they were.
	/// </summary>
	public void SetEodUIGuildMembershipInfoWindow(EodUIGuild parent, Guild guildData = null)
	{
		this.parent = parent;

		if (guildData != null)
		{
			this.guildData = guildData;

			if (guildData.members != null)
			{
				//길드 멤버 순서는 길드장아래로 장로순 그리고 막 멤버수서대로...
				CreateGuildMemberSlot(guildData.members);
			}

			SetGuildMembership();
		}
	}

	// 새로 갱신된 길드 멤버의 정보를 갱신한다.
	private void CreateGuildMemberSlot(PlayerCache[] guildMemberDatas)
	{
		// The slot template is fetched before anything is destroyed, so a null template leaves the
		// old list on screen.
		GameObject createGuildMemberSlotObj = EodUIManager.Get.CreateSubUI("GuildMembershipSlot");

		if (createGuildMemberSlotObj == null)
		{
			return;
		}

		foreach (EodUIGuildMembershipSlot guildMemberSlotData in guildMembershipSlots)
		{
			// DestroyImmediate removes old slots at once, so the table does not lay them out
			// together with the new ones.
			DestroyImmediate(guildMemberSlotData.gameObject);
		}
		guildMembershipSlots.Clear();
		m_strGuildUserName.Clear();

		// Example: boss at level 10, elders at 30 and 50, members at 40 and 20 gives boss, elder
		// 50, elder 30, member 40, member 20; elders stay above members even when a member's level
		// is higher.
		List<PlayerCache> members = guildMemberDatas.ToList();
		List<PlayerCache> elders = new List<PlayerCache>();

		//서버에서는 길드장,장로,멤버등의 순으로 "랜덤" 으로 내려준다.
		//"보스"  가장 앞에 표시
		//"장로"  가장 레벨이 높은색으로 표시 레벨이 낮은 장로는 보스뒤인데 배열이 섞여있어서) 

		members.ForEach(target =>
		{
			// 장로만 레벨순서대로
			if (target.guildMembership == (int)eGuildMembership.ELDER)
			{
				elders.Add(target);
			}
		});	

		// 장로만 레벨별로 재조합
		elders = elders.OrderByDescending(target => target.guardianLevel)
			.ToList();

		// ToList copies the references, so removing each elder by reference takes it out of the
		// members list.
		elders.ForEach(target => members.Remove(target));
		// Find returns the first BOSS entry; with none, the list starts with the elders.
		PlayerCache guildBoss = members.Find(target => target.guildMembership == (int)eGuildMembership.BOSS);
		if (guildBoss != null)
		{
			members.Remove(guildBoss);
		}

		// "보스"를 제외한 일반 맴버들만 레벨순서로  (보스는 하나라 순서가 바뀔 이유가 없음.)
		members = members.OrderByDescending(target => target.guardianLevel)
			.ToList();

		// Elders go in before the boss, so the later Insert at 0 leaves the boss first.
		members.InsertRange(0, elders);	// 맴버 앞에 장로를 포함 시킨다.
		if (guildBoss != null)
			members.Insert(0,guildBoss); // 맨앞에 보스 붙여준다.

		foreach (PlayerCache guildMemberData in members)
		{
			GameObject memberSlot = NGUITools.AddChild(tableGuildMember.gameObject, createGuildMemberSlotObj);
			EodUIGuildMembershipSlot memberSlot_com = memberSlot.GetComponent<EodUIGuildMembershipSlot>();
			memberSlot_com.SetEodUIGuildMembershipSlot(guildMemberData);
			guildMembershipSlots.Add(memberSlot_com);

			// Nicknames are added in slot order; replies are matched back to slots by this
			// nickname.
			m_strGuildUserName.Add(guildMemberData.nickname);
		}

		//길드 멤버의 상태를 확인 하기위해서 서버에 채팅서버 유저의 기본정보를 보내달라고 요청한다
		if(m_strGuildUserName.Count > 0) {
			m_checkUserState = true;
//			주변 유저의 상태를 확인하기 위해서 보내는 구조체는 STRING[] 입니다
			string[] strA = new string[m_strGuildUserName.Count];
			for (int i = 0; i < m_strGuildUserName.Count; i++) {
				strA [i] = m_strGuildUserName [i];
			}
			SendChatServerUserState(strA);
		}
		// Tells the table to lay out the new children again.
		tableGuildMember.repositionNow = true;
	}

	private void SetGuildMembership()
	{
		// Uses the viewer's own membership, not the shown guild's data: only a boss gets
		// management, and everyone else gets withdrawal instead.
		buttonGuildManagement.gameObject.SetActive(EodDataManager.Get.m_GuildMembership == eGuildMembership.BOSS ? true : false);
		buttonGuildWithdrawal.gameObject.SetActive(EodDataManager.Get.m_GuildMembership == eGuildMembership.BOSS ? false : true);
	}

	public void SendChatServerUserState(string[] strUserName)
	{
		// The guild town type is set before the state query is sent under the local nickname.
		EodChatServerManager.Get.PartyInviteTownType = eTownTypeCode.eGuild;
		EodChatServerManager.Get.CmdUserState(EodDataManager.Get.Nickname, strUserName);
	}
	
	//유저 상태를 확인
	public void SetGuildUserState(string strName, int nState)
	{
		// Every slot with a matching nickname is updated; unknown names change nothing.
		foreach (EodUIGuildMembershipSlot data in guildMembershipSlots)
		{
			if(data.m_strNickName == strName) {
				data.SetLobbyState(nState);
			}
		}
	}

	public void OnClickGuildRanking()
	{
		// Clicks are ignored while more than one finger is touching; each handler below does the
		// same.
		if (Input.touchCount > 1)
		{
			return;
		}

		EodStateManager.Get.InState(eStatePosition.RankingInfoWindowToGuild);

		EodUIManager.Get.SetVisible("RankingInfoWindow",true);		
		EodUIRankingInfoWindow uiRankingInfoWindow = EodUIManager.Get.GetUIUnit ("RankingInfoWindow") as EodUIRankingInfoWindow;
		if (uiRankingInfoWindow != null)
		{
			uiRankingInfoWindow.SetRankingBaseState(eTownTypeCode.eGuild);
		}

		// The character mini info unit is obtained and hidden while the ranking window is shown.
		EodUICharMiniInfo miniUI = EodUIManager.Get.GenerateUIUnit("CharacterMiniInfo", null) as EodUICharMiniInfo;
		if (miniUI != null)
		{
			miniUI.SetVisibleSceneUI(false);
		}	
	}

	public void OnClickGuildManagement()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		parent.SetChangeUIType(EodUIGuild.eGuildUIType.GuildManagement);
	}

	public void OnClickGuildWithdrawal()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(290);//정말 탈퇴하시겠습니까?
		// OK runs SendNetworkEventCancelGuildMembership; no cancel callback is passed.
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, strMsg, SendNetworkEventCancelGuildMembership, null, null);
	}

	public void OnClickGuildSkill()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		//준비중 입니다
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, 
		                               EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(4), 
		                               null, 
		                               null, 
		                               null 
		                              );
	}

	public void OnClickEnterGuildBattle()
	{
		if (Input.touchCount > 1)
		{
			return;
		}
		
		//길드 전쟁 입장 가능 레벨 체크
		CharacterInfo charinfo = EodDataManager.Get.GetCharacterInfo (EodDataManager.Get.SelectCharacterID);
		// Without info for the selected character the click is dropped with no message.
		if (charinfo == null) {
			return;
		}
		
		//입장가능 레벨
		DefaultValue dValue = EodGameDatascriptManager.Get.DefaultValueTable.GetData (1014028);
		// If the table has no row, the check is skipped and the battle panel opens. Example:
		// required value 20 with level 19 shows text 409; at level 20 the battle panel opens.
		if (dValue != null && (float)charinfo.Level < (float)dValue.value) {
			EodStateManager.Get.InState (eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText (EodUISystemMessage.eState.OK, 
			                                EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (409), 
			                                null, 
			                                null, 
			                                null 
			);
		} else {
			parent.SetChangeUIType(EodUIGuild.eGuildUIType.GuildBattle);
		}
	}

	public void OnClickEnterGuildRaid()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

		EodStateManager.Get.InState(eStatePosition.OkMessageButton);
		//준비중 입니다
		EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, 
		                               EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(4), 
		                               null, 
		                               null, 
		                               null 
		);
	}

	private void SendNetworkEventCancelGuildMembership()
	{
		// The waiting UI stays until OnCompleteCancelGuildMembership removes it.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		cancelGuildMembershipEvent = EodNetworkManager.Get.GetEventHandlerTest<CancelGuildMembershipEvent>(eProtocolCode.CancelGuildMembershipRequest);
		
		// Callbacks are set before Transfer, so OnTransfer can fill in the request before it is
		// sent.
		cancelGuildMembershipEvent.OnTransfer = OnTransferCancelGuildMembership;
		cancelGuildMembershipEvent.OnComplete = OnCompleteCancelGuildMembership;
		
		cancelGuildMembershipEvent.Transfer();
	}

	private void OnTransferCancelGuildMembership(Request request)
	{
		CAutoLoginAccount loginInfo = new CAutoLoginAccount();

		// If the saved auto-login account cannot be loaded, the request is left without
		// authentication number and character ID.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, loginInfo))
		{
			request.authenticationNumber = ulong.Parse(loginInfo.strAutoLoginNumber);
			CharacterInfo curCharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			
			if (curCharInfo != null)
			{
				request.characterId = curCharInfo.CharacterID;
			}			
		}
	}

	private void OnCompleteCancelGuildMembership(int result, Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		
		// Only SUCCESS with a response changes state; any other result just closes the waiting UI.
		switch (result)
		{
		case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
			if (response != null)
			{
				EodChatServerManager.Get.CmdGuildChat(string.Empty, string.Empty);

				EodDataManager.Get.m_GuildMembership = (eGuildMembership)response.guildMemberState;
				// Rejoining becomes allowed one day after the current local time.
				EodDataManager.Get.m_GuildReActivetyDateTime = System.DateTime.Now.AddDays(1);
				EodDataManager.Get.m_GuildID = 0;
				EodDataManager.Get.m_RepresentativeCharacterID = 0;
				// This overwrites the value read from the response, so membership always ends as
				// NORMAL here.
				EodDataManager.Get.m_GuildMembership = eGuildMembership.NORMAL;
				EodDataManager.Get.m_GuildName = string.Empty;

				EodUIGuild eodUIGuild = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;

				if (eodUIGuild != null)
				{
					// Passing null lets the guild UI rebuild itself as having no guild.
					eodUIGuild.ResponseGetGuild(null);
				}
			}
			break;
		}
	}
}
