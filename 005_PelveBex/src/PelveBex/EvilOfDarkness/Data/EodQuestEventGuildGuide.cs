/*
 * Quest event that guides the player to the guild. While waiting, it refreshes the quest window
 * and places the guide notice for the current screen. Processing, when it starts in the lobby,
 * opens the guild through the lobby UI, then idles until the state changes. Completion hides the
 * notice and reports the event done. The notice is shown only in the lobby; every other screen
 * hides it.
 */
using System.Collections;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Data
{
    public class EodQuestEventGuildGuide : EodQuestEvent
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

            // Outside the lobby the guild is not opened, and the step only waits.
            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            {
                EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

                if (lobbyUI != null)
                {
                    lobbyUI.OnClickGuild();
                }
            }

            while (this.questState == eQuestState.Processing)
            {
                yield return null;
            }
        }

        protected override IEnumerator OnCompleted()
        {
            // None falls into the hide branch of SetUIState.
            this.SetUIState(eStatePosition.None);

            EodQuestManager.Get.ReserveNotice = true;
            EodQuestManager.Get.CompleteQuestEvent();

            yield return null;
        }

        public override void SetUIState(eStatePosition statePosition)
        {
            // A null cast result leaves the notice untouched.
            EodUIQuestGuideNotice GuideNoticeUI = EodUIManager.Get.GenerateUIUnit("QuestGuideNotice", null) as EodUIQuestGuideNotice;

            if (GuideNoticeUI != null)
            {
                if (statePosition == eStatePosition.Lobby)
                {
                    GuideNoticeUI.SetVisible(true);
                    // Same 85 by 85 size as the other lobby guides, at this event's own fixed
                    // position.
                    GuideNoticeUI.SetEodUIQuestGuideNotice(new EodUIQuestGuideNotice.GuideNoticeUnit(new Vector3(321, -252, 0.0f), new Vector2(85.0f, 85.0f)), false);
                }
                else
                {
                    GuideNoticeUI.SetVisible(false);
                }
            }
        }
    }
}
