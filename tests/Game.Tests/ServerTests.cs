/*
 * Runs the game server program on a background thread in this process and talks to it through the
 * client's real network events and socket managers. World starts the server once on six free ports
 * and rebuilds the client whenever the global EodGameManager is no longer the one it made. Login
 * creates a guest account, logs in, hands the answer's server lists to the network manager and
 * sets a nickname. Every test sends requests through Ask, which wires OnTransfer and OnComplete,
 * pumps frames until an answer arrives and checks the result code. The tests cover accounts,
 * characters, purchases, enhancement, stages, friends, posts, guilds, error results and the chat,
 * party and rank socket servers.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using EodNet;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Cheat;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The servers' stand-in in this process on its own ports, asked through the client's own network events and socket managers.
    [Collection("PlayerLoop")]
    public class ServerTests
    {
        /// <summary>
        /// Set once per process; a non-null value means the server thread is already running.
        /// </summary>
        static int[] ports;
        /// <summary>
        /// The client world this class built, compared with the current singleton to detect that
        /// another test replaced it.
        /// </summary>
        static EodGameManager game;

        /// <summary>
        /// Asks the OS for a free loopback port and closes it so the server can bind it; all six
        /// are chosen before the server starts.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // The first scene's world (Host's start) with its network events; game servers come from the login answer (published service).
        static void World()
        {
            if (ports == null)
            {
                // The port order matches the flag order (auth, game, chat, rank, party,
                // occupation), so ports[1] is the game server and ports[4] the party server.
                ports = new[] { FreePort(), FreePort(), FreePort(), FreePort(), FreePort(), FreePort() };
                // Pairs each flag with its port, giving "--auth", p0, "--game", p1 and so on.
                var args = new[] { "--auth", "--game", "--chat", "--rank", "--party", "--occupation" }.SelectMany((a, i) => new[] { a, ports[i].ToString() }).ToArray();
                // A background thread does not keep the test process alive after the run.
                new Thread(() => GameServer.Program.Main(args)) { IsBackground = true }.Start();
                // Polls for up to ten seconds until the party port accepts a TCP connection, which
                // serves as the sign that the server has started.
                Assert.True(SpinWait.SpinUntil(() => { try { new TcpClient("127.0.0.1", ports[4]).Close(); return true; } catch (SocketException) { return false; } }, 10000));
            }
            // NetworkEventTests replaces the EodGameManager singleton through reflection. When
            // that has happened, the old world is taken down and a new one is started.
            if (game == null || EodGameManager.Get != game)
            {
                RunningClient.TakeDownTheWorld();
                game = Program.Start();
                // CDN downloads are pointed at the game server's port.
                EodCdnDownManager.Get.CdnAddress = "http://localhost:" + ports[1];
                Assert.True(RunFrames(() => EodNetworkManager.Get.IsReady, 3000), "network"); // the boot scene's step
                // Publish makes the client use the game servers from the login answer.
                game.developerTestOption.connectToServerType = eServiceRelease.Publish;
                EodNetworkManager.Get.AuthenticationServer = new ServerConnection { url = "http://127.0.0.1:" + ports[0] + "/Index" };
            }
        }

        static bool RunFrames(Func<bool> done, int max = 3000)
        {
            for (int i = 0; i < max && !done(); i++)
            {
                PlayerLoop.RunFrame();
                Thread.Sleep(2);
            }
            return done();
        }

        // Sends one request the way the client's windows do (OnTransfer fills it, OnComplete takes the answer).
        static TRes Ask<TReq, TRes>(NetworkEvent<TReq, TRes> ev, Action<TReq> fill, int expected = 0)
        {
            // −1 means no answer yet. Reset runs before the callbacks are set. The answer is
            // returned even when an error code is expected, and in that case it can be null.
            int result = -1;
            TRes answer = default(TRes);
            ev.Reset();
            ev.OnTransfer = r => fill(r);
            ev.OnComplete = (r, p) => { result = r; answer = p; };
            ev.Transfer();
            Assert.True(RunFrames(() => result != -1));
            Assert.Equal(expected, result);
            return answer;
        }

        /// <summary>
        /// Returns the handler the network manager registered for the code, as type T.
        /// </summary>
        static T Ev<T>(eProtocolCode code) { return EodNetworkManager.Get.GetEventHandlerTest<T>(code); }

        /// <summary>
        /// character defaults to 0 for requests made before a character exists.
        /// </summary>
        static void Identify(PelveBex.EvilOfDarkness.Protocol.Common.ProtocolGameRequest r, ulong auth, ulong character = 0) { r.authenticationNumber = auth; r.characterId = character; }

        // An account made and logged in as the login window does; the answer's servers become the client's.
        static LoginUserByInput.Response Login(out ulong auth)
        {
            // A guest account needs no account name; its serial code then serves as the login
            // account.
            var created = Ask(Ev<CreateAccountEvent>(CreateAccount.ProtocolCode), r => { r.relationType = (sbyte)eAccountRelation.Guest; r.account = string.Empty; });
            var login = Ask(Ev<LoginUserByInputEvent>(LoginUserByInput.ProtocolCode), r => { r.account = created.serialCode; r.accountRelation = (sbyte)eAccountRelation.Guest; });
            // Creation and login must agree on both the serial code and the authentication number.
            Assert.Equal(Tuple.Create(created.serialCode, created.authenticationNumber), Tuple.Create(login.serialCode, login.authenticationNumber));
            // From here on, game, party, occupation-war, ranking and chat requests go to the
            // servers listed in the login answer, starting at its recommended game server.
            EodNetworkManager.Get.ReceiveLoginInformation(login.gameServers, login.partyServers, login.occupationWarServers, login.rankingServers, login.chattingServers, login.recommendGameServerIndex);
            // The name uses the last five digits of the authentication number, so 1234567 gives
            // "Player34567". The server's answer replaces the nickname in the login answer, and
            // the data manager is given the same name.
            login.nickname = Ask(Ev<ChangeNicknameEvent>(ChangeNickname.ProtocolCode), r => { r.authenticationNumber = login.authenticationNumber; r.nickname = "Player" + login.authenticationNumber % 100000; }).nickname; // a new account is named by its player
            EodDataManager.Get.Nickname = login.nickname;
            auth = login.authenticationNumber;
            return login;
        }

        /// <summary>
        /// Selecting a class creates a character, and the id from the answer is what later requests
        /// send as characterId.
        /// </summary>
        static ulong Character(ulong auth, eCharacterClass characterClass)
        {
            return Ask(Ev<SelectPlayerCharacterEvent>(SelectPlayerCharacter.ProtocolCode), r => { Identify(r, auth); r.characterClass = (sbyte)characterClass; }).myCharacter.basicInfo.characterId;
        }

        static GetPlayerData.Response PlayerData(ulong auth) { return Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => Identify(r, auth)); }

        [Fact]
        public void LoginGivesServersAndSessionAndACreatedCharacterIsInTheNextList()
        {
            World();
            ulong auth;
            var login = Login(out auth);

            // The login answer pointed the game server at ports[1] and the chat manager at
            // ports[2], and the auth server's cookie gave an EODSESSION session key.
            Assert.Equal(ports[1], EodNetworkManager.Get.GameServer.port);
            Assert.Equal(ports[2], EodChatServerManager.Get.m_portNumber);
            Assert.StartsWith("EODSESSION=", EodNetworkManager.Get.AuthenticationServer.sessionKey);
            // A new account's character list is null, not empty, until a character is created;
            // afterwards it holds exactly that one character with its class.
            Assert.Null(PlayerData(auth).playerCharacters);
            ulong id = Character(auth, eCharacterClass.Archon);
            var data = PlayerData(auth);
            Assert.Equal(login.nickname, data.player.nickname);
            Assert.Equal(new[] { Tuple.Create(id, (sbyte)eCharacterClass.Archon) }, data.playerCharacters.Select(c => Tuple.Create(c.basicInfo.characterId, c.basicInfo.characterClass)));
        }

        [Fact]
        public void PurchaseEnhancementAndStageResultChangeTheCharacter()
        {
            World();
            ulong auth;
            Login(out auth);
            ulong id = Character(auth, eCharacterClass.Knight);
            var before = PlayerData(auth);

            Ask(Ev<BuyGoldEvent>(BuyGold.ProtocolCode), r => { Identify(r, auth, id); r.productGTC = 210401001; }); // the ShopGoldExchange row
            var after = PlayerData(auth);
            // The exchange costs 10 game cash and adds 10000 game-play money to the first
            // character.
            Assert.Equal(before.player.moneyGameCash - 10, after.player.moneyGameCash);
            Assert.Equal(before.playerCharacters[0].worthCore.moneyGamePlay + 10000, after.playerCharacters[0].worthCore.moneyGamePlay);

            // The cheat protocol makes one equipment item from code 101, which is then enhanced.
            var item = Ask(Ev<CheatGenerateRandomItemEquipmentEvent>(GenerateRandomItemEquipment.ProtocolCode), r => { Identify(r, auth, id); r.itemCodes = new[] { 101 }; }).generatedItems.Single();
            var enhanced = Ask(Ev<EnhanceItemEvent>(EnhanceItem.ProtocolCode), r => { Identify(r, auth, id); r.itemId = item.itemId; r.enhanceLevel = item.enhanceLevel; });
            // The request sends the current level and the answer carries level + 1. Game-play
            // money then drops by exactly paidMoneyGamePlay.
            Assert.Equal(Tuple.Create(item.itemId, item.enhanceLevel + 1), Tuple.Create(enhanced.itemId, enhanced.enhanceLevel));
            Assert.Equal(after.playerCharacters[0].worthCore.moneyGamePlay - enhanced.paidMoneyGamePlay, PlayerData(auth).playerCharacters[0].worthCore.moneyGamePlay);

            // The stage authentication number returned on entry must be sent back with the result.
            var entered = Ask(Ev<EnterStageNormalEvent>(EnterStageNormal.ProtocolCode), r => { Identify(r, auth, id); r.stageCode = 201; });
            var result = Ask(Ev<StageResultNormalEvent>(StageResultNormal.ProtocolCode), r =>
            {
                Identify(r, auth, id);
                r.stageCode = 201; r.stageAuthNumber = entered.stageAuthNumber; r.stageResult = (sbyte)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win; r.playSeconds = 90;
            });
            // A 90-second win on stage 201 earns clear grade 2. The act listing records it as act
            // 2, stage 1, with grade 2 and a best time of 90 seconds, and the act's grade sum is
            // that single grade.
            Assert.Equal(2, result.clearGrade);
            var act = Ask(Ev<GetStageNormalAccomplishmentsInActEvent>(GetStageNormalAccomplishmentsInAct.ProtocolCode), r => { Identify(r, auth, id); r.actNumber = 2; });
            var clear = act.accomplishments.Single();
            Assert.Equal(new[] { 2, 1, 2, 90 }, new[] { clear.actNumber, clear.stageNumberInAct, clear.clearGrade, clear.topSecond });
            Assert.Equal(2, act.sumOfStageNormalClearGrades);
        }

        [Fact]
        public void FriendsTrophyPostAndGuildJoinTwoPlayers()
        {
            World();
            ulong a, b;
            var loginA = Login(out a);
            ulong characterA = Character(a, eCharacterClass.Berserker);
            Login(out b);
            ulong characterB = Character(b, eCharacterClass.DemonHunter);

            // B asks for A by nickname. A finds the request with B's user id and accepts it, and
            // B's friend list then holds A.
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { Identify(r, b, characterB); r.nickname = loginA.nickname; });
            ulong userB = Ask(Ev<GetRequestFriendsEvent>(GetRequestFriends.ProtocolCode), r => Identify(r, a, characterA)).requestFriends.Single().userId;
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { Identify(r, a, characterA); r.friendUserId = userB; });
            Assert.Equal(loginA.nickname, Ask(Ev<GetFriendsEvent>(GetFriends.ProtocolCode), r => Identify(r, b, characterB)).friends.Single().playerCache.nickname);

            // A trophy sent to B arrives as a single post from A. Receiving it pays out the post's
            // item and amount and removes the post.
            Ask(Ev<SendTrophyEvent>(SendTrophy.ProtocolCode), r => { Identify(r, a, characterA); r.friendUserId = userB; });
            var post = Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => Identify(r, b, characterB)).posts.Single();
            Assert.Equal(loginA.nickname, post.playerCache.nickname);
            var worth = Ask(Ev<ReceivePostEvent>(ReceivePost.ProtocolCode), r => { Identify(r, b, characterB); r.no = post.no; }).worth;
            Assert.Equal(Tuple.Create(post.itemCode, post.amount), Tuple.Create(worth.worthCode, worth.amount));
            Assert.Empty(Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => Identify(r, b, characterB)).posts);

            // B can look up A's guild by its id, and A is listed as guild master.
            var guild = Ask(Ev<CreateGuildEvent>(CreateGuild.ProtocolCode), r => { Identify(r, a, characterA); r.guildName = "Guild" + a; }).guild;
            var found = Ask(Ev<GetGuildEvent>(GetGuild.ProtocolCode), r => { Identify(r, b, characterB); r.guildId = guild.guildId; }).guild;
            Assert.Equal("Guild" + a, found.name);
            Assert.Equal(Tuple.Create(loginA.nickname, (sbyte)eGuildMembership.GuildMaster), Tuple.Create(found.masterPlayer.nickname, found.masterPlayer.guildMembership));
        }

        [Fact]
        public void AnUnknownProtocolAndAStorePurchaseAreAnsweredWithErrors()
        {
            World();
            ulong auth;
            Login(out auth);
            ulong id = Character(auth, eCharacterClass.Knight);
            int gems = PlayerData(auth).player.moneyGameCash;

            // The server has no handler for EnhanceGuildSkill, so the result is UnknownProtocol
            // and the answer is null.
            Assert.Null(Ask(Ev<EnhanceGuildSkillEvent>(EnhanceGuildSkill.ProtocolCode), r => Identify(r, auth, id), GameServer.Results.UnknownProtocol));
            // A purchase token the server does not treat as paid gives PurchaseUnpaid and leaves
            // game cash unchanged.
            Ask(Ev<BuyGemEvent>(BuyGem.ProtocolCode), r => { Identify(r, auth, id); r.productId = "gem_100"; r.purchaseToken = "token"; }, GameServer.Results.PurchaseUnpaid);
            Assert.Equal(gems, PlayerData(auth).player.moneyGameCash);
        }

        [Fact]
        public void SocketServersAnswerChatPartyAndRank()
        {
            World();
            ulong auth;
            var login = Login(out auth);
            var chat = EodChatServerManager.Get;

            // Chat: the manager's client joins channel 1; another client joins it and speaks.
            chat.CmdUChatServerList();
            // The manager's client must receive the server list before it can join channel 1.
            Assert.True(RunFrames(() => chat.m_checkChatServerList), "list");
            chat.CmdUJoinChannel(1, login.nickname, new byte[0], 0, 0, 0, string.Empty);
            Assert.True(RunFrames(() => chat.m_nowConnecktingChannel == 1), "join");
            // A second, raw chat client on the chat port. Its message must reach the manager's
            // message list with the sender and text it sent.
            var other = new TcpEodChatClient { mChatMasterIP = "127.0.0.1", mChatMasterPort = ports[2] };
            other.RqChatServerList();
            Assert.True(RunFrames(() => other.mChatServers.Count > 0), "other list");
            other.End();
            other.RqJoinChannel(1, "Other" + auth, new byte[0], 0, 0, 0, string.Empty);
            other.RqChannelChat("hello " + login.nickname);
            Assert.True(RunFrames(() => chat.m_chattingTotalMsgList.Any(m => m.strSender == "Other" + auth && m.strMsg == "hello " + login.nickname)), "chat");
            other.End();

            // Party: matched by step, the room's master is the first to join.
            EodPartyClientManager.Get.SetPlayerInfo(login.nickname, EodPartyClientManager.EPartyRoomInfoMode.eAutoMode);
            // Auto mode matches the player into a room, and as the first to join it becomes the
            // room's master.
            Assert.True(RunFrames(() => EodPartyClientManager.Get.PartyMastName == login.nickname), "party");
            EodPartyClientManager.Get.EndMatching();

            // Rank: a won PvP result gives the win points and the first place.
            new EodRankNetServer.ExRankClient { mServerIp = "127.0.0.1", mServerPort = ports[3] }.RqPvpRankUpdate(login.nickname, 1, 5, 1, (int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win, 0, new byte[0]);
            // The rank client sends a won PvP result for this player. The manager's stored update
            // must then show this nickname with 10 points and rank 1.
            Assert.True(RunFrames(() => EodRankServerManager.Get.m_nowPvPUpdateInfoData != null), "rank");
            var rank = EodRankServerManager.Get.m_nowPvPUpdateInfoData;
            Assert.Equal(login.nickname, rank.nick);
            Assert.Equal(Tuple.Create(10, 1L), Tuple.Create(rank.point, rank.rank_no));
        }
    }
}
