using System;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Game;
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

        // The player's data as the server keeps it, asked with the login the client saved.
        GetPlayerData.Response PlayerData()
        {
            var saved = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, saved));
            return Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = ulong.Parse(saved.strAutoLoginNumber));
        }
    }
}
