using System.IO;
using System.Threading;
using PelveBex.EvilOfDarkness.Client.Test;
using PelveBex.EvilOfDarkness.Protocol.Authentication;
using PelveBex.EvilOfDarkness.Protocol.Game;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class TestUnitTests : RunningClient
    {
        // The game's first scene from the start against the servers' stand-in.
        static void TheGame()
        {
            TakeDownTheWorld();
            entered = -1;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "TestUnitTests");
            new Thread(() => GameServer.Program.Main(new string[0])) { IsBackground = true }.Start();
            Program.Start();
        }

        // The Host's test scene with the one unit named, loaded once the game has booted.
        static T TestScene<T>() where T : EodTestBase { return (T)TestScenes.TestUnits(typeof(T).Name).startTestUnit; }

        LoginUserByInput.Response Login(string account)
        {
            return Ask(Ev<LoginUserByInputEvent>(LoginUserByInput.ProtocolCode), r => { r.account = account; r.accountRelation = (sbyte)eAccountRelation.Guest; });
        }

        // The level unit makes its account and character and sets the level asked for; the account holds that level.
        [Fact]
        public void TheLevelUnitRunsToItsEndAndTheCharacterHasTheLevelSet()
        {
            TheGame();
            var unit = TestScene<EodTestCharacterLevelup>();
            unit.forceSetupCharacterLevel = 30;
            Assert.True(RunUntil(() => unit.Complete, 3000));

            var login = Login("testlevelup");
            var data = Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = login.authenticationNumber);
            Assert.Equal(30, Assert.Single(data.playerCharacters).basicInfo.level);
        }

        // The login unit makes its account, logs in and sets the nickname it defaults to.
        [Fact]
        public void TheLoginUnitSetsItsNickname()
        {
            TheGame();
            var unit = TestScene<EodTestLoginUser>();
            Assert.True(RunUntil(() => unit.Complete, 3000));

            var login = Login("testlogin");
            var data = Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = login.authenticationNumber);
            Assert.Equal("폭행몬스터", data.player.nickname);
        }

        // The guild skill unit with a member given as the inspector gives one, its names blank: the member's account is made under
        // the default name and nickname.
        [Fact]
        public void TheGuildSkillUnitNamesABlankMember()
        {
            TheGame();
            var unit = TestScene<EodTestEnhanceGuildSkill>();
            unit.userGuildMembers = new[] { new UserData(new AccountData("", ""), new PlayerData()) };
            Assert.True(RunUntil(() => unit.Complete, 3000));

            var login = Login("testguildmember1");
            var data = Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = login.authenticationNumber);
            Assert.Equal("정보전사0", data.player.nickname);
        }

        // The rift unit enters the rift and sends the result with the wave number the entry handed out: the server takes the
        // result, which closes the entry (its wave number back to none).
        [Fact]
        public void TheRiftUnitsResultClosesTheRiftEntry()
        {
            TheGame();
            var unit = TestScene<EodTestStageEnterAndResultRift>();
            Assert.True(RunUntil(() => unit.Complete, 3000));

            var login = Login("teststagerift");
            var data = Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = login.authenticationNumber);
            var rift = Ask(Ev<GetStageRiftAccomplishmentEvent>(GetStageRiftAccomplishment.ProtocolCode), r =>
            {
                r.authenticationNumber = login.authenticationNumber;
                r.characterId = Assert.Single(data.playerCharacters).basicInfo.characterId;
                r.stageGrade = EodGameDatascriptManager.Get.RiftStageTable.GetDataByWaveLevel(1).grade;
            });
            Assert.Equal(0u, rift.accomplishment.waveAuthNumber);
        }

        // The account unit finds its account already there: it logs in, deletes it and makes it anew.
        [Fact]
        public void TheAccountUnitDeletesAnAccountItFindsAndMakesItAgain()
        {
            TheGame();
            Assert.True(RunUntil(() => EodSceneManager.Get.CurrentScene is EodSceneLogin));
            var first = Ask(Ev<CreateAccountEvent>(CreateAccount.ProtocolCode), r => { r.account = "testaccountuser"; r.relationType = (sbyte)eAccountRelation.Guest; });
            var unit = TestScene<EodTestCreateAccountUser>();
            unit.users = new[] { new UserData(new AccountData("testaccountuser", "nick"), new PlayerData()) };
            Assert.True(RunUntil(() => unit.Complete, 3000));

            Assert.NotEqual(first.serialCode, Login("testaccountuser").serialCode);
        }

        // The guild state unit with its member list given empty, as the inspector gives an unset list: it makes its default
        // member, who asks to join and is let in by the leader.
        [Fact]
        public void TheGuildStateUnitWithAnEmptyMemberListMakesItsDefaultMember()
        {
            TheGame();
            var unit = TestScene<EodTestChangeGuildState>();
            unit.userGuildMembers = new UserData[0];
            Assert.True(RunUntil(() => unit.Complete, 3000));

            var login = Login("testguildmember1");
            var data = Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = login.authenticationNumber);
            Assert.Equal("정보전사0", data.player.nickname);
            Assert.NotEqual(0ul, data.player.guildId);
        }

        // The guild character unit with its member list given empty: it makes its default member as well.
        [Fact]
        public void TheGuildCharacterUnitWithAnEmptyMemberListMakesItsDefaultMember()
        {
            TheGame();
            var unit = TestScene<EodTestChangeGuildCharacter>();
            unit.userGuildMembers = new UserData[0];
            Assert.True(RunUntil(() => unit.Complete, 3000));

            var login = Login("testguildmember1");
            var data = Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = login.authenticationNumber);
            Assert.Equal("테스트길드원0", data.player.nickname);
        }
    }
}
