/*
 * Quest event that guides passive skill upgrading. While waiting, it refreshes the quest window
 * and places a guide notice. Processing, when it starts in the lobby, opens the skill inventory,
 * waits one frame, and then switches the skill window to its passive tab. Completion hides the
 * notice and reports the event done. The notice has one fixed placement for the lobby and another
 * for the skill window; any other screen hides it.
 */
using System.Collections;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Data
{
    public class EodQuestEventPassiveSkillUpgrade : EodQuestEvent
    {
        public override void ChangeState()
        {
            if (this.questState == eQuestState.Waiting)
            {
                this.questState = eQuestState.Processing;
            }
            else if (this.questState == eQuestState.Processing)
            {
                EodQuestManager.Get.reserveQuestState = eQuestState.Processing;
                EodQuestManager.Get.CancelQuest();
            }
        }

        protected override IEnumerator OnWaiting()
        {
            EodQuestManager.Get.UpdateQuestWindow();

            this.SetUIState(EodStateManager.Get.GetNowState());

            while (this.questState == eQuestState.Waiting)
            {
                yield return null;
            }
        }

        protected override IEnumerator OnProcessing()
        {
            // If the state is already Completed when processing begins, nothing is opened.
            if (this.questState == eQuestState.Completed)
            {
                yield break;
            }

            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            {
                EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

                if (lobbyUI != null)
                {
                    lobbyUI.OnClickSkillInventory();

                    // The skill window is fetched one frame after the lobby click, not in the same
                    // frame.
                    yield return null;

                    EodUISkill skillUI = EodUIManager.Get.GetUIUnit("Skill") as EodUISkill;

                    if (skillUI != null)
                    {
                        // The toggle value and the tab handler are both set here, so the toggle
                        // and the tab content switch to passive together.
                        skillUI.passiveToggle.value = true;
                        skillUI.OnClickPassiveSkillTab();
                    }
                }
            }

            while (this.questState == eQuestState.Processing)
            {
                yield return null;
            }
        }

        protected override IEnumerator OnCompleted()
        {
            // None reaches the hide branch of SetUIState.
            this.SetUIState(eStatePosition.None);

            EodQuestManager.Get.ReserveNotice = true;
            EodQuestManager.Get.CompleteQuestEvent();

            yield return null;
        }

        public override void SetUIState(eStatePosition statePosition)
        {
            // A null cast result leaves the notice unchanged on every screen.
            EodUIQuestGuideNotice GuideNoticeUI = EodUIManager.Get.GenerateUIUnit("QuestGuideNotice", null) as EodUIQuestGuideNotice;

            if (GuideNoticeUI != null)
            {
                if (statePosition == eStatePosition.Lobby)
                {
                    GuideNoticeUI.SetVisible(true);
                    GuideNoticeUI.SetEodUIQuestGuideNotice(new EodUIQuestGuideNotice.GuideNoticeUnit(new Vector3(78, -252, 0.0f), new Vector2(85.0f, 85.0f)), false);
                }
                else if (statePosition == eStatePosition.Skillwindow)
                {
                    GuideNoticeUI.SetVisible(true);
                    // In the skill window the notice uses a 165 by 48 size and the true flag,
                    // unlike the 85 by 85 lobby placement.
                    GuideNoticeUI.SetEodUIQuestGuideNotice(new EodUIQuestGuideNotice.GuideNoticeUnit(new Vector3(264, 213, 0.0f), new Vector2(165.0f, 48.0f)), true);
                }
                else
                {
                    GuideNoticeUI.SetVisible(false);
                }
            }
        }
    }
}
