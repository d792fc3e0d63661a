/*
 * Quest event that guides skill registration. While waiting, it refreshes the quest window and
 * places a guide notice. Processing, when it starts in the lobby, opens the skill inventory
 * without choosing a tab, then idles until the state changes. Completion hides the notice and
 * reports the event done. The notice has one fixed placement for the lobby and one for the skill
 * window; any other screen hides it.
 */
using System.Collections;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Data
{
    public class EodQuestEventSkillRegistration : EodQuestEvent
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
           
            // If current is Lobby
            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            {
                EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

                if (lobbyUI != null)
                {
                    // Only the skill inventory is opened here; the tab is left as the skill window
                    // sets it.
                    lobbyUI.OnClickSkillInventory();
                }
            }

            while (this.questState == eQuestState.Processing)
            {
                yield return null;
            }
        }

        protected override IEnumerator OnCompleted()
        {
            // None reaches the hide branch, so the notice is cleared before completion is
            // reported.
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
                    // In the skill window the notice uses a 165 by 48 size and the true flag, at a
                    // different x than the passive upgrade guide.
                    GuideNoticeUI.SetEodUIQuestGuideNotice(new EodUIQuestGuideNotice.GuideNoticeUnit(new Vector3(97, 213, 0.0f), new Vector2(165.0f, 48.0f)), true);
                }
                else
                {
                    GuideNoticeUI.SetVisible(false);
                }
            }
        }
    }
}
