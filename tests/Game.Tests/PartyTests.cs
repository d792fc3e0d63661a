using System.Collections.Generic;
using System.Linq;
using EodNet;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using WelraRel;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class PartyTests : RunningClient, System.IDisposable
    {
        // The player these tests raised is left to no other test: the next one starts a new player.
        public new void Dispose()
        {
            base.Dispose();
            entered = -1;
        }

        // Another player's party client: it keeps what reaches it.
        sealed class OtherParty : EodPartyClient
        {
            public volatile bool Listed, Complete, Started, Left;
            public string Master;
            public volatile RP_SC_INVITE_PARTY_CREATE Created;
            public readonly List<RP_SC_PARTY_PLAY_DATA> Data = new List<RP_SC_PARTY_PLAY_DATA>();
            public override void vfInvitePartyCreate(RP_SC_INVITE_PARTY_CREATE rp) { Created = rp; }
            public override void vfPartyServerList(RP_SC_PARTY_SERVER_LIST rp) { Listed = true; }
            public override void vfPartyJoin(RP_SC_PARTY_JOIN rp) { Master = rp.mRoomMaster; }
            public override void vfPartyComplete(RP_SC_PARTY_COMPLETE rp) { Complete = true; }
            public override void vfPartyPlayStart(RP_SC_PARTY_PLAY_START rp) { Started = true; }
            public override void vfUserPartyLeave(RP_SC_USER_PARTY_LEAVE rp) { Left = true; }
            public override void vfPartyPlayData(RP_SC_PARTY_PLAY_DATA rp) { lock (Data) Data.Add(rp); }
            public bool Heard(E_PARTYDATA what) { lock (Data) return Data.Any(d => d.mEnumValue == (int)what); }
            public void Say(E_PARTYDATA what, object data) { var bytes = EodNetworkManager.Get.Serialize(data, false); RqPartySendData(ref bytes, (int)what); }
        }

        // The last play data of that kind (and of the given one, if asked) that reached the other player's client.
        static T Said<T>(OtherParty other, E_PARTYDATA what, System.Func<T, bool> which = null) where T : class
        {
            lock (other.Data) return other.Data.Where(d => d.mEnumValue == (int)what).Select(d => EodNetworkManager.Get.Dserialize(d.mData) as T).Last(which ?? (t => true));
        }

        // A ranking client asking for a party's rank.
        sealed class PartyRanks : EodRankClient
        {
            public volatile RP_SC_TRANSCEND_PARTY_NICK_RANK Party;
            public override void vfPvpTranscendPartyNickRank(RP_SC_TRANSCEND_PARTY_NICK_RANK rp) { Party = rp; }
        }

        // A new player of level 25 (the developer's level cheat, the lobby entered again from the character window).
        void ANewPlayerOfLevel25()
        {
            entered = -1;
            AtLevel(25);
        }

        // Rift stones made on the developer's path (the lobby's item panel, its goods tab).
        void MadeRiftStones(int count)
        {
            var panel = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
            panel.OnClickCheatWindow();
            var toggle = panel.transform.Find("TabOthers").GetComponent<UIToggle>();
            toggle.value = true;
            panel.OnToggleOthers(toggle);
            panel.uiTable.GetComponentsInChildren<EodUICheatItemSlot>().First(s => s.labelItemName.text == "균열의 돌").OnClickItem();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            panel.inputItemCount.value = count.ToString();
            panel.OnInputItemCount();
            panel.OnClickItemCreate();
            Assert.True(RunUntil(() => EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.RiftKeystone) == count));
            panel.OnClickClose();
        }

        // The town map's transcendence button: the hero walks to the transcendence waypoint, where the transcendence window opens.
        EodUITranscendentStageSelect TheTranscendenceWindow()
        {
            return ThroughTheTownMap<EodUITranscendentStageSelect>(map => map.OnClickTranscendentDungeon(), "TranscendentDungeon");
        }

        // Another player's party client on the party server given, its server list asked, its character's matching data set.
        OtherParty PartyClient(string nick, string ip, int port)
        {
            var other = new OtherParty();
            Assert.True(other.Begin(ip, port));
            other.RqPartyServerList();
            Assert.True(RunUntil(() => other.Listed));
            var data = new CharacterMatchingData { strName = nick, m_nLevel = 25, CharacterGeneralTypeCode = EodDataManager.Get.SelectedCharacter.GeneralTypeCode };
            other.SetUserInfo("127.0.0.1", 8080, 2, nick, 1, EodNetworkManager.Get.Serialize(data, false));
            return other;
        }

        // The other player's party client joins the party of the transcendence's first step on the party server that the
        // player's login named, as the client's auto matching does.
        OtherParty AnotherPlayerJoins(string nick)
        {
            var other = PartyClient(nick, EodPartyClientManager.Get.PartyServerIP, EodPartyClientManager.Get.PartyServerPort);
            Assert.True(other.RqPartyJoin("0", 0, 0, 1));
            return other;
        }

        // A new player's lobby, joined to its chat channel (the lobby joins it once the chat ping has gone 10 s unanswered).
        void IntoTheLobbysChannel()
        {
            entered = -1;
            IntoTheLobby();
            var chat = EodChatServerManager.Get;
            Time.captureFramerate = 10;
            try { Assert.True(RunUntil(() => chat.m_nowConnecktingChannel > 0, 400)); } finally { Time.captureFramerate = 0; }
        }

        // Another player of level 25 made the player's friend (its request accepted), its chat client in the lobby's channel.
        OtherChat AFriendInTheChannel(out LoginUserByInput.Response friend)
        {
            var login = friend = AnotherPlayer();
            ulong mine = MyAuthenticationNumber(), id = Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = login.authenticationNumber).playerCharacters[0].basicInfo.characterId;
            Ask(Ev<CheatSetupCharacterLevelEvent>(eProtocolCode.CheatSetupCharacterLevel), r => { r.authenticationNumber = login.authenticationNumber; r.characterId = id; r.characterLevel = 25; });
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { r.authenticationNumber = login.authenticationNumber; r.nickname = EodDataManager.Get.Nickname; });
            ulong asking = Ask(Ev<GetRequestFriendsEvent>(GetRequestFriends.ProtocolCode), r => r.authenticationNumber = mine).requestFriends.Single().userId;
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { r.authenticationNumber = mine; r.friendUserId = asking; });
            var chat = EodChatServerManager.Get;
            var friendsChat = new OtherChat { mChatMasterIP = chat.m_strServerNumber, mChatMasterPort = chat.m_portNumber };
            friendsChat.RqChatServerList();
            Assert.True(RunUntil(() => friendsChat.Listed));
            friendsChat.RqJoinChannel(chat.m_nowConnecktingChannel, login.nickname, new byte[0], 0, 0, 0, string.Empty);
            return friendsChat;
        }

        // A player of level 25 with a rift stone (and its skill in the first slot, if asked) matched by the transcendence window's
        // auto matching (its button shown in the town), the party's leader; another player's client joins: the matching window
        // once the party is complete.
        EodUITranscendenceMatching MatchedWithAnotherPlayer(string nick, out OtherParty other, bool skilled = false)
        {
            ANewPlayerOfLevel25();
            if (skilled) TheSkillInTheFirstSlot();
            MadeRiftStones(1);
            var window = TheTranscendenceWindow();
            Assert.True(window.m_ButtonAutoMatching.activeSelf);
            window.OnClickAutoMatching();
            var matching = Unit<EodUITranscendenceMatching>("TranscendenceMatching");
            Assert.True(RunUntil(() => EodPartyClientManager.Get.PartyMaster && matching.m_partyPlayerInfo.m_pUIPlayer != null));
            Assert.True(matching.m_matChingWaiting.activeSelf);
            var joining = other = AnotherPlayerJoins(nick);
            Assert.True(RunUntil(() => joining.Complete && matching.m_partyUserInfo.m_pUIPlayer != null));
            return matching;
        }

        // The count-down enters the stage; the other player's client, loaded too, answers the ready check, shows its character
        // (entity key 2, the leader's partner) and is ready: the party server starts the play and the game starts.
        EodSceneGamePlay TheGameStarts(string nick, OtherParty other)
        {
            Time.captureFramerate = 10;
            try
            {
                EodSceneGamePlay play = null;
                Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && other.Heard(E_PARTYDATA.eSend_InGameReadyCheckInfo), 6000));
                other.Say(E_PARTYDATA.eSend_InGameReadyAnswerInfo, new BaseNetData());
                Assert.True(RunUntil(() => other.Heard(E_PARTYDATA.eSend_CreatePlayerInfo)));
                other.Say(E_PARTYDATA.eSend_CreatePlayerInfo, new CharacterNetCreateData { strName = nick, m_nEntityKey = 2, m_nLevel = 25, CharacterGeneralTypeCode = EodDataManager.Get.SelectedCharacter.GeneralTypeCode });
                other.RqPartyReadyComplete();
                Assert.True(RunUntil(() => play.IsInGameStarting() && other.Started, 600));
                return play;
            }
            finally { Time.captureFramerate = 0; }
        }

        static string Partner() { return "Partner" + System.Environment.TickCount % 100000; }

        // The transcendence window's auto matching opens the matching window and joins a party on the party server, the player its
        // leader waiting for a partner; another player's client joins it: both slots shown, the party complete, the leader's
        // choice of the stage's area sent to it; the count-down enters the stage in party mode (EnterStageTranscendence for the
        // rift stone), the game starts with the partner's character.
        [Fact]
        public void TwoPlayersMatchedIntoAPartyEnterTheTranscendence()
        {
            string nick = Partner();
            OtherParty other;
            var matching = MatchedWithAnotherPlayer(nick, out other);
            try
            {
                Assert.Equal(eStatePosition.TranscendenceMatching, EodStateManager.Get.GetNowState());
                Assert.Equal(EodDataManager.Get.Nickname, other.Master);
                Assert.Equal(EodDataManager.Get.Nickname, matching.m_partyPlayerInfo.m_labelCharacterName.text);
                Assert.Equal(nick, matching.m_partyUserInfo.m_labelCharacterName.text);
                Assert.False(matching.m_matChingWaiting.activeSelf);
                Assert.True(matching.m_CountDownObjec.activeSelf);
                Assert.True(RunUntil(() => other.Heard(E_PARTYDATA.eSend_TranscendenceSceneIndexInfo)));

                var play = TheGameStarts(nick, other);
                Assert.Equal(ENetworkGameMode.eMulty_Transcendence, EodSceneManager.Get.NetworkGameMode);
                Assert.Equal(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eTranscendence, EodSceneManager.Get.m_eInGameMode);
                Assert.Equal(0, EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.RiftKeystone));
                Assert.Equal(1, play.GetMyEntity()._EntityKey);
                Assert.Equal(nick, EodEntityManager.Get.GetKeyEntity(2).Name);
            }
            finally { other.End(); }
        }

        // The player's rift stone spent elsewhere while the party counts down (the server's count set to 0): the count-down's
        // EnterStageTranscendence is refused (2061) and the matching window says so with the code; no stage loads.
        [Fact]
        public void ARefusedEntryAfterTheCountDownSaysSo()
        {
            string nick = Partner();
            OtherParty other;
            var matching = MatchedWithAnotherPlayer(nick, out other);
            try
            {
                var stone = EodDataManager.Get.SelectedCharacter.GetWorthesType(eEquipType.RiftKeystone);
                Ask(Ev<CheatSetupItemWorthEvent>(eProtocolCode.CheatSetupItemWorth), r =>
                {
                    r.authenticationNumber = MyAuthenticationNumber();
                    r.characterId = EodDataManager.Get.SelectedCharacter.CharacterID;
                    r.worthes = new[] { new PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth { worthCode = stone.GeneralTypeCode, amount = 0 } };
                    r.operationType = (sbyte)PelveBex.MathUtility.Operation.eType.Equal;
                });
                Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.OkMessageButton));
                Assert.EndsWith("result : 2061", EodUISystemMessage.Get.messageLabel.text);
                Assert.NotNull(Unit<EodUITranscendenceMatching>("TranscendenceMatching"));
                Assert.Null(EodSceneManager.Get.CurrentScene as EodSceneGamePlay);
            }
            finally { other.End(); }
        }

        // Another player's chat client in the channel the lobby joined: it keeps the party invitations that reach it.
        sealed class OtherChat : TcpEodChatClient
        {
            public volatile RP_SC_PARTY_INVITE Invite;
            public volatile RP_SC_OCCUPATION_INVITE OccupationInvite;
            public volatile bool Listed; // the server list answered, and its connection ended by the client's handler
            public override void vfChatServerList(RP_SC_CHAT_SERVER_LIST rp) { Listed = true; }
            public override void vfPartyInvite(RP_SC_PARTY_INVITE rp) { Invite = rp; }
            public override void vfOccupationInvite(RP_SC_OCCUPATION_INVITE rp) { OccupationInvite = rp; }
        }

        // The transcendence window's party matching makes the player the leader of a party by invitation; the partner's slot
        // offers an invitation: its pop-up lists the player's friend (another player of level 25, in the lobby's chat channel),
        // the friend picked and invited, the invitation reaches that player through the chat server, whose party client joins
        // with the party's number and key: the party is complete and counts down.
        [Fact]
        public void TheLeaderInvitesAFriendWhoJoinsTheParty()
        {
            IntoTheLobbysChannel();
            AtLevel(25); // the channel joined stays joined
            MadeRiftStones(1);
            LoginUserByInput.Response friend;
            var friendsChat = AFriendInTheChannel(out friend);
            OtherParty friendsParty = null;
            try
            {
                var window = TheTranscendenceWindow();
                Assert.True(window.m_ButtonPartyMatching.activeSelf);
                window.OnClickPartyMatching();
                var matching = Unit<EodUITranscendenceMatching>("TranscendenceMatching");
                Assert.True(RunUntil(() => matching.m_partyUserInfo.m_btnInvateUser.activeSelf && matching.m_partyPlayerInfo.m_pUIPlayer != null));
                Assert.True(matching.m_partyPlayerInfo.m_leaderTitle.activeSelf);

                matching.m_partyUserInfo.OnClickInvateUser();
                var popup = Unit<EodUITranscendencePartyInvitePopup>("TranscendencePartyInvitePopup");
                Assert.Equal(eStatePosition.TranscendencePartyInvitePopup, EodStateManager.Get.GetNowState());
                EodUITranscendenceInviteUserSlot slot = null;
                Assert.True(RunUntil(() => (slot = popup.m_transcendenceUserList.SingleOrDefault(s => s.m_strNickName == friend.nickname)) != null && slot.m_userState != 0));
                slot.OnClickUserSelect();
                popup.OnClickSelectUserInvite();
                Assert.True(RunUntil(() => friendsChat.Invite != null));
                Assert.True(matching.m_partyUserInfo.m_readyInvate.activeSelf);

                var invite = friendsChat.Invite;
                Assert.Equal(EodDataManager.Get.Nickname, invite.mNick);
                var joining = friendsParty = PartyClient(friend.nickname, invite.mGameServerIP, invite.mGameServerPort);
                Assert.True(friendsParty.RqInvitePartyJoin(invite.mGameServerIP, invite.mGameServerPort, invite.mPartyNo, invite.mAuthKey));
                Assert.True(RunUntil(() => joining.Complete && matching.m_partyUserInfo.m_pUIPlayer != null));
                Assert.Equal(friend.nickname, matching.m_partyUserInfo.m_labelCharacterName.text);
                Assert.True(matching.m_CountDownObjec.activeSelf);
            }
            finally { friendsParty?.End(); friendsChat.End(); }
        }

        // Without a rift stone the transcendence window's auto matching says the stones are missing; no matching starts.
        [Fact]
        public void AutoMatchingWithoutARiftStoneSaysSo()
        {
            ANewPlayerOfLevel25();
            TheTranscendenceWindow().OnClickAutoMatching();
            Assert.Equal(eStatePosition.OkMessageButton, EodStateManager.Get.GetNowState());
            Assert.Equal("균열의 돌이 부족합니다.", EodUISystemMessage.Get.messageLabel.text);
            Assert.Null(Unit<EodUITranscendenceMatching>("TranscendenceMatching"));
            Assert.False(EodPartyClientManager.Get.m_bMatchMakeStart);
        }

        // In the party's game the player, its master, walks with the joystick into the map's trigger: the partner's client hears
        // the trigger entered and the monster the master brings in. Fallen under it (its life set low), the player revives as
        // alone, free at once (the revive told to the partner); the held attack button kills the monster (its death with the full
        // gauge told to the partner), the boss comes (told to the partner), the first skill button's skill (put in its slot in
        // the lobby) hurts it and the attack button fells it: the party server's clear (21028), the player's stage cleared, the
        // master's clear time to the partner and the party's clear to the ranking server; the result as alone: the first clear's
        // guardian stone and its upgrade pop-up, the server's record and the stage's experience; back in the lobby the party is
        // left.
        [Fact]
        public void ThePartyPlaysTheTranscendenceToItsClear()
        {
            string nick = Partner();
            OtherParty other;
            MatchedWithAnotherPlayer(nick, out other, true);
            try
            {
                var play = TheGameStarts(nick, other);
                var me = play.GetMyEntity();
                Assert.True(RunUntil(() => Object.FindObjectOfType<EodTriggerChecker>() != null)); // turned on after the start
                var joystick = Unit<EodUIInputVirtualJoystick>("JoyStick").guiVirtualJoystick;
                Input.HoldMouseButton(0, joystick.transform.localPosition / EodUIManager.Get.ScreenResolutionRatio + new Vector3(Screen.width / 2, Screen.height / 2) + Vector3.up * 40);
                joystick.OnEventTouchOnJoystickSpace();
                Assert.True(RunUntil(() => other.Heard(E_PARTYDATA.eSend_TriggerEnter) && other.Heard(E_PARTYDATA.eSend_ActivateEntity)));
                Input.ReleaseMouseButton();
                var monster = EodEntityManager.Get.GetKeyEntity(Said<ActiveEntityNetData>(other, E_PARTYDATA.eSend_ActivateEntity).m_nEntityKey);
                var row = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataByDifficultyLevel(1);
                var buttons = Unit<EodUIGameButtons>("GameButtons");
                Time.captureFramerate = 10;
                try
                {
                    me.GetCombateAblility().Life = 1;
                    Assert.True(RunUntil(() => me.IsDead));
                    Assert.True(RunUntil(() => !me.IsDead && other.Heard(E_PARTYDATA.eSend_ReviveStartData), 30));
                }
                finally { Time.captureFramerate = 0; }
                buttons.OnPressedBaseAttackButton();
                Assert.True(RunUntil(() => monster.IsDead && other.Heard(E_PARTYDATA.eSend_BossCreate)));
                buttons.OnReleaseBaseAttackButton();
                Assert.Equal(1, Said<EntityNetDieData>(other, E_PARTYDATA.eSend_EntityDieData, d => d.m_nDieEntityKey == monster._EntityKey).m_nAttackerEntityKey);
                Assert.Equal(row.bossSpawnHpAmount, play.MonsterGage);
                var boss = EodEntityManager.Get.GetKeyEntity(Said<ActiveEntityNetData>(other, E_PARTYDATA.eSend_BossCreate).m_nEntityKey);
                Assert.True(RunUntil(() => Vector3.Distance(boss.Position, me.Position) < 3f && me.m_eState == EodEntity.eState.Idle));
                buttons.OnPressedSkill1Button();
                Assert.True(RunUntil(() => !buttons.skill1Button.GetSkill().Usable));
                buttons.OnReleaseSkill1Button();
                Assert.True(RunUntil(() => boss.GetCombateAblility().Life < boss.GetCombateAblility().LifeMax));
                buttons.OnPressedBaseAttackButton();
                Assert.True(RunUntil(() => boss.IsDead));
                buttons.OnReleaseBaseAttackButton();
                EodUIGuardianStoneUpgradePopup upgrade = null;
                Time.captureFramerate = 10;
                try { Assert.True(RunUntil(() => (upgrade = Unit<EodUIGuardianStoneUpgradePopup>("GuardianStoneUpgradePopup")) != null && upgrade.Visible, 1000)); }
                finally { Time.captureFramerate = 0; }
                Assert.NotNull(EodDataManager.Get.SelectedCharacter.FindGuardianStone(row.firstRewardGeneralCode)); // the first clear's reward, as alone
                upgrade.ClosePopup();
                EodUIStageClearResult window = null;
                Assert.True(RunUntil(() => (window = Unit<EodUIStageClearResult>("StageClearResult")) != null && window.Visible));
                Assert.True(boss.IsDead);
                Assert.Equal(eStageClearState.eCleared, play.eStageClearState);
                Assert.True(other.Heard(E_PARTYDATA.eSend_SetClearTime));
                Assert.Equal((int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win, window.m_resultType);
                Assert.Equal(row.stageExp, window.m_stageExp);
                var record = Ask(Ev<GetStageTranscendenceAccomplishmentEvent>(GetStageTranscendenceAccomplishment.ProtocolCode), r =>
                {
                    r.authenticationNumber = MyAuthenticationNumber();
                    r.characterId = EodDataManager.Get.SelectedCharacter.CharacterID;
                    r.stageGrade = 1;
                }).accomplishment;
                Assert.True(record.clearGrade > 0);
                Assert.Equal((sbyte)ePartyPlayMode.Party, record.partyPlayMode);

                Assert.True(RunUntil(() => !EodRankServerManager.Get.m_checkTranscendencePartyRankingRankUpdateOverTime));
                var rank = EodNetworkManager.Get.RankingServer;
                var ranks = new PartyRanks { mServerIp = rank.url, mServerPort = rank.port };
                ranks.RqTranscendPartyNickRank(EodDataManager.Get.Nickname + " and " + nick);
                Assert.True(RunUntil(() => ranks.Party != null));
                Assert.True(ranks.Party.mRank.rank > 0);
                Assert.Equal(1, ranks.Party.mRank.step);

                // The result's confirm button takes the player back to the lobby; the party is left.
                Assert.True(RunUntil(() => window.m_BtnGotoTown.GetComponent<BoxCollider>().enabled));
                window.OnClickConfirm();
                Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && other.Left));
            }
            finally { other.End(); }
        }

        // The other way round: the player's friends (in the lobby's chat channel) each make an invitation party of the
        // transcendence's first step and invite the player through the chat server. The first friend's invitation shows the consent
        // pop-up with the friend's name and its count-down; declined, the pop-up slides away and is gone. Invited again, and by the
        // second friend meanwhile, the pop-up keeps the first and queues the second below it (a repeated invitation from the second
        // queues nothing more); declined, the first gives way to the second, and the player's consent (level 25, a rift stone held)
        // joins that friend's party with its number and key: the matching window, the friend its leader.
        [Fact]
        public void TheInvitedPlayerDeclinesOneFriendAndJoinsTheNextOnesParty()
        {
            IntoTheLobbysChannel();
            AtLevel(25);
            MadeRiftStones(1);
            LoginUserByInput.Response friend, second;
            var friendsChat = AFriendInTheChannel(out friend);
            var secondsChat = AFriendInTheChannel(out second);
            string ip = EodPartyClientManager.Get.PartyServerIP;
            int port = EodPartyClientManager.Get.PartyServerPort;
            var friendsParty = PartyClient(friend.nickname, ip, port);
            var secondsParty = PartyClient(second.nickname, ip, port);
            try
            {
                Assert.True(friendsParty.RqInvitePartyCreate(ip, port, 1));
                Assert.True(secondsParty.RqInvitePartyCreate(ip, port, 1));
                Assert.True(RunUntil(() => friendsParty.Created != null && secondsParty.Created != null));
                System.Action invitedByFriend = () => friendsChat.RqPartyInvite(ip, port, friendsParty.Created.mPartyNo, 1, friendsParty.Created.mAuthKey, friend.nickname, EodDataManager.Get.Nickname, 0);
                System.Action invitedBySecond = () => secondsChat.RqPartyInvite(ip, port, secondsParty.Created.mPartyNo, 1, secondsParty.Created.mAuthKey, second.nickname, EodDataManager.Get.Nickname, 0);
                invitedByFriend();
                EodUIMatchingConsent consent = null;
                Assert.True(RunUntil(() => (consent = Unit<EodUIMatchingConsent>("MatchingConsent")) != null && consent.Visible));
                Assert.Equal(friend.nickname, consent.m_strInviteUserName);
                Assert.Equal(eMatchingDungeonType.eTranscendentMatching, consent.m_matchingDungeonType);
                Assert.True(consent.m_checkCountDown);
                consent.OnClickRepusal();
                Assert.True(RunUntil(() => Unit<EodUIMatchingConsent>("MatchingConsent") == null));

                invitedByFriend();
                Assert.True(RunUntil(() => (consent = Unit<EodUIMatchingConsent>("MatchingConsent")) != null && consent.m_checkInviteState));
                invitedBySecond();
                Assert.True(RunUntil(() => consent.m_listInviteSlot.Count == 1));
                Assert.Equal(new[] { friend.nickname, second.nickname, "초대 보기" }, new[] { consent.m_strInviteUserName, consent.m_listInviteSlot[0].m_strInviteUserName, consent.m_listInviteSlot[0].m_labelBtnConsent.text });
                invitedBySecond();
                secondsChat.RqChannelChat("sent after the invitation");
                Assert.True(RunUntil(() => EodChatServerManager.Get.m_chattingTotalMsgList.Any(m => m.strMsg == "sent after the invitation")));
                Assert.Single(consent.m_listInviteSlot);

                consent.OnClickRepusal();
                Assert.Equal(second.nickname, consent.m_strInviteUserName);
                Assert.Empty(consent.m_listInviteSlot);
                Assert.True(consent.Visible);
                consent.OnClickConsent();
                Assert.True(RunUntil(() => Unit<EodUITranscendenceMatching>("TranscendenceMatching") != null && secondsParty.Complete));
                Assert.Null(Unit<EodUIMatchingConsent>("MatchingConsent"));
                Assert.Equal(eStatePosition.TranscendenceMatching, EodStateManager.Get.GetNowState());
                Assert.Equal(second.nickname, EodPartyClientManager.Get.PartyMastName);
                Assert.False(friendsParty.Complete);
            }
            finally { friendsParty.End(); secondsParty.End(); friendsChat.End(); secondsChat.End(); }
        }

        // The occupation war's room (the lobby's challenge window, reached by the quest that walks to its waypoint, its occupation
        // war): the room's empty slot offers an invitation; its pop-up lists the player's friend (another player in the lobby's chat
        // channel), the friend picked and invited, the invitation reaches that player through the chat server with the room's team,
        // whose occupation client joins it.
        [Fact]
        public void TheOccupationRoomsLeaderInvitesAFriendWhoJoins()
        {
            IntoTheLobbysChannel();
            var challenge = ThroughTheQuest<EodUIChallengeWindow>(3, 301, "ChallengeWindow");
            LoginUserByInput.Response friend;
            var friendsChat = AFriendInTheChannel(out friend);
            RunUntil(() => false, 10); // its channel joined
            friendsChat.RqSetUserState(UserState.Lobby); // as its lobby says it
            EodNet.EodOccupationClient friendsOccupation = null;
            try
            {
                challenge.OnClickOccupation();
                EodUIOccupationWarWindow war = null;
                Assert.True(RunUntil(() => (war = Unit<EodUIOccupationWarWindow>("OccupationWarWindow")) != null && !war.m_checkSendRankSerOccupationRecord && EodOccupationManager.Get.PingPlay));
                war.OnClickMakeRoom();
                EodUIOccupationBattleMatching room = null;
                Assert.True(RunUntil(() => (room = Unit<EodUIOccupationBattleMatching>("OccupationBattleMatching")) != null && EodOccupationManager.Get.MyCreateRoom));

                room.m_listOccupationCharacterInfo[1].OnClickInvateUser();
                var popup = Unit<EodUIOccupationPartyInvitePopup>("OccupationPartyInvitePopup");
                Assert.True(popup.Visible);
                Assert.Equal(eStatePosition.OccupationPartyInvitePopup, EodStateManager.Get.GetNowState());
                EodUIOccupationInviteUserSlot slot = null;
                Assert.True(RunUntil(() => (slot = popup.GetComponentsInChildren<EodUIOccupationInviteUserSlot>().SingleOrDefault(s => s.m_strNickName == friend.nickname)) != null && slot.m_userState == 2));
                slot.OnClickUserSelect();
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                popup.OnClickSelectUserInvite();
                Assert.True(RunUntil(() => friendsChat.OccupationInvite != null));
                Assert.Equal(eStatePosition.OccupationBattleMatching, EodStateManager.Get.GetNowState());

                var invite = friendsChat.OccupationInvite;
                Assert.Equal(EodDataManager.Get.Nickname, invite.mNick);
                Assert.Equal(2, invite.mType); // the 2 against 2 war
                friendsOccupation = new EodNet.EodOccupationClient();
                var data = new COccupationUserData { strName = friend.nickname, CharacterGeneralTypeCode = EodDataManager.Get.SelectedCharacter.GeneralTypeCode };
                friendsOccupation.SetUserInfo("127.0.0.1", 0, 0, friend.nickname, PelveBex.EvilOfDarkness.Compress.LZ4Compressor.Compress(EodNetworkManager.Get.Serialize(JsonUtility.ToJson(data))));
                Assert.True(friendsOccupation.Begin(invite.mOccupationServerIP, invite.mOccupationServerPort)); // the server list asked, then the server listed
                friendsOccupation.RqOccupationServerList();
                Assert.True(System.Threading.SpinWait.SpinUntil(() => friendsOccupation.mOccupationServerList.Count > 0 && friendsOccupation.mSocket == null, 5000));
                Assert.True(friendsOccupation.Begin(invite.mOccupationServerIP, invite.mOccupationServerPort));
                friendsOccupation.RqOccupationTeamJoin(invite.mTeamNo, invite.mType);
                Assert.True(RunUntil(() => EodOccupationManager.Get.GetMyTeamCount() == 2));
            }
            finally { friendsOccupation?.End(); friendsChat.End(); }
        }

        // A war's invitation the other way round: the player's friend makes a room of the 2 against 2 occupation war on the occupation
        // server and invites the player through the chat server; the player's lobby shows the consent pop-up for the war, and the
        // consent (the 2 against 2 war costs no ticket) joins the friend's room: the player's matching window with the two of them.
        [Fact]
        public void TheInvitedPlayerConsentsAndJoinsTheFriendsOccupationRoom()
        {
            IntoTheLobbysChannel();
            LoginUserByInput.Response friend;
            var friendsChat = AFriendInTheChannel(out friend);
            var friendsOccupation = new EodNet.EodOccupationClient();
            try
            {
                var data = new COccupationUserData { strName = friend.nickname, CharacterGeneralTypeCode = EodDataManager.Get.SelectedCharacter.GeneralTypeCode };
                friendsOccupation.SetUserInfo("127.0.0.1", 0, 0, friend.nickname, PelveBex.EvilOfDarkness.Compress.LZ4Compressor.Compress(EodNetworkManager.Get.Serialize(JsonUtility.ToJson(data))));
                int port = EodOccupationManager.Get.OccupationServerPort;
                Assert.True(friendsOccupation.Begin("127.0.0.1", port)); // the server list asked, then the server listed
                friendsOccupation.RqOccupationServerList();
                Assert.True(System.Threading.SpinWait.SpinUntil(() => friendsOccupation.mOccupationServerList.Count > 0 && friendsOccupation.mSocket == null, 5000));
                Assert.True(friendsOccupation.Begin("127.0.0.1", port));
                friendsOccupation.RqOccupationTeamCreate(2);
                System.Threading.Thread.Sleep(200);
                friendsChat.RqOccupationInvite("127.0.0.1", port, 0, 2, friend.nickname, EodDataManager.Get.Nickname);

                EodUIMatchingConsent consent = null;
                Assert.True(RunUntil(() => (consent = Unit<EodUIMatchingConsent>("MatchingConsent")) != null && consent.Visible));
                Assert.Equal(friend.nickname, consent.m_strInviteUserName);
                Assert.Equal(eMatchingDungeonType.eOccupationMatching, consent.m_matchingDungeonType);
                Assert.Equal(eOccupationWarMode.e2Vs2, consent.m_eOccupationWarMode);

                consent.OnClickConsent();
                Assert.True(RunUntil(() => Unit<EodUIOccupationBattleMatching>("OccupationBattleMatching") != null && EodOccupationManager.Get.GetMyTeamCount() == 2));
                Assert.Null(Unit<EodUIMatchingConsent>("MatchingConsent"));
                Assert.Equal(eStatePosition.OccupationBattleMatching, EodStateManager.Get.GetNowState());
            }
            finally { friendsOccupation.End(); friendsChat.End(); }
        }
    }
}
