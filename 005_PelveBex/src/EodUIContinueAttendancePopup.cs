/*
 * Popup that shows the continuous-attendance reward just earned and the next one. Making it
 * visible writes the title, description and button text from the text table.
 * SetEodUIContinueAttendancePopup then fills both reward icons, counts and labels from an
 * AttendanceRewardInfo. The next reward is the row at attendanceCount + 1, or row 1 when that row
 * is missing. OnClickOK closes the popup by leaving the current state.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIContinueAttendancePopup : EodUIBase
{
	public UILabel labelTitleName;
	public UILabel labelRewardDesc;
	public UILabel labelBtnOK;

	public UILabel labelCurrentRewardCount;
	public UILabel labelNextRewardCount;

	public UILabel labelCurrentItemCount;
	public UILabel labelNextItemCount;

	public UITexture textureCurrentRewardItemIcon;
	public UITexture textureNextRewardItemIcon;

	void Awake()
	{
	
	}

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public override  void SetVisible(bool visible)
	{
	    base.SetVisible(visible);

	    // The texts are reset only when the popup is shown.
	    if(true == visible)
	    {
	    	this.Initialize();
	    }
	    else
	    {
	    }
	}

	void Initialize()
	{
		this.InitializeText();
	}

	public void InitializeText()
	{
		// 누적 출석
		this.labelTitleName.text = string.Empty;
		this.labelRewardDesc.text = string.Empty;
		this.labelBtnOK.text = string.Empty;

		this.labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21198);
		this.labelRewardDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(181);
		this.labelBtnOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
	}

	public void SetEodUIContinueAttendancePopup( AttendanceRewardInfo attendanceInfo )
	{
		// A null info leaves the icons and counts unchanged.
		if(null != attendanceInfo)
		{
			this.SetRewardIcon( attendanceInfo );
		}

	}

	void SetRewardIcon( AttendanceRewardInfo attendanceInfo )
	{
		// Missing AttendanceData skips the current-reward widgets, but the next reward is still
		// looked up.
		if(null != attendanceInfo.AttendanceData)
		{
			Item dataItem = EodGameDatascriptManager.Get.ItemTable.GetData(attendanceInfo.AttendanceData.generalTypeCode);
			
			if(null != dataItem)
			{
				this.textureCurrentRewardItemIcon.mainTexture = EodUIBase.GetTexture(dataItem);
			}
			
			// Counts use thousands grouping, e.g. 1000 becomes x1,000 under en-US.
			this.labelCurrentItemCount.text = string.Format("x{0:#,##0}", attendanceInfo.AttendanceData.itemCount);
			this.labelCurrentRewardCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21199), attendanceInfo.AttendanceData.attendanceNum);
		}
		// Example: attendanceCount 3 reads index 4 of the same attendance type. Because of the
		// sbyte cast, a sum of 128 becomes -128.
		AttendanceReward nextReward = EodGameDatascriptManager.Get.AttendanceRewardTable.GetDataByTypeAndIndex(attendanceInfo.attendanceType, (sbyte)(attendanceInfo.attendanceCount +1));

		// With no row at the next index, the display wraps to the first reward. If that row is
		// missing too, the next-reward widgets keep their old values.
		if(null == nextReward)
		{
			nextReward = EodGameDatascriptManager.Get.AttendanceRewardTable.GetDataByTypeAndIndex(attendanceInfo.attendanceType, 1);
			
			if(null == nextReward)
			{
				return;
			}
			Item nextItemdata = EodGameDatascriptManager.Get.ItemTable.GetData(nextReward.generalTypeCode);
			if(null != nextItemdata)
			{
				this.textureNextRewardItemIcon.mainTexture = EodUIBase.GetTexture(nextItemdata);
			}

			this.labelNextItemCount.text = string.Format("x{0:#,##0}", nextReward.itemCount);
			this.labelNextRewardCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21200), nextReward.attendanceNum);
		}
		else
		{
			Item nextItemdata = EodGameDatascriptManager.Get.ItemTable.GetData(nextReward.generalTypeCode);
			if(null != nextItemdata)
			{
				this.textureNextRewardItemIcon.mainTexture = EodUIBase.GetTexture(nextItemdata);
			}

			this.labelNextItemCount.text = string.Format("x{0:#,##0}", nextReward.itemCount);
			this.labelNextRewardCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21200), nextReward.attendanceNum);
		}
	}

	public void OnClickOK()
	{
		EodStateManager.Get.OutState();
	}
}
