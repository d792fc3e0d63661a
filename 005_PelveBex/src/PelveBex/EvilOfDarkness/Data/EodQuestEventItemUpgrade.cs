/*
 * Quest event that guides item upgrading. While waiting, it refreshes the quest window and places
 * a guide notice. Processing, when it starts in the lobby, opens the item inventory. Completion
 * hides the notice and reports the event done. In the lobby the notice sits at a fixed spot. On
 * the item info screen the UI manager runs a coroutine that, at the end of the frame, places the
 * notice relative to the selected item info panel. Any other screen hides the notice.
 */
using System.Collections;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Data
{
    public class EodQuestEventItemUpgrade : EodQuestEvent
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
            // If the state is already Completed when processing begins, the inventory is not
            // opened.
            if (this.questState == eQuestState.Completed)
            {
                yield break;
            }

            // Outside the lobby nothing is opened and the step only waits for a state change.
            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            {
                EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

                if (lobbyUI != null)
                {
                    lobbyUI.OnClickItemInventory();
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
            // A null cast result skips every branch, including the deferred placement.
            EodUIQuestGuideNotice GuideNoticeUI = EodUIManager.Get.GenerateUIUnit("QuestGuideNotice", null) as EodUIQuestGuideNotice;

            if (GuideNoticeUI != null)
            {
                if (statePosition == eStatePosition.Lobby)
                {
                    GuideNoticeUI.SetVisible(true);
                    GuideNoticeUI.SetEodUIQuestGuideNotice(new EodUIQuestGuideNotice.GuideNoticeUnit(new Vector3(-2, -252, 0.0f), new Vector2(85.0f, 85.0f)), false);
                }
                else if (statePosition == eStatePosition.SelectItemInfo)
                {
                    // The placement happens at the end of the frame, through the coroutine,
                    // instead of during this call.
                    EodUIManager.Get.ReplaceCoroutine(EndFrameProcess());
                }
                else
                {
                    GuideNoticeUI.SetVisible(false);
                }
            }
        }

        private IEnumerator EndFrameProcess()
        {
            yield return new WaitForEndOfFrame();

            EodUIQuestGuideNotice GuideNoticeUI = EodUIManager.Get.GenerateUIUnit("QuestGuideNotice", null) as EodUIQuestGuideNotice;

            // The notice is made visible before the inventory check, so it shows at its earlier
            // placement when no item info panel is found.
            GuideNoticeUI.SetVisible(true);

            EodUIItemInventory invenUI = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;

            if (invenUI != null && invenUI.m_InvenSelectItemInfo != null)
            {
                float invenPositionX = invenUI.m_InvenSelectItemInfo.transform.localPosition.x;
                // The x follows the item info panel: a panel at local x 100 gives x -91, with y
                // fixed at -134, a 118 by 50 size and the true flag.
                GuideNoticeUI.SetEodUIQuestGuideNotice(new EodUIQuestGuideNotice.GuideNoticeUnit(new Vector3(-191 + invenPositionX, -134.0f, 0.0f), new Vector2(118.0f, 50.0f)), true);
            }
        }
    }
}
