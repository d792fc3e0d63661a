/*
 * Quest event that runs a dialogue step. Waiting refreshes the quest window and idles until
 * ChangeState moves it to Processing. Processing walks the character to the quest unit's town
 * position and, once the walk ends, asks the manager to update the quest dialogue. Completion
 * raises the notice flag, reserves Processing and reports the event done.
 */
using System.Collections;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Data
{
    public class EodQuestEventDialogue : EodQuestEvent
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

            while (this.questState == eQuestState.Waiting)
            {
                yield return null;
            }
        }

        protected override IEnumerator OnProcessing()
        {
            IEnumerator moveEnumerator = this.MoveCharacter(questUnitData.townPosition);

            while (moveEnumerator.MoveNext())
            {
                yield return moveEnumerator.Current;
            }

            // This runs only after the move enumerator is exhausted, so the dialogue starts when
            // the character arrives.
            EodQuestManager.Get.UpdateQuestDialouge();

            while (this.questState == eQuestState.Processing)
            {
                yield return null;
            }
        }

        protected override IEnumerator OnCompleted()
        {
            EodQuestManager.Get.ReserveNotice = true;
            // Processing is reserved in the manager before completion is reported.
            EodQuestManager.Get.reserveQuestState = eQuestState.Processing;
            EodQuestManager.Get.CompleteQuestEvent();

            yield return null;
        }
    }
}
