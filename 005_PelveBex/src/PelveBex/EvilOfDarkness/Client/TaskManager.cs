/*
 * Runs IEnumerator-based work inside a Unity coroutine. ParallelTaskController advances every
 * registered enumerator one step per frame, in turn. SequencialTaskController runs tasks one after
 * another, each to completion, at one step per frame. Each runner keeps a stack per task, so a
 * nested enumerator runs to its end before its parent resumes. WWW and YieldInstruction values are
 * yielded out of Run, and the completion callback fires after the last task. Task wraps either an
 * Action or an IEnumerator and records the real time between its Start and End calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.Client
{
    public sealed class ParallelTaskController
    {
        /// <summary>
        /// One stack per registered task; the top entry is the innermost enumerator still running.
        /// </summary>
        private List<Stack<IEnumerator>>    taskProcessUnits;
        private Queue<IEnumerator>          registeredTasks;

        private Action              callbackOnComplete;

        public float Progress       { private set; get; }
        public bool  IsDone         { private set; get; }

        public ParallelTaskController()
        {
            taskProcessUnits    = new List<Stack<IEnumerator>>();
            registeredTasks     = new Queue<IEnumerator>();
        }
        public ParallelTaskController(Action completeCallback)
            : this()
        {
            this.callbackOnComplete = completeCallback;
        }

        public void Add(IEnumerator task)
        {
            registeredTasks.Enqueue(task);
        }

        /// <summary>
        /// Each outer pass steps the top of every stack once, then yields null, so every task
        /// advances one step per frame. With no tasks the loop never runs: Progress becomes 1, with
        /// no division by zero, and the callback fires at once. With four flat tasks, the first to
        /// end sets Progress to (4 - 3) / 4 = 0.25.
        /// </summary>
        public IEnumerator Run()
        {
            int totalCount  = registeredTasks.Count;
            int leftCount   = totalCount;

            foreach (var enumerator in registeredTasks)
            {
                Stack<IEnumerator> taskStack = new Stack<IEnumerator>();
                taskStack.Push(enumerator);
                taskProcessUnits.Add(taskStack);
            }

            leftCount = registeredTasks.Count;
            while (taskProcessUnits.Count > 0)
            {
                for (int i = 0; i < taskProcessUnits.Count; i++)
                {
                    var taskStack = taskProcessUnits[i];
                    if (taskStack.Count == 0)
                        continue;

                    IEnumerator enumerator = taskStack.Peek();
                    // A finished enumerator is popped so its parent resumes on the next pass.
                    if (!enumerator.MoveNext())
                    {
                        leftCount--;
                        Progress = (totalCount - leftCount) / (float)totalCount;
                        taskStack.Pop();
                        continue;
                    }

                    object current = enumerator.Current;
                    // A null yield just waits for the next pass; other values that are not
                    // enumerators or engine yields are also ignored.
                    if (current == null)
                        continue;

                    // Yielding here suspends the whole Run, so every other task waits until this
                    // instruction completes.
                    if (current is WWW || current is YieldInstruction)
                        yield return current;
                    else if (current is IEnumerable)
                        taskStack.Push(((IEnumerable)current).GetEnumerator());
                    else if (current is IEnumerator)
                        taskStack.Push(current as IEnumerator);
                }

                // Empty stacks are removed only after the for loop, which keeps indices stable
                // during the pass.
                taskProcessUnits.RemoveAll(stack => stack.Count == 0);
                yield return null;
            }

            IsDone      = true;
            Progress    = 1.0f;

            if (callbackOnComplete != null)
                callbackOnComplete();
        }
    }

    public sealed class SequencialTaskController
    {
        private Queue<Task>     enumerators; // 실행 대기하는 작업. (작업 실행시 유지되지 않는다)
        private List<Task>      tasks;       // 실행 대기 상태를 포함해서 계속 유지되는 작업.

        private Action          callbackOnComplete;

        public float Progress   { private set; get; }
        public bool  IsDone { private set; get; }

        /// <summary>
        /// Write-only, so the callback can be set after construction.
        /// </summary>
        public Action CallbackOnComplete { set { callbackOnComplete = value; } }

        public SequencialTaskController()
        {
            this.enumerators    = new Queue<Task>();
            this.tasks          = new List<Task>();
        }
        public SequencialTaskController(Action completeCallback)
            : this()
        {
            this.callbackOnComplete = completeCallback;
        }

        public void ClearTask()
        {
            this.enumerators.Clear();
            this.tasks.Clear();
        }

        public void Add(IEnumerator enumerator)
        {
            Task task = new Task(enumerator);
            this.enumerators.Enqueue(task);
            this.tasks.Add(task);
        }
        public void Add(Action action)
        {
            Task task = new Task(action);
            this.enumerators.Enqueue(task);
            this.tasks.Add(task);
        }
        /// <summary>
        /// Progress is set before each task starts. With four tasks it reads 0, 0.25, 0.5 and 0.75,
        /// then 1 once all are done. An empty queue skips the loop, so no division happens.
        /// </summary>
        public IEnumerator Run()
        {
            int totalCount = this.enumerators.Count;
            while (this.enumerators.Count > 0)
            {
                this.Progress = (totalCount - this.enumerators.Count) / (float)totalCount;
                var taskEnumerator = this.enumerators.Dequeue();
                taskEnumerator.Start();

                Stack<IEnumerator> stack = new Stack<IEnumerator>();
                // An Action task has no enumerator, so the Task itself is pushed: its MoveNext
                // runs the action and returns false, and it is popped on the next step. An
                // enumerator task pushes the inner enumerator directly.
                stack.Push(taskEnumerator.enumerator == null ? taskEnumerator : taskEnumerator.enumerator);
                while (stack.Count > 0)
                {
                    IEnumerator enumerator = stack.Peek();
                    // Null entries come from the last else branch, where `as` turns a value that
                    // is not an enumerator, null included, into null.
                    if (enumerator == null)
                    {
                        stack.Pop();
                        continue;
                    }

                    if (!enumerator.MoveNext())
                    {
                        stack.Pop();
                    }
                    else if (enumerator.Current is WWW || enumerator.Current is YieldInstruction)
                    {
                        yield return enumerator.Current;
                    }
                    else if (enumerator.Current is IEnumerable)
                    {
                        stack.Push(((IEnumerable)enumerator.Current).GetEnumerator());
                    }
                    else if (enumerator.Current is IEnumerator)
                    {
                        // A returned enumerator runs on top of its parent, which resumes once the
                        // nested one finishes.
                        stack.Push(enumerator.Current as IEnumerator);
                    }
                    else
                    {
                        stack.Push(enumerator.Current as IEnumerator);
                    }

                    // Next frame...
                    yield return null;
                }

                // The execution time covers all the frames the task spent on the stack.
                taskEnumerator.End();
            }

            IsDone      = true;
            Progress    = 1.0f;

            if (callbackOnComplete != null)
                callbackOnComplete();

            yield return null;
        }

        public void Debug()
        {
            int index = 0;
            tasks.ForEach((task) =>
            {
                index++;
            });
        }
    }

    /// <summary>
    /// IEnumerator wrapper whose Current is the Task itself, not the wrapped enumerator's current
    /// value.
    /// </summary>
    public sealed class Task : IEnumerator
    {
        public  IEnumerator     enumerator;
        private Action          callback;
        private float           executionTime;
        private float           startTime;
        
        public Task(Action function)
        {
            this.callback = function;
        }
        public Task(IEnumerator enumerator)
        {
            this.enumerator = enumerator;
        }

        public float ExecutionTime {  get { return executionTime; } }

        /// <summary>
        /// realtimeSinceStartup is not affected by Time.timeScale, so ExecutionTime is wall-clock
        /// time.
        /// </summary>
        public void Start()
        {
            this.startTime = Time.realtimeSinceStartup;
        }
        public void End()
        {
            this.executionTime = Time.realtimeSinceStartup - this.startTime;
        }

        #region IEnumerator
        /// <summary>
        /// With no enumerator, each call runs the callback once and reports that it has finished.
        /// </summary>
        public bool MoveNext()
        {
            if(enumerator == null)
            {
                callback();
                return false;
            }

            return enumerator.MoveNext();
        }

        public void Reset()
        {
            if (enumerator != null)
                enumerator.Reset();
        }

        public object Current   { get { return this; } }
        #endregion
    }
}

public sealed class EodTaskManager : MonoBehaviour
{
    public static class GameObjectName
    {
        public const string Owner    = "TaskManager";
    }

    /// <summary>
    /// Returns the instance held by the game manager; nothing is searched or created here.
    /// </summary>
    public static EodTaskManager Get { get { return EodGameManager.Get.TaskManager; } }

    public EodTaskManager()
    {

    }
}
