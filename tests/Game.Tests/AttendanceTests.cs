using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class AttendanceTests : RunningClient
    {
        // The lobby's attendance button reopens the book and the special attendance event the day's first entry showed: the book's
        // monthly calendar (the AttendanceReward Monthly rows, a slot a day) with day 1's reward received (taken when that entry
        // opened the book, and not again); its continuous attendance at day 1, its reward (the AttendanceReward row, claimed with
        // GetAttendanceContinueReward at that entry) marked received and the next one shown, its rules opened over it and closed;
        // the event's first round (AttendanceEvent) received, its reward posted.
        [Fact]
        public void TheContinuousAttendanceAndTheSpecialEventShowTheDaysRewardsReceived()
        {
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickAttendanceBook();
            EodUIAttendanceSpecialEvent special = null;
            Assert.True(RunUntil(() => (special = Unit<EodUIAttendanceSpecialEvent>("AttendanceSpecialEvent")) != null && special.gameObject.activeSelf));
            Assert.Equal(new[] { "x1,000", "x2,000" }, special.slots.Select(s => s.labelItemNameFirst.text));
            Assert.Equal(new[] { true, false }, special.slots.Select(s => s.beforeRewardComplete.activeSelf));
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            special.OnClickOK();

            var book = Unit<EodUIAttendanceBook>("AttendanceBook");
            Assert.Equal(eStatePosition.AttendanceBookMode, EodStateManager.Get.GetNowState());
            var days = book.attendanceSlotTable.GetComponentsInChildren<EodUIAttendanceItemSlot>();
            Assert.Equal("출석부", book.labelTitleName.text);
            Assert.Equal(new[] { "1 x5 True", "2 x1,000 False", "3 x50 False" }, days.Select(d => d.labelIndex.text + " " + d.labelItemCount.text + " " + d.beforeRewardComplete.activeSelf));
            var board = book.continueAttendanceBoard;
            Assert.Equal(new[] { "1일", "1일 차 보상", "x500", "다음 보상: 2일 차", "x1,000" }, new[] { board.labelContinueAttendanceCount.text,
                board.currentRewardIcon.labelRewardCount.text, board.currentRewardIcon.labelReawrdItemCount.text, board.nextRewardIcon.labelRewardCount.text, board.nextRewardIcon.labelReawrdItemCount.text });
            Assert.True(board.currentRewardCompleteImage.activeSelf);
            book.OnClickRewardDesc(); // the rules of the rewards, over the book
            var rules = Unit<EodUIAttendanceDescriptionPopup>("AttendanceDescriptionPopup");
            Assert.True(rules.Visible);
            Assert.Same(book.transform, rules.transform.parent);
            Assert.Equal(eStatePosition.AttendanceDescriptionPopup, EodStateManager.Get.GetNowState());
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            rules.OnClickClose();
            Assert.Null(Unit<EodUIAttendanceDescriptionPopup>("AttendanceDescriptionPopup"));
            Assert.Equal(eStatePosition.AttendanceBookMode, EodStateManager.Get.GetNowState());
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            book.OnClickOK();
            Assert.Equal(eStatePosition.Lobby, EodStateManager.Get.GetNowState());

            // The server: the monthly and continuous rewards claimed today, the month's first day's essences (once) and the event's
            // gold in the post box.
            ulong auth = MyAuthenticationNumber();
            var records = Ask(Ev<OpenAttendanceRecordEvent>(OpenAttendanceRecord.ProtocolCode), r => r.authenticationNumber = auth).attendanceRecords;
            Assert.False(records.Single(r => r.attendanceType == (sbyte)eAttendanceType.Continue).isExistReward);
            Assert.False(records.Single(r => r.attendanceType == (sbyte)eAttendanceType.Monthly).isExistReward);
            var posts = Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => r.authenticationNumber = auth).posts.Where(p => p.textKey == PostDefine.AttendanceRewardTextKey);
            Assert.Single(posts, p => p.itemCode == 150000101 && p.amount == 5);
            Assert.Contains(posts, p => p.itemCode == 160001001 && p.amount == 1000);
        }

        // The lobby's guidebook: a new player's first opening shows its tooltip (the TooltipTutorialData row of the guidebook's
        // state), tapped away; its category of the GuideMainData table, chosen, shows its first GuideSubData entry. Opened again,
        // the tooltip, once seen, stays away.
        [Fact]
        public void TheGuidebookShowsACategorysFirstGuide()
        {
            entered = -1; // a new player, no tooltip seen
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickGuidebook();
            var tooltip = Unit<EodUIToolTip>("ToolTip");
            Assert.True(tooltip.Visible);
            Assert.Equal(eStatePosition.ToolTip, EodStateManager.Get.GetNowState());
            Assert.Equal(eStatePosition.Guidebook, tooltip.statePosition);
            Assert.Equal(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(17001), tooltip.labelToolTip.text);
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            tooltip.OnClickTooltip(); // its one step read
            Assert.False(tooltip.Visible);
            var guidebook = Unit<EodUIGuidebook>("Guidebook");
            Assert.Equal(eStatePosition.Guidebook, EodStateManager.Get.GetNowState());
            var category = guidebook.GetComponentsInChildren<EodUIGuideMainCatagorySlot>().Single();
            Assert.Equal("임무와 업적", category.labelCatagoryName.text);
            category.toggleMainCatagory.value = true;
            category.OnToggleCatagory();
            Assert.Equal(new[] { "일일 임무", "일일 임무는 매일 새로 시작되며, 달성하면 보상을 우편으로 받습니다." }, new[] { guidebook.labelSelectedGuideName.text, guidebook.labelSelectGuideDesc.text });
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            guidebook.OnClickClose();
            Assert.Equal(eStatePosition.Lobby, EodStateManager.Get.GetNowState());
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            Unit<EodUILobby>("Lobby").OnClickGuidebook();
            Assert.Equal(eStatePosition.Guidebook, EodStateManager.Get.GetNowState());
            Assert.False(tooltip.Visible);
        }
    }
}
