/*
 * Models a quest step as three coroutine phases, waiting, processing and completed, which
 * ExecuteQuestEvent runs in order. Each phase polls the protected questState field, which
 * ChangeState moves forward from outside, so a phase lasts until the state it waits on is left.
 * Each subclass gives one kind of step its own phases and reports back to EodQuestManager. The
 * shared MoveCharacter walks the player to a town waypoint and waits for the manager's arrival
 * flag. A dungeon-clear step leaves a flag that lets the next movement step skip its wait.
 */
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Data
{
    public class EodQuestEvent
    {
        /// <summary>
        /// Canceled is -1, so Waiting through Exception take the values 0 to 3.
        /// </summary>
        public enum eQuestState
        {
            Canceled = -1,
            Waiting,
            Processing,
            Completed,
            Exception,
        }

        protected QuestData.Unit questUnitData;
        protected eQuestState questState;

        public EodQuestEvent() { }

        protected virtual IEnumerator OnWaiting() { yield return null; }
        protected virtual IEnumerator OnProcessing() { yield return null; }
        protected virtual IEnumerator OnCompleted() { yield return null; }

        /// <summary>
        /// Must be called before ExecuteQuestEvent, since the phases read questUnitData.
        /// </summary>
        public virtual void Setup(QuestData.Unit questUnitData, eQuestState questState)
        {
            this.questUnitData = questUnitData;
            this.questState = questState;
        }

        /// <summary>
        /// Base cycle: Waiting goes to Processing and Processing to Completed; any other state
        /// (Completed, Canceled or Exception) goes back to Waiting.
        /// </summary>
        public virtual void ChangeState()
        {
            if (questState == eQuestState.Waiting)
                questState = eQuestState.Processing;

            else if (questState == eQuestState.Processing)
                questState = eQuestState.Completed;

            else
                questState = eQuestState.Waiting;
        }

        /// <summary>
        /// Sets the state directly, with no transition checks.
        /// </summary>
        public void ChangeState(eQuestState state)
        {
            questState = state;
        }

        public virtual void SetUIState(eStatePosition statePosition) { }

        /// <summary>
        /// Waits for one end of frame, then runs the three phases one after another and passes each
        /// yielded value up to the caller. Calling an iterator method runs none of its body, so
        /// each phase's code starts only when that phase is dequeued. All three phases run whatever
        /// questState is; a Canceled state only ends the loops that wait on one specific state.
        /// </summary>
        public IEnumerator ExecuteQuestEvent()
        {
            yield return new WaitForEndOfFrame();

            Queue<IEnumerator> tasks = new Queue<IEnumerator>();

            tasks.Enqueue(OnWaiting());
            tasks.Enqueue(OnProcessing());
            tasks.Enqueue(OnCompleted());

            while (tasks.Count > 0)
            {
                IEnumerator task = tasks.Dequeue();

                while (task.MoveNext())
                    yield return task.Current;
            }
        }

        protected IEnumerator MoveCharacter(EodWayPoint.eType position)
        {
            // Does nothing for the None waypoint or outside town mode.
            if (position == EodWayPoint.eType.None)
                yield break;

            if (EodSceneManager.Get.m_eInGameMode != TableEnum.eInGameMode.TOWN)
                yield break;

            EodTownNpcAIComponent pTownNpcAI = EodSceneManager.Get.CurrentScene.GetTownNpcAI(position);
            if (pTownNpcAI != null)
            {
                pTownNpcAI.SetQuestState(true);
            }

            EodSceneManager.Get.CurrentScene.GetMap().RemoveEctObjectAll();

            // Cleared before the move event is sent, so an earlier arrival cannot end this wait.
            EodQuestManager.Get.IsArrivedTarget = false;

            Client.Entity.ContentsGo entityEvent = Client.Entity.ContentsGo.Create();
            entityEvent.type = position;

            // With no local entity the event is not sent, and the loop below waits until arrival
            // is flagged or the step is Completed.
            if (EodEntityManager.Get.MyEntity != null)
                EodEntityManager.Get.MyEntity.SendEvent(entityEvent);

            // The arrival flag is set outside this class; a Completed state also ends the wait
            // early.
            while (!EodQuestManager.Get.IsArrivedTarget)
            {
                if (questState == EodQuestEvent.eQuestState.Completed)
                    yield break;

                yield return null;
            }
        }
    }

    public class EodQuestEventMovement : EodQuestEvent
    {
        public EodQuestEventMovement()
        {

        }

        /// <summary>
        /// Waiting moves to Processing. From Processing the step does not advance: it reserves
        /// Processing in the manager and cancels the quest. Other states are left as they are.
        /// </summary>
        public override void ChangeState()
        {
            if(questState == eQuestState.Waiting)
                questState = eQuestState.Processing;

            else if (questState == eQuestState.Processing)
            {
                EodQuestManager.Get.reserveQuestState = eQuestState.Processing;
                EodQuestManager.Get.CancelQuest();
            }
        }

        protected override IEnumerator OnWaiting()
        {
            EodQuestManager.Get.UpdateQuestWindow();

            // This flag is set when a dungeon-clear step completes. When it is set, it is consumed
            // here and the step moves straight to Processing without waiting for an outside
            // ChangeState.
            if (EodQuestManager.Get.ReserveDungeonClearPostMovement == true)
            {
                EodQuestManager.Get.ReserveDungeonClearPostMovement = false;
                ChangeState();
            }

            while (questState == eQuestState.Waiting)
                yield return null;
        }

        protected override IEnumerator OnProcessing()
        {
            IEnumerator moveEnumerator = MoveCharacter(questUnitData.townPosition);

            while (moveEnumerator.MoveNext())
                yield return moveEnumerator.Current;

            // The step marks itself Completed on arrival, so it does not wait for an outside state
            // change.
            questState = eQuestState.Completed;

            while (questState == eQuestState.Processing)
                yield return null;
        }

        /// <summary>
        /// Reports completion, then reserves Processing in the manager.
        /// </summary>
        protected override IEnumerator OnCompleted()
        {
            EodQuestManager.Get.CompleteQuestEvent();
            EodQuestManager.Get.reserveQuestState = eQuestState.Processing;
            yield return null;
        }
    }

    public class EodQuestEventAcceptQuest : EodQuestEvent
    {
        public EodQuestEventAcceptQuest()
        {

        }

        public override void ChangeState()
        {
            if (questState == eQuestState.Waiting)
                questState = eQuestState.Processing;

            else if (questState == eQuestState.Processing)
            {
                EodQuestManager.Get.reserveQuestState = eQuestState.Processing;
                EodQuestManager.Get.CancelQuest();
            }
        }

        protected override IEnumerator OnWaiting()
        {
            EodQuestManager.Get.UpdateQuestWindow();

            while (questState == eQuestState.Waiting)
                yield return null;
        }

        protected override IEnumerator OnProcessing()
        {
            IEnumerator moveEnumerator = MoveCharacter(questUnitData.townPosition);

            while (moveEnumerator.MoveNext())
                yield return moveEnumerator.Current;

            // The dialogue opens only after arrival. The step then stays in Processing until
            // ChangeState(eQuestState) moves it on, since the parameterless override cancels from
            // Processing instead of advancing.
            EodQuestManager.Get.UpdateQuestDialouge();

            while (questState == eQuestState.Processing)
                yield return null;
        }

        protected override IEnumerator OnCompleted()
        {
            EodQuestManager.Get.CompleteQuestEvent();
            EodQuestManager.Get.reserveQuestState = eQuestState.Processing;
            yield return null;
        }
    }

    public class EodQuestEventCompleteQuest : EodQuestEvent
    {
        public EodQuestEventCompleteQuest()
        {

        }

        public override void ChangeState()
        {
            if (questState == eQuestState.Waiting)
                questState = eQuestState.Processing;

            else if (questState == eQuestState.Processing)
            {
                EodQuestManager.Get.reserveQuestState = eQuestState.Processing;
                EodQuestManager.Get.CancelQuest();
            }
        }

        protected override IEnumerator OnWaiting()
        {
            EodQuestManager.Get.UpdateQuestWindow();

            while (questState == eQuestState.Waiting)
                yield return null;
        }

        protected override IEnumerator OnProcessing()
        {
            IEnumerator moveEnumerator = MoveCharacter(questUnitData.townPosition);

            while (moveEnumerator.MoveNext())
                yield return moveEnumerator.Current;

            EodQuestManager.Get.UpdateQuestDialouge();

            while (questState == eQuestState.Processing)
                yield return null;
        }

        protected override IEnumerator OnCompleted()
        {
            // Unlike the accept step, this one shows the completion window and does not reserve a
            // state in the manager.
            EodQuestManager.Get.UpdateQuestCompleteWindow();
            EodQuestManager.Get.CompleteQuestEvent();
            yield return null;
        }
    }

    public class EodQuestEventDungeonClear : EodQuestEvent
    {
        public EodQuestEventDungeonClear()
        {

        }

        public override void ChangeState()
        {
            if (questState == eQuestState.Waiting)
                questState = eQuestState.Processing;

            else if (questState == eQuestState.Processing)
            {
                EodQuestManager.Get.reserveQuestState = eQuestState.Processing;
                EodQuestManager.Get.CancelQuest();
            }
        }

        protected override IEnumerator OnWaiting()
        {
            EodQuestManager.Get.UpdateQuestWindow();

            while (questState == eQuestState.Waiting)
                yield return null;
        }

        protected override IEnumerator OnProcessing()
        {
            // A step that is already Completed skips the movement entirely.
            if (questState == eQuestState.Completed)
                yield break;

            IEnumerator moveEnumerator = MoveCharacter(questUnitData.townPosition);
            // Set before the first MoveNext; the iterator body has not run yet at this point, so
            // the flag is up before the move itself starts.
            EodQuestManager.Get.IsProcessDungeonClear = true;

            while (moveEnumerator.MoveNext())
                yield return moveEnumerator.Current;

            while (questState == eQuestState.Processing)
                yield return null;
        }

        protected override IEnumerator OnCompleted()
        {
            // The movement step's OnWaiting reads ReserveDungeonClearPostMovement and then skips
            // its wait.
            EodQuestManager.Get.ReserveNotice = true;
            EodQuestManager.Get.ReserveDungeonClearPostMovement = true;

            EodQuestManager.Get.CompleteQuestEvent();
            yield return null;
        }
    }
}
