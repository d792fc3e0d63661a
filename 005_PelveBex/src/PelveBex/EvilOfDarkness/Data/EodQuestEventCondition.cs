/*
 * Quest event that runs through Waiting, Processing and Completed. While waiting, it refreshes the
 * quest window, asks the manager to check for conditions already met, and idles. Processing walks
 * the character to the quest unit's town position, then idles until the state changes. Completion
 * raises the notice flag and reports the event done. Calling ChangeState during processing does
 * not advance the state; it reserves Processing in the manager and cancels the quest.
 */
using System.Collections;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Data
{
    public class EodQuestEventCondition : EodQuestEvent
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
            EodQuestManager.Get.CheckAlreadyQuestCondition();

            while (this.questState == eQuestState.Waiting)
            {
                yield return null;
            }
        }

        protected override IEnumerator OnProcessing()
        {
            // If the state is already Completed when processing begins, the walk is skipped.
            if (this.questState == eQuestState.Completed)
            {
                yield break;
            }

            IEnumerator moveEnumerator = this.MoveCharacter(questUnitData.townPosition);

            // The move enumerator is stepped by hand and each value is re-yielded, so the walk
            // runs inside this coroutine and finishes before the idle loop begins.
            while (moveEnumerator.MoveNext())
            {
                yield return moveEnumerator.Current;
            }

            while (this.questState == eQuestState.Processing)
            {
                yield return null;
            }
        }

        protected override IEnumerator OnCompleted()
        {
            EodQuestManager.Get.ReserveNotice = true;
            EodQuestManager.Get.CompleteQuestEvent();

            yield return null;
        }
    }
}
