/*
 * Quest event that guides the player to the goods shop. While waiting, it refreshes the quest
 * window and places a guide notice for the current screen. Processing, when it starts in the
 * lobby, opens the goods shop through the lobby UI and, one frame later, switches the shop to
 * equipment goods. Completion hides the notice and reports the event done. SetUIState is public
 * and can be called again for a new screen; it shows the notice only in the lobby.
 */
using System.Collections;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Data
{
    public class EodQuestEventGoodsPurchase : EodQuestEvent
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
            // Outside the lobby no shop is opened, and the step just waits for a state change.
            if (EodStateManager.Get.GetNowState() == eStatePosition.Lobby)
            {
                EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;

                if (lobbyUI != null)
                {
                    lobbyUI.OnClickGoodsShop();
                }

                // The goods type is set one frame after the lobby's shop click runs, not in the
                // same frame.
                yield return null;

                EodUIGoodsShop shopUI = EodUIManager.Get.GenerateUIUnit("GoodsShop", null) as EodUIGoodsShop;

                if (shopUI != null)
                {
                    shopUI.SetGoodsType(EodUIGoodsShop.eGoodsType.Equipment);
                }
            }

            while (this.questState == eQuestState.Processing)
            {
                yield return null;
            }
        }

        protected override IEnumerator OnCompleted()
        {
            // None matches no visible case in SetUIState, so this hides the notice.
            this.SetUIState(eStatePosition.None);

            EodQuestManager.Get.ReserveNotice = true;
            EodQuestManager.Get.CompleteQuestEvent();

            yield return null;
        }

        public override void SetUIState(eStatePosition statePosition)
        {
            // The as-cast yields null when the unit is not a guide notice, and then nothing
            // changes.
            EodUIQuestGuideNotice GuideNoticeUI = EodUIManager.Get.GenerateUIUnit("QuestGuideNotice", null) as EodUIQuestGuideNotice;

            if (GuideNoticeUI != null)
            {
                if (statePosition == eStatePosition.Lobby)
                {
                    GuideNoticeUI.SetVisible(true);
                    // The notice gets a fixed local position with an 85 by 85 size; the false flag
                    // is passed through unchanged.
                    GuideNoticeUI.SetEodUIQuestGuideNotice(new EodUIQuestGuideNotice.GuideNoticeUnit(new Vector3(-83, -252, 0.0f), new Vector2(85.0f, 85.0f)), false);
                }
                else
                {
                    GuideNoticeUI.SetVisible(false);
                }
            }
        }
    }
}
