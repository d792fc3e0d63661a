/*
 * Shows a special attendance event. When made visible, it writes the event period, fills each
 * serialized slot whose rounds value matches a group entry with up to two reward items, and sets
 * each slot's stamp state from the first entry of specialAttendanceInfo.attendanceRewards. If a
 * reward is pending, the slot for the current attendance count plays a stamp tween and then
 * switches to its completed mark. A message popup then scales in, holds for one second and scales
 * out. The two bool fields connect NGUI tween finish callbacks to these coroutines, and OnClickOK
 * leaves the state through EodStateManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIAttendanceSpecialEvent : EodUIBase
{
    /// <summary>
    /// One inspector-configured slot. rounds is the key matched against group entries and
    /// attendance counts, and the First/Second widgets show the two reward items of that round.
    /// </summary>
    [System.Serializable]
    public sealed class SpecialEventSlot
    {
        public int rounds;
        public UITexture textureIconFirst = null;
        public UITexture textureBackgroundFirst = null;
        public UILabel labelItemNameFirst = null;

        public UITexture textureIconSecond = null;
        public UITexture textureBackgroundSecond = null;
        public UILabel labelItemNameSecond = null;

        public GameObject currentRewardComplete = null;
        public GameObject stampTween = null;
        public GameObject beforeRewardComplete = null;
    }

    public UILabel labelEventDate = null;
    public GameObject messagePopup = null;

    /// <summary>
    /// Raised by the stamp tween's finish callback and reset by StartStamp after its wait.
    /// </summary>
    bool isTweenFisish = false;
    /// <summary>
    /// Raised by the popup tween each time it finishes, forward or reverse. StartMessagePopup
    /// resets it after each wait, so the same flag can serve both waits.
    /// </summary>
    bool isfinishMessagePopupTween = false;

    public List<SpecialEventSlot> slots = new List<SpecialEventSlot>();

    void Awake()
	{}

	void Start()
	{}

    public override void SetVisible(bool visible)
	{
	    base.SetVisible(visible);

	    // Only showing rebuilds the contents; hiding just defers to the base.
	    if(true == visible)
	    {
            Initialize();
        }
	}

	void Initialize()
    {
        this.InitializeText();
        // The popup is hidden before the slots are set, so it reappears only through
        // StartMessagePopup.
        this.messagePopup.SetActive(false);

        int eventGroupCode = EodDataManager.Get.specialAttendanceInfo.eventGroupCode;
        var groupData = EodGameDatascriptManager.Get.AttendanceEventTable.GetData(eventGroupCode);

        // Group entries with no slot of the same rounds are skipped, and slots with no matching
        // entry keep their previous widgets. If rounds values repeat, Find returns the first such
        // slot.
        foreach(var data in groupData.groupList)
        {
            var slot = slots.Find(target => target.rounds == data.rounds);
            if(slot != null)
            {
                this.SetSpecialEventSlot(slot, data);
            }
        }

        this.SetRewardState();
    }

    public void InitializeText()
    {
        int eventGroupCode = EodDataManager.Get.specialAttendanceInfo.eventGroupCode;
        var groupData = EodGameDatascriptManager.Get.AttendanceEventGroupTable.GetData(eventGroupCode);

        if(null != groupData)
        {
            // Both dates use a month/day custom format. The label stays unchanged when no group
            // row exists for the code.
            labelEventDate.text = string.Format("기간 : {0:MM월 dd일} ~ {1:MM월 dd일}", groupData.startDate, groupData.endDate);
        }
    }

    private void SetSpecialEventSlot(SpecialEventSlot slot, AttendanceEvent.Group data)
    {
	    // Each reward half is filled only when all three of its widgets are assigned, so a slot
	    // can show just one item.
	    if(null != slot.textureIconFirst && null != slot.textureBackgroundFirst && null != slot.labelItemNameFirst)
	    {
            EodUIBase.SetImage(data.rewardItemCode1, slot.textureIconFirst, slot.textureBackgroundFirst, null);

            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(data.rewardItemCode1);
            if(null != itemData)
            {
                // Lotto items show their localized name; any other type shows the reward count
                // with grouping, e.g. 2500 as x2,500 under en-US.
                if(itemData.equipType == eEquipType.Lotto)
                {
                    slot.labelItemNameFirst.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
                }
                else
                {
                    slot.labelItemNameFirst.text = string.Format("x{0:#,##0}", data.rewardItemCount1);
                }
            }
	    }	

	    if(null != slot.textureIconSecond && null != slot.textureBackgroundSecond && null != slot.labelItemNameSecond)
	    {
            EodUIBase.SetImage(data.rewardItemCode2, slot.textureIconSecond, slot.textureBackgroundSecond, null);

            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData(data.rewardItemCode2);
            if(null != itemData)
            {
                if(itemData.equipType == eEquipType.Lotto)
                {
                    slot.labelItemNameSecond.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
                }
                else
                {
                    slot.labelItemNameSecond.text = string.Format("x{0:#,##0}", data.rewardItemCount2);
                }
		    }
	    }		
    }

    private void SetRewardState()
    {
        // Only the first reward entry is read. With no entries, every slot keeps its current
        // marks.
        var itemInfo = EodDataManager.Get.specialAttendanceInfo.attendanceRewards.FirstOrDefault();
        if(itemInfo == null)
        {
            return;
        }

        foreach (var slot in slots)
        {
            slot.stampTween.SetActive(false);
            slot.beforeRewardComplete.SetActive(false);
            slot.currentRewardComplete.SetActive(false);

            // Example with attendanceCount 4: rounds 1 to 3 get the earlier-complete mark, round 4
            // stamps if a reward is pending and otherwise gets the earlier-complete mark, and
            // rounds 5 and up stay blank.
            if (itemInfo.attendanceCount > slot.rounds)
            {
                slot.beforeRewardComplete.SetActive(true);
            }
            else if (itemInfo.attendanceCount == slot.rounds)
            {
                if (itemInfo.isExistReward)
                {
                    this.StartCoroutine(this.StartStamp(slot));
                    // Cleared right away, before the stamp finishes, so showing the panel again
                    // while it plays does not start a second stamp.
                    itemInfo.isExistReward = false;
                }
                else
                {
                    slot.beforeRewardComplete.SetActive(true);
                }
            }
        }
    }

    IEnumerator StartStamp(SpecialEventSlot slot)
    {
        slot.stampTween.SetActive(true);

        var tween = slot.stampTween.GetComponent<TweenScale>();
        if (tween != null)
        {
            tween.onFinished.Clear();
            tween.onFinished.Add(new EventDelegate( () => { isTweenFisish = true; }) );

            tween.ResetToBeginning();
            tween.PlayForward();
        }

        while (false == isTweenFisish)
        {
            yield return null;
        }

        isTweenFisish = false;
        slot.stampTween.SetActive(false);
        slot.currentRewardComplete.SetActive(true);

        // The popup starts only after the stamp has finished and the completed mark is shown.
        this.StartCoroutine(this.StartMessagePopup());
    }

    IEnumerator StartMessagePopup()
    {
        var tween = this.messagePopup.GetComponent<TweenScale>();
        if(tween != null)
        {
            this.messagePopup.SetActive(true);
            tween.onFinished.Clear();
            tween.onFinished.Add(new EventDelegate( () => { isfinishMessagePopupTween = true; }) );

            tween.ResetToBeginning();
            tween.PlayForward();
        }        

        while (false == isfinishMessagePopupTween)
        {
            yield return null;
        }

        isfinishMessagePopupTween = false;

        // The popup stays fully shown for one second. The reverse run fires onFinished again,
        // which ends the second wait.
        yield return new WaitForSeconds(1f);

        tween.PlayReverse();

        while (false == isfinishMessagePopupTween)
        {
            yield return null;
        }
        isfinishMessagePopupTween = false;

        this.messagePopup.SetActive(false);
    }

    public void OnClickOK()
	{
	    // A press made with two or more simultaneous touches is ignored.
	    if(2 <= Input.touchCount)
	    {
            return;
        }

	    EodStateManager.Get.OutState();
	}
}
