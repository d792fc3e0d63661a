using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using WelraRel;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Compress;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;
using Character = PelveBex.EvilOfDarkness.Define.Character;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;

//=======================================================================
public sealed class EodNetReceveManager : MonoBehaviour
{
    private Queue<WelraRel.RPReceveData> m_lstRecevePacket = new Queue<WelraRel.RPReceveData>();
    private Queue<WelraRel.RPPartyReceveData> m_lstPartyRecevePacket = new Queue<WelraRel.RPPartyReceveData>();
    public Queue<WelraRel.RPRankReceveData> m_lstRankRecevePacket = new Queue<WelraRel.RPRankReceveData>();
    public Queue<WelraRel.RPOccupationReceveData> m_lstOccupationRecevePacket = new Queue<WelraRel.RPOccupationReceveData>();

    public static EodNetReceveManager Get
    {
        get
        {
            return EodGameManager.Get.NetReceveManager;
        }
    }

    public void AddRecevePacket(WelraRel.RP_BASE rpPacket, WelraRel.RP_Enum rpEnum)
    {
        WelraRel.RPReceveData rData = new WelraRel.RPReceveData();
        rData.rp_Base = rpPacket;
        rData.rp_Enum = rpEnum;

        lock (m_lstRecevePacket)
        {
            m_lstRecevePacket.Enqueue(rData);
        }
    }
    public void AddPartyRecevePacket(WelraRel.RP_PARTY_BASE rpPacket, WelraRel.RP_PartyEnum rpEnum)
    {
        WelraRel.RPPartyReceveData rData = new WelraRel.RPPartyReceveData();
        rData.rp_Base = rpPacket;
        rData.rp_Enum = rpEnum;

        lock (m_lstPartyRecevePacket)
        {
            m_lstPartyRecevePacket.Enqueue(rData);
        }
    }
    public void AddRankRecevePacket(WelraRel.RP_RANK_BASE rpPacket, WelraRel.RP_RankEnum rpEnum)
    {
        WelraRel.RPRankReceveData rData = new WelraRel.RPRankReceveData();
        rData.rp_Base = rpPacket;
        rData.rp_Enum = rpEnum;

        lock (m_lstRankRecevePacket)
        {
            m_lstRankRecevePacket.Enqueue(rData);
        }
    }
    public void AddOccupationRecevePacket(WelraRel.RP_OCCUPATION_BASE rpPacket, WelraRel.RP_OccupationEnum rpEnum)
    {
        WelraRel.RPOccupationReceveData rData = new WelraRel.RPOccupationReceveData();
        rData.rp_Base = rpPacket;
        rData.rp_Enum = rpEnum;

        lock (m_lstOccupationRecevePacket)
        {
            m_lstOccupationRecevePacket.Enqueue(rData);
        }
    }

    //---------------------------------------------------------------------------
    public void Update()
    {
        Update_ChatReceve();
        Update_PartyReceve();
        Update_RankReceve();
        Update_OccupationReceve();

    }
    //---------------------------------------------------------------------------
    /// <summary>
    /// 메세지 받기 1
    /// </summary>
    public void Update_ChatReceve()
    {
        if (m_lstRecevePacket == null || m_lstRecevePacket.Count <= 0)
            return;

        lock (m_lstRecevePacket)
        {
            while (m_lstRecevePacket.Count > 0)
            {
                WelraRel.RPReceveData rData = m_lstRecevePacket.Dequeue();
                WelraRel.RP_Enum rp_Enum = rData.rp_Enum;
                WelraRel.RP_BASE rp_Base = rData.rp_Base;
                switch (rp_Enum)
                {
                    case WelraRel.RP_Enum.RP_PING:
                        {
                            // 핑
                            EodChatServerManager.Get.SetChattingMasterPingInitialize();
                            EodChatServerManager.Get.m_checkChatMasterPing = true;
                            EodChatServerManager.Get.m_checkChatMasterPingOverTime = false;
                            EodChatServerManager.Get.m_nowChatMasterPingOverTime = 0f;
#if UNITY_EDITOR
                            Debug.Log("<ConnectionState Chatting Ping>");
#endif
                            EodChatServerManager.Get.m_nowUpdatePingTime = 0.0f;
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_CHAT_SERVER_LIST:
                        {
                            // 채팅 서버 리스트.
                            int nIndex = 0;
                            foreach (WelraRel.ChatServerInfo info in (rp_Base as WelraRel.RP_SC_CHAT_SERVER_LIST).mList)
                            {
                                EodChatServerManager.Get.m_chatServerInfoList.Add(info);
                            }

                            EodChatServerManager.Get.m_checkFirstChatServerList = false;
                            EodChatServerManager.Get.m_checkChatServerList = true;
                            EodChatServerManager.Get.m_checkChatServerListOverTime = false;
                            EodChatServerManager.Get.m_nowChatServerListOverTime = 0f;
#if UNITY_EDITOR
                            Debug.Log("<ConnectionState Chatting Server List Receive> - ChatServerListOverTime Request");
#endif
                            if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                            {
                                EodStateManager.Get.InitTranscendenceMultyRejoin();
                                EodPartyClientManager.Get.SendNetRequestPartyManagerUserInfo();
                            }
                            if (EodOccupationManager.Get.OccupationRejoinState == ENetReJoinState.eRePlay_Join)
                            {
                                EodStateManager.Get.InitOccupationRejoin();
                                EodOccupationManager.Get.InitInGamePlay();
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_CHANNEL_JOIN:
                        {
                            // 채널 참가 성공.
                            EodChatServerManager.Get.m_checkChatServerList = true;
                            EodChatServerManager.Get.m_checkCreateLobbyCharacter = true;
                            EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacter = true;
                           
                            EodChatServerManager.Get.SetChattingMasterPingInitialize();
                            EodChatServerManager.Get.m_channelJoinCount = 0;

                            if (EodDataManager.Get.CheckGuildState == false)
                            {
                                EodChatServerManager.Get.m_nowConnecktingChannel = (rp_Base as WelraRel.RP_SC_CHANNEL_JOIN).mChannelNo;

                                EodChatServerManager.Get.m_checkChannelChangeJoin = false;

                                EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacter = true;
                                EodChatServerManager.Get.m_checkCompleteSelectPlayerCharacterOverTime = false;
                                EodChatServerManager.Get.m_nowCompleteSelectPlayerCharacterOverTime = 0f;

                                EodChatServerManager.Get.m_checkChatServerJoinSuccess = true;

                                EodChatServerManager.Get.SetChannelNomberDesc();

                                EodUIChatting eodUIChatting = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.Chatting) as EodUIChatting;
                                if (eodUIChatting != null)
                                {
                                    eodUIChatting.SetNowEntranceChannelDescription();

                                    eodUIChatting.m_channelChagePopup.SetChattingServerChannelInfo();
                                }
                                int Userindex = 0;
                                foreach (WelraRel.ChatUserInfo user in (rp_Base as WelraRel.RP_SC_CHANNEL_JOIN).mList)
                                {
                                    Vector3 pos = Vector3.zero;
                                    pos.x = user.mX / 100.0f;
                                    pos.y = user.mY / 100.0f;
                                    pos.z = user.mZ / 100.0f;

                                    if (user.mData != null && user.mData.Length > 0)
                                    {
                                        CharacterItemData itemData = EodNetworkManager.Get.Dserialize(user.mData) as CharacterItemData;
                                        if (itemData != null)
                                        {
                                            int gtc = itemData.CharacterGeneralTypeCode;

                                            EodSceneManager.Get.CurrentScene.AddChannelUserInfo(itemData, user.mNick, pos);
                                        }
                                        else
                                        {
#if UNITY_EDITOR
                                            Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.RP_SC_CHANNEL_JOIN ERROR itemData == null" + "   <color=#ffffffff> userName : " + user.mNick);
#endif
                                        }
                                    }
                                    Userindex++;
                                }

                                EodSceneManager.Get.CurrentScene.SetChannelUserReceved();
                                EodUIManager.Get.RemoveWaitingUI();
                            }
                            else
                            {
                                //길드소셜에서 채널에 들어가는걸 걸러냄.
                                EodChatServerManager.Get.m_checkGuildMembership = false;
                                EodChatServerManager.Get.m_checkGuildMembershipSuccess = false;
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_CHANNEL_JOIN_USER:
                        {
                            WelraRel.ChatUserInfo user = (rp_Base as WelraRel.RP_SC_CHANNEL_JOIN_USER).mUser;

                            Vector3 pos = Vector3.zero;
                            pos.x = user.mX / 100.0f;
                            pos.y = user.mY / 100.0f;
                            pos.z = user.mZ / 100.0f;

                            Vector3 rot = Vector3.zero;
                            rot.y = user.mDirect / 100.0f;

                            if (user.mData != null && user.mData.Length > 0)
                            {
                                try
                                {
                                    CharacterItemData itemData = EodNetworkManager.Get.Dserialize(user.mData) as CharacterItemData;
                                    if (itemData != null)
                                    {
                                        int gtc = itemData.CharacterGeneralTypeCode;

                                        EodSceneManager.Get.CurrentScene.CreateChannelUserInfo(itemData, user.mNick, pos, rot);

                                        EodEntity entity = EodSceneManager.Get.CurrentScene.GetLobbyEntity(user.mNick);
                                        if (entity != null)
                                        {
                                            entity.m_userState = user.mState;
                                        }
                                    }
                                    else
                                    {
#if UNITY_EDITOR
                                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.RP_SC_CHANNEL_JOIN_USER ERROR itemData == null" + "   <color=#ffffffff> userName : " + user.mNick);
#endif
                                    }
                                }
                                catch (System.Exception e)
                                {
#if UNITY_EDITOR
                                    Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.RP_SC_CHANNEL_JOIN_USER ERROR " + e.Message + "   <color=#ffffffff> userName : " + user.mNick);
#endif
                                }
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_CHANNEL_LEAVE:
                        {
                            // 채널 떠나기 성공.
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_CHANNEL_LEAVE_USER:
                        {
                            EodSceneManager.Get.CurrentScene.RemoveLogOutUserInfo((rp_Base as WelraRel.RP_SC_CHANNEL_LEAVE_USER).mNick);
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_CHANNEL_CHAT:
                        {
                            // Total, 월드 메시지 받기.
                            EodChatServerManager.Get.ReceiveTotalChatting(rp_Base as WelraRel.RP_SC_CHANNEL_CHAT);
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_WHISPER:
                        {
                            // 귓속 메시지 받기.
                            EodChatServerManager.Get.ReceiveWhisperChatting(rp_Base as WelraRel.RP_SC_WHISPER);
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_GUILD_CHAT:
                        {
                            // 길드 메시지 받기.
                            EodChatServerManager.Get.ReceiveGuildChatting(rp_Base as WelraRel.RP_SC_GUILD_CHAT);
                        }
                        break;
                    case WelraRel.RP_Enum.RP_ChannelInfo:
                        {
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_USER_MOVE:
                        {
                            // 유저 이동 디비.
                            EodSceneManager.Get.CurrentScene.ReceveUserMove((rp_Base as WelraRel.RP_SC_USER_MOVE));
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_USER_DATA:
                        {
                            //이정보가 왔을때 == 유저 데이터.
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_PARTY_INVITE:
                        {
                            CharacterInfo pcharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                            TranscendentStage pTranscendentStageData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataFirst();

                            if (pTranscendentStageData != null && pcharInfo.Level < pTranscendentStageData.recommendLevel)
                            {
                                //캐릭레벨이 요구레벨 이하일때 리턴.
                                return;
                            }

                            if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
                                return;

                            if (EodUIManager.Get.ExistUIUnit(EodUIManager.NameInfo.TranscendenceMatching) == true)
                            {
                                //트스센던스 진행중일때 리턴
                                return;
                            }

                            if (EodUIManager.Get.ExistUIUnit(EodUIManager.NameInfo.OccupationBattleMatching) == true)
                            {
                                //공성전 진행중일때 리턴
                                return;
                            }

                            int nGroup = (rp_Base as WelraRel.RP_SC_PARTY_INVITE).mGroup;
                            switch (EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState)
                            {
                                case 0: //허락..
                                    break;
                                case 1: // 가입하살중 체크.
                                    if (nGroup == 0)
                                    {
                                        return; // 리턴.
                                    }
                                    break;
                                case 2://거부

                                    return; // 리턴.
                            }
                            if (EodSceneManager.Get.CurrentScene.SceneType == TableEnum.Type.MainLobbyScene)
                            {
                                EodPartyClientManager.Get.InviteServerIP = (rp_Base as WelraRel.RP_SC_PARTY_INVITE).mGameServerIP;
                                EodPartyClientManager.Get.InviteServerPort = (rp_Base as WelraRel.RP_SC_PARTY_INVITE).mGameServerPort;
                                EodPartyClientManager.Get.InvitePartyNumber = (rp_Base as WelraRel.RP_SC_PARTY_INVITE).mPartyNo;
                                EodDataManager.Get.m_LastSelectTranscendenceStage = (rp_Base as WelraRel.RP_SC_PARTY_INVITE).mPartyStep;
                                EodPartyClientManager.Get.InviteAuthKey = (rp_Base as WelraRel.RP_SC_PARTY_INVITE).mAuthKey;
                                EodPartyClientManager.Get.InviteStageLevel = (rp_Base as WelraRel.RP_SC_PARTY_INVITE).mPartyStep;
                                EodPartyClientManager.Get.InviterName = (rp_Base as WelraRel.RP_SC_PARTY_INVITE).mNick;
                                EodChatServerManager.Get.CreateMatchingConsent(eMatchingDungeonType.eTranscendentMatching);
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_OCCUPATION_INVITE:
                        {
                            EodUIOccupationBattleMatching occupationBattleMatching = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.OccupationBattleMatching) as EodUIOccupationBattleMatching;
                            if (occupationBattleMatching != null)
                            {
                                return;
                            }

                            // 캐릭터 레벨 미달시 리턴 , 튜토중 리턴
                            // 트센전 진행중, 공성전 진행중일때 리턴.
                            CharacterInfo pcharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                            OccupationStage pOccupationStage = EodGameDatascriptManager.Get.OccupationtStageTable.GetDataFirst(); ;

                            if (pOccupationStage != null && pcharInfo.Level < pOccupationStage.recommendLevelMin)
                            {
                                //캐릭레벨이 요구레벨 이하일때 리턴.
                                return;
                            }

                            if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
                                return;

                            if (EodUIManager.Get.ExistUIUnit(EodUIManager.NameInfo.TranscendenceMatching) == true)
                            {
                                //트스센던스 진행중일때 리턴
                                return;
                            }

                            if (EodUIManager.Get.ExistUIUnit(EodUIManager.NameInfo.OccupationBattleMatching) == true)
                            {
                                //공성전 진행중일때 리턴
                                return;
                            }

                            switch (EodGameSettings.Get.GetnoticeSettings().partyInviteOnOffState)
                            {
                                case 0: //허락..
                                    break;
                                case 1: // 가입하살중 체크.
                                    break;
                                case 2://거부
                                    return; // 리턴.
                            }

                            if (EodSceneManager.Get.CurrentScene.SceneType == TableEnum.Type.MainLobbyScene)
                            {
                                EodOccupationManager.Get.InviteServerIP = (rp_Base as WelraRel.RP_SC_OCCUPATION_INVITE).mOccupationServerIP;
                                EodOccupationManager.Get.InviteServerPort = (rp_Base as WelraRel.RP_SC_OCCUPATION_INVITE).mOccupationServerPort;
                                EodOccupationManager.Get.InviteRoomTeamNumber = (rp_Base as WelraRel.RP_SC_OCCUPATION_INVITE).mTeamNo;
                                EodOccupationManager.Get.InviteTeamType = (rp_Base as WelraRel.RP_SC_OCCUPATION_INVITE).mType;
                                EodOccupationManager.Get.InviterName = (rp_Base as WelraRel.RP_SC_OCCUPATION_INVITE).mNick;
                                EodOccupationManager.Get.TeamType = EodOccupationManager.Get.InviteTeamType;
                                EodChatServerManager.Get.CreateMatchingConsent(eMatchingDungeonType.eOccupationMatching);
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_SET_USER_STATE:
                        {
                            EodChatServerManager.Get.m_checkUserStateConnect = true;
                            EodChatServerManager.Get.m_checkUserStateConnetSuccess = false;
                            if ((rp_Base as WelraRel.RP_SC_SET_USER_STATE) != null)
                            {
                                EodChatServerManager.Get.SetChannelNomberDesc();
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("EodNetReceveManager.RP_SC_SET_USER_STATE == null");
#endif
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_USER_SET_USER_STATE:
                        {
                            EodChatServerManager.Get.m_checkUserStateConnect = true;

                            if ((rp_Base as WelraRel.RP_SC_USER_SET_USER_STATE) != null)
                            {
                                WelraRel.RP_SC_USER_SET_USER_STATE pRp = (rp_Base as WelraRel.RP_SC_USER_SET_USER_STATE);

                                if (EodUIManager.Get.ExistUIUnit(EodUIManager.NameInfo.TranscendencePartyInvitePopup) == true)
                                {
                                    EodUITranscendencePartyInvitePopup eodUITranscendencePartyInvitePopup = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.TranscendencePartyInvitePopup) as EodUITranscendencePartyInvitePopup;
                                    if (eodUITranscendencePartyInvitePopup != null)
                                    {
                                        eodUITranscendencePartyInvitePopup.SetChannelUserSateInfo(pRp.mNick, pRp.mState);
                                    }
                                }

                                if (EodUIManager.Get.ExistUIUnit(EodUIManager.NameInfo.OccupationPartyInvitePopup) == true)
                                {
                                    EodUIOccupationPartyInvitePopup eodUIOccupationPartyInvitePopup = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.OccupationPartyInvitePopup) as EodUIOccupationPartyInvitePopup;
                                    if (eodUIOccupationPartyInvitePopup != null)
                                    {
                                        eodUIOccupationPartyInvitePopup.SetChannelUserSateInfo(pRp.mNick, pRp.mState);
                                    }
                                }

                                //현재채널에 있는 유저의 상태.
                                EodEntity userInfo = EodSceneManager.Get.CurrentScene.GetLobbyEntity(pRp.mNick);
                                if (userInfo != null)
                                {
                                    userInfo.m_userState = pRp.mState;

                                    //받은 닉 타이틀 정보 수정
                                    EodUserNameManager.Get.SetUserStateInfo(pRp.mNick, pRp.mState);
                                }
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("EodNetReceveManager.RP_SC_USER_SET_USER_STATE == null");
#endif
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_USER_STATE:
                        {
                            // 현재 채널에 유저 리스틀 돌면서... 유저 상태 변경 해줌. Eod.ChannelCharState
                            foreach (WelraRel.ChatUserState user in (rp_Base as WelraRel.RP_SC_USER_STATE).states)
                            {
                                CharacterInfo pcharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                                if (pcharInfo != null)
                                {
                                    //접속한 캐릭.
                                    if (pcharInfo.Name == user.mNick)
                                    {
                                        EodChatServerManager.Get.SetChannelNomberDesc();
                                    }
                                }
                                else
                                {
#if UNITY_EDITOR
                                    Debug.Log("EodUIChatting.RefreshChannelCharState pcharInfo == null");
#endif
                                }
                                EodChatServerManager.Get.SetMatchingUserLobbyState(user);
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_SYSTEM_MSG:
                        {
                            if ((rp_Base as WelraRel.RP_SC_SYSTEM_MSG) != null)
                            {
                                EodChatServerManager.Get.ReceiveSystemMsg((rp_Base as WelraRel.RP_SC_SYSTEM_MSG));
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("EodNetReceveManager.RP_SC_SYSTEM_MSG == null");
#endif
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_NOTIFY_MSG:
                        {
                            if ((rp_Base as WelraRel.RP_SC_NOTIFY_MSG) != null)
                            {
                                if((rp_Base as WelraRel.RP_SC_NOTIFY_MSG).mType > 100)
                                {
                                    EodRankServerManager.Get.ReceiveCreatRankUserNoticeUI((rp_Base as WelraRel.RP_SC_NOTIFY_MSG));
                                }
                                else
                                {
                                    EodChatServerManager.Get.ReceiveNoticeMsg((rp_Base as WelraRel.RP_SC_NOTIFY_MSG));
                                }
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("EodNetReceveManager.RP_SC_NOTIFY_MSG == null");
#endif
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_SYSTEM_BLOCK_USER:
                        {
                            if ((rp_Base as WelraRel.RP_SC_SYSTEM_BLOCK_USER) != null)
                            {
                                EodChatServerManager.Get.SetUserBlock(rp_Base as WelraRel.RP_SC_SYSTEM_BLOCK_USER);
                            }
                        }
                        break;
                    case WelraRel.RP_Enum.RP_SC_SERVER_STATE:
                        if ( ( rp_Base as WelraRel.RP_SC_SERVER_STATE ) != null )
                        {
                            EodUIIntro pIntroUI = EodUIManager.Get.GetUIUnit( EodUIManager.NameInfo.Intro ) as EodUIIntro;
                            if ( pIntroUI != null )
                            {
                                pIntroUI.ReceiveServerConcurrentConnectedUserCount( rp_Base as WelraRel.RP_SC_SERVER_STATE );
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log( "EodNetReceveManager.RP_SC_SERVER_STATE pIntroUI == null" );
#endif
                            }
                        }
                        break;
                }
            }
        }
    }

    //파티쪽.
    //---------------------------------------------------------------------------
    /// <summary>
    /// 메세지 받기 2
    /// </summary>
    public void Update_PartyReceve()
    {
        if (m_lstPartyRecevePacket == null || m_lstPartyRecevePacket.Count <= 0)
            return;

        lock (m_lstPartyRecevePacket)
        {
            while (m_lstPartyRecevePacket.Count > 0)
            {
                WelraRel.RPPartyReceveData rData = m_lstPartyRecevePacket.Dequeue();
                WelraRel.RP_PartyEnum rp_Enum = rData.rp_Enum;
                WelraRel.RP_PARTY_BASE rp_Base = rData.rp_Base;

                switch (rp_Enum)
                {
                    case WelraRel.RP_PartyEnum.RP_CONNECT:
                        {
                            // 파티 서버 접속.
#if UNITY_EDITOR
                            Debug.Log("###########################리스폰###########################!!!");
#endif
                            EodPartyClientManager.Get.PingStart = true;
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_DISCONNECT:
                        {
                            // 파티 서버 끊김.
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PING:
                        {
                            // 파티 서버 핑.
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PARTY_SERVER_LIST:
                        {
                            // 파티 서버 리스트.
                            EodPartyClientManager.Get.m_bAutoMatchStartCheck = true;
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PARTY_LOGIN:
                        {
                            // 파티 서버 로긴.
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PARTY_JOIN:
                        {
                            // 파티 참가.
                            // A refused join (a full or missing party) closes the matching window as
                            // its close button does, which ends the matching.
                            if ((rp_Base as WelraRel.RP_SC_PARTY_JOIN).err_code != 0)
                            {
                                EodUITranscendenceMatching pMatching = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.TranscendenceMatching) as EodUITranscendenceMatching;
                                if (pMatching != null)
                                {
                                    pMatching.OnClickClose();
                                }
                                else
                                {
                                    EodPartyClientManager.Get.EndMatching();
                                }
                                break;
                            }
                            if((rp_Base as WelraRel.RP_SC_PARTY_JOIN).mRoomMaster != string.Empty)
                            {
                                EodPartyClientManager.Get.PartyMastName = (rp_Base as WelraRel.RP_SC_PARTY_JOIN).mRoomMaster;
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("EodNetReceveManager.RP_SC_PARTY_JOIN mRoomMaster == " + (rp_Base as WelraRel.RP_SC_PARTY_JOIN).mRoomMaster);
#endif
                            }
                            EodPartyClientManager.Get.PingStart = true;
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_USER_PARTY_JOIN:
                        {
                            // 유저 파티 참가.
                            byte[] bData = (rp_Base as WelraRel.RP_SC_USER_PARTY_JOIN).mUserData;
                            CharacterMatchingData data = EodNetworkManager.Get.Dserialize(bData) as CharacterMatchingData;
                            if(data != null)
                            {
                                EodPartyClientManager.Get.AddPartyUser(data);

                                EodStateManager.Get.OutStateStop = false;

                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.RP_SC_USER_PARTY_JOIN ERROR pUserData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                            }
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_USER_ING_PARTY_JOIN:
                        {
                            // 유저가 인게임 끼어듬

                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PARTY_COMPLETE:
                        {
                            // 파티 시작전 공통 데이터 입력.
                            EodPartyClientManager.Get.InitPartEntityKey();

                            EodUITranscendenceMatching pTranscendenceMatching = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.TranscendenceMatching) as EodUITranscendenceMatching;
                            if (pTranscendenceMatching != null)
                            {
                                pTranscendenceMatching.ActiveCountDownObject(true);
                            }
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PARTY_LEAVE:
                        {
                            // 파티 떠나기
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_USER_PARTY_LEAVE:
                        {
                            string name = (rp_Base as WelraRel.RP_SC_USER_PARTY_LEAVE).mNick;
                            if ((rp_Base as WelraRel.RP_SC_USER_PARTY_LEAVE).mRoomMaster != string.Empty)
                            {
                                EodPartyClientManager.Get.PartyMastName = (rp_Base as WelraRel.RP_SC_USER_PARTY_LEAVE).mRoomMaster;
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("EodNetReceveManager.RP_SC_USER_PARTY_LEAVE mRoomMaster == " + (rp_Base as WelraRel.RP_SC_USER_PARTY_LEAVE).mRoomMaster);
#endif
                            }
                            //카운트중 나갈경우 리턴.
                            if(EodPartyClientManager.Get.InGameUserLoaded == false)
                            {
                                EodPartyClientManager.Get.OtherUserNotInGameLeave = true;
                            }

                            EodUITranscendenceMatching pTranscendenceMatching = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.TranscendenceMatching) as EodUITranscendenceMatching;
                            if (pTranscendenceMatching != null)
                            {
                                pTranscendenceMatching.LeavePlayer(name, EodPartyClientManager.Get.PartyMastName);
                            }

                            if(EodSceneManager.Get.CurrentScene.SceneType == Type.TranscendenceScene && name != string.Empty)
                            {
                                EodEntity entity = EodEntityManager.Get.GetKeyNameEntity(name);
                                if (entity != null)
                                {
                                    entity.RemoveAllBombbitEntity();
                                    entity.CelarEffect();
                                    entity.gameObject.active = false;

                                    if (entity.NetUserLastServantKey != -1)
                                    {
                                        EodEntity servantEntity = EodEntityManager.Get.GetKeyEntity(entity.NetUserLastServantKey);
                                        if(servantEntity != null)
                                        {
                                            servantEntity.RemoveServantEffect();
                                            servantEntity.ReleaseEntity();
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PARTY_READY_COMPLETE:
                        {
                            // 파티 인게임 준비 완료

                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_USER_PARTY_READY_COMPLETE:
                        {
                            // 유저 인게임 준비 완료(다른유저)
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PARTY_PLAY_START:
                        {
                            // 인게임 시작.

                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_INVITE_PARTY_CREATE:
                        {
                            // 파티 생성. 
                            // 초대 받은 유저
                            //초대받은유저가 gtc를 알림.
                            //리더가 보고 누군지 알게됨.
                            EodPartyClientManager.Get.InviteAuthKey = (rp_Base as WelraRel.RP_SC_INVITE_PARTY_CREATE).mAuthKey;
                            EodPartyClientManager.Get.PartyMastName = (rp_Base as WelraRel.RP_SC_INVITE_PARTY_CREATE).mRoomMaster;
#if UNITY_EDITOR
                            Debug.Log("EodNetReceveManager.RP_SC_INVITE_PARTY_CREATE // 초대받은 유져전용" + " : mAuthKey" + (rp_Base as WelraRel.RP_SC_INVITE_PARTY_CREATE).mAuthKey +
                                " : mPartyNo" + (rp_Base as WelraRel.RP_SC_INVITE_PARTY_CREATE).mPartyNo + " : mUserCount" + (rp_Base as WelraRel.RP_SC_INVITE_PARTY_CREATE).mUserCount + " : myNik" +
                                (rp_Base as WelraRel.RP_SC_INVITE_PARTY_CREATE).mNick + 
                                " : mRoomMaster" + (rp_Base as WelraRel.RP_SC_INVITE_PARTY_CREATE).mRoomMaster
                                );
#endif
                            EodPartyClientManager.Get.PingStart = true;
                            EodUITranscendenceMatching pTranscendenceMatching = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.TranscendenceMatching) as EodUITranscendenceMatching;
                            if (pTranscendenceMatching != null)
                            {
                                pTranscendenceMatching.SetShowSubPlayerInviteButton();
                            }

                            EodStateManager.Get.OutStateStop = false;
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_INVITE_PARTY_JOIN:
                        {
                            //2인 이상 되서 참가하고 나서 오는 메시지.
                            //이때도 형채 정보를 넣어줌.
                            EodStateManager.Get.OutStateStop = false;
                            EodPartyClientManager.Get.InviteOkButtonClicing = false;
                            EodPartyClientManager.Get.InitRejoinInviteDelay();

                            if ((rp_Base as WelraRel.RP_SC_INVITE_PARTY_JOIN).err_code == 0)
                            {
                                EodPartyClientManager.Get.PingStart = true;
                                //로비 전체제거.
                                EodStateManager.Get.RemoveBeforeLobby();
                                EodUIManager.Get.RemoveUI(EodUIManager.NameInfo.MatchingConsent);
                                EodStateManager.Get.InState(eStatePosition.TranscendenceMatching);
                                EodUIManager.Get.SetVisible(EodUIManager.NameInfo.TranscendenceMatching, true);
                                EodUITranscendenceMatching pTranscendenceMatching =  EodUIManager.Get.GenerateUIUnit(EodUIManager.NameInfo.TranscendenceMatching) as EodUITranscendenceMatching;
                                if ( pTranscendenceMatching != null )
                                {
                                    EodUserNameManager.Get.AllVisible(false);
                                    pTranscendenceMatching.SetEodUITranscendenceMatching( eMatchingType.eNormal );
                                }

                                EodPartyClientManager.Get.PartyMastName = (rp_Base as WelraRel.RP_SC_INVITE_PARTY_JOIN).mRoomMaster;
#if UNITY_EDITOR
                                Debug.Log("######################## EodNetReceveManager.RP_SC_INVITE_PARTY_JOIN SUCCESS " + (rp_Base as WelraRel.RP_SC_INVITE_PARTY_JOIN).mRoomMaster);
#endif
                            }
                            else
                            {
                                if(EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence && EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                                {
                                    EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
                                    EodPartyClientManager.Get.NetReJoinState = ENetReJoinState.eFirst_Join;

                                    EodUICharacterSelect eodUICharacterSelect = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.SelectCharacter) as EodUICharacterSelect;
                                    if (eodUICharacterSelect != null)
                                    {
                                        eodUICharacterSelect.RejoinFailNetSeletPlayerCharacter();
                                    }
                                    else
                                    {
                                        EodPartyClientManager.Get.DestroyedParttyGame();
                                    }
                                }
                                EodPartyClientManager.Get.EndMatching();

                                if ((rp_Base as WelraRel.RP_SC_INVITE_PARTY_JOIN).err_code == 1 && EodUIManager.Get.ExistUIUnit(EodUIManager.NameInfo.MatchingConsent) == true )
                                {
                                    EodUIMatchingConsent pEodUIMatchingConsent = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.MatchingConsent) as EodUIMatchingConsent;
                                    if (pEodUIMatchingConsent != null)
                                    {
                                        ReceiveMatchingUserState();
                                    }
                                }
#if UNITY_EDITOR
                                Debug.Log("####################### EodNetReceveManager.RP_SC_INVITE_PARTY_JOIN FAIL " + (rp_Base as WelraRel.RP_SC_INVITE_PARTY_JOIN).err_code
                                    + " nick = " + (rp_Base as WelraRel.RP_SC_INVITE_PARTY_JOIN).mNick);
#endif
                            }
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_ING_PARTY_JOIN:
                        {
                            EodPartyClientManager.Get.InitRejoinInviteDelay();
                            if ((rp_Base as WelraRel.RP_SC_ING_PARTY_JOIN).err_code != 0 && EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence && EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                            {
                                EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eSingle_Normal;
                                EodPartyClientManager.Get.NetReJoinState = ENetReJoinState.eFirst_Join;

                                EodUICharacterSelect eodUICharacterSelect = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.SelectCharacter) as EodUICharacterSelect;
                                if (eodUICharacterSelect != null)
                                {
                                    eodUICharacterSelect.RejoinFailNetSeletPlayerCharacter();
                                }
                                else
                                {
                                    EodPartyClientManager.Get.DestroyedParttyGame();
                                }
                                EodPartyClientManager.Get.EndMatching();
#if UNITY_EDITOR
                                Debug.Log("####################### <color=#ff0000>EodNetReceveManager.RP_SC_ING_PARTY_JOIN FAIL </color>");
#endif
                            }
                            else
                            {
                                if(EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                                {
                                    EodPartyClientManager.Get.PingStart = true;
                                    // 이걸로 로딩완료.
                                    EodUICharacterSelect eodUICharacterSelect = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.SelectCharacter) as EodUICharacterSelect;
                                    if (eodUICharacterSelect != null)
                                    {
                                        eodUICharacterSelect.SendNetworkSelectPlayerCharacter();
#if UNITY_EDITOR
                                        Debug.Log("EodNetReceveManager.RP_SC_ING_PARTY_JOIN\n EodPartyClientManager.Get.NetReJoinState " + 
                                            EodPartyClientManager.Get.NetReJoinState + "\n  eodUICharacterSelect != null" +
                                            " Send ");
#endif
                                    }
                                    else
                                    {
                                        //로딩씬에서.
                                        if(EodSceneManager.Get.CurrentScene.SceneType == Type.TranscendenceScene)
                                        {
                                            EodChatServerManager.Get.SetChannelUserJoin();
                                        }
#if UNITY_EDITOR
                                        Debug.Log("EodNetReceveManager.RP_SC_ING_PARTY_JOIN\n EodPartyClientManager.Get.NetReJoinState " + 
                                            EodPartyClientManager.Get.NetReJoinState + "\n eodUICharacterSelect == null" +
                                            " SendNone ");
#endif

                                    }
                                }
                            }
                            
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PARTY_KICK:
                        {
                            // 당신은 강퇴 됩니다. 통보
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_USER_PARTY_KICK:
                        {
                            if(EodPartyClientManager.Get.m_bPartyMaster == false)
                            {
                                EodStateManager.Get.OutState();
                                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(366), null, null, null);
                            }
#if UNITY_EDITOR
                            Debug.Log("EodNetReceveManager.RP_SC_USER_PARTY_JOIN m_bPartyMaster == " + EodPartyClientManager.Get.m_bPartyMaster);
#endif
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PARTY_CLEAR:
                        {
                            //클리어

                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_USER_PARTY_CLEAR:
                        {
                            //몬스터 죽이기.
                            int nMonsterKey = (rp_Base as WelraRel.RP_SC_USER_PARTY_CLEAR).mEnttyKey;

                            EodEntity myEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
                            EodEntity otherEntity = EodEntityManager.Get.GetKeyEntity(nMonsterKey);
                            

                            if (otherEntity != null && otherEntity.IsDead == false)
                            {
                                otherEntity.GetCombateAblility().Life = 0;

                                otherEntity.UpdateStatus();

                                otherEntity.IsDead = true;

                                Vector3 pos = Vector3.zero;
                                Vector3 right = Vector3.zero;
                                Vector3 left = Vector3.zero;
                                float harfHeight = 0.5f;

                                if (otherEntity.gameObject.GetComponent<EodEntityCombatComponent>() != null && myEntity != null)
                                {
                                    otherEntity.gameObject.GetComponent<EodEntityCombatComponent>().InitStageClearInfo(otherEntity, out pos, out right, out left, out harfHeight);
                                    otherEntity.gameObject.GetComponent<EodEntityCombatComponent>().PartyEndBoss(myEntity, pos, right, left, harfHeight);
                                }

                                otherEntity.ChangeState(EodEntity.eState.Die);

                                EodSceneManager.Get.CheckClearMonsters(otherEntity.monstercleargroupindex);
                            }
                        }
                        break;
                    case WelraRel.RP_PartyEnum.RP_SC_PARTY_PLAY_DATA:
                        {
                            // 유저간 주고받는 정보들.
                            GetPartyPlayData(rp_Base as WelraRel.RP_SC_PARTY_PLAY_DATA);
                        }
                        break;
                }
            }
        }
    }
    public void Update_RankReceve()
    {
        if (m_lstRankRecevePacket == null || m_lstRankRecevePacket.Count <= 0)
            return;

        lock (m_lstRankRecevePacket)
        {
            while (m_lstRankRecevePacket.Count > 0)
            {
                RPRankReceveData rData = m_lstRankRecevePacket.Dequeue();
                RP_RankEnum rp_Enum = rData.rp_Enum;
                RP_RANK_BASE rp_Base = rData.rp_Base;

                switch (rp_Enum)
                {
                    case WelraRel.RP_RankEnum.RP_SC_RANK_PING:
                        {
                            EodRankServerManager.Get.m_checkLobbyRankServerJoin = true;
                        }
                        break;

                    case WelraRel.RP_RankEnum.RP_SC_PVP_RANK_UPDATE:
                        {
                            EodRankServerManager.Get.SetPvPRankUpdateData((rp_Base as WelraRel.RP_SC_PVP_RANK_UPDATE).mMyRank);
                            EodSceneManager.Get.CurrentScene.SetPvPRankUpdate(true);
                            EodSceneManager.Get.CurrentScene.SetPvPRankUpdateOverTime(false);
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_PVP_RANK:
                        {
                            if ((rp_Base as WelraRel.RP_SC_PVP_RANK).mMyRank != null)
                            {
                                //내 랭킹 정보. 
                            }
                            if ((rp_Base as WelraRel.RP_SC_PVP_RANK).mRanks != null && (rp_Base as WelraRel.RP_SC_PVP_RANK).mRanks.Count > 0)
                            {
                                int nIndex = 0;
                                foreach (WelraRel.PvpUserData user in (rp_Base as WelraRel.RP_SC_PVP_RANK).mRanks)
                                {
                                    //출력 랭킹.
                                }
                            }
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_PVP_MY_RANK:
                        {
                            if ((rp_Base as WelraRel.RP_SC_PVP_MY_RANK).mMyRank != null)
                            {
                                //내 랭킹 정보. 
                            }
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_PVP_MYNICK_RANK:
                        {
                            if ((rp_Base as WelraRel.RP_SC_PVP_MYNICK_RANK).mRank != null)
                            {
                                //보스전 관련 랭킹정보.  
                            }
                            switch (EodRankServerManager.Get.m_eRankUIStateType)
                            {
                                case eRankUIStateType.ePvPWindow:
                                    {
                                        EodUIPvP pUIPvP = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvP) as EodUIPvP;
                                        if (pUIPvP != null)
                                        {
                                            if ((rp_Base as WelraRel.RP_SC_PVP_MYNICK_RANK).mRank != null)
                                            {
                                                pUIPvP.SetMyRankingInfo((rp_Base as WelraRel.RP_SC_PVP_MYNICK_RANK).mRank);
                                            }
                                            else
                                            {
                                                pUIPvP.SetMyRankingInfo(null);
                                            }
                                            pUIPvP.SetSeasonEndTime((rp_Base as WelraRel.RP_SC_PVP_MYNICK_RANK).mCalcPvpRankBegin, (rp_Base as WelraRel.RP_SC_PVP_MYNICK_RANK).mCalcPvpRankEnd);

                                        }
                                        else
                                        {
#if UNITY_EDITOR
                                            Debug.Log("EodNetReceveManager.RP_SC_PVP_MYNICK_RANK pEodUIPvP == null");
#endif
                                        }
                                    }
                                    break;
                                case eRankUIStateType.eRangkinWindow:
                                    {
                                        EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                        if (pEodUIRankingInfoWindow != null)
                                        {
                                            if ((rp_Base as WelraRel.RP_SC_PVP_MYNICK_RANK).mRank != null)
                                            {
                                                pEodUIRankingInfoWindow.SetReceiveMyRankingInfo((rp_Base as WelraRel.RP_SC_PVP_MYNICK_RANK).mRank);
                                            }
                                            else
                                            {
                                                pEodUIRankingInfoWindow.SetReceiveMyRankingInfo(null);
                                            }
                                        }
                                        else
                                        {
#if UNITY_EDITOR
                                            Debug.Log("EodNetReceveManager.RP_SC_PVP_MYNICK_RANK pEodUIRankingInfoWindow == null");
#endif
                                        }
                                    }
                                    break;
                                case eRankUIStateType.ePvPMatchingReplay:
                                    {
                                        EodUIPvPMatch pEodUIPvPMatch = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvPMatch) as EodUIPvPMatch;
                                        if (pEodUIPvPMatch != null)
                                        {
                                            if ((rp_Base as WelraRel.RP_SC_PVP_MYNICK_RANK).mRank != null)
                                            {
                                                pEodUIPvPMatch.SetReceiveReplayMatchingPlayerInfo((rp_Base as WelraRel.RP_SC_PVP_MYNICK_RANK).mRank);
                                            }
                                            else
                                            {
                                                pEodUIPvPMatch.SetReceiveReplayMatchingPlayerInfo(null);
                                            }
                                        }
                                        else
                                        {
#if UNITY_EDITOR
                                            Debug.Log("EodNetReceveManager.RP_SC_PVP_MYNICK_RANK pEodUIPvPMatch == null");
#endif
                                        }
                                    }
                                    break;
                                case eRankUIStateType.ePvPRankingNotice:
                                    {
                                        EodRankServerManager.Get.ReceivePvPRankingUserNotice(eRankUIStateType.ePvPRankingNotice, (rp_Base as WelraRel.RP_SC_PVP_MYNICK_RANK).mRank);
                                    }
                                    break;
                            }
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_PVP_NICK_RANK:
                        {
                            if ((rp_Base as WelraRel.RP_SC_PVP_NICK_RANK).mRank != null)
                            {
                                //보스전 관련 랭킹정보.                                                           
                            }
                            switch (EodRankServerManager.Get.m_eRankUIStateType)
                            {
                                case eRankUIStateType.ePvPWindow:
                                {
                                        EodUIPvP pUIPvP = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvP) as EodUIPvP;
                                        if (pUIPvP != null)
                                        {
                                            pUIPvP.SetUserRankingInfo((rp_Base as WelraRel.RP_SC_PVP_NICK_RANK).mRank);
                                        }
                                        else
                                        {
#if UNITY_EDITOR
                                            Debug.Log("EodNetReceveManager.RP_SC_PVP_NICK_RANK pEodUIPvP == null");
#endif
                                        }
                                    }
                                    break;
                                case eRankUIStateType.eRankingWindowShowEquipItem:
                                    {
                                        EodUIPvP pUIPvP = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvP) as EodUIPvP;
                                        if (pUIPvP != null)
                                        {
                                            pUIPvP.SetUserRankingInfo((rp_Base as WelraRel.RP_SC_PVP_NICK_RANK).mRank);
                                        }
                                        else
                                        {
#if UNITY_EDITOR
                                            Debug.Log("EodNetReceveManager.RP_SC_PVP_NICK_RANK pEodUIPvP == null");
#endif
                                        }
                                    }
                                    break;
                                case eRankUIStateType.ePvPWindoShowPvPEquipItem:
                                    {
                                        EodUIPvP pUIPvP = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvP) as EodUIPvP;
                                        if (pUIPvP != null)
                                        {
                                            if ((rp_Base as WelraRel.RP_SC_PVP_NICK_RANK).mRank != null)
                                            {
                                                pUIPvP.SetReceiveUserRankingInfo((rp_Base as WelraRel.RP_SC_PVP_NICK_RANK).mRank);
                                            }
                                            else
                                            {
                                                pUIPvP.SetReceiveUserRankingInfo(null);
                                            }
                                        }
                                        else
                                        {
#if UNITY_EDITOR
                                            Debug.Log("EodNetReceveManager.RP_SC_PVP_NICK_RANK pEodUIPvP == null");
#endif
                                        }
                                    }
                                    break;
                                case eRankUIStateType.eRankingWindowPvPShowEquipItem:
                                    {
                                        EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                        if (pEodUIRankingInfoWindow != null)
                                        {
                                            pEodUIRankingInfoWindow.SetReceiveFriendRankingItemInfo((rp_Base as WelraRel.RP_SC_PVP_NICK_RANK).mRank);
                                        }
                                        else
                                        {
#if UNITY_EDITOR
                                            Debug.Log("EodNetReceveManager.RP_SC_PVP_NICK_RANK pEodUIRankingInfoWindow == null");
#endif
                                        }
                                    }
                                    break;

                                case eRankUIStateType.ePvPMatchingReplay:
                                    {
                                        EodUIPvPMatch pEodUIPvPMatch = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvPMatch) as EodUIPvPMatch;
                                        if (pEodUIPvPMatch != null)
                                        {
                                            if ((rp_Base as WelraRel.RP_SC_PVP_NICK_RANK).mRank != null)
                                            {
                                                pEodUIPvPMatch.SetReceiveReplayMatchingUserInfo((rp_Base as WelraRel.RP_SC_PVP_NICK_RANK).mRank);
                                            }
                                            else
                                            {
                                                pEodUIPvPMatch.SetReceiveReplayMatchingUserInfo(null);
                                            }
                                        }
                                        else
                                        {
#if UNITY_EDITOR
                                            Debug.Log("EodNetReceveManager.RP_SC_PVP_NICK_RANK pEodUIPvPMatch == null");
#endif
                                        }
                                    }
                                    break;
                            }
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_PVP_RANGE_RANK:
                        {
                            if((rp_Base as WelraRel.RP_SC_PVP_RANGE_RANK).mRanks != null)
                            {
                                if ((rp_Base as WelraRel.RP_SC_PVP_RANGE_RANK).mRanks != null && (rp_Base as WelraRel.RP_SC_PVP_RANGE_RANK).mRanks.Count > 0)
                                {
                                    List<WelraRel.PvpUserData> pPvPUserDataList = new List<WelraRel.PvpUserData>();
                                    foreach (WelraRel.PvpUserData user in (rp_Base as WelraRel.RP_SC_PVP_RANGE_RANK).mRanks)
                                    {
                                        pPvPUserDataList.Add(user);
                                    }

                                    switch (EodRankServerManager.Get.m_eRankUIStateType)
                                    {
                                        case eRankUIStateType.ePvPWindow:
                                        {
                                                EodUIPvP pUIPvP = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvP) as EodUIPvP;
                                                if (pUIPvP != null)
                                                {
                                                    pUIPvP.SetRankServerRankingUserInfoList(pPvPUserDataList);
                                                }
                                            }
                                            break;
                                        case eRankUIStateType.eRangkinWindow:
                                            {
                                                EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                                if (pEodUIRankingInfoWindow != null)
                                                {
                                                    pEodUIRankingInfoWindow.SetReceiveRankServerRankingUserInfoList(pPvPUserDataList);
                                                }
                                            }
                                            break;
                                    }
                                }
                                else
                                {
                                    //데이터 없음(리스트가 없음)
                                    switch (EodRankServerManager.Get.m_eRankUIStateType)
                                    {
                                        case eRankUIStateType.ePvPWindow:
                                            {
                                                EodUIPvP pUIPvP = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvP) as EodUIPvP;
                                                if (pUIPvP != null)
                                                {
                                                    pUIPvP.SetRankServerRankingUserInfoList(null);
                                                }
                                            }
                                            break;
                                        case eRankUIStateType.eRangkinWindow:
                                            {
                                                EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                                if (pEodUIRankingInfoWindow != null)
                                                {
                                                    pEodUIRankingInfoWindow.SetReceiveRankServerRankingUserInfoList(null);
                                                }
                                            }
                                            break;
                                    }
                                }
                            }                                                                                      
                        }
                        break;

                    case WelraRel.RP_RankEnum.RP_SC_PVP_LAST_WEEK_RANK:
                        {
                            if ((rp_Base as WelraRel.RP_SC_PVP_LAST_WEEK_RANK).mRank != null)
                            {
                                switch (EodRankServerManager.Get.m_eRankUIStateType)
                                {
                                    case eRankUIStateType.ePvPWindow:
                                        {
                                            EodUIPvP pUIPvP = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvP) as EodUIPvP;
                                            if (pUIPvP != null)
                                            {
                                                pUIPvP.SetLastWeekRankInfo((rp_Base as WelraRel.RP_SC_PVP_LAST_WEEK_RANK).mRank);
                                            }
                                        }
                                        break;
                                    case eRankUIStateType.eRangkinWindow:
                                        {
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                //데이터 없음(리스트가 없음)
                                switch (EodRankServerManager.Get.m_eRankUIStateType)
                                {
                                    case eRankUIStateType.ePvPWindow:
                                        {
                                            EodUIPvP pUIPvP = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvP) as EodUIPvP;
                                            if (pUIPvP != null)
                                            {
                                                pUIPvP.SetLastWeekRankInfo((rp_Base as WelraRel.RP_SC_PVP_LAST_WEEK_RANK).mRank);
                                            }
                                        }
                                        break;
                                    case eRankUIStateType.eRangkinWindow:
                                        {
                                        }
                                        break;
                                }
                            }
                        }
                        break;

                    case WelraRel.RP_RankEnum.RP_SC_PVP_FRIEND_RANK:
                        {
                            List<WelraRel.PvpUserData> pPvPUserDataList = new List<WelraRel.PvpUserData>();
                            if ((rp_Base as WelraRel.RP_SC_PVP_FRIEND_RANK).mRanks != null && (rp_Base as WelraRel.RP_SC_PVP_FRIEND_RANK).mRanks.Count > 0)
                            {
                                int nIndex = 0;
                                foreach (WelraRel.PvpUserData user in (rp_Base as WelraRel.RP_SC_PVP_FRIEND_RANK).mRanks)
                                {
                                    pPvPUserDataList.Add(user);
                                }

                                List<WelraRel.PvpUserData> pTestPvPUserDataList = new List<WelraRel.PvpUserData>();
                                foreach (WelraRel.PvpUserData user in (rp_Base as WelraRel.RP_SC_PVP_FRIEND_RANK).mRanks)
                                {
                                    pTestPvPUserDataList.Add(user);
                                }

                                switch (EodRankServerManager.Get.m_eRankUIStateType)
                                {
                                    case eRankUIStateType.ePvPWindow:
                                        {
                                            EodUIPvP pUIPvP = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvP) as EodUIPvP;
                                            if (pUIPvP != null && pUIPvP != null)
                                            {
                                                pUIPvP.SetFriendRankingUserList(pTestPvPUserDataList);
                                            }
                                        }
                                        break;
                                    case eRankUIStateType.eRangkinWindow:
                                        {
                                            EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                            if (pEodUIRankingInfoWindow != null)
                                            {
                                                pEodUIRankingInfoWindow.SetReceiveFriendRankingUserList(pTestPvPUserDataList);
                                            }
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                //데이터 없음(리스트가 없음)
                                switch (EodRankServerManager.Get.m_eRankUIStateType)
                                {
                                    case eRankUIStateType.ePvPWindow:
                                        {
                                            EodUIPvP pUIPvP = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.PvP) as EodUIPvP;
                                            if (pUIPvP != null && pUIPvP != null)
                                            {
                                                pUIPvP.SetFriendRankingUserList(null);
                                            }
                                        }
                                        break;
                                    case eRankUIStateType.eRangkinWindow:
                                        {
                                            EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                            if (pEodUIRankingInfoWindow != null)
                                            {
                                                pEodUIRankingInfoWindow.SetReceiveFriendRankingUserList(null);
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_TRANSCEND_SOLO_RANK_UPDATE:
                        {
                            if((rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANK_UPDATE) != null)
                            {
                                // 트랜센던스 솔로 랭킹 클리어시.
                            }
                            EodRankServerManager.Get.m_checkTranscendenceSoloRankingRankUpdate = true;
                            EodRankServerManager.Get.m_checkTranscendenceSoloRankingRankUpdateOverTime = false;
                            EodRankServerManager.Get.m_nowTranscendenceSoloRankingRankUpdateOverTime = 0f;
                            EodRankServerManager.Get.m_nowTranscendenceSoloRankingRankUpdateCount = 0;
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_TRANSCEND_SOLO_NICK_RANK:
                        {
                            switch (EodRankServerManager.Get.m_eRankUIStateType)
                            {
                                case eRankUIStateType.eRangkinWindow:
                                    {
                                        if ((rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mTranscendUserData != null)
                                        {
                                            EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                            if (pEodUIRankingInfoWindow != null)
                                            {
                                                int nChargClass = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mCharClass;
                                                string sNick = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mNick;
                                                long nNickRank = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mNickRank;
                                                pEodUIRankingInfoWindow.SetReceiveUserRankingInfo(nChargClass, sNick, nNickRank, (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mTranscendUserData);
                                            }
                                        }
                                        else
                                        {
                                            EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                            if (pEodUIRankingInfoWindow != null)
                                            {
                                                int nChargClass = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mCharClass;
                                                string sNick = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mNick;
                                                long nNickRank = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mNickRank;
                                                pEodUIRankingInfoWindow.SetReceiveUserRankingInfo(nChargClass, sNick, nNickRank, null);
                                            }
                                        }
                                    }
                                    break;
                                case eRankUIStateType.eRankingWindowShowEquipItem:
                                    {
                                        if ((rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mTranscendUserData != null)
                                        {
                                            EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                            if (pEodUIRankingInfoWindow != null)
                                            {
                                                int nChargClass = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mCharClass;
                                                string sNick = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mNick;
                                                long nNickRank = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mNickRank;
                                                pEodUIRankingInfoWindow.SetReceiveUserRankingItemInfo(nChargClass, sNick, nNickRank, (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mTranscendUserData);
                                            }
                                        }
                                        else
                                        {
                                            EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                            if (pEodUIRankingInfoWindow != null)
                                            {
                                                int nChargClass = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mCharClass;
                                                string sNick = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mNick;
                                                long nNickRank = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mNickRank;
                                                pEodUIRankingInfoWindow.SetReceiveUserRankingItemInfo(nChargClass, sNick, nNickRank, null);
                                            }
                                        }
                                    }
                                    break;
                                case eRankUIStateType.eTranscendenceRankingNotice:
                                    {
                                        EodRankServerManager.Get.ReceiveTranscendenceRankingUserNotice(eRankUIStateType.eTranscendenceRankingNotice, (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_NICK_RANK).mTranscendUserData);
                                    }
                                    break;
                            }
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_TRANSCEND_SOLO_RANGE_RANK:
                        {
                            if ((rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mMyRankData != null)
                            {
                                EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                if (pEodUIRankingInfoWindow != null)
                                {
                                    int nChargClass = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mCharClass;
                                    string sNick = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mNick;
                                    long nNickRank = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mNickRank;
                                    pEodUIRankingInfoWindow.SetReceiveUserRankingInfo(nChargClass, sNick, nNickRank, (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mMyRankData);
                                }
                            }
                            else
                            {
                                EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                if (pEodUIRankingInfoWindow != null)
                                {
                                    int nChargClass = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mCharClass;
                                    string sNick = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mNick;
                                    long nNickRank = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mNickRank;
                                    pEodUIRankingInfoWindow.SetReceiveUserRankingInfo(nChargClass, sNick, nNickRank, null);
                                }
                            }

                            if ((rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mRanks != null)
                            {
                                foreach(WelraRel.TranscendUserData user  in (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mRanks)
                                {
                                }
                                EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                if (pEodUIRankingInfoWindow != null)
                                {
                                    int nChargClass = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mCharClass;
                                    string sNick = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mNick;
                                    long nNickRank = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mNickRank;
                                    pEodUIRankingInfoWindow.SetReceiveTranscendenceSoloRangeRank(nChargClass, sNick, nNickRank, (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mRanks);
                                }
                            }
                            else
                            {
                                EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                if (pEodUIRankingInfoWindow != null)
                                {
                                    int nChargClass = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mCharClass;
                                    string sNick = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mNick;
                                    long nNickRank = (rp_Base as WelraRel.RP_SC_TRANSCEND_SOLO_RANGE_RANK).mNickRank;
                                    pEodUIRankingInfoWindow.SetReceiveTranscendenceSoloRangeRank(nChargClass, sNick, nNickRank, null);
                                }
                            }
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_TRANSCEND_PARTY_RANK_UPDATE:
                        {
                            if ((rp_Base as WelraRel.RP_SC_TRANSCEND_PARTY_RANK_UPDATE).mPartyMembers != null)
                            {
                                foreach (string nickName in (rp_Base as WelraRel.RP_SC_TRANSCEND_PARTY_RANK_UPDATE).mPartyMembers)
                                {
                                }    
                            }
                            EodRankServerManager.Get.m_checkTranscendencePartyRankingRankUpdate = true;
                            EodRankServerManager.Get.m_checkTranscendencePartyRankingRankUpdateOverTime = false;
                            EodRankServerManager.Get.m_nowTranscendencePartyRankingRankUpdateOverTime = 0f;
                            EodRankServerManager.Get.m_nowTranscendencePartyRankingRankUpdateCount = 0;
                            // 트랜센던스 파티 랭킹 클리어시.
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_TRANSCEND_PARTY_RANGE_RANK:
                        {
                            if ((rp_Base as WelraRel.RP_SC_TRANSCEND_PARTY_RANGE_RANK).mRanks != null)
                            {
                                foreach (WelraRel.TranscendPartyData trnascendPartyData in (rp_Base as WelraRel.RP_SC_TRANSCEND_PARTY_RANGE_RANK).mRanks)
                                {
                                }
                                EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                if (pEodUIRankingInfoWindow != null)
                                {
                                    pEodUIRankingInfoWindow.SetReceiveTranscendencePartyRangeRank((rp_Base as WelraRel.RP_SC_TRANSCEND_PARTY_RANGE_RANK).mRanks);
                                }
                            }
                            else
                            {
                                EodUIRankingInfoWindow pEodUIRankingInfoWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.RankingInfoWindow) as EodUIRankingInfoWindow;
                                if (pEodUIRankingInfoWindow != null)
                                {
                                    pEodUIRankingInfoWindow.SetReceiveTranscendencePartyRangeRank(null);
                                }
                            }
                        }
                        break;
                    case WelraRel.RP_RankEnum.RP_SC_OCCUPATION_RECORD:
                        {
                            EodUIOccupationWarWindow eodUIOccupationWarWindow = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.OccupationWarWindow) as EodUIOccupationWarWindow;
                            if(eodUIOccupationWarWindow != null)
                            {
                                eodUIOccupationWarWindow.ReceiveOccupationWarRecord((rp_Base as WelraRel.RP_SC_OCCUPATION_RECORD));
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("EodNetReceveManager.RP_SC_OCCUPATION_RECORD eodUIOccupationWarWindow == null");
#endif
                            }
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// 파티중에 유져간 주고받는 정보
    /// </summary>
    private void GetPartyPlayData(WelraRel.RP_SC_PARTY_PLAY_DATA pRp)
    {
        string nickName = pRp.mNick;
        WelraRel.E_PARTYDATA rp_Enum = (WelraRel.E_PARTYDATA)pRp.mEnumValue;

        switch (rp_Enum)
        {
            case WelraRel.E_PARTYDATA.eSend_RequestPartyManagerUserInfo:
                {
                    if(EodPartyClientManager.Get.PartyMaster)
                    {
                        List<CharacterMatchingData> partyUserDataList = EodPartyClientManager.Get.GetPartyUserDataList();

                        foreach (CharacterMatchingData sendUserData in partyUserDataList)
                        {
                            EodPartyClientManager.Get.SendNetPartyManagerUserInfo(sendUserData);
                        }
                        EodPartyClientManager.Get.SendNetEndPartyManagerUserInfo();
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_PartyManagerUserInfo:
                {
                    CharacterMatchingData userData = EodNetworkManager.Get.Dserialize(pRp.mData) as CharacterMatchingData;

                    if (userData != null)
                    {
                        if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                        {
                            EodPartyClientManager.Get.AddRejoinPartyUser(userData);
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_PartyManagerUserInfo ERROR pData == null ");
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_EndPartyManagerUserInfo:
                {
                    if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                    {
                        EodSceneManager.Get.NetworkGameMode = ENetworkGameMode.eMulty_Transcendence;
                        EodPartyClientManager.Get.NetReJoinState = ENetReJoinState.eRePlay_Join;
                        EodPartyClientManager.Get.InGameUserLoaded = false;
                        EodPartyClientManager.Get.InGameReady = false;

                        EodStateManager.Get.OutStateStop = false;

                        EodSceneManager.Get.LoadScene(Type.TranscendenceScene, TableEnum.eInGameMode.Transcendence);

                        //모든유저가 데이터를 보낼떄.
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_RequestOtherCreatePlyerInfo:
                {
                    EodEntity myEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();

                    EodPartyClientManager.Get.SendNetPlayerCreate(myEntity._EntityKey);

                    if (EodPartyClientManager.Get.PartyMaster)
                    {
                        BaseNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseNetData;
                        
                        if (pData != null)
                        {
                            EodEntity entity = EodEntityManager.Get.GetKeyNameEntity(pData.m_strData);
                            
                            if (entity != null)
                            {
                                EodPartyClientManager.Get.SendNetEntityKey(entity.Name, entity._EntityKey);
                            }
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_RequestOtherCreatePlyerInfo ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_CreatePlayerInfo:
                {
                    var pData = EodNetworkManager.Get.Dserialize(pRp.mData) as CharacterNetCreateData;
					if (pData != null)
                    {
                        // 해당 테스트 코드는 패스트브로드 캐스팅으로서 같은 포톤 방에 들어있는 유저는,
                        // 똑같은 플레이어 정보가 날아오므로, 월드에 가기전, 플레이어 정보의 중복을 체크해서,
                        // 1개만 생성할수 있도록 하여야한다.
                        EodEntity entity = EodEntityManager.Get.GetKeyNameEntity(pData.strName);

                        if (entity != null)
                            return;

                        int nGtc = pData.CharacterGeneralTypeCode;

                        EodEntity newCreateEntity = EntityBuilder.CreateInGameNetworkPlayer(pData, "GameData/Entity/FriendGamePlayer");

                        if (newCreateEntity == null)
                            return;

                        newCreateEntity._EntityKey = pData.m_nEntityKey;
                        newCreateEntity.Name = pData.strName;
                        newCreateEntity.PartyMaster = pData.m_bPartyMaster;
                        EodEntityManager.Get.AddDictionaryEntity(newCreateEntity._EntityKey, newCreateEntity);

                        Vector3 pos = Vector3.zero;
                        pos.x = pData.m_PosX / 100f;
                        pos.y = pData.m_PosY / 100f;
                        pos.z = pData.m_PosZ / 100f;
                        newCreateEntity.Position = pos;

                        Vector3 rotation = Vector3.zero;
                        rotation.x = pData.m_RotateX / 100f;
                        rotation.y = pData.m_RotateY / 100f;
                        rotation.z = pData.m_RotateZ / 100f;
                        newCreateEntity.RotateToEulerAngles(rotation);

                        newCreateEntity.ActivateEntityState(EodEntity.eState.Spawn);

                        EodEntityManager.Get.InitUpdateAblePlayer();
					}
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_CreatePlayerInfo ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }

                }
                break;

            case WelraRel.E_PARTYDATA.eSend_RequestMasterPosition:
                {
                    BaseNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseNetData;
                    if (pData != null)
                    {
                        if (EodPartyClientManager.Get.PartyMaster)
                        {
                            EodPartyClientManager.Get.SendNetAnswerMasterPosition(pData.m_strData);
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_RequestMasterPosition ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_AnswerMasterPosition:
                {
                    EodPartyClientManager.Get.RejoinPositionGet = true;
                    ActiveEntityNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as ActiveEntityNetData;
                    if (pData != null)
                    {
                        Vector3 rejoinPosition = Vector3.zero;
                        rejoinPosition.x = pData.m_nPosX / 100f;
                        rejoinPosition.y = pData.m_nPosY / 100f;
                        rejoinPosition.z = pData.m_nPosZ / 100f;
                        EodPartyClientManager.Get.RejoinPositon = rejoinPosition;
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_AnswerMasterPosition ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_TranscendenceSceneIndexInfo:
                {
                    TranscendenceNetSceneIndexData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as PelveBex.EvilOfDarkness.Data.TranscendenceNetSceneIndexData;
                    if (pData != null)
                    {
                        EodPartyClientManager.Get.TranscendenceSceneIndex = pData.m_nSceneIndex;
                        EodPartyClientManager.Get.TranscnednceTriggerIndex = pData.m_nTriggerIndex;
                        EodDataManager.Get.m_LastSelectTranscendenceStage = pData.m_nLastSelectTranscendenceStage;
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_TranscendenceSceneIndexInfo ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_InGameReadyCheckInfo:
                {
                    PelveBex.EvilOfDarkness.Data.BaseNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as PelveBex.EvilOfDarkness.Data.BaseNetData;
                    {
                        if(EodPartyClientManager.Get.InGameReady)
                        {
                            EodPartyClientManager.Get.SendNetInGameReadyAnswer();
                        }
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_InGameReadyAnswerInfo:
                {
                    PelveBex.EvilOfDarkness.Data.BaseNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as PelveBex.EvilOfDarkness.Data.BaseNetData;
                    EodPartyClientManager.Get.InGameUserLoaded = true;
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_EntityKeyInfo:
                {
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_TriggerEnter:
                {
                    PelveBex.EvilOfDarkness.Data.BaseNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as PelveBex.EvilOfDarkness.Data.BaseNetData;
                    if (pData != null)
                    {
                        EodSceneManager.Get.CurrentScene.GetMap().NetTriggerEnter(pData.m_nData);
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_TriggerEnter ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_RequestRejoinTriggerUsedState:
                {
                    PelveBex.EvilOfDarkness.Data.BaseNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as PelveBex.EvilOfDarkness.Data.BaseNetData;
                    {
                        if (EodPartyClientManager.Get.PartyMaster)
                        {
                            EodPartyClientManager.Get.SendNetAnswerRejoinTriggerUsedState();
                            EodPartyClientManager.Get.SendNetMonsterActiveState();
                            EodPartyClientManager.Get.SendNetEndMonsterActiveState();
                        }
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_AnswerRejoinTriggerUsedState:
                {
                    UsedTriggerStateNetData usedTriggerStateNetData = EodNetworkManager.Get.Dserialize(pRp.mData) as UsedTriggerStateNetData;
                    if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join && usedTriggerStateNetData != null)
                    {
                        EodSceneManager.Get.CurrentScene.GetMap().ReSetUsedTriggerState(usedTriggerStateNetData);
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_AnswerRejoinTriggerUsedState ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_MonsterActiveState:
                {
                    MonsterActiveStateNetData monsterActiveStateNetData = EodNetworkManager.Get.Dserialize(pRp.mData) as MonsterActiveStateNetData;
                    if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join && monsterActiveStateNetData != null)
                    {
                        EodEntityManager.Get.ReSetMonsterActiveState(monsterActiveStateNetData);

                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_MonsterActiveState ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_EndMonsterActiveState:
                {
                    PelveBex.EvilOfDarkness.Data.BaseNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as PelveBex.EvilOfDarkness.Data.BaseNetData;
                    if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                    {
                        if (pData != null)
                        {
                            EodSceneManager.Get.CurrentScene.SetNetGamePlayTime(pData.m_fDataSub);
                            EodSceneManager.Get.CurrentScene.MonsterGage = pData.m_fData;
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_EndMonsterActiveState ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                        EodEntityManager.Get.EndMonsterActiveState();
                        EodPartyClientManager.Get.NetReJoinState = ENetReJoinState.eFirst_Join;
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_ActivateEntity:
                {
                    ActiveEntityNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as ActiveEntityNetData;
                    Vector3 pos = Vector3.zero;
                    if (pData != null)
                    {
                        pos.x = pData.m_nPosX / 100f;
                        pos.y = pData.m_nPosY / 100f;
                        pos.z = pData.m_nPosZ / 100f;
                        if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eFirst_Join)
                        {
                            EodEntityManager.Get.ActivateNetEntity(pData.m_nEntityKey, pos);
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_ActivateEntity ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_EntityActMove:
                {
                    EntityActMoveNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as EntityActMoveNetData;
                    if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                        return;
                    if (pData != null)
                    {
                        int nEntityKey = pData.m_nEntityKey;

                        Vector3 pos = Vector3.zero;
                        pos.x = pData.m_PosX / 100f;
                        pos.y = pData.m_PosY / 100f;
                        pos.z = pData.m_PosZ / 100f;
                        Vector3 rot = Vector3.zero;
                        rot.y = pData.m_nDirect / 100f;
                        float nSpeed = pData.m_nMoveSpeed / 100f;
                        float nSpeedRatio = pData.m_nMoveSpeedRatio / 100f;
                        float nAttackSpeedRatio = pData.m_nAttackSpeedRatio / 100f;
                        int nCode = pData.m_nActionCode;
                        int nPacketIndex = pData.m_nPacktetIndex;

                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(nEntityKey);
                        if (pEntity != null)
                        {
                            if (pData.m_nBombbitEntityKey == -1)
                            {
                                pEntity.InitUserMovePacket(nPacketIndex, pos, rot, nSpeed, nAttackSpeedRatio, nCode, nSpeedRatio, true);
                            }
                            else
                            {
                                if (pEntity.IsDead == false)
                                {
                                    EodBombbitEntity pBombbitEntity = pEntity.GetBombbitEntity(pData.m_nBombbitEntityKey);
                                    if (pBombbitEntity != null)
                                    {
                                        if (nCode == 3)
                                        {
                                            pBombbitEntity.transform.position = pos;
                                            pBombbitEntity.Bomb(false);
                                        }
                                        else
                                        {
                                            pBombbitEntity.InitBombbitActMovePacket(pos, rot, nSpeed, nAttackSpeedRatio, nCode, nSpeedRatio);
                                        }
                                    }
                                    else
                                    {
#if UNITY_EDITOR
                                        Debug.Log("NetReceveManager pBombbitEntity == null pData.m_nBombbitEntityKey=" + pData.m_nBombbitEntityKey + " userName = " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                                    }
                                }                               
                            }
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("ERROR EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey) == null" + "   pData.m_nEntityKey = " + pData.m_nEntityKey);
#endif
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("ERROR EodNetworkManager.Get.Dserialize(pRp.mData) as EntityActionNetMoveData" + "   _data = " + (string)EodNetworkManager.Get.Dserialize(pRp.mData));
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_EntityActMoveList:
                {
                    
                    EntityActMoveNetListData pDataList = EodNetworkManager.Get.Dserialize(pRp.mData) as EntityActMoveNetListData;
                    if (pDataList != null)
                    {
                        foreach (EntityActMoveNetData eodData in pDataList.lstData)
                        {
                            int nEntityKey = eodData.m_nEntityKey;

                            Vector3 pos = Vector3.zero;
                            pos.x = eodData.m_PosX / 100f;
                            pos.y = eodData.m_PosY / 100f;
                            pos.z = eodData.m_PosZ / 100f;
                            Vector3 rot = Vector3.zero;
                            rot.y = eodData.m_nDirect / 100f;
                            float nSpeed = eodData.m_nMoveSpeed / 100f;
                            float nSpeedRatio = eodData.m_nMoveSpeedRatio / 100f;
                            float nAttackSpeedRatio = eodData.m_nAttackSpeedRatio / 100f;
                            int nCode = eodData.m_nActionCode;
                            int nPacketIndex = eodData.m_nPacktetIndex;

                            EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(nEntityKey);
                            if (pEntity != null)
                            {
                                if (pEntity.IsDead == false && pEntity.gameObject.active == true)
                                {
                                    pEntity.InitUserMovePacket(nPacketIndex, pos, rot, nSpeed, nAttackSpeedRatio, nCode, nSpeedRatio, true);
                                }
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("ERROR EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey) == null" + "   pData.m_nEntityKey = " + eodData.m_nEntityKey);
#endif
                            }
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_EntityActMoveList ERROR pDataList == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_LifeChangeData:
                {
                    BaseNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseNetData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nData);
                        if (pEntity != null && pEntity.IsDead == false && pEntity.gameObject.active == true)
                        {
                            pEntity.GetCombateAblility().UIMaxLife = pData.m_fData;
                            pEntity.GetCombateAblility().Life = pData.m_fDataSub;

                            if (pEntity.transform.GetComponent<EodEntityHPGaugeComponent>() != null)
                            {
                                pEntity.transform.GetComponent<EodEntityHPGaugeComponent>().RefreshHPBar();
                            }
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_LifeChangeData ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_DamageUIData:
                {
                    DamageNetUIData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as DamageNetUIData;
                    if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                        return;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (pEntity != null && pEntity.IsDead == false && pEntity.gameObject.active == true)
                        {
                            float temLife = pEntity.GetCombateAblility().Life;
                            temLife -= pData.m_nDamaged;
                            if (temLife > 0f)
                            {
                                if (temLife < pData.m_fLife)
                                {
                                    pEntity.GetCombateAblility().Life = temLife;
                                }
                                else
                                {
                                    pEntity.GetCombateAblility().Life = pData.m_fLife;
                                }
                            }
                            else
                            {
                                pEntity.GetCombateAblility().Life = pData.m_fLife;
                            }
                            EodHUDDamageManager.Get.CreateDamage(pEntity.DamageHUDTextPosition, pData.m_nDamaged, pData.m_bIsCritical, pData.m_bIsNormalColor );

                            pEntity.UpdateStatus();

                            if (pEntity.transform.GetComponent<EodEntityHPGaugeComponent>() != null)
                            {
                                pEntity.transform.GetComponent<EodEntityHPGaugeComponent>().RefreshHPBar();
                            }

                            if (pEntity.ClassKind == EClassKind.Monster && pEntity.MonsterGrade == TableEnum.eMonsterGrade.SUMMON)
                            {
                                EodEntity pOwner = EodEntityManager.Get.GetKeyEntity(pData.m_nServantOwnerKey);
                                pOwner.AddNetServantLife(pData.m_nServantCountIndex, pData.m_fLife);
                            }
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_DamageUIData pEntity=" + (pEntity == null ? "null" : "dead") + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_DamageUIData ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_EndGameNetOverTime:
                {
                    BaseStringNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseStringNetData;

                    EodSceneManager.Get.CurrentScene.SetTranscendentOverTime();
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_EntityDieData:
                {
                    EntityNetDieData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as EntityNetDieData;
                    if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                    {
                        return;
                    }
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nDieEntityKey);
                        EodEntity pAttackEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nAttackerEntityKey);
                        if (pEntity != null && pEntity.IsDead == false)
                        {
                            pEntity.GetCombateAblility().Life = 0;

                            pEntity.UpdateStatus();

                            pEntity.IsDead = true;

                            Vector3 pos = Vector3.zero;
                            pos.x = pData.m_nMonsterPosX / 100f;
                            pos.y = pData.m_nMonsterPosY / 100f;
                            pos.z = pData.m_nMonsterPosZ / 100f;

                            Vector3 right = Vector3.zero;
                            right.x = pData.m_nRightX / 100f;
                            right.y = pData.m_nRightY / 100f;
                            right.z = pData.m_nRightZ / 100f;

                            Vector3 left = Vector3.zero;
                            left.x = pData.m_nLeftX / 100f;
                            left.y = pData.m_nLeftY / 100f;
                            left.z = pData.m_nLeftZ / 100f;

                            float halfHeight = 0f;
                            halfHeight = pData.m_nMonsterHalfHeight / 100f;

                            bool multyPlayer = pData.m_bMultyPlayer;

                            EodSceneManager.Get.CurrentScene.MonsterGage = pData.m_fMonsterGage;

                            if (pEntity.gameObject.GetComponent<EodEntityCombatComponent>() != null && pAttackEntity != null)
                            {
                                pEntity.gameObject.GetComponent<EodEntityCombatComponent>().EntityDieStateUpdate(pAttackEntity , pos, right, left, halfHeight, multyPlayer, true);
                            }

                            pEntity.ChangeState(EodEntity.eState.Die);

                            EodSceneManager.Get.CheckClearMonsters(pEntity.monstercleargroupindex);
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_EntityDieData pEntity == null or Die Entity" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_EntityDieData ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_BossCreate:
                {
                    ActiveEntityNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as ActiveEntityNetData;
                    if (pData != null)
                    {
                        TranscendentStage pStageData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(EodDataManager.Get.CurrentSelectedStageCode);
                        
                        if (pStageData != null)
                            EodSceneManager.Get.CurrentScene.MonsterGage = pStageData.bossSpawnHpAmount;

                        EodEntity entity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (entity != null && entity.gameObject.active == true)
                        {
                            return;
                        }

                        Vector3 pos = Vector3.zero;
                        pos.x = pData.m_nPosX / 100f;
                        pos.y = pData.m_nPosY / 100f;
                        pos.z = pData.m_nPosZ / 100f;

                        EodSceneManager.Get.CreateBossMonster(true, pos);
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_BossCreate ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_RemoveMonsterGroupIndexData:
                {
                    RemoveMonsterGroupIndexNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as RemoveMonsterGroupIndexNetData;
                    if (EodPartyClientManager.Get.NetReJoinState == ENetReJoinState.eRePlay_Join)
                        return;
                    if (pData != null)
                    {                       
                        EodSceneManager.Get.CurrentScene.GetMap().RemoveTriggerMonsterGenGroupIndex(pData.m_nTriggerIndex, pData.m_nRemoveMonsterGroupIndex);
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_RemoveMonsterGroupIndexData ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_OptionBuffData:
                {
                    OptionBuffNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as OptionBuffNetData;
                    if (pData != null)
                    {
                        List<EodEntity> entityList = EodEntityManager.Get.GetListTeamEntity((EodEntity.eForce)pData.m_nForceTypeEnum);

                        foreach (EodEntity eodEntity in entityList)
                        {
                            EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(eodEntity._EntityKey);
                            if (pEntity != null && pEntity.IsDead == false && pEntity.gameObject.active == true)
                            {
                                if (pData.m_nOptionBaseEnum != -1)
                                {
                                    pEntity.GetCombateAblility().GetOptMngSum.SetEctOption(null, (EOptionBase)pData.m_nOptionBaseEnum, pData.m_fBuffPercent, pData.m_fEffectDuration, true, true, 0);
                                }

                                if (pData.m_strEffectKey != string.Empty)
                                {
                                    EodEffect pEffect = EodEffectManager.Get.ActivateEffect(pData.m_strEffectKey, pEntity, pEntity.CashedTr, pData.m_fEffectDuration);
                                    pEntity.AttatchEffect(pData.m_nEffectIndex, pEffect);
                                }
                            }
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_OptionBuffData ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_AddLife:
                {
                    BaseFloatNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseFloatNetData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (pEntity != null && pEntity.IsDead == false && pEntity.gameObject.active == true && pEntity.GetCombateAblility() != null)
                        {
                            pEntity.GetCombateAblility().HealBuff(pData.m_fData);
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_AddLife ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_BombbitCreateData:
                {
                    BombbitCreateNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BombbitCreateNetData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nOwnerKey);
                        if (pEntity != null)
                        {
                            EodEffect pEffect = EodEffectManager.Get.ActivateEffect(pData.m_strPrefab, pEntity, null, 100000);
                            if (pEffect != null)
                            {
                                EodBombbitEntity pBombbitEntity = pEffect.transform.gameObject.GetComponent<EodBombbitEntity>();
                                if (pBombbitEntity == null)
                                {
                                    pBombbitEntity = pEffect.transform.gameObject.AddComponent<EodBombbitEntity>();
                                }

                                pBombbitEntity.InitMultyGameBombbit(pEntity, pData.m_strBombEffectName, pData.m_fBombDamageRange);
                                pBombbitEntity.m_nEntityKey = pData.m_nBombbitKey;
#if UNITY_EDITOR
                                Debug.Log("<PelveBex> NetReceveManager pBombbitEntity.m_nEntityKey = " + pBombbitEntity.m_nEntityKey);
#endif
                                Vector3 pos = GetPosition(pData.m_nPosX, pData.m_nPosY, pData.m_nPosZ);
                                pBombbitEntity.transform.position = pos;

                                pEntity.AddBombbitEntity(pBombbitEntity.m_nEntityKey, pBombbitEntity);
                            }
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_BombbitCreateData ERROR pEntity == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_BombbitCreateData ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_ReviveStartData:
                {
                    BaseIntNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseIntNetData;
                    {
                        if (pData != null)
                        {
                            EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                            if (pEntity != null)
                            {
                                pEntity.ChangeState(EodEntity.eState.Spawn);
                                pEntity.IsDead = false;
                            }
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "eSend_Revive" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_MatrixModeStart:
                {
                    BaseIntNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseIntNetData;
                    if (pData != null)
                    {
                        EodEntity myEntity = EodSceneManager.Get.CurrentScene.GetMyEntity();
                        myEntity.GetCombateAblility().PlayTimeControl(pData.m_nData, false);

                        List<CharacterMatchingData> list = EodPartyClientManager.Get.GetListAnOtherUser(myEntity.Name);
                        foreach (CharacterMatchingData data in list)
                        {
                            EodEntity otherPartyEntity = EodEntityManager.Get.GetKeyNameEntity(data.strName);
                            if (otherPartyEntity != null)
                            {
                                otherPartyEntity.GetCombateAblility().PlayTimeControl(pData.m_nData, true);
                            }
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_MatrixModeStart ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_OptionCreate:
                {
                    OptionCreateNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as OptionCreateNetData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (pEntity != null)
                        {
                            pEntity.GetCombateAblility().GetOptMngSum.SetEctOption(null, (EOptionBase)pData.m_nBaseOption, pData.m_fValue, pData.m_fDuration, false, true, 0);
                        }
#if UNITY_EDITOR
                        else
                        {
                                Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_OptionCreate ERROR pEntity == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
                        }
#endif
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_OptionCreate ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_EffectCreate:
                {
                    BaseNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseNetData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nData);
                        if (pEntity != null)
                        {
                            if (pEntity.NetEffect != null)
                            {
                                EodEffectManager.Get.Release(pEntity.NetEffect);
                                pEntity.NetEffect = null;
                            }
                            
                            pEntity.NetEffect = EodEffectManager.Get.ActivateEffect(pData.m_strData, pEntity, pEntity.CashedTr, pData.m_fData, false, pData.m_bData);
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "Effect - pData.m_nData =" + pData.m_nData + " m_strData " + pData.m_strData + "pEntity.Name " + pEntity.Name +  " userName = " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_EffectCreate ERROR pEntity == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_EffectCreate ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_RemoveEffect:
                {
                    BaseIntNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseIntNetData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (pEntity != null)
                        {
                            if (pEntity.NetEffect != null)
                            {
                                EodEffectManager.Get.Release(pEntity.NetEffect);
                                pEntity.NetEffect = null;
                            }
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_RemoveEffect ERROR pEntity == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_RemoveEffect ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_SetClearTime:
                {
                    BaseFloatNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseFloatNetData;
                    if (pData != null)
                    {
                        EodSceneManager.Get.CurrentScene.SetNetGameClearTime(pData.m_fData);
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_SetClearTime ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_ServantCreate:
                {
                    ServantCreateNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as ServantCreateNetData;
                    if (pData != null)
                    {
                        Vector3 pos = GetPosition(pData.m_nPosX, pData.m_nPosY, pData.m_nPosZ);
                        GameDatascript.Servant pServantData = EodGameDatascriptManager.Get.ServantTable.GetData(pData.m_nServantCode);

                        EodEntity pEntity = EntityBuilder.CreateMySupporter(null, pos, pData.m_nLevel, pServantData, (EodEntity.eForce)pData.m_nForceType, true, pData.m_nEntityCode, pData.m_fLife);
                        pEntity.GetCombateAblility().ServantKey = pData.m_nCountIndex;
						pEntity.Position = pos;
                        pEntity.UpdateAblePlayer = false;

                        EodEntity ownEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nOwnerIndex);
                        if(ownEntity != null)
                        {
                            ownEntity.AddNetServantLife(pData.m_nCountIndex, pData.m_fLife);
                            ownEntity.NetUserLastServantKey = pData.m_nEntityCode;
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_ServantCreate ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_ServantRemove:
                {
                    BaseIntNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseIntNetData;
                    if (pData != null)
                    {
                        EodEntity pEntity =  EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
						if (pEntity)
						{
							pEntity.RemoveServantEffect();
							pEntity.ReleaseEntity();
						}

						EodEntity ownEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nData);

                        if (ownEntity != null)
                            ownEntity.NetUserLastServantKey = -1;
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_ServantRemove ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_RequestServantLifeinfo:
                {
                      ServantLifeNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as ServantLifeNetData;
                    if (pData != null)
                    {
                        EodEntity pOwnerEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nOwnerEntityKey);
                        if (pOwnerEntity != null)
                        {
                            if (pOwnerEntity.IsNetServantLife(pData.m_nServantIndex) && EodPartyClientManager.Get.PartyMaster)
                            {
                                float nLife = pOwnerEntity.GetServantLife(pData.m_nServantIndex);
                                EodPartyClientManager.Get.SendNetAnswerServantLifeinfo(pData.m_nServantIndex, nLife);
                            }
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_RequestServantLifeinfo ERROR pOwnerEntity == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_RequestServantLifeinfo ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_AnswerServantLifeinfo:
                {
                    ServantLifeNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as ServantLifeNetData;
                    if (pData != null)
                    {
                        EodUIServantMiniInfo pEodUIServantMiniInfo = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.ServantMiniInfo) as EodUIServantMiniInfo;
                        if (pEodUIServantMiniInfo != null)
                        {
                            pEodUIServantMiniInfo.SetLifeInfoNetData(pData.m_nServantIndex, pData.m_fLife);
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_AnswerServantLifeinfo ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_RequestIsServantAlive:
                {
                    EodUIServantMiniInfo pEodUIServantMiniInfo = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.ServantMiniInfo) as EodUIServantMiniInfo;
                    if (pEodUIServantMiniInfo != null)
                    {
                        EodEntity pNetEntity = pEodUIServantMiniInfo.LastServantEntity;
                        int nEntityKey = pEodUIServantMiniInfo.LastServant;
                        int nGTC = pEodUIServantMiniInfo.GeneralTypeCode;
                        int nLevel = pEodUIServantMiniInfo.LastServantLevel;

                        if (pNetEntity != null && pEodUIServantMiniInfo.LastServantEntity.IsDead == false)
                        {
                            float nLife = pNetEntity.GetCombateAblility().Life;

                            if (EodSceneManager.Get.NetworkGameMode == ENetworkGameMode.eMulty_Transcendence)
                            {
                                EodPartyClientManager.Get.SendNetServantCreate(pNetEntity.m_pOwnerPlayerEntityKey, nGTC, pNetEntity._EntityKey, nEntityKey, pNetEntity.Position, nLevel, (int)pNetEntity.ForceType, nLife);
                            }
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_RequestIsServantAlive ERROR pEodUIServantMiniInfo == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_OutFocus:
                {
                    BaseStringNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseStringNetData;
                    if (pData != null)
                    {
                        if (EodSceneManager.Get.CurrentScene.SceneType == Type.TranscendenceScene)
                        {
                            string userName = pData.m_strData;
                            if (userName != string.Empty)
                                EodPartyClientManager.Get.PartyMastName = userName;

                            EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                            if (pEntity != null)
                            {
                                pEntity.ActivateBombbit(false);
                                pEntity.CelarEffect();
                                pEntity.gameObject.active = false;

                                if (pEntity.NetUserLastServantKey != -1)
                                {
                                    EodEntity pServantEntity = EodEntityManager.Get.GetKeyEntity(pEntity.NetUserLastServantKey);
                                    if (pServantEntity != null)
                                    {
                                        pServantEntity.RemoveServantEffect();
                                        pServantEntity.ActivateServant(false);
                                    }
                                }
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_OutFocus ERROR pEntity == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                            }
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_OutFocus ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }

                }
                break;
            case WelraRel.E_PARTYDATA.eSend_ReFocusQuest:
                {
                        EodPartyClientManager.Get.Send_ReFocusAllow();
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_ReFocusAllow:
                {
                    ActiveEntityNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as ActiveEntityNetData;
                    Vector3 pos = Vector3.zero;

                    if(pData != null)
                    {
                        pos.x = pData.m_nPosX / 100f;
                        pos.y = pData.m_nPosY / 100f;
                        pos.z = pData.m_nPosZ / 100f;
                        EodPartyClientManager.Get.EndReFocusAllow(pos);
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_ReFocusAllow ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.E_PARTYDATA.eSend_ReFocusSucces:
                {
                    BaseIntNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as BaseIntNetData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (pEntity != null)
                        {
                            pEntity.ActivateBombbit(true);
                            pEntity.gameObject.active = true;
                            if (pEntity.NetUserLastServantKey != -1)
                            {
                                EodEntity pServantEntity = EodEntityManager.Get.GetKeyEntity(pEntity.NetUserLastServantKey);
                                if (pServantEntity != null)
                                {
                                    pServantEntity.ActivateServant(true);
                                }
                            }
                        }
                        else
                        {
#if UNITY_EDITOR
                            Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_ReFocusSucces ERROR pEntity == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_ReFocusSucces ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
        }
    }
    private void Update_OccupationReceve()
    {
        if (m_lstOccupationRecevePacket == null || m_lstOccupationRecevePacket.Count <= 0)
            return;

        lock (m_lstOccupationRecevePacket)
        {
            while (m_lstOccupationRecevePacket.Count > 0)
            {
                WelraRel.RPOccupationReceveData rData = m_lstOccupationRecevePacket.Dequeue();
                WelraRel.RP_OccupationEnum rp_Enum = rData.rp_Enum;
                WelraRel.RP_OCCUPATION_BASE rp_Base = rData.rp_Base;
                switch (rp_Enum)
                {
                    // 파티 목록 받기.
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_SERVER_LIST:
                        {
                            EodOccupationManager.Get.PingPlay = true;

                            if (EodPartyClientManager.Get.InviteOkButtonClicing == true)
                            {
                                EodOccupationManager.Get.SetCmdOccupationTeamJoin(EodOccupationManager.Get.InviteRoomTeamNumber, EodOccupationManager.Get.InviteTeamType);
                            }
                        }
                        break;
                    // 파티 결과 받기. (내 파티 참가 결과.)
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_JOIN:
                        {
                            // 유져가 참여하고 있는 파티 번호.
                            //유져 자신이 참여한 팀 정보.
                            WelraRel.RP_SC_OCCUPATION_TEAM_JOIN pData = (rp_Base as WelraRel.RP_SC_OCCUPATION_TEAM_JOIN);

                            EodChatServerManager.Get.m_checkUpdateChannelServerJoin = true;

                            if (pData.err_code != 0)
                            {
                                EodUIMatchingConsent pEodUIMatchingConsent = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.MatchingConsent) as EodUIMatchingConsent;
                                if (pEodUIMatchingConsent != null)
                                {
                                    ReceiveMatchingUserState();
                                }

#if UNITY_EDITOR
                                Debug.Log("####################### <color=#ff0000>EodNetReceveManager.RP_OICcCUPTIONAION_TEAM_JOIN FAIL </color>");
#endif
                                EodUICharacterSelect pCharacterSelect = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.SelectCharacter) as EodUICharacterSelect;
                                if (pCharacterSelect != null)
                                {
                                    pCharacterSelect.RejoinOccupationFailNetSeletPlayerCharacter();
                                }

                                return;
                            }

                            CharacterInfo pCharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                            if (pCharInfo != null)
                            {
                                COccupationTeamData pOccupationData = new COccupationTeamData();
                                if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eOccupationTeamData, pOccupationData, Character.eClass.Null) == true)
                                {
                                    if (pData.err_code == 0)
                                    {                                       
                                        EodOccupationManager.Get.MyName = pCharInfo.Name;

                                        EodUIOccupationGage eodUIOccupationGage = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.OccupationGage) as EodUIOccupationGage;

                                        if (eodUIOccupationGage != null)
                                        {
                                            EodStateManager.Get.InitOccupationRejoin();
                                            EodOccupationManager.Get.InitInGamePlay();
                                        }

                                        EodUICharacterSelect eodUICharacterSelect = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.SelectCharacter) as EodUICharacterSelect;
                                        if (eodUICharacterSelect != null)
                                        {
                                            eodUICharacterSelect.SendNetworkSelectPlayerCharacter();
                                        }
                                    }
                                    else
                                    {
                                        EodUICharacterSelect eodUICharacterSelect = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.SelectCharacter) as EodUICharacterSelect;
                                        if (eodUICharacterSelect != null)
                                        {
                                            eodUICharacterSelect.RejoinOccupationFailNetSeletPlayerCharacter();
                                        }
                                    }
                                }
                                else
                                {
                                    // 초대로 참가된 파티원일 경우
                                    if (EodPartyClientManager.Get.InviteOkButtonClicing == true)
                                    {
                                        EodPartyClientManager.Get.InviteOkButtonClicing = false;

                                        // 로비 UI 제거.
                                        EodStateManager.Get.RemoveBeforeLobby();

                                        // 1. 채널 UI 스택 넣기.
                                        // 2. 파티매칭 UI 스택 넣기.
                                        // 3. 파티게임 UI 스택 넣기.
                                        EodStateManager.Get.InState(eStatePosition.ChallengeWindow);
                                        EodStateManager.Get.InState(eStatePosition.OccupationWarWindow);
                                        EodStateManager.Get.InState(eStatePosition.OccupationBattleMatching);

                                        //StageInfo 따로 세팅 안해줘서 필요.
                                        EodDataManager.Get.CurrentSelectedStageCode = 121101022;

                                        EodCamera.Get.SetMapCullingMask(EodCamera.eCulMode.Nothing);

                                        // 파티매치 UI 호출.
                                        EodUIOccupationBattleMatching pEodUIOccupationBattleMatching = EodUIManager.Get.GenerateUIUnit(EodUIManager.NameInfo.OccupationBattleMatching) as EodUIOccupationBattleMatching;
                                        if (pEodUIOccupationBattleMatching != null)
                                        {
                                            pEodUIOccupationBattleMatching.SetVisible(true);
                                            pEodUIOccupationBattleMatching.SetSubUserTeamType(EodOccupationManager.Get.InviteTeamType);
                                        }
                                    }
                               

                                    EodOccupationManager.Get.MyName = pCharInfo.Name;

                                    EodOccupationManager.Get.CreatePlayerEntity(pCharInfo.Name);
                                    EodOccupationManager.Get.InitLeaderSetting();
                                }
                            }
                        }
                        break;
                    // 유져가 참여한 파티 입장되었을때 받는 메시지.
                    case WelraRel.RP_OccupationEnum.RP_SC_USER_OCCUPATION_TEAM_JOIN:
                        {
                            WelraRel.RP_SC_USER_OCCUPATION_TEAM_JOIN pData = (rp_Base as WelraRel.RP_SC_USER_OCCUPATION_TEAM_JOIN);

                            EodPartyClientManager.Get.InviteOkButtonClicing = false;

                            EodStateManager.Get.OutStateStop = false;
                            
                            EodUIManager.Get.RemoveUI(EodUIManager.NameInfo.MatchingConsent);

                            byte[] uncompress = LZ4Compressor.Decompress(pData.mUserData);
                            string sTmp = (string)EodNetworkManager.Get.Dserialize(uncompress);
                            var serializedClassData = UnityEngine.JsonUtility.FromJson<COccupationUserData>(sTmp);
                            if (serializedClassData != null)
                            {
                                serializedClassData.m_nPartyNo = pData.mTeamNo;
                                EodOccupationManager.Get.CreateRoomTeamNo = pData.mTeamNo;
                                EodOccupationManager.Get.AddOccupationUserData(serializedClassData, true);
                                EodOccupationManager.Get.SetPartyLeader(serializedClassData.m_nPartyNo, pData.mLeader);

#if UNITY_EDITOR
                                Debug.Log("<PelveBex> <color=#0000FFFF>" +  "EodNetReceveManager.RP_SC_USER_OCCUPATION_TEAM_JOIN create User" + "</color>");
#endif
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.RP_SC_USER_OCCUPATION_TEAM_JOIN ERROR serializedClassData != null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                            }
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_COMPLETE:
                        { }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_LEAVE:
                        {
#if UNITY_EDITOR
                            Debug.Log("<PelveBex> * <color=#ff55ffFF> EOD - EodNetReceveManager.RP_SC_OCCUPATION_TEAM_LEAVE *" + "</color>");
#endif
                            EodOccupationManager.Get.AllRemoveTeamUserData();
                            EodOccupationManager.Get.ReSetMyInfo();
                        }
                        break;
                    //파티 파기.
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_BREAK:
                        {
                            EodOccupationManager.Get.AllRemoveTeamUserData();
                            EodOccupationManager.Get.ReSetMyInfo();

                            EodUIOccupationBattleMatching eodUIOccupationBattleMatching = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.OccupationBattleMatching) as EodUIOccupationBattleMatching;
                            if(eodUIOccupationBattleMatching != null)
                            {
                                EodStateManager.Get.OutState();
                            }
#if UNITY_EDITOR
                            Debug.Log("<PelveBex> * RP_SC_OCCUPATION_TEAM_BREAK *");
#endif
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_USER_OCCUPATION_TEAM_LEAVE:
                        {
                            WelraRel.RP_SC_USER_OCCUPATION_TEAM_LEAVE pData = (rp_Base as WelraRel.RP_SC_USER_OCCUPATION_TEAM_LEAVE);
#if UNITY_EDITOR
                            Debug.Log("<PelveBex> * <color=#ff55ffFF> EOD - EodNetReceveManager.RP_SC_USER_OCCUPATION_TEAM_LEAVE * " + "</color>"+pData.mNick);
#endif
                            COccupationUserData pOccupationUserData = EodOccupationManager.Get.GetOccupationUserData(pData.mNick);
                            if(pOccupationUserData != null)
                            {
                                EodEntity entity = EodEntityManager.Get.GetKeyEntity(pOccupationUserData.m_nEntityKey);
                                if(entity != null)
                                {
                                    entity.ReleaseEntity();
                                }
                            }

                            EodOccupationManager.Get.RemoveTeamUserData(pData.mNick);
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_KICK:
                        {
                            // 당신은 강퇴 됩니다. 통보
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_USER_OCCUPATION_TEAM_KICK:
                        {

                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_MATCHING_START:
                        {
                            EodUIOccupationBattleMatching occupationUI = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.OccupationBattleMatching) as EodUIOccupationBattleMatching;
                            if (occupationUI != null)
                            {
                                occupationUI.SubPlayerTimeCheckStateCounting();
                            }
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE:
                        {
                            WelraRel.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE pData = (rp_Base as WelraRel.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE);
                            byte[] uncompress = LZ4Compressor.Decompress(pData.mUserData);
                            string sTmp = (string)EodNetworkManager.Get.Dserialize(uncompress);
                            COccupationUserData pUserData = UnityEngine.JsonUtility.FromJson<COccupationUserData>(sTmp);
                            if(pUserData != null)
                            {
                                pUserData.m_nTeamNo = pData.mTeam;
                                EodOccupationManager.Get.SetForceTeam(pUserData);

                                COccupationUserData pPrevData = EodOccupationManager.Get.GetOccupationUserData(pUserData.strName);
                                if(pPrevData != null)
                                {
                                    pUserData.m_nPartyNo = pPrevData.m_nPartyNo;
                                }

                                EodOccupationManager.Get.AddOccupationUserData(pUserData, false);

                                EodOccupationManager.Get.SetTeamLeader(pData.mLeader);
                                
#if UNITY_EDITOR
                                Debug.Log("<PelveBex> <color=#0000FFFF>" + "EodNetReceveManager.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE Create User " + pUserData.strName + "</color>");
#endif
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.RP_SC_USER_OCCUPATION_MATCHING_COMPLETE ERROR pUserData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                            }
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_MATCHING_COMPLETE:
                        {
                        EodOccupationManager.Get.Send_MakeEntityKey();

						// 1. 본인의 UserData를 가져옴.
                        COccupationUserData pCurrentUserData = EodOccupationManager.Get.GetOccupationUserData(EodOccupationManager.Get.MyName);
#if UNITY_EDITOR
						if (pCurrentUserData != null)
							Debug.Log("<color=#ff0000>NEW MY TEAM = " + pCurrentUserData.m_nTeamPosition );
#endif

                        EodUIOccupationBattleMatching occupationUI = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.OccupationBattleMatching) as EodUIOccupationBattleMatching;
                        if (occupationUI != null)
                            {
                                // 2. 본인(자기 팀 다른 유저들도 매칭되었기 때문에, 본인UI 스타팅 올라올때, 다른 유저 Ready Ready 중일때 뜸)
                                //    의 UI Ready상태이므로, 시작.
                                occupationUI.StartingInGame();
                            }
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_READY_COMPLETE:
					{
#if UNITY_EDITOR

                        EodSceneManager.Get.CurrentScene.ForceJoinEntity();
#endif
                        //로딩완료시
                    }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_USER_OCCUPATION_READY_COMPLETE:
                        {
#if UNITY_EDITOR
                            Debug.Log("<PelveBex><color=#0000FFFF>EodNetReceveManager.RP_SC_USER_OCCUPATION_READY_COMPLETE</color>");
#endif
						// 씬으로 막이동하는것을 막을 수 있음.
						EodLogManager.Get.LogToGUI("case RP_OccupationEnum.RP_SC_USER_OCCUPATION_READY_COMPLETE", this);
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_START_COUNTDOWN:
                        {
                            EodLogManager.Get.LogToGUI("case RP_OccupationEnum.RP_SC_OCCUPATION_START_COUNTDOWN", this);

                            EodUIOccupationGage eodUIOccupationGage = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.OccupationGage) as EodUIOccupationGage;
                            if (eodUIOccupationGage != null)
                            {
                                EodSceneManager.Get.CurrentScene.SetOccupationPlayState(E_OccupationPlayState.eStartCounting);
                                eodUIOccupationGage.SetStartPlayCount();
                            }
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_START:
                        {
                        EodLogManager.Get.LogToGUI("case RP_OccupationEnum.RP_SC_OCCUPATION_START", this);

                        EodSceneManager.Get.CurrentScene.SetOccupationPlayState(E_OccupationPlayState.eGamePlaying);
                        EodSceneManager.Get.CurrentScene.StartOccupationClearTimeCheck();
#if UNITY_EDITOR

                            Debug.Log("<PelveBex><color=#0000FFFF>EodNetReceveManager.RP_SC_OCCUPATION_START</color>");
#endif
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_USER_OCCUPATION_LEAVE:
                        {
#if UNITY_EDITOR
                            Debug.Log("<PelveBex> * <color=#ff00ffFF> EOD - EodNetReceveManager.RP_SC_USER_OCCUPATION_LEAVE *" + "</color>");
#endif
                            // Server단에서만 보내는중.
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_PLAY_START:
                        {
                            // 팀은 유져 배치 정보
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_TEAM_CREATE:
                        {
                            CharacterInfo pCharInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                            if(pCharInfo != null)
                            {
                                EodOccupationManager.Get.MyCreateRoom = true;
                                EodOccupationManager.Get.MyName = pCharInfo.Name;
                                EodOccupationManager.Get.CreatePlayerEntity(pCharInfo.Name);
                                EodOccupationManager.Get.InitLeaderSetting();

                                EodUIOccupationBattleMatching pEodUIOccupationBattleMatching = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.OccupationBattleMatching) as EodUIOccupationBattleMatching;
                                if(pEodUIOccupationBattleMatching != null)
                                {
                                    pEodUIOccupationBattleMatching.InitInviteState(EodOccupationManager.Get.TeamType);
                                    pEodUIOccupationBattleMatching.ActiveGameStartButton(false);
                                }
                            }
                            else
                            {
#if UNITY_EDITOR
                                Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.RP_SC_OCCUPATION_TEAM_CREATE ERROR pCharInfo == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                            }
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_USER_OCCUPATION_STATE:
                        {
                            WelraRel.RP_SC_USER_OCCUPATION_STATE pData = (rp_Base as WelraRel.RP_SC_USER_OCCUPATION_STATE);
                            EodUIOccupationGage eodUIOccupationGage = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.OccupationGage) as EodUIOccupationGage;
                            if (eodUIOccupationGage != null)
                            {
                                eodUIOccupationGage.SetOccupationHoldRate(pData.mBlueTeamOccupationReadyCnt);
                                eodUIOccupationGage.SetBlueAdditionalRate(pData.mBlueTeamOccupationKeepCnt, pData.mRedTeamOccupationKeepCnt);
                                eodUIOccupationGage.SetAddTimeGage(pData.mBlueTeamOccupationWinAddCnt, pData.mRedTeamOccupationWinAddCnt);
                            }
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_PLAY_RESULT:
                        {
                            WelraRel.RP_SC_OCCUPATION_PLAY_RESULT pData = (rp_Base as WelraRel.RP_SC_OCCUPATION_PLAY_RESULT);
                            COccupationTeamData pCOccupationTeamData = new COccupationTeamData();
                            if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eOccupationTeamData, pCOccupationTeamData, Character.eClass.Null) == true)
                            {
                                COccupationTeamData pNullData = new COccupationTeamData();
                                EodRegistManager.Get.DeleteReg_Class(EodRegistManager.ERegID.eOccupationTeamData, pNullData, Character.eClass.Null);
                            }

                            EodUIManager.Get.RemoveUI(EodUIManager.NameInfo.OccupationGage);

                            bool bResult = true;

                            if (pData.mWinTeam == pData.mTeam)
                            {
                                bResult = true;
                            }
                            else
                            {
                                bResult = false;
                            }

                            EodSceneManager.Get.CurrentScene.EndOccupation();
                            EodSceneManager.Get.CurrentScene.ClearingOccupationStart(bResult);

#if UNITY_EDITOR
                            Debug.Log("<PelveBex> * eSend_RP_SC_Occupation_PLAY_RESULT *" + "  mWinTeam  =" + pData.mWinTeam + "  mTeam  =" + pData.mTeam);
#endif
                        }
                        break;
                    case WelraRel.RP_OccupationEnum.RP_SC_OCCUPATION_PLAY_DATA:
                        {
                            GetOccupationSendData(rp_Base as WelraRel.RP_SC_OCCUPATION_PLAY_DATA);
                        }
                        break;
                }
            }
        }
    }


    private bool IsMyNameEqual(string strName)
    {
        if (strName == EodOccupationManager.Get.MyName)
        {
            return true;
        }

        return false;
    }
    private void GetOccupationSendData(WelraRel.RP_SC_OCCUPATION_PLAY_DATA pRp)
    {
        string strName = pRp.mNick;
        WelraRel.ENet_OccupationData rp_Enum = (WelraRel.ENet_OccupationData)pRp.mEnumValue;
        switch (rp_Enum)
        {
            case WelraRel.ENet_OccupationData.eSend_Test:
                {
                    Send_EntityBaseData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_EntityBaseData;
                    if (pData != null)
                    {
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_MakeEntityKey:
                {
                    EodLogManager.Get.LogToGUI("case ENet_OccupationData.eSend_MakeEntityKey", this);

                    Send_EntityBaseData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_EntityBaseData;
                    if (pData != null)
                    {

                        EodLogManager.Get.LogToGUI("pData.m_strUserName = " + pData.m_strUserName, this);
                        EodLogManager.Get.LogToGUI("pData.m_nEntityKey = " + pData.m_nEntityKey, this);

                        COccupationUserData pCOccupationUserData = EodOccupationManager.Get.GetOccupationUserData(pData.m_strUserName);

                        if (pCOccupationUserData != null)
                        {
                            pCOccupationUserData.m_nEntityKey = pData.m_nEntityKey;

                            if (pData.m_strUserName == EodOccupationManager.Get.MyName)
                            {
                                EodLogManager.Get.LogToGUI("Save Registry Data !!", this);
                                
                                COccupationTeamData pCOccupationTeamData = new COccupationTeamData();
                                pCOccupationTeamData.m_strName = EodOccupationManager.Get.MyName;
                                pCOccupationTeamData.m_nPartyNo = pCOccupationUserData.m_nPartyNo;
                                pCOccupationTeamData.m_nTeamType = EodOccupationManager.Get.TeamType;
                                pCOccupationTeamData.m_nTeam = pCOccupationUserData.m_nTeamNo;
                                pCOccupationTeamData.m_bPartyMaster = pCOccupationUserData.m_bPartyMaster;
                                pCOccupationTeamData.m_nEntityKey = pCOccupationUserData.m_nEntityKey;
                                pCOccupationTeamData.m_nCurrentSelectedStageCode = EodDataManager.Get.CurrentSelectedStageCode;
                                pCOccupationTeamData.m_nServerIndex = EodDataManager.Get.m_LoginServerGTC;
                                EodRegistManager.Get.SaveReg_Class(EodRegistManager.ERegID.eOccupationTeamData, pCOccupationTeamData, Character.eClass.Null);
                            }
                        }
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_CreatePlayer:
                {
                    if (IsMyNameEqual(strName) == true)
                        return;

                    EodLogManager.Get.LogToGUI("---------------------------------------------------------------------------------", this);
                    EodLogManager.Get.LogToGUI("case ENet_OccupationData.eSend_CreatePlayer", this);

                    Send_CreatePlayerData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_CreatePlayerData;
                    if (pData != null)
                    {
                        //-1씬에서 들어온 유저는 ..... 재접속 했을때만.
                        if (pData.m_bRejoinAnswer == true && EodOccupationManager.Get.OccupationRejoinState != ENetReJoinState.eRePlay_Join)
                        {
                            return;
                        }

                        CharacterInfo pInfo = EodOccupationManager.Get.GetCharacterInfo(pData.m_strUserName);
                        COccupationUserData pOccupationUserInfo = EodOccupationManager.Get.GetOccupationUserData(pData.m_strUserName);

                        if (pInfo == null || pOccupationUserInfo == null)
                        {
                            EodLogManager.Get.LogToGUI("Error - ENet_OccupationData.eSend_CreatePlayer : info = " + pInfo, this);
                            EodLogManager.Get.LogToGUI("Error - ENet_OccupationData.eSend_CreatePlayer : pOccupationUserInfo = " + pOccupationUserInfo, this);
                            return;
                        }

                        bool bTeam = EodOccupationManager.Get.IsMyTeam(pData.m_strUserName);

                        EodEntity entity = EntityBuilder.CreateInGameOccutationPlayer(pInfo, "GameData/Entity/FriendGamePlayer", (EodEntity.eForce)pOccupationUserInfo.m_eForce, bTeam);
                        if (entity == null)
                        {
                            EodLogManager.Get.LogToGUI("Error - entity == null", this);
                            return;
                        }

                        EodEntityFriendPlayerAIComponent pEodEntityFriendPlayerAIComponent = entity.GetComponent<EodEntityFriendPlayerAIComponent>();
                        if (pEodEntityFriendPlayerAIComponent != null)
                        {
                            UnityEngine.Object.Destroy(pEodEntityFriendPlayerAIComponent);
                        }

                        EodLogManager.Get.LogToGUI("ENet_OccupationData.eSend_CreatePlayer : pData.m_strUserName = " + pData.m_strUserName, this);
                        EodLogManager.Get.LogToGUI("pData.m_nMakeEntityKey = " + pData.m_nMakeEntityKey, this);
                        EodLogManager.Get.LogToGUI("---------------------------------------------------------------------------------", this);

                        entity.Name = pData.m_strUserName;
                        entity.UpdateAblePlayer = false;
                        entity._EntityKey = pData.m_nMakeEntityKey;
                        entity.CharacterInfo.InstanceID = pData.m_nMakeEntityKey;
                        EodEntityManager.Get.AddDictionaryEntity(entity._EntityKey, entity);

                        Vector3 pos = Vector3.zero;
                        pos.x = pData.m_PosX / 100f;
                        pos.y = pData.m_PosY / 100f;
                        pos.z = pData.m_PosZ / 100f;
                        entity.Position = pos;

                        Vector3 rotation = Vector3.zero;
                        rotation.x = pData.m_RotateX / 100f;
                        rotation.y = pData.m_RotateY / 100f;
                        rotation.z = pData.m_RotateZ / 100f;
                        entity.RotateToEulerAngles(rotation);

                        entity.ActivateEntityState(EodEntity.eState.Spawn);
                        
                        if(pData.m_fLife >= 0f)
                        {
                            entity.GetCombateAblility().Life = pData.m_fLife;
                        }
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_QuestPlayerInfo:
                {
                    if (IsMyNameEqual(strName) == true)
                        return;

                    EodEntity entity = EodSceneManager.Get.CurrentScene.GetMyEntity();

                    EodOccupationManager.Get.Send_CreatePlayer(entity, true);
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_QuestGamePlayTime:
                {
                    if (IsMyNameEqual(strName) == true)
                        return;
#if UNITY_EDITOR
                    Debug.Log("<PelveBex><color=#0000FFFF>EodNetReceveManager.RP_SC_OCCUPATION_START</color>");
#endif
					EodOccupationManager.Get.Send_AnswerGamePlayTime(EodSceneManager.Get.CurrentScene.GetGamePlayTime());
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_AnswerGamePlayTime:
                {
                    if (IsMyNameEqual(strName) == true)
                        return;

                    Send_GamePlayTime pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_GamePlayTime;
                    if (pData != null)
                    {
                        if (EodOccupationManager.Get.OccupationRejoinState == ENetReJoinState.eRePlay_Join)
                        {
                            EodOccupationManager.Get.OccupationRejoinState = ENetReJoinState.eFirst_Join;
                            EodSceneManager.Get.CurrentScene.SetOccupationPlayState(E_OccupationPlayState.eGamePlaying);
                            EodSceneManager.Get.CurrentScene.StartOccupationClearTimeCheck();

                            EodSceneManager.Get.CurrentScene.SetNetGamePlayTime(pData.m_fPlayTime);
                        }
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_EntityActMove:
                {
                    //돌아옴
                    if (IsMyNameEqual(strName) == true)
                        return;

                    Send_EntityActMoveData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_EntityActMoveData;
                    if (pData != null)
                    {
                        int nEntityKey = pData.m_nEntityKey;
                        Vector3 pos = Vector3.zero;
                        pos.x = pData.m_PosX / 100f;
                        pos.y = pData.m_PosY / 100f;
                        pos.z = pData.m_PosZ / 100f;
                        Vector3 rot = Vector3.zero;
                        rot.y = pData.m_nDirect / 100f;
                        float nSpeed = pData.m_nMoveSpeed / 100f;
                        float nSpeedRatio = pData.m_nMoveSpeedRatio / 100f;
                        float nAttackSpeedRatio = pData.m_nAttackSpeedRatio / 100f;
                        int nCode = pData.m_nActionCode;
                        int nPacketIndex = pData.m_nPacktetIndex;

                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(nEntityKey);
                        if (pEntity != null)
                        {
                            if (pData.m_nBombbitEntityKey == -1)
                            {
                                pEntity.InitUserMovePacket(nPacketIndex, pos, rot, nSpeed, nAttackSpeedRatio, nCode, nSpeedRatio, pData.m_bDirectMove);
                            }
                            else
                            {
                                if (pEntity.IsDead == false)
                                {
                                    EodBombbitEntity pBombbitEntity = pEntity.GetBombbitEntity(pData.m_nBombbitEntityKey);
                                    if (pBombbitEntity != null)
                                    {
                                        if (nCode == 3)
                                        {
                                            pBombbitEntity.transform.position = pos;
                                            pBombbitEntity.Bomb(false);
                                        }
                                        else
                                        {
                                            pBombbitEntity.InitBombbitActMovePacket(pos, rot, nSpeed, nAttackSpeedRatio, nCode, nSpeedRatio);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            EodLogManager.Get.LogToGUI("case ENet_OccupationData.eSend_EntityActMove : pEntity == null" + nEntityKey, this);
                        }
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_DamageUIData:
                {
                    //돌아옴
                    if (IsMyNameEqual(strName) == true)
                        return;

                    Send_DamageUIData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_DamageUIData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);

                        if (pEntity != null && pEntity.IsDead == false && pEntity.gameObject.active == true)
                        {
                        //자신 체력이 변경되어야함
                            pEntity.GetCombateAblility().Life = pData.m_fLife;
                            EodHUDDamageManager.Get.CreateDamage(pEntity.DamageHUDTextPosition, pData.m_nDamaged, pData.m_bIsCritical, pData.m_bIsNormalColor);

                            pEntity.UpdateStatus();

                            if (pEntity.transform.GetComponent<EodEntityHPGaugeComponent>() != null)
                            {
                                pEntity.transform.GetComponent<EodEntityHPGaugeComponent>().RefreshHPBar();
                            }
                        }
                    }
                    else
                    {
                        EodLogManager.Get.LogToGUI("case ENet_OccupationData.eSend_DamageUIData : pData == null" , this);
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_LifeChangeData:
                {
                    Send_HpRegenData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_HpRegenData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (pEntity != null && pEntity.IsDead == false && pEntity.gameObject.active == true)
                        {
                            pEntity.GetCombateAblility().UIMaxLife = pData.m_fMaxLife;
                            pEntity.GetCombateAblility().Life = pData.m_fNowLife;

                            if (pEntity.gameObject.transform.GetComponent<EodEntityHPGaugeComponent>() != null)
                            {
                                pEntity.gameObject.transform.GetComponent<EodEntityHPGaugeComponent>().RefreshHPBar();
                            }
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_LifeChangeData ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_EntityDieData:
                {
                    if (IsMyNameEqual(strName) == true)
                        return;

                    Send_PlayerDieData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_PlayerDieData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nDieEntityKey);
                        EodEntity pAttackEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nAttackerEntityKey);
                        if (pEntity != null && pEntity.IsDead == false)
                        {
                            pEntity.GetCombateAblility().Life = 0;
                            pEntity.UpdateStatus();
                            pEntity.IsDead = true;

                            Vector3 pos = Vector3.zero;
                            pos.x = pData.m_nMonsterPosX / 100f;
                            pos.y = pData.m_nMonsterPosY / 100f;
                            pos.z = pData.m_nMonsterPosZ / 100f;

                            Vector3 right = Vector3.zero;
                            right.x = pData.m_nRightX / 100f;
                            right.y = pData.m_nRightY / 100f;
                            right.z = pData.m_nRightZ / 100f;

                            Vector3 left = Vector3.zero;
                            left.x = pData.m_nLeftX / 100f;
                            left.y = pData.m_nLeftY / 100f;
                            left.z = pData.m_nLeftZ / 100f;

                            float halfHeight = 0f;
                            halfHeight = pData.m_nMonsterHalfHeight / 100f;

                            bool multyPlayer = pData.m_bMultyPlayer;

                            pEntity.ChangeState(EodEntity.eState.Die);

                            pEntity.SetEntityDiePvPZoneOut();

                            if (pEntity.Name == EodOccupationManager.Get.MyName)
                            {
                                EodUICharacterRevival pEodUICharacterRevival = ((EodUICharacterRevival)EodUIManager.Get.GenerateUIUnit(EodUIManager.NameInfo.CharacterRevival));
                                pEodUICharacterRevival.SetVisible(true);
                                pEodUICharacterRevival.StartReviveCheck();
                            }
                        }
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_ReviveStartData:
                {
                    if (IsMyNameEqual(strName) == true)
                        return;

                    SendReviveData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as SendReviveData;
                    if (pData != null)
                    {

                        EodLogManager.Get.LogToGUI("case ENet_OccupationData.eSend_ReviveStartData : pData.m_nEntityKey = " + pData.m_nEntityKey, this);
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);

                        EodLogManager.Get.LogToGUI("EodEntityManager.Get.GetEntityDictionaryCount() = " + EodEntityManager.Get.GetEntityDictionaryCount(), this);

                        if (pEntity != null)
                        {
                            pEntity.ChangeState(EodEntity.eState.Spawn);
                            pEntity.IsDead = false;
                            EodSceneManager.Get.CurrentScene.GetMap().SetTeamPosition(pEntity, 1);
                        }
                        else
                        {
                            EodLogManager.Get.LogToGUI("case ENet_OccupationData.eSend_ReviveStartData : pEntity != null", this);
                        }
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_OptionCreate:
                {
                    OptionCreateNetData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as OptionCreateNetData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (pEntity != null)
                        {
                            pEntity.GetCombateAblility().GetOptMngSum.SetEctOption(null, (EOptionBase)pData.m_nBaseOption, pData.m_fValue, pData.m_fDuration, false, true, 0);
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_OptionCreate ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_EffectCreate:
                {
                    if (IsMyNameEqual(strName) == true)
                        return;

                    Send_EffectCreateData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_EffectCreateData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (pEntity != null)
                        {
                            if (pEntity.NetEffect != null)
                            {
                                EodEffectManager.Get.Release(pEntity.NetEffect);
                                pEntity.NetEffect = null;
                            }
                            pEntity.NetEffect = EodEffectManager.Get.ActivateEffect(pData.m_strEffectPrefab, pEntity, pEntity.CashedTr, pData.m_fDuration);
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_EffectCreate ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_RemoveEffect:
                {
                    if (IsMyNameEqual(strName) == true)
                        return;

                    Send_EntityBaseData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_EntityBaseData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (pEntity != null && pEntity.NetEffect != null)
                        {
                            EodEffectManager.Get.Release(pEntity.NetEffect);
                            pEntity.NetEffect = null;
                        }
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_BombbitCreateData:
                {
                    if (IsMyNameEqual(strName) == true)
                        return;

                    Send_BombbitCreateData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_BombbitCreateData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nOwnerKey);
                        if (pEntity != null)
                        {
                            EodEffect pEffect = EodEffectManager.Get.ActivateEffect(pData.m_strPrefab, pEntity, null, 100000);
                            if (pEffect != null)
                            {
                                EodBombbitEntity pBombbitEntity = pEffect.transform.gameObject.GetComponent<EodBombbitEntity>();
                                if (pBombbitEntity == null)
                                {
                                    pBombbitEntity = pEffect.transform.gameObject.AddComponent<EodBombbitEntity>();
                                }

                                pBombbitEntity.InitMultyGameBombbit(pEntity, pData.m_strBombEffectName, pData.m_fBombDamageRange);
                                pBombbitEntity.m_nEntityKey = pData.m_nBombbitKey;
#if UNITY_EDITOR
                                Debug.Log("<PelveBex> NetReceveManager pBombbitEntity.m_nEntityKey = " + pBombbitEntity.m_nEntityKey);
#endif
                                Vector3 pos = GetPosition(pData.m_nPosX, pData.m_nPosY, pData.m_nPosZ);
                                pBombbitEntity.transform.position = pos;

                                pEntity.AddBombbitEntity(pBombbitEntity.m_nEntityKey, pBombbitEntity);
                            }
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.eSend_BombbitCreateData ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_OptionBuffData:
                {
                    Send_OptionBuffData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_OptionBuffData;
                    if (pData != null)
                    {
                        List<EodEntity> entityList = EodEntityManager.Get.GetListTeamEntity((EodEntity.eForce)pData.m_nForceTypeEnum);

                        foreach (EodEntity eodEntity in entityList)
                        {
                            EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(eodEntity._EntityKey);
                            if (pEntity != null && pEntity.IsDead == false && pEntity.gameObject.active == true)
                            {
                                if (pData.m_nOptionBaseEnum != -1)
                                {
                                    pEntity.GetCombateAblility().GetOptMngSum.SetEctOption(null, (EOptionBase)pData.m_nOptionBaseEnum, pData.m_fBuffPercent, pData.m_fEffectDuration, true, true, 0);
                                }

                                if (pData.m_strEffectKey != string.Empty)
                                {
                                    EodEffect pEffect = EodEffectManager.Get.ActivateEffect(pData.m_strEffectKey, pEntity, pEntity.CashedTr, pData.m_fEffectDuration);
                                    pEntity.AttatchEffect(pData.m_nEffectIndex, pEffect);
                                }
                            }
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.ENet_OccupationData.eSend_OptionBuffData ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
            case WelraRel.ENet_OccupationData.eSend_AddLife:
                {
                    Send_AddLifeBuffData pData = EodNetworkManager.Get.Dserialize(pRp.mData) as Send_AddLifeBuffData;
                    if (pData != null)
                    {
                        EodEntity pEntity = EodEntityManager.Get.GetKeyEntity(pData.m_nEntityKey);
                        if (pEntity != null && pEntity.IsDead == false && pEntity.gameObject.active == true && pEntity.GetCombateAblility() != null)
                        {
                            pEntity.GetCombateAblility().HealBuff(pData.m_fAddLife);
                        }
                    }
                    else
                    {
#if UNITY_EDITOR
                        Debug.Log("<color=#ff2222ff>" + "EodNetReceveManager.ENet_OccupationData.eSend_AddLife ERROR pData == null" + "   <color=#ffffffff> userName : " + EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name);
#endif
                    }
                }
                break;
        }
    }

    private Vector3 GetPosition(int nPoX, int nPoY, int nPosZ)
    {
        Vector3 pos = Vector3.zero;
        pos.x = nPoX / 100f;
        pos.y = nPoY / 100f;
        pos.z = nPosZ / 100f;

        return pos;
    }

    private void OnDisConectLoddyGo()
    {
        EodUISystemMessage pUISystemMessage = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.SystemMessage) as EodUISystemMessage;
        if (pUISystemMessage != null)
        {
            pUISystemMessage.OnHide();
        }

        //채팅 에서 이 로딩으로 보내는건 위험 할것 같음.
        EodSceneManager.Get.LoadScene(TableEnum.Type.MainLobbyScene, TableEnum.eInGameMode.Normal);
    }

    public void ReceiveMatchingUserState()
    {
        EodStateManager.Get.InState(eStatePosition.OkMessageButton);
        EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(348), OnMessageMatchingState);

    }

    //트스 에서도 들어옴.
    public void OnMessageMatchingState()
    {
        if (EodUIManager.Get.ExistUIUnit(EodUIManager.NameInfo.MatchingConsent) == true)
        {
            EodUIMatchingConsent pEodUIMatchingConsent = EodUIManager.Get.GetUIUnit(EodUIManager.NameInfo.MatchingConsent) as EodUIMatchingConsent;
            if (pEodUIMatchingConsent != null)
            {
                pEodUIMatchingConsent.OnClickRepusal();
            }
        }
    }
    //---------------------------------------------------------------------------
    public static class GameObjectName
    {
        public const string Owner = "NetReceveManager";      
    }
}
