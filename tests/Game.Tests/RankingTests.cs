using System.Collections.Generic;
using System.Linq;
using EodNet;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using WelraRel;
using Xunit;
using Result = PelveBex.EvilOfDarkness.Define.Stage.eResult;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class RankingTests : RunningClient
    {
        // Another player's ranking client: it sends its results and keeps the answers.
        sealed class OtherRanker : EodRankClient
        {
            public volatile bool Answered;
            public RP_SC_TRANSCEND_SOLO_NICK_RANK Solo;
            public override void vfPvpRankUpdate(RP_SC_PVP_RANK_UPDATE rp) { Answered = true; }
            public override void vfPvpTranscendSoloRankUpdate(RP_SC_TRANSCEND_SOLO_RANK_UPDATE rp) { Answered = true; }
            public override void vfPvpTranscendSoloNickRank(RP_SC_TRANSCEND_SOLO_NICK_RANK rp) { Solo = rp; Answered = true; }
            public override void vfPvpTranscendPartyRankUpdate(RP_SC_TRANSCEND_PARTY_RANK_UPDATE rp) { Answered = true; }
        }

        static string Text(int key) { return EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(key); }
        bool Idle() { return !EodUIManager.Get.GetVisible("Waiting") && !EodStateManager.Get.Delay; }

        OtherRanker Ranker()
        {
            var rank = EodNetworkManager.Get.RankingServer;
            return new OtherRanker { mServerIp = rank.url, mServerPort = rank.port };
        }

        void Sent(OtherRanker ranker, System.Action send)
        {
            ranker.Answered = false;
            send();
            Assert.True(RunUntil(() => ranker.Answered));
        }

        // The lobby with the day's ranking notice answered (it asks the ranking server as the lobby opens).
        void IntoTheLobbyNoticed()
        {
            IntoTheLobby();
            Time.captureFramerate = 10;
            try { Assert.True(RunUntil(() => !EodRankServerManager.Get.m_checkRankingUserNoticeWait, 400)); } finally { Time.captureFramerate = 0; }
        }

        // The lobby's ranking button opens the ranking window on its PvP tab: the player's record, rank and points from the
        // ranking server (a won fight, as the game-play scene sends it), the total tab listing the ranks with another player's
        // two wins above, the friend tab only that player, a friend.
        [Fact]
        public void TheLobbysRankingWindowShowsThePvPRanks()
        {
            IntoTheLobbyNoticed();
            string me = EodDataManager.Get.Nickname;
            EodRankServerManager.Get.SetPvPResulPlayerInfo((int)Result.Win);
            Assert.True(RunUntil(() => EodRankServerManager.Get.m_nowPvPUpdateInfoData?.nick == me));
            var other = AnotherPlayer();
            var ranker = Ranker();
            for (int i = 0; i < 2; i++) Sent(ranker, () => ranker.RqPvpRankUpdate(other.nickname, 0, 1, 0, (int)Result.Win, 0, new byte[0]));
            ulong mine = MyAuthenticationNumber();
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { r.authenticationNumber = other.authenticationNumber; r.nickname = me; });
            ulong asking = Ask(Ev<GetRequestFriendsEvent>(GetRequestFriends.ProtocolCode), r => r.authenticationNumber = mine).requestFriends.Single().userId;
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { r.authenticationNumber = mine; r.friendUserId = asking; });

            Unit<EodUILobby>("Lobby").OnClickRanking();
            var window = Unit<EodUIRankingInfoWindow>("RankingInfoWindow");
            Assert.True(window.m_PvPTab.value);
            window.ClickPvPTab();
            var pvp = window.m_objectPlayerVsPlayerRanking;
            pvp.ClickTotalRankingTab();
            Assert.True(RunUntil(() => pvp.m_pvpRankingSlot.Any(s => s.m_userRankUserInfo.nick == me) && Idle()));
            var names = pvp.m_pvpRankingSlot.Select(s => s.m_LabelCharacterName.text).ToList();
            Assert.True(names.IndexOf(other.nickname) < names.IndexOf(me));
            var mySlot = pvp.m_pvpRankingSlot.Single(s => s.m_userRankUserInfo.nick == me);
            Assert.Equal(mySlot.m_LabelRankScore.text, pvp.m_labelLeagueRankingValue.text);
            Assert.Equal(string.Format(Text(21140), 1, 0), pvp.m_labelScoreValue.text);
            Assert.Equal("10" + Text(21138), pvp.m_labelLeaguePointValue.text);

            pvp.m_friendRankingTab.value = true;
            pvp.ClickFriendRankingTab();
            Assert.True(RunUntil(() => pvp.m_pvpRankingSlot.Count == 1 && Idle()));
            Assert.Equal(other.nickname, pvp.m_pvpRankingSlot[0].m_LabelCharacterName.text);
            Assert.Equal("20" + Text(21138), pvp.m_pvpRankingSlot[0].m_LabelLeaguePoint.text);
        }
    }
}
