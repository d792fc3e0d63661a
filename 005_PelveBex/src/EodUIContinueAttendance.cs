/*
 * Drives the continuous-attendance panel of the attendance book. SetEodUIContinueAttendance sets
 * the heading, the running count, the reward just earned and the next reward. It then either hands
 * a stamp coroutine to the parent book or shows the completed mark at once. The next reward is the
 * table row at attendanceCount + 1 for the same attendance type, falling back to row 1 when that
 * row does not exist. The network methods send a GET_ATTENDANCE_CONTINUE_REWARD request through
 * EodNetworkManager, fill it from the stored auto-login account and the selected character, and
 * remove the waiting UI on completion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Protocol.Game.GetAttendanceContinueReward;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIContinueAttendance : MonoBehaviour
{
	/// <summary>
	/// Widget group for one reward; currentRewardIcon and nextRewardIcon share this layout.
	/// </summary>
	[System.Serializable]
	public sealed class RewardIcon
	{
		public UILabel labelRewardCount;
		public UILabel labelReawrdItemCount;

		public UITexture textureRewardIcon;
		public UITexture textureRewardIconBack;
	}

	public RewardIcon currentRewardIcon;
	public RewardIcon nextRewardIcon;

	public GameObject currentRewardCompleteImage;
	public GameObject stampTweenImage;
	
	public UILabel labelContinueAttendance;
	public UILabel labelContinueAttendanceCount;


	AttendanceRewardInfo attendanceInfo;
	EodUIAttendanceBook parent;

	/// <summary>
	/// Set by OnTweenFinishCallback and reset by StampTweenEvent after its wait.
	/// </summary>
	bool isTweenFisish = false;

	GetAttendanceContinueRewardEvent getAttendanceContinueRewardEvent;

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
		this.InitializeText();
	}

	public void InitializeText()
	{
		// 누적 출석
		this.labelContinueAttendance.text = string.Empty;
		this.labelContinueAttendance.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21196);
	}

	public void SetEodUIContinueAttendance( EodUIAttendanceBook parent, AttendanceRewardInfo attendanceInfo )
	{
		// Initialize runs before the null check, so the heading text is set even when
		// attendanceInfo is null.
		this.Initialize();

		this.parent = parent;
		this.attendanceInfo = attendanceInfo;

		if(null != this.attendanceInfo)
		{
			this.SetContinueAttendanceCount();

			this.SetRewardItem();

			// A pending reward plays the stamp through the parent's SetEvent; otherwise the
			// completed mark is shown without animation.
			if(true == attendanceInfo.isExistReward)
			{
				this.parent.SetEvent( StampTweenEvent() );
			}
			else
			{
				this.stampTweenImage.SetActive(false);
				this.currentRewardCompleteImage.SetActive(true);
			}
		}
		else
		{
		}

	}

	IEnumerator StampTweenEvent()
	{
		// Cleared before the tween starts, so setting up again with the same info shows the
		// completed mark directly.
		this.attendanceInfo.isExistReward = false;

		TweenScale tween = this.stampTweenImage.GetComponent<TweenScale>();
		
		// The images switch here only when a TweenScale exists, and its onFinished callback is
		// what ends the wait below.
		if(null != tween)
		{
			this.currentRewardCompleteImage.SetActive(false);
			this.stampTweenImage.SetActive(true);

			tween.onFinished.Clear();
			tween.onFinished.Add(new EventDelegate(OnTweenFinishCallback));
			
			tween.ResetToBeginning();
			tween.PlayForward();
		}
		
		while(false == isTweenFisish)
			yield return null;
		
		isTweenFisish = false;

		this.stampTweenImage.SetActive(false);
		this.currentRewardCompleteImage.SetActive(true);
	}

	void OnTweenFinishCallback()
	{
		this.isTweenFisish = true;
	}

	void SetContinueAttendanceCount()
	{
		this.labelContinueAttendanceCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21197), this.attendanceInfo.attendanceCount);
	}

	void SetRewardItem()
	{
		// With no AttendanceData the current-reward widgets keep their previous contents, but the
		// next reward is still filled.
		if(null != this.attendanceInfo.AttendanceData)
		{
			Item dataItem = EodGameDatascriptManager.Get.ItemTable.GetData(this.attendanceInfo.AttendanceData.generalTypeCode);
			
			if(null != dataItem)
			{
				this.currentRewardIcon.textureRewardIcon.mainTexture = EodUIBase.GetTexture(dataItem);
			}
			
			this.currentRewardIcon.labelReawrdItemCount.text = string.Format("x{0:#,##0}", this.attendanceInfo.AttendanceData.itemCount);
			this.currentRewardIcon.labelRewardCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21199), this.attendanceInfo.AttendanceData.attendanceNum);
		}
		// Example: attendanceCount 7 looks up index 8, and if the table has no index 8 the display
		// wraps to index 1. The sum is cast to sbyte, so a sum of 128 becomes -128.
		AttendanceReward nextReward = EodGameDatascriptManager.Get.AttendanceRewardTable.GetDataByTypeAndIndex(this.attendanceInfo.attendanceType, (sbyte)(this.attendanceInfo.attendanceCount +1));
		
		if(null == nextReward)
		{
			nextReward = EodGameDatascriptManager.Get.AttendanceRewardTable.GetDataByTypeAndIndex(this.attendanceInfo.attendanceType, 1);
			
			if(null == nextReward)
			{
				// If neither row exists, the next-reward widgets keep their previous contents.
				return;
			}
			Item nextItemdata = EodGameDatascriptManager.Get.ItemTable.GetData(nextReward.generalTypeCode);
			if(null != nextItemdata)
			{
				this.nextRewardIcon.textureRewardIcon.mainTexture = EodUIBase.GetTexture(nextItemdata);
			}
			
			this.nextRewardIcon.labelReawrdItemCount.text = string.Format("x{0:#,##0}", nextReward.itemCount);
			this.nextRewardIcon.labelRewardCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21200), nextReward.attendanceNum);
		}
		else
		{
			Item nextItemdata = EodGameDatascriptManager.Get.ItemTable.GetData(nextReward.generalTypeCode);
			if(null != nextItemdata)
			{
				this.nextRewardIcon.textureRewardIcon.mainTexture = EodUIBase.GetTexture(nextItemdata);
			}
			
			this.nextRewardIcon.labelReawrdItemCount.text = string.Format("x{0:#,##0}", nextReward.itemCount);
			this.nextRewardIcon.labelRewardCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21200), nextReward.attendanceNum);
		}

	}

	public void SendNetworkEventGetAttendanceContinueReward()
	{
		// The waiting UI stays until OnCompleteGetAttendanceContinueReward removes it.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		this.getAttendanceContinueRewardEvent = EodNetworkManager.Get.GetEventHandlerTest<GetAttendanceContinueRewardEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.GET_ATTENDANCE_CONTINUE_REWARD);
		// Both handlers are assigned before Transfer, so the request gets filled and the reply
		// comes back to this panel.
		this.getAttendanceContinueRewardEvent.OnTransfer = this.OnTransferGetAttendanceContinueReward;
		this.getAttendanceContinueRewardEvent.OnComplete = this.OnCompleteGetAttendanceContinueReward;
		
		this.getAttendanceContinueRewardEvent.Transfer();
	}
	
	void OnTransferGetAttendanceContinueReward(PelveBex.EvilOfDarkness.Protocol.Game.GetAttendanceContinueReward.Request request)
	{
		CAutoLoginAccount RegAccount = new CAutoLoginAccount();
		// The request is filled only when the auto-login account loads. ulong.Parse throws if the
		// stored number is not a valid unsigned integer.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, RegAccount, eClass.None))
		{
			request.authenticationNumber = ulong.Parse(RegAccount.strAutoLoginNumber);
			
			PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);			
			
			if(null != characterInfo)
			{
				// characterId keeps whatever value the request had when no character matches
				// SelectCharacterID.
				request.characterId = characterInfo.CharacterID;
			}
		}
		else
		{
		}
	}
	
	void OnCompleteGetAttendanceContinueReward(int result, PelveBex.EvilOfDarkness.Protocol.Game.GetAttendanceContinueReward.Response response)
	{
		// Removed first, so the waiting UI goes away for every result code.
		EodUIManager.Get.RemoveWaitingUI();
		
		switch(result)
		{
		case 0:	// 성공
		{
			if(null != response)
			{
				
			}
			else
			{
				
			}
		}
			break;
		default:
			{
				// Non-zero result codes are checked with Result.Common.IsValid.
				if(!PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
				{
					
				}
			}
			break;
		}
	}
}
