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

        int Gems() { return Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = Mine()).player.moneyGameCash; }

        // The lobby's PvP waypoint: the server matches another player, the PvP window shows the day's fights; its total ranking
        // tab (on as the window starts: the toggle's change) has the ranking server's week, last week and the opponent's rank.
        EodUIPvP OpenArena()
        {
            IntoTheLobby();
            AnotherPlayer();
            EodNetworkCommon.Get.SendNetworkMatchStageArenaAsyncEvent(ePvPReConnectState.ePvPUI);
            EodUIPvP pvp = null;
            Assert.True(RunUntil(() => (pvp = Unit<EodUIPvP>("PvP")) != null && pvp.Visible && Idle()));
            pvp.ClickTotalRankingTab();
            Assert.True(RunUntil(() => !pvp.m_checkUserRankingListInformation && Idle()));
            return pvp;
        }

        // The fight button opens the match window, whose count-down enters the arena: the game-play scene in the PvP mode,
        // the player against the matched player's character.
        [Fact]
        public void ThePlayerFightsTheMatchedPlayerInTheArena()
        {
            var pvp = OpenArena();
            Assert.Equal(eStatePosition.PvP, EodStateManager.Get.GetNowState());
            pvp.OnClickFightStart();
            Assert.NotNull(Unit<EodUIPvPMatch>("PvPMatch"));
            Time.captureFramerate = 10;
            EodSceneGamePlay play = null;
            try { Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting())); }
            finally { Time.captureFramerate = 0; }
            Assert.NotNull(play.GetPvPEntity());
            RunUntil(() => false, 300);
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
            IntoTheLobby();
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

        // The player in a guild (a guild of its own made through the client's network events when it has none) and another player
        // master of another guild, made last.
        void InTheLobbyWithAGuildAndAnother()
        {
            IntoTheLobby();
            ulong mine = Mine();
            if (Ask(Ev<CheckGuildMembershipEvent>(CheckGuildMembership.ProtocolCode), r => r.authenticationNumber = mine).joinedGuildId == 0) Guild(mine);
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
        // against that member's defence squad: the game-play scene in the guild war mode.
        [Fact]
        public void TheGuildFightsAnotherGuildsMember()
        {
            InTheLobbyWithAGuildAndAnother();
            var war = OpenGuildBattle();
            Assert.Equal("1", war.RemainBattleCount.text);
            war.OnClickStartBattle();
            Assert.True(RunUntil(() => war.matchGuildResponse != null && war.BattleMatchWindow.gameObject.activeSelf && Idle()));
            Assert.NotEqual(0UL, war.BattleMatchWindow.nowSelectedUserId);
            war.BattleMatchWindow.OnClickBattle();
            EodSceneGamePlay play = null;
            Time.captureFramerate = 10;
            try { Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting())); }
            finally { Time.captureFramerate = 0; }
            Assert.Equal(1, EodEntityManager.Get.GetOurForceEntitiesCount(EodEntity.eForce.Red, EClassKind.Player));
            RunUntil(() => false, 300);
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
    }
}
