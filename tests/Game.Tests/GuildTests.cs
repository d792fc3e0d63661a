using System;
using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class GuildTests : RunningClient
    {
        static string made; // the name of the guild this class's player made (in either test, whichever runs first)

        // The lobby's guild button opens the guild window (no guild yet: the join list); its create button the create
        // window, where the player types a name, has it checked and confirms with the marks the window chose: the server
        // makes the guild with the player as its master, and the window shows it (its name and level, its master).
        [Fact]
        public void ThePlayerCreatesAGuildFromTheLobby()
        {
            IntoTheLobby();
            if (made != null && made == EodDataManager.Get.m_GuildName) return; // made by the other test, through this one
            Unit<EodUILobby>("Lobby").OnClickGuild();
            var guild = Unit<EodUIGuild>("Guild");
            Assert.True(RunUntil(() => guild.gameObject.activeSelf && guild.guildJoinWindow.gameObject.activeSelf && !EodUIManager.Get.GetVisible("Waiting")));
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
            EodUISystemMessage.Get.OnOK();

            create.OnClickGuildCreate();
            EodUISystemMessage.Get.OnOK(); // the confirmation of the name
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
            made = name;

            Assert.Equal(answer.guild.guildId, EodDataManager.Get.m_GuildID);
            Assert.Equal(eGuildMembership.Master, EodDataManager.Get.m_GuildMembership);
            var info = guild.guildSelectedInfoWindow.guildInfoMark;
            Assert.Equal("Lv.1 " + name, info.labelGuildName.text);
            Assert.Equal("Lv.1 " + me.nickname, info.labelGuildMasterName.text);
            Assert.True(guild.guildMembershipInfoWindow.gameObject.activeSelf);
            Assert.True(guild.guildMembershipInfoWindow.buttonGuildManagement.activeSelf); // the master's management button
            EodUISystemMessage.Get.OnOK(); // the message of the guild made
            Assert.Equal(eStatePosition.GuildWindow, EodStateManager.Get.GetNowState());
            RunUntil(() => false, 300); // the guild window runs on without fault
        }

        // A guild's name is taken: the create window's check of it gets the answer by which the window tells the player so;
        // closed, the window goes back to the player's own guild.
        [Fact]
        public void TheNameOfAGuildThatStandsIsRefusedByTheCheck()
        {
            IntoTheLobby();
            if (made == null || made != EodDataManager.Get.m_GuildName) ThePlayerCreatesAGuildFromTheLobby();
            var guild = Unit<EodUIGuild>("Guild");
            if (guild == null || !guild.gameObject.activeSelf)
            {
                Unit<EodUILobby>("Lobby").OnClickGuild();
                Assert.True(RunUntil(() => (guild = Unit<EodUIGuild>("Guild")).gameObject.activeSelf && !EodUIManager.Get.GetVisible("Waiting")));
            }
            guild.SetChangeUIType(EodUIGuild.eGuildUIType.GuildCreate);
            var create = Unit<EodUIGuildCreateWindow>("GuildCreateWindow");
            create.inputGuildName.value = EodDataManager.Get.m_GuildName;
            create.OnClickGuildNameCheck();
            var check = EodNetworkManager.Get.GetEventHandlerTest<CheckGuildNameEvent>(eProtocolCode.Game_CheckGuildName);
            int checkedName = -1;
            var checks = check.OnComplete;
            check.OnComplete = (result, response) => { checkedName = result; checks(result, response); };
            Assert.True(RunUntil(() => checkedName >= 0));
            Assert.Equal(1106, checkedName);
            Assert.Equal("이미 존재하는 길드명입니다. 다른 길드명을 사용해주세요.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            EodStateManager.Get.OutState(); // the create window closed with the back key
            Assert.True(RunUntil(() => Unit<EodUIGuildCreateWindow>("GuildCreateWindow") == null));
            // The window goes back to the view of the guild the player is master of, not to the join list.
            Assert.True(guild.guildMembershipInfoWindow.gameObject.activeSelf);
            Assert.False(guild.guildJoinWindow.gameObject.activeSelf);
        }
    }
}
