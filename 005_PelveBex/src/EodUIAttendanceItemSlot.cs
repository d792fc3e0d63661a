/*
 * Fills one attendance-book slot from an AttendanceReward row with the day number, the reward icon
 * (plus a grade background for lotto items), the count or item name, and the stamp marks.
 * SetEodUIAttendanceItemSlot is the entry point, and nothing is drawn unless its reward is
 * non-null. It also stores the parent book, which receives the stamp coroutine through SetEvent
 * when this slot is the day just reached and a reward is pending. That coroutine waits until the
 * TweenScale finish callback sets isTweenFisish, then shows the completed mark and clears
 * isExistReward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIAttendanceItemSlot : MonoBehaviour
{
	public GameObject beforeRewardComplete;
	public GameObject currentRewardComplete;
	public GameObject StampTweenImage;

	public UILabel labelIndex;
	public UILabel labelItemCount;

	public UITexture textureItemIcon;
	public UITexture textureItemBackIcon;

	AttendanceReward attendanceData;
	EodUIAttendanceBook parent;

	/// <summary>
	/// Set by OnTweenFinishCallback and polled by StampTweenEvent, which resets it to false after
	/// its wait so the next stamp run starts from a cleared flag.
	/// </summary>
	bool isTweenFisish = false;

	void Awake()
	{
	
	}

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	void Initialize()
	{
	
	}

	void InitializeText()
	{
	
	}

	public void SetEodUIAttendanceItemSlot( EodUIAttendanceBook parent, AttendanceReward attendanceData, AttendanceRewardInfo attendanceInfo )
	{
		this.parent = parent;
		this.attendanceData = attendanceData;

		if(null != this.attendanceData)
		{
			this.SetItemImage();
			this.SetSlotIndex();
			this.SetItemCount();
			this.SetRewardMark( attendanceInfo );
		}
		else
		{
		}
	}

	void SetSlotIndex()
	{
		this.labelIndex.text = this.attendanceData.attendanceNum.ToString();
	}

	void SetItemCount()
	{
		// The "#,##0" pattern groups thousands, so under en-US a count of 1500 shows as x1,500;
		// this text is kept only when the count is above 1.
		this.labelItemCount.text = string.Format("x{0:#,##0}", this.attendanceData.itemCount);

		// For a count of 0 or 1 the item's localized name replaces the x-count text, but only when
		// the item row exists.
		if(1 >= this.attendanceData.itemCount)
		{
			Item dataItem = EodGameDatascriptManager.Get.ItemTable.GetData(this.attendanceData.generalTypeCode);
			
			if(null != dataItem)
			{
				this.labelItemCount.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(dataItem.nameTextKey);
			}
		}
	}

	void SetItemImage()
	{
		Item dataItem = EodGameDatascriptManager.Get.ItemTable.GetData(this.attendanceData.generalTypeCode);
		
		if(null != dataItem)
		{
			this.textureItemIcon.mainTexture = EodUIBase.GetTexture(dataItem);

			// Lotto items also get a grade-based background loaded from the GameData/Image/
			// resource folder; other types leave textureItemBackIcon as it was.
			if(dataItem.equipType == eEquipType.Lotto)
			{
				const string ResourcePath = "GameData/";
				const string ImagePath = "Image/";
				string lottoBackgroundName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetLottoBackgroundName(dataItem.grade);
				this.textureItemBackIcon.mainTexture = EodResourceManager.Get.LoadTexture(ResourcePath + ImagePath + lottoBackgroundName);
			}
		}
	}

	void SetRewardMark( AttendanceRewardInfo attendanceInfo )
	{
		// Example with attendanceCount 3: slot 5 hides both marks, slot 3 stamps if a reward is
		// pending (otherwise it takes the else branch), and slot 2 shows the earlier-complete
		// mark.
		if(this.attendanceData.attendanceNum > attendanceInfo.attendanceCount)
		{
			this.beforeRewardComplete.SetActive(false);
			this.currentRewardComplete.SetActive(false);
		}
		else if(this.attendanceData.attendanceNum == attendanceInfo.attendanceCount && attendanceInfo.isExistReward == true)
		{
			// The coroutine is handed to the parent rather than started here, so the marks keep
			// their current state until it runs.
			this.parent.SetEvent( StampTweenEvent( attendanceInfo ) );
		}
		else
		{
			this.beforeRewardComplete.SetActive(true);
			this.currentRewardComplete.SetActive(false);
		}
	}

	IEnumerator StampTweenEvent( AttendanceRewardInfo attendanceInfo )
	{
		// StampTweenImage needs a TweenScale, because only its onFinished callback sets
		// isTweenFisish, and that flag ends the wait below.
		TweenScale tween = this.StampTweenImage.GetComponent<TweenScale>();
		
		if(null != tween)
		{
			// Clearing first stops callbacks from earlier runs from stacking on the same tween.
			tween.onFinished.Clear();
			tween.onFinished.Add(new EventDelegate(OnTweenFinishCallback));
			
			tween.ResetToBeginning();
			tween.PlayForward();
		}

		this.beforeRewardComplete.SetActive(false);
		this.currentRewardComplete.SetActive(false);

		this.StampTweenImage.SetActive(true);

		while(false == isTweenFisish)
		yield return null;
		
		isTweenFisish = false;

		this.StampTweenImage.SetActive(false);
		this.currentRewardComplete.SetActive(true);
		// Cleared after the stamp, so a later SetRewardMark with the same info takes the else
		// branch and does not queue the stamp again.
		attendanceInfo.isExistReward = false;

	}

	void OnTweenFinishCallback()
	{
		this.isTweenFisish = true;
	}
}
