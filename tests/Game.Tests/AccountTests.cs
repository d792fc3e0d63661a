using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class AccountTests : RunningClient
    {
        // A new account has no nickname: the character window opens the name window, the player types one (as the way into
        // the lobby does) and the server keeps it.
        [Fact]
        public void ANewPlayerNamesTheAccountInTheNameWindow()
        {
            IntoTheLobby();
            Assert.StartsWith("Hero", EodDataManager.Get.Nickname);
            Assert.Equal(EodDataManager.Get.Nickname, PlayerData().player.nickname);
        }

        // The name window's own checks: an empty nickname and one holding a banned word are refused with their messages,
        // and nothing is sent.
        [Fact]
        public void TheNameWindowRefusesAnEmptyNicknameAndABannedWord()
        {
            var name = ANewPlayersNameWindow();
            name.OnClickcharacterNameSelect();
            Assert.Equal("닉네임을 입력해주세요.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            TypeIn(name.m_InputCharacterName, "admin7");
            name.OnClickcharacterNameSelect();
            Assert.Equal("사용할 수 없는 단어가 들어 있는 닉네임입니다.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.Equal(string.Empty, PlayerData().player.nickname);
            Assert.True(EodUIManager.Get.GetVisible("CharacterName"));
        }

        // A nickname that another player holds: the server refuses it (1106, its code for a name already held) and the name window
        // shows its message (text 172); the name stays unset.
        [Fact]
        public void TheNameWindowSaysANicknameIsTaken()
        {
            var name = ANewPlayersNameWindow();
            TypeIn(name.m_InputCharacterName, AnotherPlayer().nickname);
            name.OnClickcharacterNameSelect();
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.OkMessageButton));
            Assert.Equal(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(172), EodUISystemMessage.Get.messageLabel.text);
            Assert.Equal(string.Empty, PlayerData().player.nickname);
        }

        // A second start: the player quits, starts again (the preferences written at quit), finds the saved ID in the PC
        // login and logs in to the account made before (found, not made again), whose character the window selects.
        [Fact]
        public void ASecondStartLogsInToTheAccountMadeBeforeAndFindsItsCharacter()
        {
            IntoTheLobby();
            ulong made = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID;
            string nickname = EodDataManager.Get.Nickname;
            var login = TheLoginScreen(secondStart: true);
            Assert.StartsWith("player", login.inputEnterID.value);
            login.OnClickLogin();
            var check = Ev<CheckAccountExistanceEvent>(CheckAccountExistance.ProtocolCode);
            bool? found = null;
            Assert.Single(Unit<EodUIIntro>("Intro").m_serverListPopup.m_serverList).OnClickServerConnect();
            var checks = check.OnComplete;
            check.OnComplete = (result, response) => { found = response.existance; checks(result, response); };

            EodUICharacterSelect select = null;
            Assert.True(RunUntil(() => (select = Unit<EodUICharacterSelect>("SelectCharacter")) != null && select.nowSelectSlotIndex == 0));
            Assert.True(found);
            Assert.Equal(nickname, EodDataManager.Get.Nickname);
            Assert.Equal(made, EodDataManager.Get.GetCharacterInfo(0).CharacterID);
        }

        // A second character: from the lobby back to the character window, the second class's slot and its start: the server
        // makes a character of that class and the lobby is entered with it. Back in the window (that character selected, as
        // the last played), the player makes it the representative; the lobby's developer panel takes it to level 50 (its level
        // slider at the top, applied); then it plays the first normal stage with its class's life of that level (PlayerBaseStatus).
        [Fact]
        public void ThePlayerMakesACharacterOfASecondClassMakesItTheRepresentativeAndPlaysIt()
        {
            IntoTheLobby();
            BackKeyAndOk<EodSceneCharacterSelect>();
            var select = Unit<EodUICharacterSelect>("SelectCharacter");
            select.characterSlotList[1].OnClickCharacterSelect();
            Assert.Equal(1, select.nowSelectSlotIndex);
            entered = -1; // the next test starts a new player
            select.OnStartGamePlay();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodEntityManager.Get.MyEntity != null && !EodUIManager.Get.GetVisible("Loading")));
            var made = PlayerData().playerCharacters.Single(c => c.basicInfo.characterClass == 1).basicInfo.characterId;

            BackKeyAndOk<EodSceneCharacterSelect>();
            select = Unit<EodUICharacterSelect>("SelectCharacter");
            Assert.Equal(1, select.nowSelectSlotIndex);
            Assert.False(select.toggleRepresentCharacter.value);
            select.OnClickSelectRepresentCharacter();
            Assert.True(RunUntil(() => select.toggleRepresentCharacter.value));
            Assert.Equal(made, EodDataManager.Get.m_RepresentativeCharacterID);
            Assert.Equal(made, PlayerData().player.representativeCharacterId);

            select.OnStartGamePlay();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLobby && EodEntityManager.Get.MyEntity != null && !EodUIManager.Get.GetVisible("Loading")));
            var cheat = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
            cheat.OnClickCheatWindow();
            var panel = cheat.GetComponentInChildren<EodUICheatCharacter>(true);
            panel.characterLevelSlider.value = 1f;
            panel.OnSliderCharacterLevel();
            panel.OnClickCharacterLevelApply();
            Assert.True(RunUntil(() => EodDataManager.Get.SelectedCharacter.Level == 50));
            cheat.OnClickClose();
            var stages = ThroughTheTownMap<EodUIStageSelect>(map => map.OnClickDungeon(), "StageSelect");
            stages.OnClickStageItem(stages.m_ObjActList[0].ActObject.GetComponent<EodUIStageAct>().actStageInfo[0]);
            new EventDelegate(Unit<EodUIStageInformationPopup>("StageInformationPopup"), "OnClickStart").Execute();
            EodSceneGamePlay play = null;
            Assert.True(RunUntil(() => (play = EodSceneManager.Get.CurrentScene as EodSceneGamePlay) != null && play.IsInGameStarting()));
            Assert.Equal(100200001, play.GetMyEntity().TypeCode);
            Assert.Equal(PelveBex.EvilOfDarkness.Define.Character.eClass.DemonHunter, EodDataManager.Get.SelectedCharacter.ClassType);
            Assert.Equal(2460f, play.GetMyEntity().GetCombateAblility().LifeMax);
            RunUntil(() => false, 300);
        }

        // The representative button on the character that already is the representative (the first made): the window says so.
        [Fact]
        public void TheRepresentativeButtonOnTheRepresentativeSaysItAlreadyIs()
        {
            IntoTheLobby();
            BackKeyAndOk<EodSceneCharacterSelect>();
            entered = -1;
            var select = Unit<EodUICharacterSelect>("SelectCharacter");
            Assert.True(select.toggleRepresentCharacter.value);
            select.OnClickSelectRepresentCharacter();
            Assert.Equal("이미 대표 캐릭터입니다.", EodUISystemMessage.Get.messageLabel.text);
        }

        // The outfit button in the character window: the outfit window shows a slot for each set of the class (the first class
        // has one), and the slot holds that set's row and its number, which a click on it reports to the window.
        [Fact]
        public void TheOutfitWindowsSlotHoldsTheClasssSet()
        {
            IntoTheLobby();
            BackKeyAndOk<EodSceneCharacterSelect>();
            entered = -1;
            var select = Unit<EodUICharacterSelect>("SelectCharacter");
            select.OnClickAvatarSet();
            var set = EodGameDatascriptManager.Get.AvatarSetTable.GetDatas(select.nowCharacterClass).Single();
            var slot = select.avatarSetSelectWindow.listAvatarSetSlot[0];
            Assert.Same(set, slot.avatarSetTabelInfo);
            Assert.Equal(set.setNumber, slot.slotIndex);
        }

        // The Android device's login screen (the Host's option): the guest login, confirmed, makes a guest account and logs in
        // to it; the character window follows, where the new player types a nickname and finds the first class's slot.
        [Fact]
        public void AGuestLogsInOnTheAndroidLoginScreen()
        {
            var login = TheAndroidLoginScreen();
            try
            {
                Assert.True(login.gameObject.activeSelf);
                login.OnClickGuestLogin();
                Assert.Equal("게스트로 로그인하시겠습니까?", EodUISystemMessage.Get.messageLabel.text);
                entered = -1;
                EodUISystemMessage.Get.OnOK();
                Assert.False(login.buttonGuest.GetComponent<BoxCollider>().enabled);
                var name = TheNameWindow();
                var saved = new CLoginAccount();
                Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eLoginAccount, saved, PelveBex.EvilOfDarkness.Define.Character.eClass.None));
                Assert.Equal(saved.serialCode, saved.account); // a guest's account is its serial code
                Assert.Equal(string.Empty, PlayerData().player.nickname);
                TypeIn(name.m_InputCharacterName, "Guest" + Environment.TickCount % 100000);
                name.OnClickcharacterNameSelect();
                Assert.True(RunUntil(() => Unit<EodUICharacterSelect>("SelectCharacter").nowSelectSlotIndex == 0));
            }
            finally { Application.platform = RuntimePlatform.LinuxPlayer; }
        }

        // The Android login screen's Google sign-in: the sign-in's stand-in never signs in, and the client says so.
        [Fact]
        public void TheGoogleSignInOnTheAndroidLoginScreenFails()
        {
            var login = TheAndroidLoginScreen();
            try
            {
                entered = -1;
                login.OnClickGoogleLogin();
                Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.OkMessageButton));
                Assert.Equal("구글 로그인에 실패하였습니다. 게임을 종료합니다.", EodUISystemMessage.Get.messageLabel.text);
                Assert.True(login.buttonGoogle.GetComponent<BoxCollider>().enabled);
            }
            finally { Application.platform = RuntimePlatform.LinuxPlayer; }
        }

        EodUILoginAndroid TheAndroidLoginScreen()
        {
            Program.Android = true;
            try { TheLoginScreen(); } finally { Program.Android = false; }
            return Unit<EodUIIntro>("Intro").androidLogin;
        }

        // A title: a title ticket, reached as a player gets it (a coupon's reward received from the mail box), is in the
        // inventory's others tab; its info's registration opens the title window, where the player types a title. The server
        // takes the ticket and sets the title (one too short is refused first), which the inventory's character information
        // shows; there the player removes it (asked and confirmed) and the server clears it.
        [Fact]
        public void ATitleIsRegisteredWithATicketFromACouponAndRemoved()
        {
            IntoTheLobby();
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            Ask(Ev<UseCouponEvent>(UseCoupon.ProtocolCode), r => { r.authenticationNumber = Auth(); r.characterId = character.CharacterID; r.serialNumber = "WELCOMETITLE"; });
            entered = -1; // the coupon is used: the next test starts a new player
            Unit<EodUILobby>("Lobby").OnClickMailBox();
            var box = Unit<EodUIMailBox>("MailBox");
            Assert.True(RunUntil(() => box.gameObject.activeSelf && !EodStateManager.Get.Delay));
            box.toggleGiftBoxTab.value = true;
            box.uiTable.GetComponentsInChildren<EodUIMailBoxItem>(true).Single(m => m.post.itemCode == TitleTicket).OnClickReceiveMail();
            Assert.True(RunUntil(() => character.FindWorthes(TitleTicket)?.Count == 1));
            EodStateManager.Get.OutState();

            Unit<EodUILobby>("Lobby").OnClickItemInventory();
            var inventory = Unit<EodUIItemInventory>("ItemInventory");
            inventory.m_OthersTab.value = true;
            inventory.m_InvenItemSlotList.Single(s => s.m_itemInfo.GeneralTypeCode == TitleTicket).OnClickItem();
            Assert.True(inventory.m_InvenSelectOthersItemInfo.m_btnRegistraionTitle.activeSelf);
            inventory.m_InvenSelectOthersItemInfo.OnClickRegistrationTitle();
            var title = Unit<EodUITitleRegistration>("TitleRegistration");
            TypeIn(title.m_InputCharacterTitle, "S"); // too short: the window says so and sends nothing
            title.OnClickTitleRegistrationOk();
            Assert.Equal("칭호는 2~8자로 입력해주세요.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            TypeIn(title.m_InputCharacterTitle, "Slayer");
            title.OnClickTitleRegistrationOk();
            Assert.True(RunUntil(() => inventory.m_InvenCharacterInfo.m_LabelCharacterTitle.text == "Slayer"));
            Assert.Equal(0, character.FindWorthes(TitleTicket).Count);
            Assert.Equal("Slayer", MyCharacter().basicInfo.title);

            inventory.m_InvenCharacterInfo.OnClickDeleteTitle();
            Assert.Equal("캐릭터 칭호를 해제하시겠습니까?", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.True(RunUntil(() => inventory.m_InvenCharacterInfo.m_LabelCharacterTitle.text == "-"));
            Assert.Equal(string.Empty, MyCharacter().basicInfo.title);
        }

        const int TitleTicket = 160020001; // the Item table's title ticket row

        PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCharacter MyCharacter()
        {
            return PlayerData().playerCharacters.Single(c => c.basicInfo.characterId == EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID);
        }

        // The player's data as the server keeps it, asked with the login the client saved.
        GetPlayerData.Response PlayerData() { return Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = Auth()); }
    }
}
