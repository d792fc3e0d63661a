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
        // The lobby's guild button opens the guild window (no guild yet: the join list); its create button the create
        // window, where the player types a name, has it checked and confirms with the marks the window chose: the server
        // makes the guild with the player as its master, and the window shows it (its name and level, its master).
        [Fact]
        public void ThePlayerCreatesAGuildFromTheLobby()
        {
            IntoTheLobby();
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
            var made = EodNetworkManager.Get.GetEventHandlerTest<CreateGuildEvent>(eProtocolCode.Game_CreateGuild);
            CreateGuild.Response answer = null;
            var shows = made.OnComplete;
            made.OnComplete = (result, response) => { Assert.Equal(0, result); answer = response; shows(result, response); };
            Assert.True(RunUntil(() => answer != null));

            var me = answer.guild.members.Single();
            Assert.Equal(name, answer.guild.name);
            Assert.Equal(EodDataManager.Get.PlayerID, answer.guild.masterPlayerId);
            Assert.Equal(EodDataManager.Get.PlayerID, me.userId);
            Assert.Equal((sbyte)eGuildMembership.Master, me.guildMembership);
            Assert.Equal(new[] { 1, 2, 3 }, new[] { answer.guild.markCode, answer.guild.markBorderCode, answer.guild.markEffectCode });

            Assert.Equal(answer.guild.guildId, EodDataManager.Get.m_GuildID);
            Assert.Equal(eGuildMembership.Master, EodDataManager.Get.m_GuildMembership);
            var info = guild.guildSelectedInfoWindow.guildInfoMark;
            Assert.Equal("Lv.1 " + name, info.labelGuildName.text);
            Assert.Equal("Lv.1 " + me.nickname, info.labelGuildMasterName.text);
            Assert.True(guild.guildMembershipInfoWindow.gameObject.activeSelf);
            Assert.True(guild.guildMembershipInfoWindow.buttonGuildManagement.activeSelf); // the master's management button
            RunUntil(() => false, 300); // the guild window runs on without fault
        }
    }
}
