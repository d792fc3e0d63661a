using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class AchievementTests : RunningClient
    {
        // The lobby's achievement window: the new character's level 1 meets the Achievement table's level row, so its slot shows it
        // ready to claim; the reward button sends CompleteAchievement, the server marks it completed and posts its gold, and the slot
        // shows it done. The lobby's mail box holds the post, and its receive button gives the gold.
        [Fact]
        public void TheNewCharactersLevelAchievementIsClaimedFromTheLobby()
        {
            entered = -1; // a new player: not one whose achievement the developer's panel set
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickAchievement();
            EodUIAchievement window = null;
            Assert.True(RunUntil(() => (window = Unit<EodUIAchievement>("Achievement")) != null && window.gameObject.activeSelf));
            var slot = window.tableAchievementMission.GetComponentsInChildren<EodUIAchievementItem>(true).Single();
            Assert.True(RunUntil(() => Ev<GetEnabledAchievementsEvent>(eProtocolCode.GetEnabledAchievements_RequestCode).State == GetEnabledAchievementsEvent.eState.None)); // the achievements' answer may come after the missions' (till then an earlier opening's record)
            Assert.Equal((sbyte)eAchievementState.Succeeded, slot.ResponseAchievement.state);
            Assert.Equal("1 / 1", slot.labelMissionAchieveValue.text);
            Assert.Equal("x100", slot.labelRewardItemCount.text);
            var notice = window.GetComponent<EodUIAchievementNoticeStates>().noticeMarks.Single(m => m.noticeType == EodUIAchievementNoticeStates.eAchievementNotice.Achievement).newMarkObject;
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

            Assert.Equal(gold, character.GetWorthesItemCount(eEquipType.Gold));

            Unit<EodUILobby>("Lobby").OnClickMailBox();
            var box = Unit<EodUIMailBox>("MailBox");
            Assert.True(RunUntil(() => box.gameObject.activeSelf && !EodStateManager.Get.Delay));
            box.toggleGiftBoxTab.value = true;
            var post = box.uiTable.GetComponentsInChildren<EodUIMailBoxItem>(true).Single(m => m.post.textKey == DefaultValueDefine.PostString_Achievement);
            Assert.Equal(new[] { 160001001, 100 }, new[] { post.post.itemCode, post.post.amount }); // the row's 100 gold
            post.OnClickReceiveMail();
            Assert.True(RunUntil(() => character.GetWorthesItemCount(eEquipType.Gold) == gold + 100));
            var player = Ask(Ev<GetPlayerDataEvent>(eProtocolCode.GetPlayerData), r => r.authenticationNumber = MyAuthenticationNumber());
            Assert.Equal(gold + 100, player.playerCharacters.Single(c => c.basicInfo.characterId == character.CharacterID).worthCore.moneyGamePlay);
        }

        // The achievement window's daily, weekly and monthly tabs list the Mission table's rows with the states GetEnabledMissions
        // counts (the days the player entered the lobby: today's 1 meets the daily row); the daily slot's reward button sends
        // CompleteMission, the server marks it completed and posts its gold, and the slot shows it done.
        [Fact]
        public void TheDailyMissionIsMetByTodaysEntryAndItsRewardPosted()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickAchievement();
            EodUIAchievement window = null;
            Assert.True(RunUntil(() => (window = Unit<EodUIAchievement>("Achievement")) != null && window.gameObject.activeSelf));
            var slots = new[] { window.tableDailyMission, window.tableWeeklyMission, window.tableMonthlyMission }.Select(t => t.GetComponentsInChildren<EodUIAchievementItem>(true).Single()).ToArray();
            Assert.Equal(new[] { "오늘의 출석", "주간 출석", "월간 출석" }, slots.Select(s => s.labelMissionName.text));
            Assert.Equal(new[] { "1 / 1", "1 / 5", "1 / 20" }, slots.Select(s => s.labelMissionAchieveValue.text));
            Assert.Equal(new[] { true, false, false }, slots.Select(s => s.colliderButton.enabled));
            var notices = window.GetComponent<EodUIAchievementNoticeStates>().noticeMarks;
            Assert.Equal(new[] { true, false, false }, notices.Take(3).Select(m => m.newMarkObject.activeSelf));
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));

            var complete = Ev<CompleteMissionEvent>(eProtocolCode.COMPLETE_MISSION_REQUEST);
            sbyte state = -1;
            slots[0].OnClickReceiveReward();
            var shown = complete.OnComplete;
            complete.OnComplete = (result, response) => { Assert.Equal(0, result); state = response.mission.state; shown(result, response); };
            Assert.True(RunUntil(() => state >= 0));
            Assert.Equal((sbyte)eMissionState.Completed, state);
            Assert.Equal("완료", slots[0].labelBtnReward.text);
            Assert.False(slots[0].colliderButton.enabled);
            Assert.False(notices[0].newMarkObject.activeSelf);
            window.OnClickClose();

            // The server: the row's 300 gold in the post box.
            var posts = Ask(Ev<GetPostsEvent>(PelveBex.EvilOfDarkness.Protocol.Game.GetPosts.ProtocolCode), r => r.authenticationNumber = MyAuthenticationNumber()).posts;
            var post = posts.Single(p => p.textKey == PostDefine.DailyMissionAchieveTextKey);
            Assert.Equal(new[] { 160001001, 300 }, new[] { post.itemCode, post.amount });
        }
    }
}
