using System.Collections.Generic;
using System.Linq;
using EodNet;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using WelraRel;
using Xunit;
using Class = PelveBex.EvilOfDarkness.Define.Character.eClass;
using Result = PelveBex.EvilOfDarkness.Define.Stage.eResult;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class RankingTests : RunningClient, System.IDisposable
    {
        // The player these tests ranked (and the windows it left open) are left to no other test: the next one starts a new player.
        public new void Dispose()
        {
            base.Dispose();
            entered = -1;
        }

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

        // The player's won fight (as the game-play scene sends it); another player with two wins made the player's friend.
        LoginUserByInput.Response AWinAndAFriendWithTwo()
        {
            string me = EodDataManager.Get.Nickname;
            EodRankServerManager.Get.SetPvPResulPlayerInfo((int)Result.Win);
            Assert.True(RunUntil(() => EodRankServerManager.Get.m_nowPvPUpdateInfoData?.nick == me));
            var other = AnotherPlayer();
            var ranker = Ranker();
            // Its worn items, as a client sends them with its result (EodRankServerManager.SetPvPResulPlayerInfo).
            var worn = new RankUserInvenItemData();
            worn.ItemRack.AddRange(Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = other.authenticationNumber).playerCharacters[0].basicInfo.equippedItems.Select(i => new ItemInfo(i)));
            byte[] inventory = EodNetworkManager.Get.Serialize(worn, false);
            int berserker = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(PelveBex.EvilOfDarkness.Define.Character.eClass.Berserker).generalTypeCode;
            for (int i = 0; i < 2; i++) Sent(ranker, () => ranker.RqPvpRankUpdate(other.nickname, berserker, 1, 0, (int)Result.Win, 0, inventory));
            ulong mine = MyAuthenticationNumber();
            Ask(Ev<RequestFriendByNicknameEvent>(RequestFriendByNickname.ProtocolCode), r => { r.authenticationNumber = other.authenticationNumber; r.nickname = me; });
            ulong asking = Ask(Ev<GetRequestFriendsEvent>(GetRequestFriends.ProtocolCode), r => r.authenticationNumber = mine).requestFriends.Single().userId;
            Ask(Ev<AcceptFriendEvent>(AcceptFriend.ProtocolCode), r => { r.authenticationNumber = mine; r.friendUserId = asking; });
            return other;
        }

        // The lobby's ranking button opens the ranking window on its PvP tab: the player's record, rank and points from the
        // ranking server (a won fight, as the game-play scene sends it), the total tab listing the ranks with another player's
        // two wins above, the friend tab only that player, a friend, whose character and weapon are viewed.
        [Fact]
        public void TheLobbysRankingWindowShowsThePvPRanks()
        {
            IntoTheLobbyNoticed();
            string me = EodDataManager.Get.Nickname;
            var other = AWinAndAFriendWithTwo();
            Unit<EodUILobby>("Lobby").OnClickRanking();
            var window = Unit<EodUIRankingInfoWindow>("RankingInfoWindow");
            Assert.True(window.m_PvPTab.value);
            EodUIPlayerVsPlayerRanking pvp = null;
            Assert.True(RunUntil(() => (pvp = window.m_objectPlayerVsPlayerRanking)?.m_pvpRankingSlot.Any(s => s.m_userRankUserInfo.nick == me) == true && Idle()));
            var names = pvp.m_pvpRankingSlot.Select(s => s.m_LabelCharacterName.text).ToList();
            Assert.True(names.IndexOf(other.nickname) < names.IndexOf(me));
            var mySlot = pvp.m_pvpRankingSlot.Single(s => s.m_userRankUserInfo.nick == me);
            Assert.Equal(mySlot.m_LabelRankScore.text, pvp.m_labelLeagueRankingValue.text);
            Assert.Equal(string.Format(Text(21140), 1, 0), pvp.m_labelScoreValue.text);
            Assert.Equal("10" + Text(21138), pvp.m_labelLeaguePointValue.text);

            pvp.m_friendRankingTab.value = true;
            Assert.True(RunUntil(() => pvp.m_pvpRankingSlot.Count == 1 && Idle()));
            Assert.Equal(other.nickname, pvp.m_pvpRankingSlot[0].m_LabelCharacterName.text);
            Assert.Equal("20" + Text(21138), pvp.m_pvpRankingSlot[0].m_LabelLeaguePoint.text);

            pvp.m_pvpRankingSlot[0].OnClickShowItem();
            TheRankedPlayersWeaponViewed(other, eStatePosition.RankUserViewWindow);
            Assert.True(window.Visible);
        }

        // The ranked player's view (asked of the ranking server by its nickname): its name and record, its worn weapon's slot opening
        // the item's information; the back key closes both.
        void TheRankedPlayersWeaponViewed(LoginUserByInput.Response other, eStatePosition state)
        {
            EodUIRankUserViewWindow view = null;
            Assert.True(RunUntil(() => (view = Unit<EodUIRankUserViewWindow>("RankUserViewWindow")) != null && Idle()));
            Assert.Equal(state, EodStateManager.Get.GetNowState());
            Assert.Equal(other.nickname, view.m_labelPlayerNickname.text);
            Assert.Equal(string.Format("{0} : {1}", Text(21310), string.Format(Text(21140), 2, 0)), view.m_labelTranscendenceGrade.text);
            Assert.NotNull(view.entity); // the class's model
            view.m_gridItemEquipSlot.GetComponentsInChildren<EodUIRankUserViewEquipItemSlot>().Single(s => s.SlotEquipType == eEquipType.Weapon).OnClickItem();
            var item = Unit<EodUIRankUserViewSelectItemInfo>("RankUserViewSelectItemInfo");
            Assert.True(item.Visible);
            Assert.Equal("0 / " + EodGameDatascriptManager.Get.ItemTable.GetData(151101001).upgradeLimit, item.labelEnhanceLevel.text); // the Berserker's starting axe
            for (int i = 0; i < 2; i++)
            {
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                EodStateManager.Get.OutState();
            }
            Assert.Null(Unit<EodUIRankUserViewWindow>("RankUserViewWindow"));
        }

        // The PvP window (the town map's PvP button for a player of its level, the other player matched at the PvP waypoint): its
        // total tab has the player's record and the ranking server's ranks, the friend's two wins above the player's one; its
        // friend tab that friend alone, whose character and weapon are viewed.
        [Fact]
        public void ThePvPWindowShowsTheRanksOfAllAndOfFriends()
        {
            AtLevel(25);
            IntoTheLobbyNoticed();
            string me = EodDataManager.Get.Nickname;
            var other = AWinAndAFriendWithTwo();
            var pvp = ThroughTheTownMap<EodUIPvP>(map => map.OnClickPvP(), "PvP");
            Assert.True(RunUntil(() => pvp.m_RankSlotList.Any(s => s.m_pvpUserRankInfo.nick == me) && Idle()));
            var names = pvp.m_RankSlotList.Select(s => s.m_LabelCharacterName.text).ToList();
            Assert.True(names.IndexOf(other.nickname) < names.IndexOf(me));
            Assert.Equal(string.Format(Text(21140), 1, 0), pvp.m_labelScoreValue.text);

            pvp.m_friendRankingTab.value = true;
            Assert.True(RunUntil(() => pvp.m_RankSlotList.Count == 1 && Idle()));
            Assert.Equal(other.nickname, pvp.m_RankSlotList[0].m_LabelCharacterName.text);
            Assert.Equal("20" + Text(21138), pvp.m_RankSlotList[0].m_LabelLeaguePoint.text);

            pvp.m_RankSlotList[0].OnClickShowEquipeItem();
            TheRankedPlayersWeaponViewed(other, eStatePosition.PvPRankingUserViewWindow);
            Assert.True(pvp.Visible);
        }

        // The player's clear of the transcendence's step 1 alone in 61.34 s (as the stage's clear sends it), in the lobby with its
        // ranking notice answered: the player's character.
        PelveBex.EvilOfDarkness.Data.CharacterInfo AClearAlone()
        {
            IntoTheLobbyNoticed();
            var ranks = EodRankServerManager.Get;
            ranks.SetTranscendenceSoloRankingInfo(1, 61340);
            Assert.True(RunUntil(() => !ranks.m_checkTranscendenceSoloRankingRankUpdateOverTime));
            return EodDataManager.Get.SelectedCharacter;
        }

        // The ranking window's transcendence tab, on its total ranking of the player's class, listing the player's clear: pressed in
        // the window of the lobby's ranking button (opened on its PvP tab), or the tab the raid select's ranking button opens it on.
        EodUITranscendenceRanking TheTranscendenceTab(string me, bool fromTheRaid = false)
        {
            if (fromTheRaid) ThroughTheTownMap<EodUIGuardianRaidStageSelect>(map => map.OnClickRaidDungeon(), "GuardianRaidStageSelect").OnClickShowRanking();
            else Unit<EodUILobby>("Lobby").OnClickRanking();
            var window = Unit<EodUIRankingInfoWindow>("RankingInfoWindow");
            if (!fromTheRaid)
            {
                Assert.True(RunUntil(() => window.m_objectPlayerVsPlayerRanking != null && Idle()));
                window.m_transcendenceDungeonTab.value = true;
            }
            Assert.True(window.m_transcendenceDungeonTab.value);
            EodUITranscendenceRanking ranking = null;
            Assert.True(RunUntil(() => (ranking = window.m_objectTranscendenceRanking)?.m_transcendenceRankingSlotList.Any(s => s.m_transcendUserData.nick == me) == true && Idle()));
            Assert.True(ranking.m_totalRankingTab.value);
            return ranking;
        }

        // The raid select's ranking button (a player of the raid's level 30) opens the ranking window on its transcendence tab: its
        // total ranking of the player's class, named, has the player's clear alone (step 1 in 61.34 s, as the stage's clear sends it)
        // below another player's faster one, with the player's rank and time; the party tab lists the clears in party, the player's
        // with its partner (the party's master sends it).
        [Fact]
        public void TheRankingWindowShowsTheTranscendenceRanksAloneAndInParty()
        {
            AtLevel(30);
            var me = AClearAlone();
            var ranks = EodRankServerManager.Get;
            var other = AnotherPlayer();
            var ranker = Ranker();
            Sent(ranker, () => ranker.RqTranscendSoloRankUpdate(1, 50000, 1000, (int)me.ClassType, other.nickname, me.GeneralTypeCode, 1, 1, 0, new byte[0]));
            ranks.SetTranscendencePartyRankingInfo(new CPartyUserInfo { nick = other.nickname, char_code = me.GeneralTypeCode, lv = 1 }, 1, 70000);
            Assert.True(RunUntil(() => !ranks.m_checkTranscendencePartyRankingRankUpdateOverTime));

            var ranking = TheTranscendenceTab(me.Name, true);
            Assert.Equal(Text(1001), ranking.m_labelSelectClassType.text); // the player's class, the Berserker
            var names = ranking.m_transcendenceRankingSlotList.Select(s => s.m_LabelCharacterName.text).ToList();
            Assert.True(names.IndexOf(other.nickname) < names.IndexOf(me.Name));
            var mine = ranking.m_transcendenceRankingSlotList.Single(s => s.m_transcendUserData.nick == me.Name);
            Assert.Equal("1:01.340", mine.m_LabelClearTime.text);
            Assert.Equal(mine.m_LabelRankScore.text, ranking.m_labelLeagueRankingValue.text);
            Assert.Equal("1:01.340", ranking.m_labelClearTimeValue.text);
            Sent(ranker, () => ranker.RqTranscendSoloNickRank((int)me.ClassType, me.Name));
            Assert.Equal(mine.m_LabelRankScore.text, ranker.Solo.mNickRank + Text(21137));

            ranking.m_partyRankingTab.value = true;
            EodUITranscendencePartyRankingSlot party = null;
            Assert.True(RunUntil(() => (party = ranking.m_transcendencePartyRankingSlotList.FirstOrDefault(s => s.m_LabelMyCharacterName.text == me.Name)) != null && Idle()));
            Assert.Equal(other.nickname, party.m_LabelUserCharacterName.text);
            Assert.Equal("1:10.000", party.m_LabelClearTime.text);
        }

        // The transcendence tab's class picker, for an Archon made in the character window that cleared step 1 alone: the tab
        // opens on the player's class, named (text 1003) and listing its clear; the Berserker's and the DemonHunter's buttons
        // name their class (1001, 1002) and list the clears filed under it (another player's each); the Knight's, a class that
        // no one clears, lists none and the player's record shows "-"; back on the Archon, the record shows the clear's time.
        [Fact]
        public void TheTranscendenceClassPickerListsEachClassesClearsUnderItsName()
        {
            AsTheClass(Class.Archon);
            var me = AClearAlone();
            var ranker = Ranker();
            var others = new Dictionary<Class, string>();
            foreach (var other in new[] { Class.Berserker, Class.DemonHunter })
            {
                string nick = AnotherPlayer().nickname;
                int code = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(other).generalTypeCode;
                Sent(ranker, () => ranker.RqTranscendSoloRankUpdate(1, 50000, 1000, (int)other, nick, code, 1, 1, 0, new byte[0]));
                others[other] = nick;
            }

            var ranking = TheTranscendenceTab(me.Name);
            System.Func<List<string>> listed = () => ranking.m_transcendenceRankingSlotList.Select(s => s.m_transcendUserData.nick).ToList();
            Assert.Equal(Text(1003), ranking.m_labelSelectClassType.text);
            System.Action<System.Action> picked = button => { ranking.OnClickBtnSelectClass(); button(); Assert.True(RunUntil(Idle)); };

            picked(ranking.OnClickBerserker);
            Assert.Equal(Text(1001), ranking.m_labelSelectClassType.text);
            Assert.Contains(others[Class.Berserker], listed());
            Assert.DoesNotContain(others[Class.DemonHunter], listed());
            Assert.DoesNotContain(me.Name, listed());
            picked(ranking.OnClickDemonHunter);
            Assert.Equal(Text(1002), ranking.m_labelSelectClassType.text);
            Assert.Contains(others[Class.DemonHunter], listed());
            Assert.DoesNotContain(others[Class.Berserker], listed());
            picked(ranking.OnClickKnight);
            Assert.Equal(Text(1004), ranking.m_labelSelectClassType.text);
            Assert.Empty(listed());
            Assert.Equal(new[] { "-", "-", "-" }, new[] { ranking.m_labelStageGradeValue.text, ranking.m_labelLeagueRankingValue.text, ranking.m_labelClearTimeValue.text });
            picked(ranking.OnClickArchon);
            Assert.Equal(Text(1003), ranking.m_labelSelectClassType.text);
            Assert.Contains(me.Name, listed());
            Assert.Equal("1:01.340", ranking.m_labelClearTimeValue.text);
        }

        // The transcendence tab's total ranking past its first page: 200 other players' clears of the player's class, slower than
        // the player's. The list dragged to its end shows the next page's button (the page full), each press lists the next hundred
        // ranks; from the third page (ranks from 201) dragged back to its start, the previous page's button lists ranks 101 on.
        [Fact]
        public void TheTranscendenceRanksPreviousPageButtonListsThePageBefore()
        {
            var me = AClearAlone();
            var ranker = Ranker();
            for (int i = 0; i < 200; i++)
                Sent(ranker, () => ranker.RqTranscendSoloRankUpdate(1, 70000 + i, 1000, (int)me.ClassType, "ranked" + i, me.GeneralTypeCode, 1, 1, 0, new byte[0]));

            var ranking = TheTranscendenceTab(me.Name);
            var list = ranking.m_TranscendencePanel.transform;
            System.Func<float, GameObject, System.Action, long> paged = (y, button, press) =>
            {
                list.localPosition = new Vector3(list.localPosition.x, y, list.localPosition.z); // the list dragged to its end or start
                Assert.True(RunUntil(() => button.activeSelf));
                press();
                Assert.True(RunUntil(() => ranking.m_transcendenceRankingSlotList.Count > 0 && Idle()));
                return ranking.m_transcendenceRankingSlotList[0].m_transcendUserData.rank_no;
            };
            Assert.Equal(101L, paged(8800f, ranking.m_buttonBotRank, ranking.OnClickBotRank));
            Assert.Equal(201L, paged(8800f, ranking.m_buttonBotRank, ranking.OnClickBotRank));
            Assert.Equal(101L, paged(-100f, ranking.m_buttonTopRank, ranking.OnClickTopRank));
        }
    }
}
