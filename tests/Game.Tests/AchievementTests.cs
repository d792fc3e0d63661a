using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class AchievementTests : RunningClient
    {
        // The lobby's achievement window: the new character's level 1 meets the Achievement table's level row, so its slot shows it
        // ready to claim; the reward button sends CompleteAchievement, the server marks it completed and adds its gold, and the slot
        // shows it done.
        [Fact]
        public void TheNewCharactersLevelAchievementIsClaimedFromTheLobby()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickAchievement();
            EodUIAchievement window = null;
            Assert.True(RunUntil(() => (window = Unit<EodUIAchievement>("Achievement")) != null && window.gameObject.activeSelf));
            var slot = window.tableAchievementMission.GetComponentsInChildren<EodUIAchievementItem>(true).Single();
            Assert.True(RunUntil(() => slot.ResponseAchievement != null)); // the achievements' answer may come after the missions'
            Assert.Equal((sbyte)eAchievementState.Succeeded, slot.ResponseAchievement.state);
            Assert.Equal("1 / 1", slot.labelMissionAchieveValue.text);
            Assert.Equal("x100", slot.labelRewardItemCount.text);
            var notice = window.GetComponent<EodUIAchievementNoticeStates>().noticeMarks.Single().newMarkObject;
            Assert.True(notice.activeSelf);
            Assert.True(slot.colliderButton.enabled); // the reward button takes the press
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));

            var complete = EodNetworkManager.Get.GetEventHandlerTest<CompleteAchievementEvent>(eProtocolCode.CompleteAchievement);
            var character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            int gold = character.GetWorthesItemCount(eEquipType.Gold);
            sbyte state = -1;
            slot.OnClickReceiveReward();
            var shown = complete.OnComplete;
            complete.OnComplete = (result, response) => { Assert.Equal(0, result); state = response.achievement.state; shown(result, response); };
            Assert.True(RunUntil(() => state >= 0));

            Assert.Equal((sbyte)eAchievementState.Completed, state);
            Assert.Equal("완료", slot.labelBtnReward.text);
            Assert.True(slot.spriteRewardComplete.gameObject.activeSelf);
            Assert.False(slot.colliderButton.enabled);
            Assert.False(notice.activeSelf);
            window.OnClickClose(); // the window's close button: the lobby again
            Assert.True(RunUntil(() => Unit<EodUIAchievement>("Achievement") == null || !window.gameObject.activeSelf));

            // The server's goods: the row's 100 gold added.
            var account = new CAutoLoginAccount();
            Assert.True(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, account));
            var data = EodNetworkManager.Get.GetEventHandlerTest<GetPlayerDataEvent>(eProtocolCode.GetPlayerData);
            PelveBex.EvilOfDarkness.Protocol.Game.GetPlayerData.Response player = null;
            data.OnTransfer = r => r.authenticationNumber = ulong.Parse(account.strAutoLoginNumber);
            data.OnComplete = (result, response) => player = response;
            data.Transfer();
            Assert.True(RunUntil(() => player != null));
            Assert.Equal(gold + 100, player.playerCharacters.Single(c => c.basicInfo.characterId == character.CharacterID).worthCore.moneyGamePlay);
        }
    }
}
