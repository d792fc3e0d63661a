/*
 * Shows the attendance book: when made visible it hides the message popup, fills labels from the
 * text table and reads the player's attendance reward list from EodDataManager. The first Monthly
 * or HotTime entry becomes a grid of reward slots, one per row of the reward table for that type,
 * and a Continue entry is handed to the continue-attendance board after sending the
 * continue-reward network event when a reward is waiting. Coroutines passed to SetEvent are queued
 * and run one after another, after which the message popup scales in, stays a second and scales
 * out. OK and the description button change UI states through the state manager.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;

public sealed class EodUIAttendanceBook : EodUIBase
{
    /// <summary>
    /// Popup scaled in and out by its TweenScale once the queued tasks finish; inactive otherwise.
    /// </summary>
    public GameObject messagePopup;

    public EodUIContinueAttendance continueAttendanceBoard;

    public UIGrid attendanceSlotTable;

    /// <summary>
    /// Slots made by CreateAttendanceSlot; destroyed and rebuilt each time it makes a grid.
    /// </summary>
    private List<EodUIAttendanceItemSlot> attendanceSlots = new List<EodUIAttendanceItemSlot>();
    /// <summary>
    /// Coroutines added by SetEvent; Run drains them in order.
    /// </summary>
    private Queue<IEnumerator> tasks = new Queue<IEnumerator>();

    /// <summary>
    /// Set by the tween's onFinished callback and cleared by Run after each wait, so each tween
    /// direction is awaited separately.
    /// </summary>
    private bool isfinishMessagePopupTween = false;

    #region Label
    public UILabel labelTitleName;
    public UILabel labelAttendanceTip;
    public UILabel labelBtnOK;
    public UILabel labelAttendanceRewardDesc;
    public UILabel labelMessagePopup;
    #endregion

    //=========================================================

    void Awake()
    {
    }

    void Start()
    {
    }

    //=========================================================

    void Update()
    {
    }

    //=========================================================

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            Initialize();
        }
    }

    void Initialize()
    {
        // Hidden before setup, so the popup only appears when Run reaches its end.
        messagePopup.SetActive(false);
        InitializeText();
        SetAttendanceInfo();
    }

    public void InitializeText()
    {
        labelAttendanceTip.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(16);
        labelAttendanceRewardDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(17);
        labelBtnOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
        labelMessagePopup.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(260);
    }

    //=========================================================

    private void SetAttendanceInfo()
    {
        List<AttendanceRewardInfo> attendanceList = EodDataManager.Get.attendanceInfo.attendanceRewards;

        if (attendanceList != null)
        {
            // Find returns the first match or null, so only one Monthly or HotTime entry becomes
            // slots even if the list has several.
            AttendanceRewardInfo attendanceReward = attendanceList.Find(
                (AttendanceRewardInfo target) =>
                {
                    return target.attendanceType == eAttendanceType.Monthly || target.attendanceType == eAttendanceType.HotTime;
                });

            if (attendanceReward != null)
            {
                CreateAttendanceSlot(attendanceReward);
            }

            AttendanceRewardInfo continueAttendance = attendanceList.Find((AttendanceRewardInfo target) =>
            {
                return target.attendanceType == eAttendanceType.Continue;
            });

            if (continueAttendance != null)
            {
                // The event is sent before the board gets its data; the board receives the entry
                // whether or not a reward is waiting.
                if (continueAttendance.isExistReward == true)
                {
                    continueAttendanceBoard.SendNetworkEventGetAttendanceContinueReward();
                }

                continueAttendanceBoard.SetEodUIContinueAttendance(this, continueAttendance);
            }
        }

        // Run starts only if SetEvent queued something by this point; with an empty queue the
        // popup does not play.
        if (tasks.Count > 0)
        {
            StartCoroutine(Run());
        }
    }

    /// <summary>
    /// Tasks queued before the check in SetAttendanceInfo, or while Run is still looping, are the
    /// ones this class runs.
    /// </summary>
    public void SetEvent(IEnumerator enumerator)
    {
        tasks.Enqueue(enumerator);
    }

    /// <summary>
    /// Steps each queued enumerator by hand and yields each of its values, so a task's own waits
    /// apply to Run; one frame is skipped between tasks.
    /// </summary>
    private IEnumerator Run()
    {
        while (tasks.Count > 0)
        {
            IEnumerator task = tasks.Dequeue();

            while (task.MoveNext())
            {
                yield return task.Current;
            }

            yield return null;
        }
        
        // Without a TweenScale on the popup the coroutine ends here and the popup stays hidden.
        TweenScale tween = messagePopup.GetComponent<TweenScale>();

        if (tween != null)
        {
            messagePopup.SetActive(true);

            // Clearing onFinished first keeps a single callback even when Run plays more than
            // once.
            tween.onFinished.Clear();
            tween.onFinished.Add(new EventDelegate(new EventDelegate.Callback(OnFinishTweenCallback)));
            // Restarting from the beginning makes each run play the full scale-in.
            tween.ResetToBeginning();
            tween.PlayForward();
            while (this.isfinishMessagePopupTween == false)
            {
                yield return null;
            }

            // Cleared before the reverse play so the next loop waits for the reverse to finish
            // instead of passing at once.
            this.isfinishMessagePopupTween = false;

            // Timing: scale-in plays to its end, then a 1 second pause, then the reverse plays
            // back, then the popup is hidden.
            yield return new WaitForSeconds(1f);

            tween.PlayReverse();
            while (this.isfinishMessagePopupTween == false)
            {
                yield return null;
            }

            this.isfinishMessagePopupTween = false;

            messagePopup.SetActive(false);
        }
    }

    private void OnFinishTweenCallback()
    {
        this.isfinishMessagePopupTween = true;
    }

    private void CreateAttendanceSlot(AttendanceRewardInfo attendanceInfo)
    {
        // Continue, Disable, NoRewards and -1 make no slots and keep the existing ones; any other
        // type clears and rebuilds the grid.
        if (attendanceInfo.attendanceType == eAttendanceType.Continue
            || attendanceInfo.attendanceType == eAttendanceType.Disable
            || attendanceInfo.attendanceType == eAttendanceType.NoRewards
            || (int)attendanceInfo.attendanceType == -1)
        {
            return;
        }

        foreach (EodUIAttendanceItemSlot element in attendanceSlots)
        {
            // DestroyImmediate removes old slots at once, so they are gone before new ones join
            // the same grid.
            UnityEngine.Object.DestroyImmediate(element.gameObject);
        }

        attendanceSlots.Clear();

        // Title text is set only for Monthly and HotTime; another type keeps the previous title.
        switch(attendanceInfo.attendanceType)
        {
            case eAttendanceType.Monthly :
                {
                    labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21018);
                }
                break;
            case eAttendanceType.HotTime :
                {
                    labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21195);
                }
                break;
        }

        List<AttendanceReward> attendanceRewardTable = EodGameDatascriptManager.Get.AttendanceRewardTable.GetDatasByAttendaceType(attendanceInfo.attendanceType);
        // Missing table rows or a missing prefab stop after the old slots are cleared, leaving the
        // grid empty.
        if (attendanceRewardTable == null)
        {
            EodSystem.Warning("[EodUIAttendanceBook : CreateAttendanceSlot] cannot get attendanceType " + attendanceInfo.attendanceType);

            return;
        }

        GameObject subUI = EodUIManager.Get.CreateSubUI("AttendanceItemSlot");

        if (subUI == null)
        {
            EodSystem.Error("[EodUIAttendanceBook.CreateAttendanceSlot] 'SubUI AttendanceItemSlot' prefab is not loaded, cannot get component");

            return;
        }

        foreach (AttendanceReward attendanceReward in attendanceRewardTable)
        {
            // One slot per reward row, each given this book, its row and the player's attendance
            // entry; a null AddChild result is skipped.
            GameObject obj = NGUITools.AddChild(attendanceSlotTable.gameObject, subUI);

            if (obj != null)
            {
                EodUIAttendanceItemSlot slot = obj.GetComponent<EodUIAttendanceItemSlot>();
                slot.SetEodUIAttendanceItemSlot(this,attendanceReward, attendanceInfo);
                attendanceSlots.Add(slot);
            }
        }

        // Asks the grid to lay out its new children on its next update.
        attendanceSlotTable.repositionNow = true;
    }

    //=========================================================

    public void OnClickOK()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }

    public void OnClickRewardDesc()
    {
        if (UnityEngine.Input.touchCount > 1)
        {
            return;
        }

        // The "as" cast yields null for a unit of another type, in which case nothing is shown and
        // the state is unchanged.
        EodUIAttendanceDescriptionPopup desc = EodUIManager.Get.GenerateUIUnit("AttendanceDescriptionPopup", transform) as EodUIAttendanceDescriptionPopup;

        if (desc != null)
        {
            desc.SetVisible(true);
            EodStateManager.Get.InState(eStatePosition.AttendanceDescriptionPopup);
        }
        else
        {
        }
    }

    public void AttendanceBookModeBack()
    {
        // Hides the book without a state change; showing it again reruns Initialize.
        SetVisible(false);
    }
}
