using System.Linq;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Xunit;

namespace Game.Tests
{
    [Collection("PlayerLoop")]
    public class QuestTests : RunningClient
    {
        // A dialogue line read to its end (the typewriter's finish, wired in QuestMainWindow.prefab) and tapped on.
        void Tap(EodUIQuestDialogue dialogue)
        {
            Assert.True(RunUntil(() => !dialogue.writerEffect.isActive));
            dialogue.OnClickNextDialogue();
        }

        // The lobby's quest window shows the QuestData table's first quest; its go walks the hero to the blacksmith (the step's town
        // position, NPC_1), where its dialogue opens, accepted (CompleteQuest); its goal, an item enhanced from the inventory it
        // opens; its complete step's dialogue and reward window: the server posts the QuestTitleInfo reward and the window shows the
        // next quest, as does the lobby's quest atlas.
        [Fact]
        public void TheFirstQuestIsAcceptedMetAndCompletedAndTheNextStarts()
        {
            IntoTheLobby();
            EodUIQuestMainWindow main = null;
            Assert.True(RunUntil(() => (main = Unit<EodUIQuestMainWindow>("QuestMainWindow")) != null && main.titleQuestWindow.activeSelf));
            Assert.Equal(new[] { "대장장이의 부탁", "대장장이와 이야기하기" }, new[] { main.labelTitleName.text, main.labelDescription.text });

            UnityEngine.Time.captureFramerate = 10; // the walk's frames
            main.OnClickMainQuest();
            try { Assert.True(RunUntil(() => main.questDialogue.gameObject.activeSelf)); } finally { UnityEngine.Time.captureFramerate = 0; }
            Assert.True(EodPathManager.Get.GetWaypoint(EodWayPoint.eType.NPC_1).IsArrived(EodEntityManager.Get.MyEntity.Position));
            Assert.Equal(string.Format("[FFAE34FF][b]{0}[-][/b], 장비를 한 번 강화해 보게.", EodDataManager.Get.Nickname), main.questDialogue.labelDialogue.text);
            Tap(main.questDialogue);
            Assert.True(RunUntil(() => main.questAcceptWindow.gameObject.activeSelf));
            Assert.Equal("x500 골드", main.questAcceptWindow.firstRewardIcon.labelRewardCount.text);
            main.questAcceptWindow.OnClickAccept();
            Assert.True(RunUntil(() => main.labelDescription.text == "장비 강화하기"));

            // The goal: the quest opens the inventory, the starting weapon is enhanced one level.
            main.OnClickMainQuest();
            EodUIItemInventory inventory = null;
            Assert.True(RunUntil(() => (inventory = Unit<EodUIItemInventory>("ItemInventory")) != null && inventory.m_InvenItemSlotList.Count > 0)); // the weapon tab, on as the window starts
            inventory.m_InvenItemSlotList.Single().OnClickItem();
            inventory.m_InvenSelectItemInfo.OnClickEnchant();
            inventory.m_InvenSelectItemInfo.m_InvenItemUpgradePopup.OnClickItemUpgrade();
            Assert.True(RunUntil(() => main.labelDescription.text == "대장장이에게 보고하기"));
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.InvenWorkResultPopup)); // the enhancement's effect played
            for (int i = 0; i < 3 && EodStateManager.Get.GetNowState() != eStatePosition.Lobby; i++)
            {
                Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
                EodStateManager.Get.OutState();
                RunUntil(() => false, 2);
            }
            Assert.Equal(eStatePosition.Lobby, EodStateManager.Get.GetNowState());

            // The complete step: its dialogue, then the reward window; the next quest starts.
            main.OnClickMainQuest();
            Assert.True(RunUntil(() => main.questDialogue.gameObject.activeSelf));
            Tap(main.questDialogue);
            Assert.True(RunUntil(() => main.questCompleteWindow.gameObject.activeSelf && main.labelTitleName.text == "마을의 소문"));
            Assert.Equal("500", main.questCompleteWindow.firstRewardIcon.labelRewardCount.text); // gold: the amount alone
            main.questCompleteWindow.OnClickComplete();
            Assert.Equal("마을 사람과 이야기하기", main.labelDescription.text);

            // The lobby's quest atlas: act 1's first quest done, the second in progress and selected with its reward.
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            Unit<EodUILobby>("Lobby").OnClickQuestAtlas();
            var atlas = Unit<EodUIQuestAtlasWindow>("QuestAtlasWindow");
            var icons = atlas.actIconRoots[0].GetComponentsInChildren<EodUIQuestAtlasActIcon>(); // on the act's slots
            Assert.Equal(new[] { true, false, false }, icons.Select(i => i.spriteCompleteIcon.gameObject.activeSelf));
            Assert.Equal(new[] { false, true, false }, icons.Select(i => i.spriteCurrentProgressIcon.gameObject.activeSelf && i.toggle.value));
            Assert.Equal(new[] { "제1막", "마을의 소문", "1,000" }, new[] { atlas.labelActName.text, atlas.labelQuestName.text, atlas.firstRewardIcon.labelRewardCount.text });
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            atlas.OnClickClose();
            Assert.Equal(eStatePosition.Lobby, EodStateManager.Get.GetNowState());

            // The server: the last step, the reward in the post box.
            ulong auth = MyAuthenticationNumber();
            var last = Ask(Ev<GetLastCompletedQuestEvent>(GetLastCompletedQuest.ProtocolCode), r => { r.authenticationNumber = auth; r.characterId = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).CharacterID; }).quest;
            Assert.Equal(new[] { 1, 103 }, new[] { last.groupId, last.generalTypeCode });
            var post = Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => r.authenticationNumber = auth).posts.Single(p => p.textKey == PostDefine.QuestRewardTextKey);
            Assert.Equal(new[] { 160001001, 500 }, new[] { post.itemCode, post.amount });
        }

        // The lobby's story button opens the story window: the StoryActGroupInfo table's first act and its StoryCutscene story;
        // a story is seen after its stage, so before a new player's 1-1 is cleared its slot says so.
        [Fact]
        public void AStoryWaitsForItsStageToBeCleared()
        {
            entered = -1;
            IntoTheLobby();
            Unit<EodUILobby>("Lobby").OnClickStory();
            var window = Unit<EodUIStorySelectWindow>("StorySelectWindow");
            Assert.Equal(eStatePosition.StorySelectWindow, EodStateManager.Get.GetNowState());
            var act = window.m_actSelectSlotList.Single();
            Assert.Equal("제1막: 어둠의 시작", act.m_labelActTitle.text);
            Assert.True(act.m_selectIcon.activeSelf);
            var story = window.m_stageSelectSlotList.Single();
            Assert.Equal("대장간의 불빛", story.m_labelStageTitle.text);
            Assert.True(story.m_openState.activeSelf); // locked
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            story.OnClickStageSlot();
            Assert.Equal("1-1 스테이지 클리어 이후에 스토리를 볼 수 있습니다.", EodUISystemMessage.Get.messageLabel.text);
            EodUISystemMessage.Get.OnOK();
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            window.OnClickGoToBack();
            Assert.True(RunUntil(() => EodStateManager.Get.GetNowState() == eStatePosition.Lobby));
        }

        // A new player's stage 1-1 cleared as the developer's dungeon panel sets it (act 1, stage 1 played), then the story window's
        // story opened from its slot: its reward pop-up, whose progress button plays the story's talk.
        EodUIStoryDialogueWindow TheStoryAfterStageOneOne(out EodUIStageSelectSlot story)
        {
            entered = -1;
            IntoTheLobby();
            var cheat = Unit<EodUILobby>("Lobby").GetComponentInChildren<EodUICheatItemCreate>(true);
            cheat.OnClickCheatWindow();
            var panel = cheat.GetComponentInChildren<EodUICheatDungeon>(true);
            RunUntil(() => false, 2);
            panel.labelNormalAct.text = panel.labelNormalStageInAct.text = "1";
            panel.OnClickNormalDungeonCheat();
            Assert.True(RunUntil(() => EodDataManager.Get.GetCharacterInfo().StageNormalInfoData.farPlayedStageNumberInActNormal == 1 && !EodStateManager.Get.Delay));
            cheat.OnClickClose();
            Unit<EodUILobby>("Lobby").OnClickStory();
            var window = Unit<EodUIStorySelectWindow>("StorySelectWindow");
            story = window.m_stageSelectSlotList.Single();
            Assert.False(story.m_openState.activeSelf); // open
            Assert.True(RunUntil(() => !EodStateManager.Get.Delay));
            story.OnClickStageSlot();
            Assert.Equal("300", window.m_stageRewardInfoPopup.m_labelRewardPrice.text);
            window.OnClickStageRewardProgress();
            Assert.Equal(eStatePosition.StoryDialogueWindow, EodStateManager.Get.GetNowState());
            return Unit<EodUIStoryDialogueWindow>("StoryDialogueWindow");
        }

        // Once 1-1 is cleared the story plays its StoryDialogue talk, the blacksmith's line and then the player character's: the
        // first, left alone once typed, moves on by itself five seconds later (the typewriter's finish wired in
        // StoryDialogueWindow.prefab), the second is tapped on once typed; the tap after the last completes it (CompleteStory):
        // the server keeps the story and posts its StoryCutscene reward, the client says so and marks the story received.
        [Fact]
        public void AStoryIsPlayedOnceItsStageIsClearedAndCompleted()
        {
            var talk = TheStoryAfterStageOneOne(out var story);
            string first = "불이 꺼지지 않는 한, 이 마을은 버틸 수 있네.";
            Assert.Equal(new[] { "대장장이", first }, new[] { talk.m_labelCharacterName.text, talk.m_labelMainTalk.text });
            UnityEngine.Time.captureFramerate = 10; // a tenth of a second a frame
            try
            {
                RunUntil(() => false, 45);
                Assert.Equal(first, talk.m_labelMainTalk.text);
                RunUntil(() => false, 10);
            }
            finally { UnityEngine.Time.captureFramerate = 0; }
            Assert.Equal(new[] { EodDataManager.Get.GetCharacterInfo().Name, "어둠이 오기 전에 무기를 준비하겠습니다." }, new[] { talk.m_labelCharacterName.text, talk.m_labelMainTalk.text });
            talk.OnClickStoryNext(); // the talk's end
            talk.OnClickStoryNext();
            Assert.True(RunUntil(() => EodUISystemMessage.Get.messageLabel.text == "스토리 보상을 전부 획득했습니다."));
            Assert.True(story.m_receiptObject.activeSelf);

            ulong auth = MyAuthenticationNumber();
            var post = Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => r.authenticationNumber = auth).posts.Single(p => p.textKey == PostDefine.StoryRewardTextKey);
            Assert.Equal(new[] { 160001001, 300 }, new[] { post.itemCode, post.amount });
        }

        // The skip button before the talk's end warns that a skipped story gives no reward; its OK closes the talk and nothing is sent.
        [Fact]
        public void AStorySkippedBeforeItsEndIsNotCompleted()
        {
            var talk = TheStoryAfterStageOneOne(out var story);
            talk.OnClickSkip();
            Assert.Equal("스토리를 건너뛰면 보상을 받을 수 없습니다. 건너뛰시겠습니까?", EodUISystemMessage.Get.messageLabel.text);
            Answer();
            Assert.True(RunUntil(() => Unit<EodUIStoryDialogueWindow>("StoryDialogueWindow") == null));
            Assert.False(story.m_receiptObject.activeSelf);
            ulong auth = MyAuthenticationNumber();
            Assert.DoesNotContain(Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => r.authenticationNumber = auth).posts, p => p.textKey == PostDefine.StoryRewardTextKey);
        }

        // A new character's tutorial: the lobby's first entry shows the TutorialData table's talk, which the player's way in reads
        // through; its end sends CompleteTutorial, the server keeps the tutorial done and posts its reward, and the lobby goes on
        // to its quest.
        [Fact]
        public void ANewCharactersTutorialIsReadThroughAndCompleted()
        {
            entered = -1; // a new player
            IntoTheLobby();
            Assert.Equal(new[] { "어서 오세요! 이곳은 마을입니다.", "퀘스트를 따라가며 모험을 시작해 보세요." }, tutorialLines);
            Assert.True(EodTutorialManager.Get.CheckAllClearTutorial);
            Assert.Contains(1001, EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID).TutorialCompleteCodeList);
            Assert.True(RunUntil(() => Unit<EodUIQuestMainWindow>("QuestMainWindow") != null));

            ulong auth = MyAuthenticationNumber();
            Assert.True(Ask(Ev<GetPlayerDataEvent>(GetPlayerData.ProtocolCode), r => r.authenticationNumber = auth).player.isCompletedTutorial);
            Assert.Contains(Ask(Ev<GetPostsEvent>(GetPosts.ProtocolCode), r => r.authenticationNumber = auth).posts,
                p => p.textKey == PostDefine.TutorialRewardTextKey && p.itemCode == 160001001 && p.amount == 1000);
        }
    }
}
