using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class GuildTests : RunningClient
    {
        static ulong Mine()
        {
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            return ulong.Parse(account.strAutoLoginNumber);
        }

        static EodUISystemMessage Message { get { return EodUISystemMessage.Get; } }
        static string Text(int key) { return EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(key); }
        bool Idle() { return !EodUIManager.Get.GetVisible("Waiting") && !EodStateManager.Get.Delay; }

        // The server's view of a guild, asked as the player.
        Guild Server(ulong guildId) { return Ask(Ev<GetGuildEvent>(GetGuild.ProtocolCode), r => { r.authenticationNumber = Mine(); r.guildId = guildId; }).guild; }

        // The player in the lobby, out of any guild through the client's network events (the other members of a guild it
        // masters banished, the guild deleted); or master of a guild of its own, made the same way.
        void InTheLobbyWithoutAGuild()
        {
            IntoTheLobby();
            ulong mine = Mine();
            var held = Ask(Ev<CheckGuildMembershipEvent>(CheckGuildMembership.ProtocolCode), r => r.authenticationNumber = mine);
            if (held.joinedGuildId == 0) return;
            if (held.membership != eGuildMembership.Master) { Ask(Ev<CancelGuildMembershipEvent>(CancelGuildMembership.ProtocolCode), r => r.authenticationNumber = mine); return; }
            foreach (var member in Server(held.joinedGuildId).members.Where(m => m.userId != EodDataManager.Get.PlayerID))
                Ask(Ev<BanishGuildMemberEvent>(BanishGuildMember.ProtocolCode), r => { r.authenticationNumber = mine; r.guildMemberId = member.userId; });
            Ask(Ev<DeleteGuildEvent>(DeleteGuild.ProtocolCode), r => r.authenticationNumber = mine);
        }

        Guild InTheLobbyMasterOfAGuild() { InTheLobbyWithoutAGuild(); return MakeGuild(Mine()); }

        // A guild made by the given player (through the network events), open to join at once, on request or not at all.
        Guild MakeGuild(ulong auth, bool open = true, bool permission = false)
        {
            var guild = Ask(Ev<CreateGuildEvent>(CreateGuild.ProtocolCode), r => { r.authenticationNumber = auth; r.guildName = "Guild" + auth % 10000000; r.guildMarkCode = 1; r.guildMarkBorderCode = 2; r.guildMarkEffectCode = 3; }).guild;
            if (!open || permission) Ask(Ev<ChangeEnableToJoinGuildEvent>(ChangeEnableToJoinGuild.ProtocolCode), r => { r.authenticationNumber = auth; r.enableToJoin = open; r.needJoinPermission = permission; });
            return guild;
        }

        ulong Join(ulong auth, ulong guildId) { Ask(Ev<RequestJoinGuildEvent>(RequestJoinGuild.ProtocolCode), r => { r.authenticationNumber = auth; r.guildId = guildId; }); return guildId; }

        // The lobby's chat channel joined (as ChatTests waits for it): a player who joins a guild joins its chat there.
        void InTheChatChannel()
        {
            Time.captureFramerate = 10; // the lobby joins its channel once the chat ping has gone 10 s unanswered
            try { Assert.True(RunUntil(() => EodChatServerManager.Get.m_nowConnecktingChannel > 0, 400)); } finally { Time.captureFramerate = 0; }
        }

        // The lobby's guild button: the window shows, once the server answered, the player's guild or the join list.
        EodUIGuild OpenGuild()
        {
            Unit<EodUILobby>("Lobby").OnClickGuild();
            EodUIGuild guild = null;
            Assert.True(RunUntil(() => (guild = Unit<EodUIGuild>("Guild")) != null && guild.gameObject.activeSelf && Idle()));
            return guild;
        }

        // The master's management window, opened from the guild window of the player's own guild.
        EodUIGuildManagementWindow Manage(EodUIGuild guild)
        {
            Assert.True(guild.guildMembershipInfoWindow.buttonGuildManagement.activeSelf);
            guild.guildMembershipInfoWindow.OnClickGuildManagement();
            return Unit<EodUIGuildManagementWindow>("GuildManagementWindow");
        }

        // A guild found by its name on the join list, as the player types it and presses search.
        EodUIGuildListSlot Search(EodUIGuild guild, string name)
        {
            var join = guild.guildJoinWindow;
            join.inputSearch.value = name;
            join.OnClickGuildSearch();
            EodUIGuildListSlot found = null;
            Assert.True(RunUntil(() => (found = join.tableFindGuilds.GetComponentsInChildren<EodUIGuildListSlot>(true).SingleOrDefault()) != null && Idle()));
            Assert.Equal("Lv.1 " + name, found.labelGuildName.text);
            return found;
        }

        // The player goes back a screen (the back key).
        void Back() { Assert.True(RunUntil(Idle)); EodStateManager.Get.OutState(); }

        // The lobby's guild button opens the guild window (no guild yet: the join list); its create button the create
        // window, where the player types a name, has it checked and confirms with the marks the window chose: the server
        // makes the guild with the player as its master, and the window shows it (its name and level, its master).
        [Fact]
        public void ThePlayerCreatesAGuildFromTheLobby()
        {
            InTheLobbyWithoutAGuild();
            var guild = OpenGuild();
            Assert.True(guild.guildJoinWindow.gameObject.activeSelf);
            Assert.Equal(0UL, EodDataManager.Get.m_GuildID);

            guild.guildJoinWindow.OnClickMyGuildOrCreate();
            var create = Unit<EodUIGuildCreateWindow>("GuildCreateWindow");
            Assert.Equal(eStatePosition.GuildCreateWindow, EodStateManager.Get.GetNowState());
            string name = "Knights" + Environment.TickCount % 100000;
            create.inputGuildName.value = name;
            create.OnClickGuildNameCheck();
            var check = EodNetworkManager.Get.GetEventHandlerTest<CheckGuildNameEvent>(eProtocolCode.Game_CheckGuildName);
            int checkedName = -1;
            var checks = check.OnComplete;
            check.OnComplete = (result, response) => { checkedName = result; checks(result, response); };
            Assert.True(RunUntil(() => checkedName >= 0));
            Assert.Equal(0, checkedName);
            Message.OnOK();

            create.OnClickGuildCreate();
            Message.OnOK(); // the confirmation of the name
            var creation = EodNetworkManager.Get.GetEventHandlerTest<CreateGuildEvent>(eProtocolCode.Game_CreateGuild);
            CreateGuild.Response answer = null;
            var shows = creation.OnComplete;
            creation.OnComplete = (result, response) => { Assert.Equal(0, result); answer = response; shows(result, response); };
            Assert.True(RunUntil(() => answer != null));

            var me = answer.guild.members.Single();
            Assert.Equal(name, answer.guild.name);
            Assert.Equal(EodDataManager.Get.PlayerID, answer.guild.masterPlayerId);
            Assert.Equal(EodDataManager.Get.PlayerID, me.userId);
            Assert.Equal((sbyte)eGuildMembership.Master, me.guildMembership);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { answer.guild.markCode, answer.guild.markBorderCode, answer.guild.markEffectCode });

            Assert.Equal(answer.guild.guildId, EodDataManager.Get.m_GuildID);
            Assert.Equal(eGuildMembership.Master, EodDataManager.Get.m_GuildMembership);
            var info = guild.guildSelectedInfoWindow.guildInfoMark;
            Assert.Equal("Lv.1 " + name, info.labelGuildName.text);
            Assert.Equal("Lv.1 " + me.nickname, info.labelGuildMasterName.text);
            Assert.True(guild.guildMembershipInfoWindow.gameObject.activeSelf);
            Assert.True(guild.guildMembershipInfoWindow.buttonGuildManagement.activeSelf); // the master's management button
            Message.OnOK(); // the message of the guild made
            Assert.Equal(eStatePosition.GuildWindow, EodStateManager.Get.GetNowState());
            RunUntil(() => false, 300); // the guild window runs on without fault
        }

        // Another player's guild has a name: the create window's check of it gets the answer by which the window tells the
        // player so; closed, the window goes back to the player's own guild.
        [Fact]
        public void TheNameOfAGuildThatStandsIsRefusedByTheCheck()
        {
            InTheLobbyMasterOfAGuild();
            var taken = MakeGuild(AnotherPlayer().authenticationNumber).name;
            var guild = OpenGuild();
            guild.SetChangeUIType(EodUIGuild.eGuildUIType.GuildCreate);
            var create = Unit<EodUIGuildCreateWindow>("GuildCreateWindow");
            create.inputGuildName.value = taken;
            create.OnClickGuildNameCheck();
            Assert.True(RunUntil(() => Message.messageLabel.text.StartsWith("이미") && Idle()));
            Assert.Equal("이미 존재하는 길드명입니다. 다른 길드명을 사용해주세요.", Message.messageLabel.text);
            Message.OnOK();
            Back(); // the create window closed
            Assert.True(RunUntil(() => Unit<EodUIGuildCreateWindow>("GuildCreateWindow") == null));
            // The window goes back to the view of the guild the player is master of, not to the join list.
            Assert.True(guild.guildMembershipInfoWindow.gameObject.activeSelf);
            Assert.False(guild.guildJoinWindow.gameObject.activeSelf);
        }

        // Another player's guild takes members on its master's permission. The player finds it by name on the join list and
        // asks to join; the window's list of requests shows the guild and the guild holds the request. The player takes the
        // request back from that list: the guild holds none.
        [Fact]
        public void ThePlayerFindsAGuildAsksToJoinItAndTakesTheRequestBack()
        {
            InTheLobbyWithoutAGuild();
            var target = MakeGuild(AnotherPlayer().authenticationNumber, permission: true);
            var guild = OpenGuild();
            var found = Search(guild, target.name);
            Assert.Equal(Text(72053), found.labelBtnGuildJoin.text); // "request"
            found.OnClickGuildJoin();
            Assert.Equal("[F9D973FF]" + target.name + "[-]" + Text(72057), Message.messageLabel.text);
            Message.OnOK();

            var requests = guild.guildSelectedInfoWindow.guildJoinRequests;
            EodUIGuildJoinRequestSlot asked = null;
            Assert.True(RunUntil(() => (asked = requests.tableRequestSlots.GetComponentsInChildren<EodUIGuildJoinRequestSlot>(true).FirstOrDefault(s => s.labelGuildName.text == "Lv.1 " + target.name)) != null && Idle()));
            Assert.Equal(new[] { EodDataManager.Get.Nickname }, Server(target.guildId).requestPlayers.Select(p => p.nickname));
            Assert.Equal(0UL, EodDataManager.Get.m_GuildID);

            asked.OnClickCancel();
            Message.OnOK();
            Assert.True(RunUntil(() => (asked == null || !requests.tableRequestSlots.gameObject.activeSelf) && Idle()));
            Assert.Empty(Server(target.guildId).requestPlayers);
        }

        // A guild that takes no members: its join button tells the player so, and nothing is asked of the server.
        [Fact]
        public void AGuildThatTakesNoMembersRefusesTheJoinButton()
        {
            InTheLobbyWithoutAGuild();
            var target = MakeGuild(AnotherPlayer().authenticationNumber, open: false);
            var found = Search(OpenGuild(), target.name);
            Assert.Equal(Text(72055), found.labelBtnGuildJoin.text);
            found.OnClickGuildJoin();
            Assert.Equal(Text(72059), Message.messageLabel.text);
            Assert.NotEmpty(Message.messageLabel.text);
            Message.OnOK();
            Assert.Empty(Server(target.guildId).requestPlayers);
        }

        // An open guild: the player joins it at once from the join list, and the window shows it with its two members; the
        // leave button (confirmed) takes the player out, the window goes back to the join list, the guild keeps its master.
        [Fact]
        public void ThePlayerJoinsAnOpenGuildAtOnceAndLeavesIt()
        {
            InTheLobbyWithoutAGuild();
            InTheChatChannel();
            var target = MakeGuild(AnotherPlayer().authenticationNumber);
            var guild = OpenGuild();
            var found = Search(guild, target.name);
            Assert.Equal(Text(72054), found.labelBtnGuildJoin.text); // "join"
            found.OnClickGuildJoin();
            Message.OnOK();
            var members = guild.guildMembershipInfoWindow;
            Assert.True(RunUntil(() => members.gameObject.activeSelf && EodDataManager.Get.m_GuildID == target.guildId && Idle()));
            Assert.Equal(2, members.tableGuildMember.GetComponentsInChildren<EodUIGuildMembershipSlot>(true).Length);
            Assert.Equal(eGuildMembership.Member, EodDataManager.Get.m_GuildMembership);
            Assert.True(members.buttonGuildWithdrawal.activeSelf);

            members.OnClickGuildWithdrawal();
            Assert.Equal(Text(290), Message.messageLabel.text);
            Message.OnOK();
            Assert.True(RunUntil(() => guild.guildJoinWindow.gameObject.activeSelf && EodDataManager.Get.m_GuildID == 0 && Idle()));
            Assert.Equal(eGuildMembership.NotMember, EodDataManager.Get.m_GuildMembership);
            Assert.Equal(new[] { target.masterPlayerId }, Server(target.guildId).members.Select(m => m.userId));
        }

        // A member banished while the guild window is closed opens it again: the join list, whose ranking button's window
        // names no guild of the player's.
        [Fact]
        public void ABanishedMemberIsNamedInNoGuildByTheRanking()
        {
            InTheLobbyWithoutAGuild();
            var master = AnotherPlayer().authenticationNumber;
            var target = MakeGuild(master);
            Join(Mine(), target.guildId);
            Assert.True(OpenGuild().guildMembershipInfoWindow.gameObject.activeSelf);
            Back();
            Ask(Ev<BanishGuildMemberEvent>(BanishGuildMember.ProtocolCode), r => { r.authenticationNumber = master; r.guildMemberId = EodDataManager.Get.PlayerID; });

            var guild = OpenGuild();
            Assert.True(guild.guildJoinWindow.gameObject.activeSelf);
            guild.guildJoinWindow.OnClickGuildRanking();
            EodUIGuildRanking ranking = null;
            Assert.True(RunUntil(() => (ranking = Unit<EodUIRankingInfoWindow>("RankingInfoWindow").m_objectGuildRanking) != null && Idle()));
            Assert.Equal("-", ranking.labelMyGuildName.text);
        }

        // The master's management window sets the guild to take members on permission; two players ask to join. Opened again,
        // the window lists both requests: the master accepts one, who becomes a member, and refuses the other.
        [Fact]
        public void TheMasterSetsJoiningOnPermissionAcceptsOneRequestAndRefusesAnother()
        {
            ulong mine = InTheLobbyMasterOfAGuild().guildId;
            var guild = OpenGuild();
            var joining = guild.guildSelectedInfoWindow.guildInfoMark.labelGuildJoinState;
            Assert.Equal("<<" + Text(72029) + ">>", joining.text); // joined at once
            Manage(guild).OnClickChangToBasicJoinType();
            Assert.Equal(Text(72061), Message.messageLabel.text);
            Message.OnOK();
            Assert.True(RunUntil(() => joining.text == "<<" + Text(72028) + ">>" && Idle())); // joined on permission
            Assert.True(Server(mine).needJoinPermission);

            var accepted = AnotherPlayer();
            var refused = AnotherPlayer();
            Join(refused.authenticationNumber, Join(accepted.authenticationNumber, mine));
            Back();
            Back(); // the guild window closed; opened again, it shows the requests
            guild = OpenGuild();
            Manage(guild);
            var requests = guild.guildSelectedInfoWindow.guildNeedToJoinPlayers;
            Func<string, EodUIGuildNeedToJoinPlayerSlot> slot = nickname => requests.tableRequestSlots.GetComponentsInChildren<EodUIGuildNeedToJoinPlayerSlot>(true).Single(s => s.labelNickname.text == nickname);
            slot(accepted.nickname).OnClickApproval();
            Assert.True(RunUntil(() => guild.GuildData.members.Length == 2 && Idle()));
            slot(refused.nickname).OnClickRefusal();
            Assert.True(RunUntil(() => guild.GuildData.requestPlayers.Length == 0 && Idle()));
            Assert.True(requests.labelNotExistRequestPlayers.gameObject.activeSelf);

            var held = Server(mine);
            Assert.Equal(new[] { EodDataManager.Get.Nickname, accepted.nickname }, held.members.Select(m => m.nickname).OrderBy(n => n != EodDataManager.Get.Nickname));
            Assert.Empty(held.requestPlayers);
        }

        // The master names one member an elder from the management window's popup (confirmed), and banishes another from the
        // member list: the server holds the elder and no longer the banished player, and the window lists two members.
        [Fact]
        public void TheMasterMakesAMemberAnElderAndBanishesAnother()
        {
            ulong mine = InTheLobbyMasterOfAGuild().guildId;
            var elder = AnotherPlayer();
            var banished = AnotherPlayer();
            Join(banished.authenticationNumber, Join(elder.authenticationNumber, mine));
            var guild = OpenGuild();
            Manage(guild).OnClickNominateGuildElider();
            var popup = Unit<EodUIGuildChangeMembershipPopup>("GuildChangeMembershipPopup");
            var slot = popup.tableMembers.GetComponentsInChildren<EodUIGuildChangeMembershipSlot>(true).Single(s => s.labelCharacterInfo.text.Contains(elder.nickname));
            slot.OnClickChangeMembership();
            Assert.Equal(string.Format(Text(286), elder.nickname), Message.messageLabel.text);
            Message.OnOK();
            Assert.True(RunUntil(() => slot.labelCharacterInfo.text.Contains("(" + Text(72040) + ")") && Idle()));
            popup.OnClickClose();
            Back(); // the management window closed: the member list

            var row = guild.guildMembershipInfoWindow.tableGuildMember.GetComponentsInChildren<EodUIGuildMembershipSlot>(true).Single(s => s.m_strNickName == banished.nickname);
            Assert.True(row.buttonBanish.gameObject.activeSelf);
            row.OnClickBanish();
            Message.OnOK();
            Assert.True(RunUntil(() => guild.guildMembershipInfoWindow.tableGuildMember.GetComponentsInChildren<EodUIGuildMembershipSlot>(true).Length == 2 && Idle()));

            var held = Server(mine).members;
            Assert.Equal((sbyte)eGuildMembership.Elder, held.Single(m => m.nickname == elder.nickname).guildMembership);
            Assert.DoesNotContain(held, m => m.nickname == banished.nickname);
        }

        // The master renames the guild (the name checked first) and changes its mark, each for the gems its DefaultValue row
        // prices, then edits its description from the guild's view: the server holds all three, and the windows show them.
        [Fact]
        public void TheMasterRenamesTheGuildChangesItsMarkAndItsDescription()
        {
            ulong mine = InTheLobbyMasterOfAGuild().guildId;
            Func<int> gems = () => Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = Mine()).player.moneyGameCash;
            int before = gems();
            var guild = OpenGuild();
            var manage = Manage(guild);
            manage.OnClickChangeGuildName();
            var rename = Unit<EodUIGuildChangeNamePopup>("GuildChangeNamePopup");
            string name = "Renamed" + Environment.TickCount % 100000;
            rename.inputChangeName.value = name;
            rename.OnClickDoubleCheck();
            Assert.True(RunUntil(() => Message.messageLabel.text == Text(282) && Idle()));
            Message.OnOK();
            rename.OnClickChangeName();
            Assert.Equal(string.Format(Text(278), name), EodUIConsumeMessage.Get.labelContent.text);
            EodUIConsumeMessage.Get.OnOK();
            Assert.True(RunUntil(() => Message.messageLabel.text == Text(284) && Idle()));
            Message.OnOK();
            Assert.Equal(name, manage.labelGuildName.text);
            Assert.Equal("Lv.1 " + name, guild.guildSelectedInfoWindow.guildInfoMark.labelGuildName.text);

            manage.OnClickChangeGuildMark();
            var marks = Unit<EodUIGuildMarkChangePopup>("GuildMarkChangePopup");
            RunUntil(() => false, 2); // the mark slots started
            marks.GetComponentsInChildren<EodUIGuildMarkSlot>(true).Single(s => s.GuildMarkData.generalTypeCode == 4).toggle.value = true;
            marks.OnClickOK();
            EodUIConsumeMessage.Get.OnOK();
            Assert.True(RunUntil(() => Message.messageLabel.text == "길드마크가 변경됐습니다." && Idle()));
            Message.OnOK();
            Back(); // the management window closed: the guild's view

            var info = guild.guildSelectedInfoWindow.guildInfoMark;
            info.inputChangeDescription.value = "Friends of the night";
            info.OnSumitGuildDescription();
            Assert.True(RunUntil(Idle));
            var held = Server(mine);
            Assert.Equal(Tuple.Create(name, 4, "Friends of the night"), Tuple.Create(held.name, held.markCode, held.description));
            Assert.Equal(before - 30 - 20, gems());
        }

        // The master checks a name, then types another before pressing rename: the pop-up asks for the check again (text 277),
        // and the server keeps the guild's name.
        [Fact]
        public void ARenameAsksForTheCheckAgainWhenTheNameIsChangedAfterIt()
        {
            ulong mine = InTheLobbyMasterOfAGuild().guildId;
            string held = Server(mine).name;
            Manage(OpenGuild()).OnClickChangeGuildName();
            var rename = Unit<EodUIGuildChangeNamePopup>("GuildChangeNamePopup");
            string name = "Checked" + Environment.TickCount % 100000;
            rename.inputChangeName.value = name;
            rename.OnClickDoubleCheck();
            Assert.True(RunUntil(() => Message.messageLabel.text == Text(282) && Idle()));
            Message.OnOK();
            rename.inputChangeName.value = name + "x";
            rename.OnClickChangeName();
            Assert.Equal(Text(277), Message.messageLabel.text);
            Assert.Equal(held, Server(mine).name);
        }

        // A description shorter than five characters: the server refuses it and the window tells the player the length it takes.
        [Fact]
        public void ADescriptionTooShortIsRefused()
        {
            ulong mine = InTheLobbyMasterOfAGuild().guildId;
            var info = OpenGuild().guildSelectedInfoWindow.guildInfoMark;
            Assert.True(info.buttonEditGuildDescription.activeSelf);
            info.inputChangeDescription.value = "Hi";
            info.OnSumitGuildDescription();
            Assert.True(RunUntil(() => Message.messageLabel.text == "길드 공지는 최소5자에서 100자 사이에 입력가능합니다." && Idle()));
            Message.OnOK();
            Assert.Null(Server(mine).description);
        }

        // The master alone deletes the guild from the management window (confirmed): the window goes back to the join list,
        // and the server finds the guild no more.
        [Fact]
        public void TheMasterAloneDeletesTheGuild()
        {
            string mine = InTheLobbyMasterOfAGuild().name;
            var guild = OpenGuild();
            Manage(guild).OnClickDeleteGuild();
            Assert.Equal(Text(72065), Message.messageLabel.text);
            Message.OnOK();
            Assert.True(RunUntil(() => Message.messageLabel.text == "길드가 해체되었습니다." && Idle()));
            Message.OnOK();
            Assert.True(guild.guildJoinWindow.gameObject.activeSelf);
            Assert.Equal(0UL, EodDataManager.Get.m_GuildID);
            Assert.Null(Ask(Ev<SearchGuildEvent>(SearchGuild.ProtocolCode), r => { r.authenticationNumber = Mine(); r.name = mine; }).findGuild);
        }

        // A guild that has members: the delete button tells the master so and the guild stands.
        [Fact]
        public void AGuildWithMembersIsNotDeleted()
        {
            ulong mine = InTheLobbyMasterOfAGuild().guildId;
            Join(AnotherPlayer().authenticationNumber, mine);
            Manage(OpenGuild()).OnClickDeleteGuild();
            Assert.Equal(Text(72064), Message.messageLabel.text);
            Message.OnOK();
            Assert.Equal(2, Server(mine).memberCount);
        }

        // The guild skill and raid buttons of the member view show the client's own "not ready" message.
        [Fact]
        public void TheGuildSkillAndRaidButtonsSayTheyAreNotReady()
        {
            InTheLobbyMasterOfAGuild();
            var members = OpenGuild().guildMembershipInfoWindow;
            members.OnClickGuildSkill();
            Assert.Equal("준비 중입니다.", Message.messageLabel.text);
            Message.OnOK();
            members.OnClickEnterGuildRaid();
            Assert.Equal("준비 중입니다.", Message.messageLabel.text);
            Message.OnOK();
            Assert.Equal(eStatePosition.GuildWindow, EodStateManager.Get.GetNowState());
        }

        // The member view's ranking button opens the ranking window on its guild tab: the guilds the server holds, ranked by
        // level, with the player's own guild's rank; the guild war tab lists them by their war points (none yet).
        [Fact]
        public void TheGuildRankingListsTheGuildsTheServerHolds()
        {
            InTheLobbyMasterOfAGuild();
            MakeGuild(AnotherPlayer().authenticationNumber);
            var level = Ask(Ev<GetGuildRankByGuildLevelEvent>(GetGuildRankByGuildLevel.ProtocolCode), r => r.authenticationNumber = Mine());
            var war = Ask(Ev<GetGuildRankByGuildWarEvent>(GetGuildRankByGuildWarPoint.ProtocolCode), r => r.authenticationNumber = Mine());
            OpenGuild().guildMembershipInfoWindow.OnClickGuildRanking();
            var window = Unit<EodUIRankingInfoWindow>("RankingInfoWindow");
            Assert.True(window.m_guildTab.value);
            EodUIGuildRanking ranking = null;
            Func<EodUIGuildRankingSlot[]> slots = () => ranking.tableGuildSlots.GetComponentsInChildren<EodUIGuildRankingSlot>(true);
            Assert.True(RunUntil(() => (ranking = window.m_objectGuildRanking) != null && slots().Length == level.rankDatas.Length && Idle()));
            Assert.Equal(level.rankDatas.Select(d => d.guild.name + "  길드"), slots().Select(s => s.labelGuildName.text));
            Assert.Equal(level.myGuildRank + "위", ranking.labelMyGuildRanking.text);

            ranking.m_GuildWarRankingTab.value = true;
            Assert.True(RunUntil(() => ranking.labelMyGuildRanking.text == war.myGuildRank + "위" && Idle()));
            Assert.Equal(war.rankDatas.Select(d => d.guild.name + "  길드"), slots().Select(s => s.labelGuildName.text));
            Back(); // the ranking window closed
            Assert.True(RunUntil(() => Unit<EodUIRankingInfoWindow>("RankingInfoWindow") == null));
        }

        // The master checks a name; another player makes a guild of that name before the rename is confirmed: the server
        // refuses the rename, and the pop-up tells the player the name cannot be used (text 283); the guild keeps its name.
        [Fact]
        public void ARenameToANameTakenSinceTheCheckTellsThePlayer()
        {
            ulong mine = InTheLobbyMasterOfAGuild().guildId;
            string held = Server(mine).name;
            Manage(OpenGuild()).OnClickChangeGuildName();
            var rename = Unit<EodUIGuildChangeNamePopup>("GuildChangeNamePopup");
            string name = "Taken" + Environment.TickCount % 100000;
            rename.inputChangeName.value = name;
            rename.OnClickDoubleCheck();
            Assert.True(RunUntil(() => Message.messageLabel.text == Text(282) && Idle()));
            Message.OnOK();
            Ask(Ev<CreateGuildEvent>(CreateGuild.ProtocolCode), r => { r.authenticationNumber = AnotherPlayer().authenticationNumber; r.guildName = name; r.guildMarkCode = 1; r.guildMarkBorderCode = 2; r.guildMarkEffectCode = 3; });
            rename.OnClickChangeName();
            EodUIConsumeMessage.Get.OnOK();
            Assert.True(RunUntil(() => Message.messageLabel.text == Text(283) && Idle()));
            Message.OnOK();
            Assert.Equal(held, Server(mine).name);
        }

        // The master of a guild this client showed finds it deleted away from the client, and asks to join another player's
        // guild on permission: the guild's view set for that guild offers no edit of its description.
        [Fact]
        public void AGuildThePlayerOnlyAskedToJoinIsNotTheirsToDescribe()
        {
            InTheLobbyMasterOfAGuild();
            OpenGuild();
            InTheLobbyWithoutAGuild();
            var target = MakeGuild(AnotherPlayer().authenticationNumber, permission: true);
            var guild = OpenGuild();
            Search(guild, target.name).OnClickGuildJoin();
            Message.OnOK();
            var info = guild.guildSelectedInfoWindow.guildInfoMark;
            Assert.True(RunUntil(() => info.labelGuildName.text == "Lv.1 " + target.name && Idle()));
            Assert.False(info.buttonEditGuildDescription.activeSelf);
            Assert.Equal("환영합니다.", info.inputChangeDescription.value);
        }
    }
}
