/*
 * Keeps a game client connected to a chat service. It chooses a state-server address, asks for the
 * chat server list, joins a channel with a serialized snapshot of the selected character's level,
 * title, equipped gear and position, and keeps the session alive with timed pings. Update sends
 * repeating requests driven by boolean flags and elapsed-time accumulators. The coroutines started
 * by the Set... methods poll those same public flags until other code changes them, then reset
 * them. Incoming channel, whisper, guild and ranking messages go into capped history lists and are
 * forwarded to whichever chatting UI units exist.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using EodNet;
using WelraRel;

using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Unity component reached through EodGameManager.Get.ChatServerManager. Several methods go through
/// Get rather than this, so they act on the registered instance, not necessarily on the object the
/// method was called on.
/// </summary>
public sealed class EodChatServerManager : MonoBehaviour
{
    /// <summary>
    /// Holds the object name constant for the manager's owning GameObject.
    /// </summary>
    public static class GameObjectName
    {
        public const string Owner = "ChatServerManager";
    }

    /// <summary>
    /// Initialize calls this script's Initialize without a null check, and
    /// SetChattingMasterPingInitialize writes its flags directly, so it must be assigned before
    /// either runs.
    /// </summary>
    public EodUIChattingMasterPing m_chattingMasterPingScript;
    /// <summary>
    /// CmdSetStateServer reads indices 0, 1 and 2 depending on the download address type, so the
    /// array needs at least three entries for the publish builds.
    /// </summary>
    public CMainServerInfo[] m_mainServerInfoList;
    /// <summary>
    /// Copied into the client's chat master IP by CmdUSetChatMaster and used as the host for
    /// CmdSendSystemMsg; m_portNumber is paired with it in both places.
    /// </summary>
    public string m_strServerNumber;
    public int m_portNumber;
    /// <summary>
    /// Replaced by Initialize, ended and set to null by OutStateChatServer, and created again by
    /// CmdSetStateServer when null.
    /// </summary>
    private EodChatServer.ExChatClient m_chatClient = new EodChatServer.ExChatClient();
    /// <summary>
    /// Read by the channel start and end getters and cleared in OutStateChatServer.
    /// </summary>
    public List<ChatServerInfo> m_chatServerInfoList = new List<ChatServerInfo>();

    /// <summary>
    /// -1 after Initialize. The value is sent with the channel join, channel ping and notify
    /// message, and SetChannelNomberDesc shows the channel description only when it is above 0.
    /// </summary>
    public int m_nowConnecktingChannel;
    public int m_maxChatMasterPingCount = 0;
    /// <summary>
    /// Incremented on each two-second guild resend in Update, and reset to 0 when the guild flow
    /// starts and when it ends.
    /// </summary>
    public int m_nowGuildMembershipCount = 0;
    public int m_channelJoinCount = 0;

    /// <summary>
    /// The state value that CmdSetUserState sends, both at once and on each timed resend.
    /// </summary>
    public int m_nowUserState = 0;
    public float m_nowUpdatePingTime;
    public float m_maxUpdatePingTime = 15f;
    public float m_nowChatServerListOverTime;
    public float m_nowChatMasterPingOverTime;
    public float m_nowCompleteSelectPlayerCharacterOverTime;
    public float m_nowChatServerChannelOverTime;
    public float m_nowChannelServerJoinOverTime;
    /// <summary>
    /// Accumulator for the channel ping. It keeps the overshoot past m_maxCyclicalPingTiem instead
    /// of dropping to zero.
    /// </summary>
    public float m_nowCyclicalPingTiem;
    public float m_nowGuildMembershipOverTime;
    public float m_nowUserStateConnetSuccessTime;
    /// <summary>
    /// Seconds between channel pings while m_checkUpdateChannelServerJoin is set.
    /// </summary>
    public float m_maxCyclicalPingTiem = 5f;
    /// <summary>
    /// Seconds between user-state resends while m_checkUserStateConnetSuccess is set.
    /// </summary>
    public float m_maxUserStateConnetSuccessTime = 4;

    /// <summary>
    /// Set to true by Initialize. The first connection coroutine that runs clears it and requests
    /// the server list, so later runs skip that request and its wait.
    /// </summary>
    public bool m_checkFirstChatServerList;
    public bool m_checkChatMasterPing;
    public bool m_checkChatMasterPingOverTime;
    /// <summary>
    /// The connection coroutines wait until this becomes true. In this class only
    /// RejoinChannelUserJoin sets it to true, and only when the first list has already been
    /// fetched.
    /// </summary>
    public bool m_checkChatServerList;
    public bool m_checkChatServerListOverTime;
    public bool m_checkCompleteSelectPlayerCharacter;
    public bool m_checkCompleteSelectPlayerCharacterOverTime;
    public bool m_checkUpdateChannelServerJoin;
    public bool m_checkCreateLobbyCharacter;
    public bool m_checkChannelLeave;
    /// <summary>
    /// Set to true at the end of both connection coroutines, and set to false by
    /// SetReStartChatSerJoin and RejoinChannelUserJoin.
    /// </summary>
    public bool m_checkChatServerJoinSuccess;
    public bool m_checkChannelChangeJoin;
    public bool m_testPartyInvitePopup;
    public bool m_checkGuildMembership;
    public bool m_checkGuildMembershipSuccess;

    public bool m_checkUserStateConnect;
    public bool m_checkUserStateConnetSuccess;
    public bool m_checkChannelInfo;
    public float m_nowChannelInfoTime;
    public eChattingType m_eChattingType = eChattingType.eTotal;

    /// <summary>
    /// Shared history for every message type that reaches the total view, capped at 20 entries.
    /// Each add past the cap removes index 0, so the 21st message drops the oldest. The whisper
    /// list is capped at 20 and the guild list at 30.
    /// </summary>
    public List<CChattingMsgInfo> m_chattingTotalMsgList = new List<CChattingMsgInfo>();
    public List<CChattingMsgInfo> m_chattingWhisperMsgList = new List<CChattingMsgInfo>();
    public List<CChattingMsgInfo> m_chattingGuildMsgList = new List<CChattingMsgInfo>();

    /// <summary>
    /// Selects which invite popup SetMatchingUserLobbyState updates.
    /// </summary>
    private eTownTypeCode m_ePartyInviteTownType;
    public eTownTypeCode PartyInviteTownType
    {
        set
        {
            m_ePartyInviteTownType = value;
        }
        get
        {
            return m_ePartyInviteTownType;
        }
    }
    
    /// <summary>
    /// Resolves through the game manager on every access, so it reflects whatever instance is
    /// registered there at the time.
    /// </summary>
    public static EodChatServerManager Get
    {
        get { return EodGameManager.Get.ChatServerManager; }
    }

    /// <summary>
    /// Mono에서 사용하는 시간 관련 함수
    /// </summary>
    public void Update()
    {
        // The blocks below are independent, so several requests can go out in the same frame. This
        // timer resets to 0 on firing and drops any overshoot. At 60 fps (deltaTime about 0.0167)
        // a resend happens roughly every 240 frames until m_checkUserStateConnetSuccess is
        // cleared.
        if (m_checkUserStateConnetSuccess == true)
        {
            m_nowUserStateConnetSuccessTime += Time.deltaTime;
            if (m_nowUserStateConnetSuccessTime >= m_maxUserStateConnetSuccessTime)
            {
                m_nowUserStateConnetSuccessTime = 0f;
                CmdSetUserState(m_nowUserState);
            }
        }

        //UPingChatMaster
        //2초 간격으로 한번 보냄
        if (m_checkChatMasterPingOverTime == true)
        {
            // This repetition stops when StartChatMasterPing sees m_checkChatMasterPing become
            // true and clears the OverTime flag.
            m_nowChatMasterPingOverTime += Time.deltaTime;
            if (m_nowChatMasterPingOverTime >= 2f)
            {
                m_nowChatMasterPingOverTime = 0f;
                CmdUPingChatMaster();
            }
        }

        //UChatServerList
        //3초 간격으로 한번 보냄
        if (m_checkChatServerListOverTime == true)
        {
            m_nowChatServerListOverTime += Time.deltaTime;
            if (m_nowChatServerListOverTime >= 3f)
            {
                m_nowChatServerListOverTime = 0f;

                CmdUChatServerList();
            }
        }

        
        // Resends the whole channel join, since SetCompleteSelectPlayerCharacter ends with
        // CmdUJoinChannel, every two seconds until m_checkCompleteSelectPlayerCharacterOverTime is
        // cleared.
        if (m_checkCompleteSelectPlayerCharacterOverTime == true)
        {
            m_nowCompleteSelectPlayerCharacterOverTime += Time.deltaTime;
            if (m_nowCompleteSelectPlayerCharacterOverTime >= 2f)
            {
                m_nowCompleteSelectPlayerCharacterOverTime = 0f;
                
                //플레이어 데이터 정보를 보내는 부분
                SetCompleteSelectPlayerCharacter();
            }
        }

        // The channel ping is held back while the state manager reports the Logo state, even when
        // the flag is set.
        if (m_checkUpdateChannelServerJoin == true && EodStateManager.Get.GetNowState() != eStatePosition.Logo)
        {
            m_nowCyclicalPingTiem += Time.deltaTime;
            if (m_nowCyclicalPingTiem >= m_maxCyclicalPingTiem)
            {
                // Subtracting keeps the cadence steady. With max 5 and a timer of 5.03, the timer
                // becomes 0.03 and the next ping fires after about 4.97 more seconds.
                m_nowCyclicalPingTiem = m_nowCyclicalPingTiem - m_maxCyclicalPingTiem;
                CmdUPingChatServer(m_nowConnecktingChannel);
            }
        }

        //길드 정보 받아오는 부분
        if (m_checkGuildMembership == true)
        {
            // Also resends the channel join every two seconds. Nothing here stops it;
            // StartGuildMembershipInfo clears m_checkGuildMembership once
            // m_checkGuildMembershipSuccess turns false.
            m_nowGuildMembershipOverTime += Time.deltaTime;
            if (m_nowGuildMembershipOverTime >= 2f)
            {
                m_nowGuildMembershipOverTime = 0f;
                SetCompleteSelectPlayerCharacter();
                m_nowGuildMembershipCount++;
            }
        }
    }
	
    /// <summary>
    /// 초기 값 셋팅
    /// </summary>
    public void Initialize()
    {
        // Dereferenced without a null check, so m_chattingMasterPingScript must be assigned in the
        // scene.
        m_chattingMasterPingScript.Initialize();

        m_chatClient = new EodChatServer.ExChatClient();

        // -1 marks no channel. Update and the Cmd methods still pass it through as it is until
        // something assigns a real channel.
        m_nowConnecktingChannel = -1;
        m_eChattingType = eChattingType.eTotal;
        m_maxChatMasterPingCount = 0;
        m_nowGuildMembershipCount = 0;
        m_nowUserState = 0;
        m_nowUpdatePingTime = 0;
        m_maxUpdatePingTime = 15;
        m_nowChatServerListOverTime = 0f;
        m_nowCompleteSelectPlayerCharacterOverTime = 0f;
        m_nowCyclicalPingTiem = 0f;
        m_nowChatMasterPingOverTime = 0f;
        m_nowChannelServerJoinOverTime = 0f;
        m_maxUserStateConnetSuccessTime = 4;
        
        // Set to true so that the next connection coroutine requests the chat server list again
        // and waits for it.
        m_checkFirstChatServerList = true;
        m_checkCreateLobbyCharacter = false;
        m_checkChatMasterPing = false;
        m_checkChatMasterPingOverTime = false;
        m_checkChatServerList = false;
        m_checkChatServerListOverTime = false;
        m_checkChannelChangeJoin = false;
        m_checkCompleteSelectPlayerCharacter = false;
        m_checkCompleteSelectPlayerCharacterOverTime = false;
        m_checkUpdateChannelServerJoin = false;
        m_checkChatServerJoinSuccess = false;
        m_checkGuildMembership = false;
        m_checkGuildMembershipSuccess = false;
        m_checkUserStateConnect = false;
        m_checkUserStateConnetSuccess = false;
        m_checkChannelInfo = false;
        m_nowChannelInfoTime = 0f;

        // The three histories are cleared together so that the total list never holds messages the
        // filtered lists have already lost.
        m_chattingTotalMsgList.Clear();
        m_chattingWhisperMsgList.Clear();
        m_chattingGuildMsgList.Clear();
    }

    /// <summary>
    /// 채팅서버 이동(채팅서버 주소 정보 요청 부터 시작)
    /// </summary>
    public void ReSetStartChannelJoin()
    {
        // StartCoroutine with a string looks the method up by name at run time, so renaming
        // ReStartCroutineChatServerConnection breaks this without a compile error.
        StartCoroutine("ReStartCroutineChatServerConnection");
    }
    /// <summary>
    /// A shorter form of StartCroutineChatServerConnection. It waits for the server list on the
    /// first run only, then marks the join as successful without sending a join or enabling the
    /// two-second join resend.
    /// </summary>
    private IEnumerator ReStartCroutineChatServerConnection()
    {

        //01. 서버 리스트 받아오기
        if (m_checkFirstChatServerList == true)
        {
            m_checkFirstChatServerList = false;

            CmdUChatServerList();
            while (m_checkChatServerList == false)
            {
                // Yielding any plain value in a Unity coroutine waits one frame, so this polls the
                // flag once per frame.
                yield return false;
            }

        }
        // Clears the character-select flag so that later code waiting on it does not see a value
        // left over from an earlier session.
        m_checkCompleteSelectPlayerCharacter = false;
        m_checkChatServerJoinSuccess = true;
        yield return true;
    }

    
    /// <summary>
    /// 채팅서버 연결 부분
    /// </summary>
    public void SetStartChannelJoin()
    {
        StartCoroutine("StartCroutineChatServerConnection");
    }

    /// <summary>
    /// 채팅서버 연결 부분
    /// </summary>
    /// <returns></returns>
    private IEnumerator StartCroutineChatServerConnection()
    {
        //01. 서버 리스트 받아오기
        if (m_checkFirstChatServerList == true)
        {
            // Cleared before the request so that a second coroutine started during the wait skips
            // straight past the list step.
            m_checkFirstChatServerList = false;

            CmdUChatServerList();
            while (m_checkChatServerList == false)
            {
                yield return false;
            }

        }

        // Arms the two-second join resend in Update and sends the first join at once. The resend
        // goes on until m_checkCompleteSelectPlayerCharacterOverTime is cleared.
        m_checkCompleteSelectPlayerCharacter = false;
        m_checkCompleteSelectPlayerCharacterOverTime = true;
        m_checkChatServerJoinSuccess = true;
        SetCompleteSelectPlayerCharacter();
        yield return true;
    }

    /// <summary>
    /// 유저 상태 전송 부분
    /// </summary>
    public void StartUserStateConnection()
    {
        // The flag is set before the first send so that Update resends every four seconds from now
        // on. Clearing the flag is the only thing that stops both the resend and the coroutine.
        m_checkUserStateConnetSuccess = true;
        EodChatServerManager.Get.CmdSetUserState(this.m_nowUserState);
        StartCoroutine("StartCoroutineUserStateConnection");
        
    }
    /// <summary>
    /// Does no work of its own. It waits while m_checkUserStateConnetSuccess stays true, then
    /// leaves it false.
    /// </summary>
    private IEnumerator StartCoroutineUserStateConnection()
    {
        while (this.m_checkUserStateConnetSuccess == true)
        {
            yield return false;
        }
        this.m_checkUserStateConnetSuccess = false;
        yield return true;
    }

    public void SetChannelInfo()
    {
        // Set before StartCoroutine. The coroutine runs synchronously up to its first yield, so
        // CmdChannelInfo goes out during this call.
        this.m_checkChannelInfo = true;

        StartCoroutine("StartCoroutineSetChannelInfo");
    }

    /// <summary>
    /// Sends a channel info request on every chat server, then waits frame by frame until
    /// m_checkChannelInfo is cleared, and leaves it false.
    /// </summary>
    public IEnumerator StartCoroutineSetChannelInfo()
    {
        CmdChannelInfo();

        while (this.m_checkChannelInfo == true)
        {
            yield return null;
        }
        this.m_checkChannelInfo = false;
        yield return null;
    }

    //매칭 동의 팝업
    public void CreateMatchingConsent(eMatchingDungeonType eType)
    {
        // Only the transcendent and occupation types are handled; any other type does nothing. The
        // transcendent popup shows the party inviter and invite stage level, and the occupation
        // popup shows the occupation inviter with a level of 0.
        switch (eType)
        {
            case eMatchingDungeonType.eTranscendentMatching:
                // If the unit already exists it is reused with new content. Otherwise it is made
                // visible first so that GetUIUnit can return it.
                if (EodUIManager.Get.ExistUIUnit("MatchingConsent") == true)
                {
                    EodUIMatchingConsent pMatchingConsent = EodUIManager.Get.GetUIUnit("MatchingConsent") as EodUIMatchingConsent;
                    if (pMatchingConsent != null)
                    {
                        pMatchingConsent.SetEodUIMatchingConsent(EodPartyClientManager.Get.InviterName, EodPartyClientManager.Get.InviteStageLevel, eMatchingDungeonType.eTranscendentMatching);
                    }
                }
                else
                {
                    EodUIManager.Get.SetVisible("MatchingConsent", true);

                    EodUIMatchingConsent pMatchingConsent = EodUIManager.Get.GetUIUnit("MatchingConsent") as EodUIMatchingConsent;
                    if (pMatchingConsent != null)
                    {
                        pMatchingConsent.SetEodUIMatchingConsent(EodPartyClientManager.Get.InviterName, EodPartyClientManager.Get.InviteStageLevel, eMatchingDungeonType.eTranscendentMatching);
                    }
                }

                break;
            case eMatchingDungeonType.eOccupationMatching:
                if (EodUIManager.Get.ExistUIUnit("MatchingConsent") == true)
                {
                    EodUIMatchingConsent pMatchingConsent = EodUIManager.Get.GetUIUnit("MatchingConsent") as EodUIMatchingConsent;
                    if (pMatchingConsent != null)
                    {
                        pMatchingConsent.SetEodUIMatchingConsent(EodOccupationManager.Get.InviterName, 0, eMatchingDungeonType.eOccupationMatching);
                    }
                }
                else
                {
                    EodUIManager.Get.SetVisible("MatchingConsent", true);

                    EodUIMatchingConsent pMatchingConsent = EodUIManager.Get.GetUIUnit("MatchingConsent") as EodUIMatchingConsent;
                    if (pMatchingConsent != null)
                    {
                        pMatchingConsent.SetEodUIMatchingConsent(EodOccupationManager.Get.InviterName, 0, eMatchingDungeonType.eOccupationMatching);
                    }
                }

                break;
        }
    }

    #region ChatMastrtPing
    /// <summary>
    /// Copies the configured master address into the client, arms the two-second master ping in
    /// Update, and starts a coroutine that pings at once and waits for the reply flag.
    /// </summary>
    public void SetChatMasterPing()
    {
        CmdUSetChatMaster();

        // Cleared before the wait; a true value left over from before would end the coroutine's
        // loop on its first check.
        m_checkChatMasterPing = false;
        m_checkChatMasterPingOverTime = true;

        StartCoroutine("StartChatMasterPing");
    }
    IEnumerator StartChatMasterPing()
    {
        // The waiting UI is requested again on every polled frame as well as before the first
        // ping, so it stays up until m_checkChatMasterPing becomes true.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        CmdUPingChatMaster();
        while (m_checkChatMasterPing == false)
        {
            EodUIManager.Get.CreateWaitingUI(true, true, true);
            yield return false;
        }
        // Resets the success flag, the repeat flag and its timer together, so the next
        // SetChatMasterPing starts from a clean state.
        m_checkChatMasterPing = false;
        m_checkChatMasterPingOverTime = false;
        m_nowChatMasterPingOverTime = 0;

        yield return true;
    }
    #endregion

    #region GuildMembership
    /// <summary>
    /// Marks the guild state check in the data manager and arms the two-second guild resend in
    /// Update. The coroutine then sends the first join at once.
    /// </summary>
    public void SetGuildMembershipInfo()
    {
        EodDataManager.Get.CheckGuildState = true;
        m_checkGuildMembership = true;
        m_checkGuildMembershipSuccess = true;
        m_nowGuildMembershipOverTime = 0;
        m_nowGuildMembershipCount = 0;
        StartCoroutine("StartGuildMembershipInfo");
    }
    /// <summary>
    /// Ends only when m_checkGuildMembershipSuccess is cleared. It then undoes everything
    /// SetGuildMembershipInfo set, including the data manager's CheckGuildState.
    /// </summary>
    IEnumerator StartGuildMembershipInfo()
    {
        SetCompleteSelectPlayerCharacter();

        while (m_checkGuildMembershipSuccess == true)
        {
            yield return false;
        }
        EodDataManager.Get.CheckGuildState = false;
        m_checkGuildMembership = false;
        m_checkGuildMembershipSuccess = false;
        m_nowGuildMembershipOverTime = 0;
        m_nowGuildMembershipCount = 0;
        yield return true;
    }
    #endregion

    #region CompleteSelectPlayerCharacter
    /// <summary>
    /// Builds the join payload from the selected character. Only equipped items and avatars are
    /// copied, the result is serialized, and the join is sent with a position scaled by 100.
    /// Nothing is sent when the character info is missing or the scene has no own entity.
    /// </summary>
    public void SetCompleteSelectPlayerCharacter()
    {
        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            PelveBex.EvilOfDarkness.Data.CharacterItemData pCharacterItemData = new PelveBex.EvilOfDarkness.Data.CharacterItemData();

            pCharacterItemData.CharacterGeneralTypeCode = characterInfo.GeneralTypeCode;
            // Level and guardian level are cast to int for the payload fields.
            pCharacterItemData.m_nLevel = (int)characterInfo.Level;
            pCharacterItemData.m_nGuardianLevel = (int)characterInfo.GuardianLevel;
            pCharacterItemData.m_strTitle = characterInfo.Title;
            pCharacterItemData.m_nTitleColor = (int)characterInfo.TitleColorType;
            
            //장착
            foreach (PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo in characterInfo.ItemRack)
            {
                // Unequipped entries are skipped, so the payload carries only what is worn.
                if (itemInfo.IsEquipCheck == false)
                {
                    continue;
                }

                PelveBex.EvilOfDarkness.Data.CharacterDataInfo pCharacterDataInfo = new PelveBex.EvilOfDarkness.Data.CharacterDataInfo();

                pCharacterDataInfo.GeneralTypeCode = (int)itemInfo.GeneralTypeCode;
                pCharacterDataInfo.EquipType = itemInfo.EquipType;
                pCharacterDataInfo.ItemGrade = itemInfo.ItemGrade;
                pCharacterDataInfo.IsEquipCheck = itemInfo.IsEquipCheck;

                pCharacterItemData.ItemRack.Add(pCharacterDataInfo);
            }

            foreach (PelveBex.EvilOfDarkness.Data.AvatarInfo pAvatarInfo in characterInfo.AvatarRack)
            {
                if (pAvatarInfo.IsEquipCheck == false)
                {
                    continue;
                }

                PelveBex.EvilOfDarkness.Data.CharacterDataInfo pCharacterDataInfo = new PelveBex.EvilOfDarkness.Data.CharacterDataInfo();

                pCharacterDataInfo.GeneralTypeCode = pAvatarInfo.GeneralTypeCode;
                pCharacterDataInfo.EquipType = pAvatarInfo.EquipType;
                // Avatars always carry the normal grade, whatever their own data holds.
                pCharacterDataInfo.ItemGrade = PelveBex.EvilOfDarkness.Define.Item.eGrade.eNormal;
                pCharacterDataInfo.IsEquipCheck = pAvatarInfo.IsEquipCheck;

                pCharacterItemData.AvatarRack.Add(pCharacterDataInfo);
            }

            //로비
            pCharacterItemData.m_userState = 2;

            //플레이어 정보
            byte[] data = EodNetworkManager.Get.Serialize(pCharacterItemData, false);
            // Serialization happens before this check, so its work is discarded when there is no
            // own entity.
            var character = EodSceneManager.Get.CurrentScene.GetMyEntity();
            if (character != null)
            {
                // Coordinates become fixed-point hundredths. The int cast truncates toward zero,
                // so x = 12.345 gives 1234 and x = -0.505 gives -50.
                var posX = (int)(character.Position.x * 100);
                var posY = (int)(character.Position.y * 100);
                var posZ = (int)(character.Position.z * 100);

                // Joins m_nowConnecktingChannel with the nickname and guild name from the data
                // manager. The channel is -1 right after Initialize.
                CmdUJoinChannel(this.m_nowConnecktingChannel, EodDataManager.Get.Nickname, data, posX, posY, posZ, EodDataManager.Get.m_GuildName);
            }
        }
    }
    #endregion

    #region SetReStartChatSerJoin
    /// <summary>
    /// Resets the join flags so that the next connection flow waits again. The character-select
    /// flag is cleared only in single normal mode, or when the party manager reports a replay
    /// rejoin; otherwise it keeps its value.
    /// </summary>
    public void SetReStartChatSerJoin()
    {
        m_checkChatServerList = false;
        if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eSingle_Normal)
        {
            m_checkCompleteSelectPlayerCharacter = false;
        }
        else if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
        {
            m_checkCompleteSelectPlayerCharacter = false;
        }
        m_checkChatMasterPing = false;
        m_checkCreateLobbyCharacter = false;
        m_checkChatServerJoinSuccess = false;
        // The channel ping accumulator restarts, so the first ping after a rejoin comes a full
        // interval later.
        m_nowCyclicalPingTiem = 0;
    }
    #endregion

    #region Chatting

    /// <summary>
    /// Refreshes the channel-change popup inside the Chatting unit, if that unit exists.
    /// </summary>
    public void SetChattingChannelInfo()
    {
        var pUIChatting = EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting;
        if (pUIChatting != null)
        { 
           pUIChatting.m_channelChagePopup.SetChattingServerChannelInfo();
        }
    }

    /// <summary>
    /// Sends a move with values scaled by 100. A yaw of 90.5 degrees becomes 9050 and a speed of
    /// 3.25 per second becomes 325. Attack speed and action code are sent as 0, and nIndex defaults
    /// to 0.
    /// </summary>
    public void SetCharacterMove(int nIndex = 0)
    {
        var character = EodSceneManager.Get.CurrentScene.GetMyEntity();
        if (character != null)
        {
            var posX = (int)(character.Position.x * 100);
            var posY = (int)(character.Position.y * 100);
            var posZ = (int)(character.Position.z * 100);
            var dir = character.Rotation.eulerAngles.y;
            var direct = (int)(dir * 100);
            var speed = (int)(character.GetCombateAblility().MoveSpeedPerSec * 100);

            CmdUUserMove(posX, posY, posZ, direct, speed, 0, 0, nIndex);
        }
    }

    /// <summary>
    /// An action uses a movement speed of -1. Attack speed is AttackRatio times TimeCtrlSpeed,
    /// scaled by 100, so 1.2 × 1.0 gives 120. The skill code goes into the action slot.
    /// </summary>
    public void SetCharacterAct(int nIndex, int nSkillCode)
    {
        var character = EodSceneManager.Get.CurrentScene.GetMyEntity();
        if (character != null)
        {
            var posX = (int)(character.Position.x * 100);
            var posY = (int)(character.Position.y * 100);
            var posZ = (int)(character.Position.z * 100);
            var dir = character.Rotation.eulerAngles.y;
            var direct = (int)(dir * 100);
            var atkSpeed = character.GetCombateAblility().AttackRatio * character.GetCombateAblility().TimeCtrlSpeed;
            var atkspeed = (int)(atkSpeed * 100);
            int speed = -1;

            CmdUUserMove(posX, posY, posZ, direct, speed, atkspeed, nSkillCode, nIndex);
        }
    }

    //초대 대상 유저 상태 갱신
    public void SetMatchingUserLobbyState(ChatUserState userState)
    {
        // The town type set through PartyInviteTownType picks the popup. Other town types, or a
        // popup that does not exist, leave the state unapplied.
        switch (PartyInviteTownType)
        {
            case eTownTypeCode.eTranscendentDungeon:
                if (EodUIManager.Get.ExistUIUnit("TranscendencePartyInvitePopup") == true)
                {
                    EodUITranscendencePartyInvitePopup pInfo = EodUIManager.Get.GetUIUnit("TranscendencePartyInvitePopup") as EodUITranscendencePartyInvitePopup;
                    if (pInfo != null)
                    {
                        pInfo.SetUserLobbyState(userState.mNick, userState.mState);
                    }
                }
                break;
            case eTownTypeCode.eChallengeDungeon:
                if (EodUIManager.Get.ExistUIUnit("OccupationPartyInvitePopup") == true)
                {
                    EodUIOccupationPartyInvitePopup pInfo = EodUIManager.Get.GetUIUnit("OccupationPartyInvitePopup") as EodUIOccupationPartyInvitePopup;
                    if (pInfo != null)
                    {
                        pInfo.SetUserLobbyState(userState.mNick, userState.mState);
                    }
                }
                break;
            case eTownTypeCode.eGuild:
                if (EodUIManager.Get.ExistUIUnit("Guild") == true)
                {
                    EodUIGuild pInfo = EodUIManager.Get.GetUIUnit("Guild") as EodUIGuild;
                    if (pInfo != null)
                    {
                        pInfo.SetUserLobbyState(userState.mNick, userState.mState);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Builds a localized broadcast from the item table and the current text language. The nickname
    /// is wrapped in angle brackets and left empty when no character is selected, and the grade
    /// string is the grade colour code followed by the grade. Nothing is sent for a null item or an
    /// item missing from the table.
    /// </summary>
    public void SetNoticeMessageInfo(PelveBex.EvilOfDarkness.Data.ItemInfo pItemInfo, string strStageName)
    {
        string strMsg = string.Empty;
        string strNickName = string.Empty;
        string strItemColor = string.Empty;
        string strItemGrade = string.Empty;
        string strItemName = string.Empty;

        if (pItemInfo != null)
        {
            PelveBex.EvilOfDarkness.GameDatascript.Item pItem = EodGameDatascriptManager.Get.ItemTable.GetData((int)pItemInfo.GeneralTypeCode);
            if (pItem != null)
            {                
                var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                if (characterInfo != null)
                {
                    strNickName = "<" + characterInfo.Name + ">";
                }
                
                strItemColor = EodDataManager.Get.GetItemGradeColorHashCode(pItem.itemGrade);
                strItemGrade = strItemColor + pItem.itemGrade;

                strItemName = string.Format("{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pItem.nameTextKey));

                // The template's four placeholders take, in order, the nickname, the coloured
                // grade, the item name and the stage name.
                strMsg = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(343/*텍스트ID*/), strNickName, strItemGrade, strItemName, strStageName);

                // Sent on the current channel through CmdSendNotifyMsg, so the developer mute
                // option also suppresses it.
                CmdSendNotifyMsg(this.m_nowConnecktingChannel, strMsg, 3, 1, 1, 1, 1, 2, 3, 1);
            }
        }
    }

    /// <summary>
    /// Runs before every channel ping, through CmdUPingChatServer. It moves the ping script from
    /// connecting to sending.
    /// </summary>
    public void SetChattinMasterPingState()
    {
        if (m_chattingMasterPingScript != null)
        {
            m_chattingMasterPingScript.m_checkConnectingMasterPing = false;
            m_chattingMasterPingScript.m_checkSendChattingMasterPing = true;
        }
    }

    /// <summary>
    /// Turns on the periodic channel ping in Update and puts the ping script back into its
    /// connecting state with a zero timer. The scene's lobby ping and channel join states are
    /// switched off first.
    /// </summary>
    public void SetChattingMasterPingInitialize()
    {
        EodSceneManager.Get.CurrentScene.CheckLobbyScenePingState(false);
        EodSceneManager.Get.CurrentScene.SetCheckChannelJointState(false);
        EodChatServerManager.Get.m_checkUpdateChannelServerJoin = true;
        m_chattingMasterPingScript.m_checkConnectingMasterPing = true;
        m_chattingMasterPingScript.m_checkSendChattingMasterPing = false;
        m_chattingMasterPingScript.m_checkMasterPingSuccess = false;
        m_chattingMasterPingScript.m_nowSendChattingMasterPingTime = 0;
    }

    /// <summary>
    /// Only turns the description on, and only for channels above 0; this method never hides it.
    /// </summary>
    public void SetChannelNomberDesc()
    {
        if (m_nowConnecktingChannel > 0)
        {
            var pUICharMiniInfo = EodUIManager.Get.GetUIUnit("CharacterMiniInfo") as EodUICharMiniInfo;
            if (pUICharMiniInfo != null)
            {
                pUICharMiniInfo.ActiveChannelDesc(true);
            }
        }
    }

    /// <summary>
    /// Shows an OK system message and puts the state manager into the OK-message state. Pressing OK
    /// quits the application. Nothing happens if the selected character has no info.
    /// </summary>
    public void SetUserBlock(RP_SC_SYSTEM_BLOCK_USER pRp)
    {

        var characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(414), OnMessageUserBlockOk, null, null);
        }
    }

    public void OnMessageUserBlockOk()
    {
        EodGameManager.Get.QuitApplication();
    }
    #endregion

    #region Etc


    /// <summary>
    /// 채팅 서버 나가는 함수
    /// </summary>
    public void OutStateChatServer()
    {
        // The current client is ended before Initialize replaces it with a new one, which is then
        // also ended and set to null here. Later Cmd calls that check for null become no-ops until
        // CmdSetStateServer creates a client again.
        if (m_chatClient != null)
        {
            m_chatClient.End();
        }
        Initialize();

        m_chatServerInfoList.Clear();
        if (m_chatClient != null)
        {
            m_chatClient.End();
            m_chatClient = null;
        }
    }

    /// <summary>
    /// Records a message sent locally. Type 0 goes to the total list, type 1 to both the total and
    /// whisper lists, type 3 only to the guild list, and type 2 to no list. Every type is still
    /// forwarded to the open chat views.
    /// </summary>
    public void AddMyChattingInfo(CChattingMsgInfo pMsg)
    {
        switch (pMsg.chattingType)
        {
            //0 : 전체채팅
            case 0:
                m_chattingTotalMsgList.Add(pMsg);
                if (m_chattingTotalMsgList.Count > 20)
                {
                    m_chattingTotalMsgList.RemoveAt(0);
                }
                break;
                
            //1 : 귓속말채팅
            case 1:
                m_chattingTotalMsgList.Add(pMsg);
                if (m_chattingTotalMsgList.Count > 20)
                {
                    m_chattingTotalMsgList.RemoveAt(0);
                }
                
                m_chattingWhisperMsgList.Add(pMsg);
                if (m_chattingWhisperMsgList.Count > 20)
                {
                    m_chattingWhisperMsgList.RemoveAt(0);
                }
                break;
                
            case 2:
                break;

            //3 : 길드채팅
            case 3:
                m_chattingGuildMsgList.Add(pMsg);
                if (m_chattingGuildMsgList.Count > 30)
                {
                    m_chattingGuildMsgList.RemoveAt(0);
                }
                break;
        }

        // Unlike the Receive methods, a closed view gets no mini-message here.
        var pUIChatting = EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting;
        if (pUIChatting != null)
        {
            if (pUIChatting.m_chectChattingState)
            {
                pUIChatting.SetAddChattingInfo(pMsg);
            }
        }
        var pInGameUIChatting = EodUIManager.Get.GetUIUnit("InGameChatting") as EodUIInGameChatting;
        if (pInGameUIChatting != null)
        {
            if (pInGameUIChatting.m_checkChattingOpenState)
            {
                pInGameUIChatting.SetAddChattingInfo(pMsg);
            }
        }
    }

    /// <summary>
    /// Walks the list with a running index and returns mFirstChannelNo of the first server whose
    /// value equals its index. For first numbers [5, 1], index 0 does not match 5, index 1 matches
    /// 1, and the result is 1. An empty list, or no match, gives 1.
    /// </summary>
    public int GetChatServerChannelStartNumber()
    {
        int nChannelNumber = 1;
        int nServerCount = 0;
        foreach (ChatServerInfo pInfo in m_chatServerInfoList)
        {
            if (nServerCount == pInfo.mFirstChannelNo)
            { 
                nChannelNumber = pInfo.mFirstChannelNo;
                break;
            }
            nServerCount++;
        }
        return nChannelNumber;
    }

    /// <summary>
    /// Returns the largest mLastChannelNo. An empty list, or only values of 0 or less, gives 0.
    /// </summary>
    public int GetChatServerChannelEndNumber()
    {
        int nChannelNumber = 0;
        foreach (ChatServerInfo pInfo in m_chatServerInfoList)
        {
            if (nChannelNumber < pInfo.mLastChannelNo)
            { 
                nChannelNumber = pInfo.mLastChannelNo;
            }
        }
        return nChannelNumber;
    }

    /// <summary>
    /// Returns a new list of the client's channel users, so callers can change it freely.
    /// m_chatClient is read without a null check, so this needs a live client.
    /// </summary>
    public List<ChatUserInfo> GetChatUserInfo()
    {
        List<ChatUserInfo> pInfo = new List<ChatUserInfo>();

        if (m_chatClient.mChannelUsers != null)
        {
            foreach (KeyValuePair<string, ChatUserInfo> pData in m_chatClient.mChannelUsers)
            {
                pInfo.Add(pData.Value);
            }
        }
        return pInfo;
    }
    #endregion

    #region ReceiveChatting

    /// <summary>
    /// Incoming channel chat is stored as type 0 in the total list. It goes to the full view when
    /// the chat is open, otherwise to the mini view. A speech bubble is added only in the Lobby
    /// state, and the lobby chat indicator refreshes only while the chat is neither open nor
    /// closing.
    /// </summary>
    public void ReceiveTotalChatting(RP_SC_CHANNEL_CHAT rp)
    {
        CChattingMsgInfo pMsg = new CChattingMsgInfo();
        pMsg.strSender = rp.mSender;
        pMsg.strMsg = rp.mMsg;
        pMsg.strOpt = rp.mOpt;
        pMsg.chattingType = 0;
        pMsg.sendType = 1;
        pMsg.errorCode = rp.mErrCode;

        m_chattingTotalMsgList.Add(pMsg);
        if (m_chattingTotalMsgList.Count > 20)
        {
            m_chattingTotalMsgList.RemoveAt(0);
        }

        var pUIChatting = EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting;
        if (pUIChatting != null)
        {
            if (pUIChatting.m_chectChattingState)
            {
                pUIChatting.SetAddChattingInfo(pMsg);
            }
            else
            {
                pUIChatting.SetMiniChattingMessageInfo(pMsg);
            }

            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            { 
                pUIChatting.SetSpeechBubble(eChattingType.eTotal, pMsg.strSender, pMsg.strMsg);
            }
           
            //로비의 채팅 팝업 갱신        
            if (pUIChatting.m_chectChattingState == false &&
            pUIChatting.m_checkChattingCloseState == false)
            {
                var pLobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                if (pLobbyUI != null)
                {
                    pLobbyUI.UpdateChattingState();
                }
            }
        }

        var pInGameUIChatting = EodUIManager.Get.GetUIUnit("InGameChatting") as EodUIInGameChatting;
        if (pInGameUIChatting != null)
        {
            if (pInGameUIChatting.m_checkChattingOpenState)
            {
                pInGameUIChatting.SetAddChattingInfo(pMsg);
            }
            else
            {
                pInGameUIChatting.SetMiniChattingMessageInfo(pMsg);
            }
        }
    }

    /// <summary>
    /// Whispers go into both the total and whisper lists. The lobby indicator refreshes whatever
    /// state the chat view is in.
    /// </summary>
    public void ReceiveWhisperChatting(RP_SC_WHISPER rp)
    {
        CChattingMsgInfo pMsg = new CChattingMsgInfo();
        pMsg.strSender = rp.mSender;
        pMsg.strMsg = rp.mMsg;
        pMsg.strOpt = rp.mOpt;
        pMsg.chattingType = 1;
        pMsg.sendType = 1;
        pMsg.errorCode = rp.mErrCode;

        m_chattingTotalMsgList.Add(pMsg);
        if (m_chattingTotalMsgList.Count > 20)
        {
            m_chattingTotalMsgList.RemoveAt(0);
        }

        m_chattingWhisperMsgList.Add(pMsg);
        if (m_chattingWhisperMsgList.Count > 20)
        {
            m_chattingWhisperMsgList.RemoveAt(0);
        }

        var pUIChatting = EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting;
        if (pUIChatting != null)
        {
            if (pUIChatting.m_chectChattingState)
            {
                pUIChatting.SetAddChattingInfo(pMsg);
            }
            else
            {
                pUIChatting.SetMiniChattingMessageInfo(pMsg);
            }
        }

        var pUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (pUILobby != null)
        {
            pUILobby.UpdateChattingState();
        }

        var pInGameUIChatting = EodUIManager.Get.GetUIUnit("InGameChatting") as EodUIInGameChatting;
        if (pInGameUIChatting != null)
        {
            if (pInGameUIChatting.m_checkChattingOpenState)
            {
                pInGameUIChatting.SetAddChattingInfo(pMsg);
            }
            else
            {
                pInGameUIChatting.SetMiniChattingMessageInfo(pMsg);
            }
        }
    }

    /// <summary>
    /// Guild messages take the sender from mNick and set no option string. They go into the total
    /// list, capped at 20, and the guild list, capped at 30.
    /// </summary>
    public void ReceiveGuildChatting(RP_SC_GUILD_CHAT rp)
    {
        CChattingMsgInfo pMsg = new CChattingMsgInfo();
        pMsg.strSender = rp.mNick;
        pMsg.strMsg = rp.mMsg;
        pMsg.chattingType = 3;
        pMsg.sendType = 1;
        pMsg.errorCode = rp.mErrCode;

        m_chattingTotalMsgList.Add(pMsg);
        if (m_chattingTotalMsgList.Count > 20)
        {
            m_chattingTotalMsgList.RemoveAt(0);
        }

        m_chattingGuildMsgList.Add(pMsg);
        if (m_chattingGuildMsgList.Count > 30)
        {
            m_chattingGuildMsgList.RemoveAt(0);
        }

        var pUIChatting = EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting;
        if (pUIChatting != null)
        {
            if (pUIChatting.m_chectChattingState)
            {
                pUIChatting.SetAddChattingInfo(pMsg);
            }
            else
            {
                pUIChatting.SetMiniChattingMessageInfo(pMsg);
            }
        }

        var pUILobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (pUILobby != null)
        {
            pUILobby.UpdateChattingState();
        }

        var pInGameUIChatting = EodUIManager.Get.GetUIUnit("InGameChatting") as EodUIInGameChatting;
        if (pInGameUIChatting != null)
        {
            if (pInGameUIChatting.m_checkChattingOpenState)
            {
                pInGameUIChatting.SetAddChattingInfo(pMsg);
            }
            else
            {
                pInGameUIChatting.SetMiniChattingMessageInfo(pMsg);
            }
        }
    }

    /// <summary>
    /// The type comes from the caller, but the message is stored only in the total list, whatever
    /// that type is.
    /// </summary>
    public void ReceiveRankingUserTotalChatting(RP_SC_CHANNEL_CHAT rp, int nType)
    {
        CChattingMsgInfo pMsg = new CChattingMsgInfo();
        pMsg.strSender = rp.mSender;
        pMsg.strMsg = rp.mMsg;
        pMsg.strOpt = rp.mOpt;
        pMsg.chattingType = nType;
        pMsg.sendType = 1;
        pMsg.errorCode = rp.mErrCode;

        m_chattingTotalMsgList.Add(pMsg);
        if (m_chattingTotalMsgList.Count > 20)
        {
            m_chattingTotalMsgList.RemoveAt(0);
        }

        var pUIChatting = EodUIManager.Get.GetUIUnit("Chatting") as EodUIChatting;
        if (pUIChatting != null)
        {
            if (pUIChatting.m_chectChattingState)
            {
                pUIChatting.SetAddChattingInfo(pMsg);
            }
            else
            {
                pUIChatting.SetMiniChattingMessageInfo(pMsg);
            }
            
            //로비의 채팅 팝업 갱신
            if (pUIChatting.m_chectChattingState == false &&
            pUIChatting.m_checkChattingCloseState == false)
            {
                var pLobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
                if (pLobbyUI != null)
                {
                    pLobbyUI.UpdateChattingState();
                }
            }
        }

        var pInGameUIChatting = EodUIManager.Get.GetUIUnit("InGameChatting") as EodUIInGameChatting;
        if (pInGameUIChatting != null)
        {
            if (pInGameUIChatting.m_checkChattingOpenState)
            {
                pInGameUIChatting.SetAddChattingInfo(pMsg);
            }
            else
            {
                pInGameUIChatting.SetMiniChattingMessageInfo(pMsg);
            }
        }
    }
    #endregion

    #region System/Notify Message 받음
    /// <summary>
    /// Runs only when a NoticeMassage unit exists, and then asks GenerateUIUnit for it with a null
    /// argument.
    /// </summary>
    public void ReceiveSystemMsg(RP_SC_SYSTEM_MSG pRp)
    {

        if (EodUIManager.Get.ExistUIUnit("NoticeMassage") == true)
        {
            var pNoticeMassage = EodUIManager.Get.GenerateUIUnit("NoticeMassage", null) as EodUINoticeMassage;

            if (pNoticeMassage != null)
            {
                pNoticeMassage.SetSystemMassgeInfo(pRp);
            }
        }
    }

    public void ReceiveNoticeMsg(RP_SC_NOTIFY_MSG pRp)
    {
        if (EodUIManager.Get.ExistUIUnit("NoticeMassage") == true)
        {
            var pNoticeMassage = EodUIManager.Get.GenerateUIUnit("NoticeMassage", null) as EodUINoticeMassage;

            if (pNoticeMassage != null)
            {
                pNoticeMassage.SetNoticeMassgeInfo(pRp);
            }
        }
    }

    #endregion

    #region WebData
    /// <summary>
    /// Creates the client if OutStateChatServer removed it, then picks the state server by build
    /// type. Development uses entry 0 and QA uses entry 1. All three publish types share entry 2.
    /// Any other type leaves the address unchanged.
    /// </summary>
    public void CmdSetStateServer()
    {
        if (m_chatClient == null)
        {
            m_chatClient = new EodChatServer.ExChatClient();
        }

        switch (EodGameManager.Get.DataDownLoadAddressType)
        {
            //로컬 서버
            case eDataDownLoadAddressType.Development:
                m_chatClient.mStateServerIP = m_mainServerInfoList[0].m_serServerIP;
                m_chatClient.mStateServerPort = m_mainServerInfoList[0].m_ServerPort;
                break;
            //QA 서버
            case eDataDownLoadAddressType.QA:
                m_chatClient.mStateServerIP = m_mainServerInfoList[1].m_serServerIP;
                m_chatClient.mStateServerPort = m_mainServerInfoList[1].m_ServerPort;

                break;
            //원스토어 서버
            case eDataDownLoadAddressType.Publish_Onestore:
                m_chatClient.mStateServerIP = m_mainServerInfoList[2].m_serServerIP;
                m_chatClient.mStateServerPort = m_mainServerInfoList[2].m_ServerPort;
                break;
            //구글 서버
            case eDataDownLoadAddressType.Publish_Google:
                m_chatClient.mStateServerIP = m_mainServerInfoList[2].m_serServerIP;
                m_chatClient.mStateServerPort = m_mainServerInfoList[2].m_ServerPort;
                break;
            //IOS 서버
            case eDataDownLoadAddressType.Publish_IOS:
                m_chatClient.mStateServerIP = m_mainServerInfoList[2].m_serServerIP;
                m_chatClient.mStateServerPort = m_mainServerInfoList[2].m_ServerPort;
                break;
        }
    }

    /// <summary>
    /// Copies the names into a LinkedList in the same order, because the client request takes that
    /// type.
    /// </summary>
    public void CmdServerState(List<string> pServerNameList)
    {
        LinkedList<string> pLinkedList = new LinkedList<string>();

        for (int i = 0; i < pServerNameList.Count; ++i)
        {
            pLinkedList.AddLast(pServerNameList[i]);
        }

        if (m_chatClient != null)
        {
            m_chatClient.RqServerState(pLinkedList);
        }
    }

    /// <summary>
    /// Writes to m_chatClient without a null check, so it needs a live client.
    /// </summary>
    public void CmdUSetChatMaster()
    {
        m_chatClient.mChatMasterIP = m_strServerNumber;
        m_chatClient.mChatMasterPort = m_portNumber;
    }

    /// <summary>
    /// args[0] is not read. args[1] is the IP and args[2] the port, and Convert.ToInt32 throws on
    /// non-numeric text. Every server added here covers channels 1 to 1000 and is appended after
    /// the existing ones.
    /// </summary>
    private void CmdSetChatServer(string[] args)
    {
        WelraRel.ChatServerInfo info = new WelraRel.ChatServerInfo();
        info.mIP = args[1];
        info.mPort = System.Convert.ToInt32(args[2]);
        info.mFirstChannelNo = 1;
        info.mLastChannelNo = 1000;

        if (m_chatClient != null)
        {
            m_chatClient.mChatServers.AddLast(info);
        }
    }

    public void CmdUPingChatMaster()
    {
        if (m_chatClient != null)
        {
            m_chatClient.RqPingChatMaster();
        }
    }

    public void CmdUChatServerList()
    {
        if (m_chatClient != null)
        {
            m_chatClient.RqChatServerList();
        }
    }

    public void CmdUChannelInfo()
    {
        if (m_chatClient != null)
        {
            m_chatClient.RqChannelInfo();
        }
    }

    /// <summary>
    /// Switches the ping script's state before every ping, so the ping script sees each ping Update
    /// sends.
    /// </summary>
    public void CmdUPingChatServer(int nChannel)
    {
        SetChattinMasterPingState();

        int nNowChannel = nChannel;
        if (m_chatClient != null)
        {
            m_chatClient.RqPingChatServer(nNowChannel);
        }
    }

    /// <summary>
    /// Ends the current connection before asking to join. RqJoinChannel is then called outside the
    /// null check, so a client must exist.
    /// </summary>
    public void CmdUJoinChannel(int nChannel, string nNickName, byte[] data, int nX, int nY, int nZ, string guild)
    {
        if (m_chatClient != null)
        {
            m_chatClient.End();
        }
        int nNowChannel = nChannel;
        m_chatClient.RqJoinChannel(nNowChannel, nNickName, data, nX, nY, nZ, guild);
    }

    public void CmdEndChannel()
    {
        if (m_chatClient != null)
        {
            m_chatClient.End();
        }
    }

    /// <summary>
    /// Resets the join flags before the leave request, so the next connection flow waits from the
    /// start.
    /// </summary>
    public void CmdULeaveChannel()
    {
        EodChatServerManager.Get.SetReStartChatSerJoin();

        if (m_chatClient != null)
        {
            m_chatClient.RqLeaveChannel();
        }
    }

    public void CmdUChannelChat(string strValue)
    {
        if (m_chatClient != null)
        {
            m_chatClient.RqChannelChat(strValue);
        }
    }

    /// <summary>
    /// args[0] is not read; the array needs at least three entries.
    /// </summary>
    public void CmdUWhisperChat(string[] args)
    {
        if (m_chatClient != null)
        {
            m_chatClient.RqWhisperChat(args[1], args[2]);
        }
    }

    /// <summary>
    /// For each known chat server, builds a packet with code 11021 in a 100000-byte buffer and
    /// opens a connection with Begin. The packet is sent only when Begin returns true. The client
    /// is read without a null check.
    /// </summary>
    public void CmdChannelInfo()
    {
        foreach (ChatServerInfo pInfo in m_chatClient.mChatServers)
        {
            byte[] pInputData = new byte[100000];	
            EodNet.Packet pInputPacket = new EodNet.Packet();
            pInputPacket.SetWritePacket(ref pInputData, 11021);
            pInputPacket.writeFlush();
            byte[] data = pInputPacket.GetWriteData();

            if (m_chatClient.Begin(pInfo.mIP, pInfo.mPort) == true)
            {
                m_chatClient.Send(ref data);
            }
        }
    }

	/// <summary>
	/// Pages hold 100 channels each. nNumber 3 gives the range 201 to 300, and nNumber 1 gives 1 to
	/// 100.
	/// </summary>
	public void CmdNowChannelInfo(int nNumber)
    {
        int nStart = nNumber * 100 - 99;
        int nMax = nNumber * 100;
        List<ChannelInfo> pChannelInfoList = new List<ChannelInfo>();

        foreach (ChannelInfo pInfo in m_chatClient.mChannels.Values)
        {
            if (pInfo.mChannelNo >= nStart && pInfo.mChannelNo <= nMax)
            {
                pChannelInfoList.Add(pInfo);
            }
        }
    }

    /// <summary>
    /// The arguments are reordered for the client: index goes right after speed, then attack speed,
    /// then action code.
    /// </summary>
    private void CmdUUserMove(int x, int y, int z, int direct, int speed, int atkspeed, int actcode,int index)
    {
        m_chatClient.RqUserMove(x, y, z, direct, speed, index, atkspeed, actcode);
    }

    /// <summary>
    /// Sends the UTF-8 bytes of args[1]; args[0] is not read.
    /// </summary>
    public void CmdUChannelData(string[] args)
    {
        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(args[1]);
        m_chatClient.RqChannelData(byteArray);
    }

    private void CmdUUserData(string[] args)
    {
        byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(args[1]);
        m_chatClient.RqUserData(byteArray);
    }

    /// <summary>
    /// Called by SetPartyInvite, which collects the party server address, number, stage and auth
    /// key.
    /// </summary>
    private void CmdUPartyInvite(string party_server_ip, int party_server_port, int party_no, int party_step, int auth_key, string nick, string invite_nick, int nGoup)
    {       
        if (m_chatClient != null)
        {
            m_chatClient.RqPartyInvite(party_server_ip, party_server_port, party_no, party_step, auth_key, nick, invite_nick, nGoup);
        }
    }

    private void CmdOccupationInvite(string occupation_server_ip, int occupation_server_port, int occupation_team_no, int  ocuupation_teamType, string nick, string invite_nick)
    {
        if (m_chatClient != null)
        {
            m_chatClient.RqOccupationInvite(occupation_server_ip, occupation_server_port, occupation_team_no, ocuupation_teamType, nick, invite_nick);
        }
    }

    public void CmdSetUserState(int state)
    { 
        if (m_chatClient != null)
        {
            m_chatClient.RqSetUserState(state);
        }
    }

    /// <summary>
    /// Unlike the other string-array Cmd methods, every element, including index 0, is treated as a
    /// nickname.
    /// </summary>
    public void CmdUserState(string strMyNickName, string[] args)
    {
        LinkedList<string> pLinkedList = new LinkedList<string>();

        string nick = string.Empty;
        for (int i = 0; i < args.Length; ++i)
        {
            nick = args[i];
            pLinkedList.AddLast(nick);
        }

        if(m_chatClient != null)
        {
            m_chatClient.RqUserState(strMyNickName, pLinkedList);
        }
    }

    public void CmdGuildChat(string strMsg, string strGuildName)
    {
        if (m_chatClient != null)
        {
            m_chatClient.RqGuildChat(strMsg, strGuildName);
        }
    }

    /// <summary>
    /// Always targets the configured chat master host and port. The optional parameters default to
    /// 1, except scroll_repeat (2) and scroll_keep (3).
    /// </summary>
    public void CmdSendSystemMsg(string msg, int type, int area = 1, int condition = 1, int scroll_direct = 1, int scroll_speed = 1, int scroll_repeat = 2, int scroll_keep = 3, int scroll_term = 1)
    {
        string host = m_strServerNumber;
        int port = m_portNumber;
        if (m_chatClient != null)
        {
            m_chatClient.RqSendSystemMsg(host, port, msg, type, area, condition, scroll_direct, scroll_speed, scroll_repeat, scroll_keep, scroll_term);
        }
    }

    /// <summary>
    /// channel_no moves to the last argument of the client call. The developer mute option drops
    /// the message before the null check.
    /// </summary>
    public void CmdSendNotifyMsg(int channel_no, string msg, int type, int area = 1, int condition = 1, int scroll_direct = 1, int scroll_speed = 1, int scroll_repeat = 2, int scroll_keep = 3, int scroll_term = 1)
    {
        if (EodGameManager.Get.developerTestOption.muteNotify == false)
        {
            if (m_chatClient != null)
            {
                m_chatClient.RqSendNotifyMsg(msg, type, area, condition, scroll_direct, scroll_speed, scroll_repeat, scroll_keep, scroll_term, channel_no);
            }
        }
    }
    #endregion

    /// <summary>
    /// Same steps as OnApplicationQuit. The leave request, which also resets the join flags, goes
    /// out before the connection is ended.
    /// </summary>
    public void SetApplicationQuit()
    {
        CmdULeaveChannel();

        if (m_chatClient != null)
        {
            m_chatClient.End();
        }
    }

    #region System

    /// <summary>
    /// Unity calls this on quit. It leaves the channel and ends the connection while the client
    /// still exists.
    /// </summary>
    void OnApplicationQuit()
    {
        CmdULeaveChannel();

        if (m_chatClient != null)
        {
            m_chatClient.End();
        }
    }

    /// <summary>
    /// Routes a quit message through the same leave-and-end steps as application quit.
    /// </summary>
    private void OnMessageQuit()
    {
        OnApplicationQuit();
    }

    /// <summary>
    /// The stage sent as party_step is the last selected transcendence stage from the data manager,
    /// not a value taken from the party manager.
    /// </summary>
    public void SetPartyInvite(string nick, string invite_nick, int nGroup)
    {
        string party_server_ip        = EodPartyClientManager.Get.GetPartyIP();
        int party_server_port         = EodPartyClientManager.Get.GetPartyPort();
        int party_no                  = EodPartyClientManager.Get.GetPartyNumber();
        int party_step                = EodDataManager.Get.m_LastSelectTranscendenceStage;
        int auth_key                  = EodPartyClientManager.Get.InviteAuthKey;

        CmdUPartyInvite(party_server_ip, party_server_port, party_no, party_step, auth_key, nick, invite_nick, nGroup);
    }

    /// <summary>
    /// All invite details come from the occupation manager: the server address, the team number of
    /// the created room, and the team type.
    /// </summary>
    public void SetOccupationInvite(string nick, string invite_nick)
    {
        string occuption_server_ip       = EodOccupationManager.Get.GetPartyIP();
        int occupation_server_port       = EodOccupationManager.Get.GetPartyPort();

        int occupation_team_no           = EodOccupationManager.Get.CreateRoomTeamNo;

        int ocuupation_teamType          = EodOccupationManager.Get.TeamType;

        CmdOccupationInvite(occuption_server_ip, occupation_server_port, occupation_team_no, ocuupation_teamType, nick, invite_nick);
    }

    public void SetChannelUserJoin()
    {
        StartCoroutine("RejoinChannelUserJoin");
    }
    /// <summary>
    /// If the server list has already been fetched, the list flag is forced to true, so both this
    /// wait and the one in ReSetStartChannelJoin pass at once. Otherwise it waits for the first
    /// list request.
    /// </summary>
    public IEnumerator RejoinChannelUserJoin()
    {
        if (EodChatServerManager.Get.m_checkFirstChatServerList == false)
        {
            EodChatServerManager.Get.m_checkChatServerList = true;
        }

        EodChatServerManager.Get.m_checkChatServerJoinSuccess = false;

        EodChatServerManager.Get.ReSetStartChannelJoin();

        while (EodChatServerManager.Get.m_checkChatServerList == false)
        {
            yield return null;
        }

        // After the list is ready, the join-related flags and resends are cleared and the periodic
        // channel ping is turned on. A move is then sent so that the channel gets the character's
        // current position.
        EodChatServerManager.Get.m_checkUserStateConnetSuccess = false;
        EodChatServerManager.Get.m_checkChatServerList = false;
        EodChatServerManager.Get.m_checkChatServerListOverTime = false;
        EodChatServerManager.Get.m_checkCreateLobbyCharacter = false;
        EodChatServerManager.Get.m_checkUpdateChannelServerJoin = true;
        EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacter = false;
        EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacterOverTime = false;

        EodChatServerManager.Get.SetCharacterMove();
        yield return null;
    }
    #endregion
}
