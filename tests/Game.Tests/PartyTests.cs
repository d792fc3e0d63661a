using System.Collections.Generic;
using System.Linq;
using EodNet;
using PelveBex.EvilOfDarkness.Data;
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
            public volatile bool Listed, Complete, Started;
            public string Master;
            public readonly List<RP_SC_PARTY_PLAY_DATA> Data = new List<RP_SC_PARTY_PLAY_DATA>();
            public override void vfPartyServerList(RP_SC_PARTY_SERVER_LIST rp) { Listed = true; }
            public override void vfPartyJoin(RP_SC_PARTY_JOIN rp) { Master = rp.mRoomMaster; }
            public override void vfPartyComplete(RP_SC_PARTY_COMPLETE rp) { Complete = true; }
            public override void vfPartyPlayStart(RP_SC_PARTY_PLAY_START rp) { Started = true; }
            public override void vfPartyPlayData(RP_SC_PARTY_PLAY_DATA rp) { lock (Data) Data.Add(rp); }
            public bool Heard(E_PARTYDATA what) { lock (Data) return Data.Any(d => d.mEnumValue == (int)what); }
            public void Say(E_PARTYDATA what, object data) { var bytes = EodNetworkManager.Get.Serialize(data, false); RqPartySendData(ref bytes, (int)what); }
        }

        // A new player of level 25 (the developer's level cheat, the lobby entered again from the character window).
        void ANewPlayerOfLevel25()
        {
            entered = -1;
            IntoTheLobby();
            Ask(Ev<CheatSetupCharacterLevelEvent>(eProtocolCode.CheatSetupCharacterLevel), r =>
            {
                r.authenticationNumber = MyAuthenticationNumber();
                r.characterId = EodDataManager.Get.SelectedCharacter.CharacterID;
                r.characterLevel = 25;
            });
            BackKeyAndOk<EodSceneCharacterSelect>();
            Unit<EodUICharacterSelect>("SelectCharacter").OnStartGamePlay();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodEntityManager.Get.MyEntity != null && !EodUIManager.Get.GetVisible("Loading")));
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

        // The transcendence waypoint's entrance: the transcendence window.
        EodUITranscendentStageSelect TheTranscendenceWindow()
        {
            var entrance = EodUIManager.Get.GenerateUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
            entrance.SetVisible(true);
            entrance.SetDungeonType(PelveBex.EvilOfDarkness.TableEnum.eInGameMode.eTranscendenceMode);
            entrance.OnClickEntrance(null);
            EodUITranscendentStageSelect window = null;
            Assert.True(RunUntil(() => (window = Unit<EodUITranscendentStageSelect>("TranscendentDungeon")) != null && window.Visible));
            return window;
        }

        // The other player's party client joins the party of the transcendence's first step on the party server that the
        // player's login named, as the client's auto matching does, with its character's matching data.
        OtherParty AnotherPlayerJoins(string nick)
        {
            var party = EodPartyClientManager.Get;
            var other = new OtherParty();
            Assert.True(other.Begin(party.PartyServerIP, party.PartyServerPort));
            other.RqPartyServerList();
            Assert.True(RunUntil(() => other.Listed));
            var data = new CharacterMatchingData { strName = nick, m_nLevel = 25, CharacterGeneralTypeCode = EodDataManager.Get.SelectedCharacter.GeneralTypeCode };
            other.SetUserInfo("127.0.0.1", 8080, 2, nick, 1, EodNetworkManager.Get.Serialize(data, false));
            Assert.True(other.RqPartyJoin("0", 0, 0, 1));
            return other;
        }

        // The transcendence window's auto matching opens the matching window and joins a party on the party server, the player its
        // leader; another player's client joins it: both slots shown, the party complete, the count-down enters the stage in
        // party mode (EnterStageTranscendence for the rift stone), and the game-play scene waits for the other player to load.
        [Fact]
        public void TwoPlayersMatchedIntoAPartyEnterTheTranscendence()
        {
            ANewPlayerOfLevel25();
            MadeRiftStones(1);
            string me = EodDataManager.Get.Nickname;
            var window = TheTranscendenceWindow();
            window.OnClickAutoMatching();
            var matching = Unit<EodUITranscendenceMatching>("TranscendenceMatching");
            Assert.Equal(eStatePosition.TranscendenceMatching, EodStateManager.Get.GetNowState());
            Assert.True(RunUntil(() => EodPartyClientManager.Get.PartyMaster && matching.m_partyPlayerInfo.m_pUIPlayer != null));
            Assert.True(matching.m_matChingWaiting.activeSelf);

            string nick = "Partner" + System.Environment.TickCount % 100000;
            var other = AnotherPlayerJoins(nick);
            try
            {
                Assert.True(RunUntil(() => other.Complete && matching.m_partyUserInfo.m_pUIPlayer != null));
                Assert.Equal(me, other.Master);
                Assert.Equal(nick, matching.m_partyUserInfo.m_labelCharacterName.text);
                Assert.Equal(me, matching.m_partyPlayerInfo.m_labelCharacterName.text);
                Assert.False(matching.m_matChingWaiting.activeSelf);
                Assert.True(matching.m_CountDownObjec.activeSelf);
                Assert.True(RunUntil(() => other.Heard(E_PARTYDATA.eSend_TranscendenceSceneIndexInfo)));

                Time.captureFramerate = 10;
                EodSceneGamePlay play = null;
                try { Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && other.Heard(E_PARTYDATA.eSend_InGameReadyCheckInfo), 6000)); }
                finally { Time.captureFramerate = 0; }
                Assert.Equal(ENetworkGameMode.eMulty_Transcendence, EodSceneManager.Get.NetworkGameMode);
                Assert.Equal(0, EodDataManager.Get.SelectedCharacter.GetWorthesItemCount(eEquipType.RiftKeystone));

                // The other player's client, loaded too, answers the ready check, shows its character (entity key 2, the
                // leader's partner) and is ready: the party server starts the play, the player's game starts with the partner.
                other.Say(E_PARTYDATA.eSend_InGameReadyAnswerInfo, new BaseNetData());
                Assert.True(RunUntil(() => other.Heard(E_PARTYDATA.eSend_CreatePlayerInfo)));
                other.Say(E_PARTYDATA.eSend_CreatePlayerInfo, new CharacterNetCreateData { strName = nick, m_nEntityKey = 2, m_nLevel = 25, CharacterGeneralTypeCode = EodDataManager.Get.SelectedCharacter.GeneralTypeCode });
                other.RqPartyReadyComplete();
                Time.captureFramerate = 10;
                try { Assert.True(RunUntil(() => play.IsInGameStarting() && other.Started, 600)); }
                finally { Time.captureFramerate = 0; }
                Assert.Equal(nick, EodEntityManager.Get.GetKeyEntity(2).Name);
                Assert.Equal(1, play.GetMyEntity()._EntityKey);
            }
            finally { other.End(); }
        }
    }
}
