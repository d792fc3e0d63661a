using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class PvpTests : RunningClient
    {
        bool Idle() { return !EodUIManager.Get.GetVisible("Waiting") && !EodStateManager.Get.Delay; }
        static EodUISystemMessage Message { get { return EodUISystemMessage.Get; } }
        static string Text(int key) { return EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(key); }

        static ulong Mine()
        {
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            return ulong.Parse(account.strAutoLoginNumber);
        }

        // The character's essences at the server (the character chosen again, as the character window chooses it).
        int Essence()
        {
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            return Ask(Ev<SelectPlayerCharacterEvent>(SelectPlayerCharacter.ProtocolCode), r => { r.authenticationNumber = Mine(); r.characterId = character.CharacterID; })
                .materials.Single(m => m.worth.worthCode == 150000101).worth.amount;
        }

        int Gems() { return Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = Mine()).player.moneyGameCash; }

        // The town map's PvP button (for a player of level 15 at least; here 25, a level the status rows hold) walks the hero to
        // the PvP waypoint: the server matches another player, the PvP window shows the day's fights; its total ranking tab (on as
        // the window starts: the toggle's change) has the ranking server's week, last week and the opponent's rank.
        EodUIPvP OpenArena()
        {
            AtLevel(25);
            AnotherPlayer();
            var pvp = ThroughTheTownMap<EodUIPvP>(map => map.OnClickPvP(), "PvP");
            Assert.True(RunUntil(() => pvp.m_eRankingType == eRankingTypeState.eTotalRanking && !pvp.m_checkUserRankingListInformation && Idle()));
            return pvp;
        }

        // The fight button opens the match window, whose count-down enters the arena: the game-play scene in the PvP mode, the
        // player against the matched player's character (the trigger's red spawn), both fighting on their own; the player holds
        // the attack button and strikes first. The opponent falls: the game server counts the win, the ranking server its 10
        // points, and the PvP result window shows the record; its stay button the PvP window in the arena, under the goods bar.
        [Fact]
        public void ThePlayerFightsTheMatchedPlayerInTheArena()
        {
            entered = -1; // a new player, no fight fought
            var pvp = OpenArena();
            Assert.Equal(eStatePosition.PvP, EodStateManager.Get.GetNowState());
            pvp.OnClickFightStart();
            Assert.NotNull(Unit<EodUIPvPMatch>("PvPMatch"));
            Time.captureFramerate = 10;
            try
            {
                EodSceneGamePlay play = null;
                Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting()));
                var enemy = play.GetPvPEntity();
                Assert.Equal(EodEntity.eForce.Red, enemy.ForceType);
                UnityEngine.Random.InitState(1); // the same fight every run: its dodges, critical hits and attack rolls
                Unit<EodUIGameButtons>("GameButtons").OnPressedBaseAttackButton();
                EodUIPvPClearResult result = null;
                Assert.True(RunUntil(() => (result = Unit<EodUIPvPClearResult>("PvPClearResult")) != null && result.Visible));
                Assert.True(enemy.IsDead);
                Assert.False(play.GetMyEntity().IsDead);
                Assert.Equal((int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win, result.m_pvpClearResult);
                var rank = EodRankServerManager.Get.m_nowPvPUpdateInfoData;
                Assert.Equal(Tuple.Create(10, 1, 0), Tuple.Create(rank.point, rank.win_tot, rank.loss_tot));
                // The result window shows the record the fight made: the first win, not "-".
                Assert.Equal(string.Format(Text(21140), 1, 0), result.m_labelScoreValue.text);
            }
            finally { Time.captureFramerate = 0; }
            ulong mine = Mine(), id = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID;
            Assert.Equal(9, Ask(Ev<MatchStageArenaAsyncEvent>(MatchStageArenaAsync.ProtocolCode), r => { r.authenticationNumber = mine; r.characterId = id; }).remainPlayCount);

            // The result window's stay button: the PvP window again in the arena (the next match asked) with the won fight in its
            // record, the goods bar over it; the back key returns to the result, the bar hidden.
            var shown = Unit<EodUIPvPClearResult>("PvPClearResult");
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay && !EodStateManager.Get.OutStateStop));
            shown.OnClickStageSelect();
            Assert.True(RunUntil(() => EodUIManager.Get.GetVisible("PvP") && Unit<EodUIPvP>("PvP").m_labelScoreValue.text == string.Format(Text(21140), 1, 0) && Idle()));
            var goods = Unit<EodUIDisplayWorthes>("DisplayWorthes");
            Assert.True(goods.Visible);
            Assert.Equal(Gems(), goods.labelGameCashMoney.Value);
            Assert.Equal(eStatePosition.PvP, EodStateManager.Get.GetNowState());
            Assert.IsType<EodSceneGamePlay>(EodSceneManager.Get.CurrentScene);
            EodStateManager.Get.OutState();
            Assert.Equal(eStatePosition.InGamePlay, EodStateManager.Get.GetNowState());
            Assert.True(shown.Visible);
            Assert.False(goods.Visible);
        }

        // The day's ten fights spent (entries through the client's network event): the PvP window's reset button asks for the
        // gems (DefaultValue 1000016 for the first reset), its OK has the server give the fights back for them.
        [Fact]
        public void ThePlayerBuysTheDaysFightsAgainOnceSpent()
        {
            IntoTheLobby();
            ulong mine = Mine(), id = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID;
            for (int i = 0; i < 10; i++) Ask(Ev<EnterStageArenaAsyncEvent>(EnterStageArenaAsync.ProtocolCode), r => { r.authenticationNumber = mine; r.characterId = id; });
            var pvp = OpenArena();
            Assert.Equal(string.Format(Text(21317), 0, 10), pvp.m_labelTodayEntranceCountBar.text);
            int gems = Gems();
            pvp.OnClickInitEntranceCount();
            Assert.True(pvp.m_initEntrancePopup.activeSelf);
            Assert.Equal("50", pvp.m_labelGemPrice.text);
            pvp.OnClickInitEntranceOK();
            Assert.True(RunUntil(() => pvp.m_labelTodayEntranceCountBar.text == string.Format(Text(21317), 10, 10) && Idle()));
            Assert.Equal(string.Format(Text(21318), 4, 5), pvp.m_labelEntranceInitCountBar.text);
            Assert.Equal(gems - 50, Gems());
            Assert.Equal(10, Ask(Ev<MatchStageArenaAsyncEvent>(MatchStageArenaAsync.ProtocolCode), r => { r.authenticationNumber = mine; r.characterId = id; }).remainPlayCount);
        }

        // With fights left, the reset button tells the player there is nothing to reset; no pop-up opens.
        [Fact]
        public void TheFightsAreNotResetWhileSomeAreLeft()
        {
            var pvp = OpenArena();
            pvp.OnClickInitEntranceCount();
            Assert.Equal(Text(243), Message.messageLabel.text);
            Assert.False(pvp.m_initEntrancePopup.activeSelf);
            Message.OnOK();
        }

        // A won fight counts in the week's ranking (the client's rank update, as the game-play scene sends it after the fight);
        // a week later the PvP window finds the player's grade in last week's ranking, and its reward button takes the grade's
        // PVPRanking row: its gems from the server. A second claim finds no reward left.
        [Fact]
        public void TheWeeksRankingRewardIsTakenTheWeekAfter()
        {
            AtLevel(25);
            // The lobby's ranking notice (its two requests to the ranking server, 5 s apart) answered first: the client's ranking
            // client holds one request at a time (each answer ends its one socket), so an update sent beside them is lost.
            Time.captureFramerate = 10;
            try { Assert.True(RunUntil(() => !EodRankServerManager.Get.m_checkRankingUserNoticeWait)); } finally { Time.captureFramerate = 0; }
            EodRankServerManager.Get.SetPvPResulPlayerInfo((int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win);
            Assert.True(RunUntil(() => EodRankServerManager.Get.m_nowPvPUpdateInfoData?.nick == EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).Name));
            GameServer.World.Later = System.TimeSpan.FromDays(7);
            try
            {
                var pvp = OpenArena();
                int grade = pvp.m_LastRankRewardItemGrade;
                Assert.True(grade > 0);
                Assert.False(pvp.m_btnSeosonRewardBlock.activeSelf);
                int gems = Gems();
                pvp.OnClickGetReward();
                Assert.True(RunUntil(() => Message.messageLabel.text == Text(368) && Idle()));
                Message.OnOK();
                Assert.True(pvp.m_btnSeosonRewardBlock.activeSelf);
                Assert.Equal(gems + (grade == 1 ? 500 : 100), Gems());
                pvp.OnClickGetReward();
                Assert.True(RunUntil(() => Message.messageLabel.text == Text(304) && Idle()));
                Message.OnOK();
            }
            finally { GameServer.World.Later = System.TimeSpan.Zero; }
        }

        // A new player (the day's guild battle not spent) master of a guild of its own, and another player master of another
        // guild, made last (both guilds made through the client's network events).
        void InTheLobbyWithAGuildAndAnother()
        {
            entered = -1;
            IntoTheLobby();
            Guild(Mine());
            Guild(AnotherPlayer().authenticationNumber);
        }

        void Guild(ulong auth)
        {
            Ask(Ev<CreateGuildEvent>(CreateGuild.ProtocolCode), r => { r.authenticationNumber = auth; r.guildName = "War" + auth % 10000000; r.guildMarkCode = 1; r.guildMarkBorderCode = 2; r.guildMarkEffectCode = 3; });
        }

        // The lobby's guild button, the member view's battle button: the battle window asks for the player's squads.
        EodUIGuildBattleWindow OpenGuildBattle()
        {
            Unit<EodUILobby>("Lobby").OnClickGuild();
            EodUIGuild guild = null;
            Assert.True(RunUntil(() => (guild = Unit<EodUIGuild>("Guild")) != null && guild.gameObject.activeSelf && Idle()));
            guild.guildMembershipInfoWindow.OnClickEnterGuildBattle();
            EodUIGuildBattleWindow war = null;
            Assert.True(RunUntil(() => (war = Unit<EodUIGuildBattleWindow>("GuildBattleWindow")) != null && war.partyResponse != null && Idle()));
            Assert.Equal(eStatePosition.GuildBattleWindow, EodStateManager.Get.GetNowState());
            return war;
        }

        // The battle window's start matches the other guild; its match window, its first member chosen, enters the guild war
        // against that member's defence squad: the game-play scene in the guild war mode, the two sides' players fighting on
        // their own, the defender hitting back. The player falls (its life set low: the defender's hits finish it) or fells the
        // defender: the war is lost or won, its result counts at the server, the guild's clear window shows.
        EodUIGuildBattleClear GuildWar(EodUIGuildBattleWindow war, bool fall)
        {
            Assert.Equal("1", war.RemainBattleCount.text);
            war.OnClickStartBattle();
            Assert.True(RunUntil(() => war.matchGuildResponse != null && war.BattleMatchWindow.gameObject.activeSelf && Idle()));
            Assert.NotEqual(0UL, war.BattleMatchWindow.nowSelectedUserId);
            war.BattleMatchWindow.OnClickBattle();
            Time.captureFramerate = 10;
            try
            {
                EodSceneGamePlay play = null;
                Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting()));
                Assert.Equal(1, EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red, EClassKind.Player));
                var me = play.GetMyEntity();
                var defender = EodEntityManager.Get.GetListTeamEntity(EodEntity.eForce.Red, EClassKind.Player).Single();
                if (fall) me.GetCombateAblility().Life = 1;
                EodUIGuildBattleClear clear = null;
                Assert.True(RunUntil(() => (clear = Unit<EodUIGuildBattleClear>("GuildBattleClear")) != null && clear.Visible));
                Assert.Equal(!fall, clear.isWin);
                Assert.Equal(fall, me.IsDead);
                Assert.Equal(!fall, defender.IsDead);
                Assert.True(me.GetCombateAblility().Life < me.GetCombateAblility().LifeMax); // the defender hit back
                return clear;
            }
            finally { Time.captureFramerate = 0; }
        }

        // The guild war won from the battle window by the stronger player, the defender hitting back.
        [Fact]
        public void TheGuildFightsAnotherGuildsMember()
        {
            InTheLobbyWithAGuildAndAnother();
            AtLevel(25); // stronger than the other guild's new defender
            GuildWar(OpenGuildBattle(), false);
            // The war's points (DefaultValue 1002105) the guild's, its contribution (1002107) the player's, at the server as in the client.
            Assert.Equal(Tuple.Create(10UL, 20U), Tuple.Create(EodDataManager.Get.guildInfo.guildWarRecord.warPoint, EodDataManager.Get.guildInfo.guildWarContribute));
            ulong mine = Mine(), id = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID;
            var squad = Ask(Ev<GetStageGuildWarPartySquadEvent>(GetStageGuildWarAsyncPartySquad.ProtocolCode), r => { r.authenticationNumber = mine; r.characterId = id; });
            Assert.Equal(Tuple.Create(10UL, 1U, 20U, 0), Tuple.Create(squad.guildWarRecord.warPoint, squad.guildWarRecord.winCount, squad.myGuildWarContributionPoint, squad.remainCount));
        }

        // The player falls under the defender's hits: the war is lost; the clear window says so with the defeat's points
        // (DefaultValue 1002106) and contribution (1002108), and the server counts the loss.
        [Fact]
        public void AFallenPlayerLosesTheGuildWar()
        {
            InTheLobbyWithAGuildAndAnother();
            var clear = GuildWar(OpenGuildBattle(), true);
            Assert.Equal(new[] { "(+2)", "(+5)" }, new[] { clear.labelGuildScoreValueAdd.text, clear.labelGuildContributeValueAdd.text });
            ulong mine = Mine(), id = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID;
            var squad = Ask(Ev<GetStageGuildWarPartySquadEvent>(GetStageGuildWarAsyncPartySquad.ProtocolCode), r => { r.authenticationNumber = mine; r.characterId = id; });
            Assert.Equal(Tuple.Create(2UL, 0U, 1U), Tuple.Create(squad.guildWarRecord.warPoint, squad.guildWarRecord.winCount, squad.guildWarRecord.loseCount));
        }

        // The war won gives the player the GuildWarRanking WinReward row's 100 guild coins, which the clear window shows. The
        // game quit and started again, the saved ID logged in: the character window's player data holds the coins, the lobby's
        // counter shows them and its shop's guild coin tab buys the ShopGuild row's 10 keys for them: the received pop-up shows
        // the keys, the coins are spent at the server as in the client; a second purchase finds the coins too few and says so.
        [Fact]
        public void TheGuildWarsCoinsBuyKeysInTheGuildShopAfterTheNextStart()
        {
            InTheLobbyWithAGuildAndAnother();
            AtLevel(25);
            var clear = GuildWar(OpenGuildBattle(), false);
            Assert.Equal(new[] { "0", "(+100)" }, new[] { clear.labelGuildCoinValue.text, clear.labelGuildCoinValueAdd.text });
            Assert.Equal(100, PlayerData().player.guildCoin);

            entered = -1; // the next test starts a new player
            TheLoginScreen(secondStart: true).OnClickLogin();
            Assert.Single(Unit<EodUIIntro>("Intro").m_serverListPopup.m_serverList).OnClickServerConnect();
            EodUICharacterSelect select = null;
            Assert.True(RunUntil(() => (select = Unit<EodUICharacterSelect>("SelectCharacter")) != null && select.nowSelectSlotIndex == 0));
            select.OnStartGamePlay();
            EodUILobby lobby = null;
            Assert.True(RunUntil(() => (lobby = Unit<EodUILobby>("Lobby")) != null && EodStateManager.Get.GetNowState() == eStatePosition.Lobby && Idle()));
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            var slot = Slots(lobby.OnClickGoodsShop, EodUIGoodsShop.eGoodsType.Package, EodUIGoodsShop.eGoodsType.GuildCoin).Single();
            int admission = PlayerData().playerCharacters.Single(c => c.basicInfo.characterId == character.CharacterID).worthCore.admission;
            Assert.Equal("100", lobby.labelGuildCoin.GetComponent<UILabel>().text);
            slot.OnClickPurchaseGuildCoin();
            Assert.Equal("열쇠 10개을(를) 구매하시겠습니까?", Message.messageLabel.text);
            Answer();
            Assert.Equal(new[] { "열쇠 X10" }, Received());
            Assert.Equal(Tuple.Create(0, "0"), Tuple.Create(character.GetWorthesItemCount(eEquipType.GuildCoin), lobby.labelGuildCoin.GetComponent<UILabel>().text));
            var server = PlayerData();
            Assert.Equal(Tuple.Create(0, admission + 10), Tuple.Create(server.player.guildCoin, server.playerCharacters.Single(c => c.basicInfo.characterId == character.CharacterID).worthCore.admission));
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            slot.OnClickPurchaseGuildCoin();
            Answer();
            Assert.Equal("길드 코인" + Text(210), Message.messageLabel.text);
        }

        // The battle window's reward lists (their slots' tier and reward counts, the last reward first, as the slot shows them).
        static string[] RewardList(EodUIGuildBattleWindow war)
        {
            return war.rankingRewardUITable.GetComponentsInChildren<EodUIGuildRankingRewardSlot>()
                .Select(s => string.Join(" ", new[] { s.m_labelScore.text }.Concat(s.itemIcons.Select(i => i.labelItemCount.text).Where(t => t.Length > 0)))).ToArray();
        }

        // A war won last week (a match, an entry and its result through the client's network events: 20 contribution points),
        // the stand-in's clock a week on: the battle window's reward button opens its season list (the GuildWarRanking
        // SeasonReward rows), its contribution tab the ContributeReward row; the personal reward button takes the row that
        // holds the contribution, 5 essences; a second press finds none left and says so.
        [Fact]
        public void LastWeeksGuildWarContributionIsRewarded()
        {
            InTheLobbyWithAGuildAndAnother();
            ulong mine = Mine(), id = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID;
            var match = Ask(Ev<MatchStageGuildWarEvent>(MatchStageGuildWarAsync.ProtocolCode), r => { r.authenticationNumber = mine; r.characterId = id; });
            Ask(Ev<EnterStageGuildWarEvent>(EnterStageGuildWarAsync.ProtocolCode), r => { r.authenticationNumber = mine; r.characterId = id; r.matchedGuildId = match.matchedGuild.guildId; r.requestBattleUserId = match.matchedGuildMembers[0].player.userId; });
            Ask(Ev<StageResultGuildWarEvent>(StageResultGuildWarAsync.ProtocolCode), r => { r.authenticationNumber = mine; r.characterId = id; r.stageResult = (sbyte)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win; });
            GameServer.World.Later = TimeSpan.FromDays(7);
            try
            {
                var war = OpenGuildBattle();
                Assert.True(war.partyResponse.isExistLastWeekReward);
                war.OnClickGuildRankReward();
                Assert.Equal(new[] { "1위 길드 X10 X500", "2~10위 길드 X300" }, RewardList(war));
                war.OnClickContributeReward();
                RunUntil(() => false, 2); // the season slots gone
                Assert.Equal(new[] { "기여도 1점 이상 X5" }, RewardList(war));
                int essence = Essence();
                war.OnClickPersonalReward();
                Assert.True(RunUntil(() => Message.messageLabel.text == Text(406) && Idle()));
                Message.OnOK();
                Assert.Equal(essence + 5, Essence());
                war.OnClickPersonalReward();
                Assert.True(RunUntil(() => Message.messageLabel.text == Text(407) && Idle()));
                Message.OnOK();
            }
            finally { GameServer.World.Later = TimeSpan.Zero; }
        }

        // The day's guild battles spent (a match and entries through the client's network events): the battle window's start
        // tells the player so, and no match is asked.
        [Fact]
        public void NoGuildBattleStartsOnceTheDaysAreSpent()
        {
            InTheLobbyWithAGuildAndAnother();
            ulong mine = Mine(), id = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID;
            var match = Ask(Ev<MatchStageGuildWarEvent>(MatchStageGuildWarAsync.ProtocolCode), r => { r.authenticationNumber = mine; r.characterId = id; });
            for (int i = match.remainPlayCount; i > 0; i--)
                Ask(Ev<EnterStageGuildWarEvent>(EnterStageGuildWarAsync.ProtocolCode), r => { r.authenticationNumber = mine; r.characterId = id; r.matchedGuildId = match.matchedGuild.guildId; r.requestBattleUserId = match.matchedGuildMembers[0].player.userId; });
            var war = OpenGuildBattle();
            Assert.Equal("0", war.RemainBattleCount.text);
            war.OnClickStartBattle();
            Assert.Equal(Text(72093), Message.messageLabel.text);
            Assert.Null(war.matchGuildResponse);
            Message.OnOK();
        }

        // Another player's occupation client: it keeps its war's result.
        sealed class Occupying : EodNet.EodOccupationClient
        {
            public volatile WelraRel.RP_SC_OCCUPATION_PLAY_RESULT Result;
            public override void vfOccupationPlayResult(WelraRel.RP_SC_OCCUPATION_PLAY_RESULT rp) { Result = rp; }
        }

        // A ranking client asking for a player's occupation war records.
        sealed class OccupationRecords : EodNet.EodRankClient
        {
            public volatile WelraRel.RP_SC_OCCUPATION_RECORD Record;
            public override void vfOccupationRecord(WelraRel.RP_SC_OCCUPATION_RECORD rp) { Record = rp; }
        }

        // Another player at the occupation server, through the client's own socket client: its server list asked, then
        // connected again to the listed server with its user data as the client sends its own.
        static Occupying Occupier(string nick)
        {
            var c = new Occupying();
            var data = new PelveBex.EvilOfDarkness.Data.COccupationUserData { strName = nick, CharacterGeneralTypeCode = 100100001 };
            c.SetUserInfo("127.0.0.1", 0, 0, nick, PelveBex.EvilOfDarkness.Compress.LZ4Compressor.Compress(EodNetworkManager.Get.Serialize(JsonUtility.ToJson(data))));
            int port = EodOccupationManager.Get.OccupationServerPort;
            Assert.True(c.Begin("127.0.0.1", port));
            c.RqOccupationServerList();
            Assert.True(System.Threading.SpinWait.SpinUntil(() => c.mOccupationServerList.Count > 0 && c.mSocket == null, 5000)); // the answer read, the socket closed
            Assert.True(c.Begin("127.0.0.1", port));
            return c;
        }

        // The lobby's challenge waypoint, reached by the quest that walks there (QuestData 302, after 301), the challenge window's
        // occupation war: its window asks the ranking server for the player's records (message 31207) and shows the 2 against 2 war.
        EodUIOccupationWarWindow OpenOccupationWar()
        {
            ThroughTheQuest<EodUIChallengeWindow>(3, 301, "ChallengeWindow").OnClickOccupation();
            EodUIOccupationWarWindow war = null;
            Assert.True(RunUntil(() => (war = Unit<EodUIOccupationWarWindow>("OccupationWarWindow")) != null && !war.m_checkSendRankSerOccupationRecord && EodOccupationManager.Get.PingPlay));
            return war;
        }

        // The player makes a room of the 2 against 2 war; another player joins it, two others make the other side; the
        // room's start matches the two, the war's stage loads and the four count down. The first foe's character comes in by
        // its play data beside the zone (the map's "PvPZone" object); the player stands in the zone and holds the attack
        // button: the foe falls under the player's hits. The war runs its time (the stand-in's clock moved on past the
        // OccupationStage row's 60 s) with the zone kept by the player's side alone: the player's side wins, its result asked of
        // the game server and shown in the result window, the other side loses, and the ranking server counts both (the
        // player's win and kill in the war window, the foe's loss in its records).
        [Fact]
        public void ThePlayersRoomFightsAnOccupationWar()
        {
            entered = -1; // a new player, no war fought
            var war = OpenOccupationWar();
            Assert.Equal(string.Format(Text(81025), 0, 0), war.m_labelSeasonScoreValue.text); // no war fought yet
            war.OnClickMakeRoom();
            EodUIOccupationBattleMatching room = null;
            Assert.True(RunUntil(() => (room = Unit<EodUIOccupationBattleMatching>("OccupationBattleMatching")) != null && EodOccupationManager.Get.MyCreateRoom));
            string tag = (Environment.TickCount % 100000).ToString();
            var ally = Occupier("Ally" + tag);
            ally.RqOccupationTeamJoin(0, 2);
            Assert.True(RunUntil(() => EodOccupationManager.Get.GetMyTeamCount() == 2));
            var enemies = new[] { Occupier("Foe" + tag), Occupier("Foe2" + tag) };
            enemies[0].RqOccupationTeamCreate(2);
            System.Threading.Thread.Sleep(200);
            enemies[1].RqOccupationTeamJoin(0, 2);
            System.Threading.Thread.Sleep(200);
            enemies[0].RqOccupationMatchingStart();
            room.OnClickGameStart();
            Time.captureFramerate = 10;
            try
            {
                EodSceneGamePlay play = null;
                Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting()));
                foreach (var c in enemies.Concat(new[] { ally })) c.RqOccupationReadyComplete();
                Assert.True(RunUntil(() => play.GetOccupationPlayState() == E_OccupationPlayState.eStartCounting));
                foreach (var c in enemies.Concat(new[] { ally })) c.RqOccupationCountdownComplete();
                Assert.True(RunUntil(() => play.GetOccupationPlayState() == E_OccupationPlayState.eGamePlaying));

                var me = play.GetMyEntity();
                var zone = GameObject.Find("Zone").transform.position;
                var data = EodNetworkManager.Get.Serialize(new PelveBex.EvilOfDarkness.Data.Send_CreatePlayerData { m_strUserName = "Foe" + tag,
                    m_nMakeEntityKey = me._EntityKey == 100000 ? 200000 : 100000, m_PosZ = (int)(zone.z * 100) + 150, m_fLife = -1 });
                enemies[0].RqSendPlayData(ref data, (int)WelraRel.ENet_OccupationData.eSend_CreatePlayer);
                EodEntity foe = null;
                Assert.True(RunUntil(() => (foe = EodEntityManager.Get.GetKeyEntity(me._EntityKey == 100000 ? 200000 : 100000)) != null));
                Assert.NotEqual(me.ForceType, foe.ForceType);
                me.Position = zone;
                var buttons = Unit<EodUIGameButtons>("GameButtons");
                buttons.OnPressedBaseAttackButton();
                Assert.True(RunUntil(() => foe.IsDead && me.m_ePvPZoneState == E_TeamZone.ePvPZone, 600));
                buttons.OnReleaseBaseAttackButton();

                // The foe's client tells of the player killed: the revive window counts its 3 s down and the player stands again.
                var die = EodNetworkManager.Get.Serialize(new PelveBex.EvilOfDarkness.Data.Send_PlayerDieData { m_nDieEntityKey = me._EntityKey, m_nAttackerEntityKey = foe._EntityKey });
                enemies[0].RqSendPlayData(ref die, (int)WelraRel.ENet_OccupationData.eSend_EntityDieData);
                EodUICharacterRevival revival = null;
                Assert.True(RunUntil(() => (revival = Unit<EodUICharacterRevival>("CharacterRevival")) != null && revival.Visible));
                Assert.True(me.IsDead);
                var seconds = new System.Collections.Generic.List<string>();
                Assert.True(RunUntil(() => { if (revival != null && !seconds.Contains(revival.m_LabelRemainSecond.text)) seconds.Add(revival.m_LabelRemainSecond.text); return revival == null; }, 100));
                Assert.Equal(new[] { "3", "2", "1" }, seconds.Where(t => t.Length > 0));
                Assert.False(me.IsDead);
                Assert.Equal(me.GetCombateAblility().LifeMax, me.GetCombateAblility().Life);

                GameServer.World.Later = TimeSpan.FromSeconds(61);
                EodUIOccupationResult result = null;
                Assert.True(RunUntil(() => (result = Unit<EodUIOccupationResult>("OccupationResult")) != null && result.Visible && Idle()));
                Assert.Equal((int)PelveBex.EvilOfDarkness.Define.Stage.eResult.Win, result.m_resultType);
                // The result: the war's time and the OccupationStage row's 300 gold counted up on their labels; a row for each of the
                // player's ranks (first in damage, kills and the zone kept), the ranks' PartyContributivenessReward rows' goods under
                // theirs (200 gold, the bonus, and 3 iron ore); the third rank gives none.
                Assert.True(RunUntil(() => result.m_labelRewardGoldValue.text.Length > 0)); // the counters' next frame
                int time = result.clearTimeTweener.to;
                Assert.True(time > 0);
                Assert.Equal(Tuple.Create(string.Format("{0}:{1:00}", time / 60, time % 60), "300", "(Bonus + 200)"),
                    Tuple.Create(result.m_labelPlayTimeValue.text, result.m_labelRewardGoldValue.text, result.m_labelRewardBonusGoldValue.text));
                Assert.Equal(new[] { "1등(포인트) 160001001", "1등(경험치) 150000201", "보상 3" }, result.m_listOccupationRankReward.Select(r =>
                    string.Join(" ", new[] { r.m_labelRakTitle.text }.Concat(r.m_listOccupationRewardSlot.Select(x => x.m_itemData.generalTypeCode.ToString())))));
                Assert.True(RunUntil(() => enemies[0].Result != null));
                Assert.NotEqual(enemies[0].Result.mTeam, enemies[0].Result.mWinTeam);
                result.OnClickGoToTown();
                Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodStateManager.Get.GetNowState() == eStatePosition.Lobby && Idle()));
            }
            finally { Time.captureFramerate = 0; GameServer.World.Later = TimeSpan.Zero; }
            // The war window again: the ranking server counts the war won and its kill; the foe's records the war lost.
            war = OpenOccupationWar();
            Assert.Equal(Tuple.Create(string.Format(Text(81025), 1, 0), "1"), Tuple.Create(war.m_labelSeasonScoreValue.text, war.m_labelLabelMaxKillCountValue.text));
            var rank = EodNetworkManager.Get.RankingServer;
            var records = new OccupationRecords { mServerIp = rank.url, mServerPort = rank.port };
            records.RqOccupationRecord("Foe" + tag);
            Assert.True(RunUntil(() => records.Record != null));
            Assert.Equal(Tuple.Create(0, 1), Tuple.Create(records.Record.record_2vs2.mWin, records.Record.record_2vs2.mLose));
        }

        // The 3 against 3 war costs an occupation war ticket (its OccupationStage row), which the player holds none of: the
        // room button tells the player so, and no room is made.
        [Fact]
        public void NoOccupationRoomIsMadeWithoutItsTicket()
        {
            var war = OpenOccupationWar();
            war.OnClickOccupationMode(eOccupationWarMode.oneLeagerFourUnitHumanVsFiveUnitHuman);
            war.OnClickMakeRoom();
            Assert.Equal(Text(236), Message.messageLabel.text);
            Assert.Null(Unit<EodUIOccupationBattleMatching>("OccupationBattleMatching"));
            Message.OnOK();
        }
    }
}
