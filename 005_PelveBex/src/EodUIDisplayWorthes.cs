/*
 * Shows the selected character's currencies on the HUD with tweened counters. It also shows a
 * mailbox notice mark, and the admission ticket count against a level-based cap. SetVisible(true)
 * runs Initialize: it shows the ruby root only in SanctumMain mode, sets every counter, and
 * refreshes the mark. UpdateGoodsTween later animates each counter from its shown value to the new
 * count. Below the cap, a coroutine counts down to the next ticket, once a second. On reaching
 * zero it grants tickets, then either stops at the cap or starts the next countdown.
 * ticketEnumerator holds the newest countdown so it can be stopped.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using PelveBex;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIDisplayWorthes : EodUIBase
{
	public GameObject mailboxNoticeMark;

	public GameObject rubyDisplayRoot;

	public TweenLabelCounter labelRiftStone;
	public TweenLabelCounter labelGamePlayMoney;
	public TweenLabelCounter labelGameCashMoney;
	public TweenLabelCounter labelFriendshipPoint;
	public TweenLabelCounter labelRuby;

	public UILabel labelAdmissionTicket;
	public UILabel labelAdmissionRechargeTime;

	/// <summary>
	/// Newest countdown coroutine; it is replaced each time a countdown restarts itself.
	/// </summary>
	IEnumerator ticketEnumerator = null;
	private bool chattingState = false;

	void Start()
	{
	}

	public override void SetVisible( bool Visible )
	{
		base.SetVisible( Visible );

		if( Visible )
		{
			Initialize();
		}
		else
		{
		}
	}

	private void Initialize()
	{
		SetVisibleRuby( eInGameMode.SanctumMain == EodSceneManager.Get.m_eInGameMode);

		InitGoodsTween();
		UpdateNoticeMark();
	}
	/// <summary>
	/// Value is set before the tween, so from and to are equal and the counters show the current
	/// amounts with no count-up.
	/// </summary>
	private void InitGoodsTween()
    {
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if( null != characterInfo )
        {
			labelRiftStone.Value = characterInfo.GetWorthesItemCount(eEquipType.RiftKeystone);
			UpdateLabelCounterTween(labelRiftStone, labelRiftStone.Value);
			labelGamePlayMoney.Value = characterInfo.GetWorthesItemCount(eEquipType.Gold);
			UpdateLabelCounterTween(labelGamePlayMoney, labelGamePlayMoney.Value);
			labelFriendshipPoint.Value = characterInfo.GetWorthesItemCount(eEquipType.FRIENDSHIP_POINT);
			UpdateLabelCounterTween(labelFriendshipPoint, labelFriendshipPoint.Value);
			labelGameCashMoney.Value = characterInfo.GetWorthesItemCount(eEquipType.Gem);
			UpdateLabelCounterTween(labelGameCashMoney, labelGameCashMoney.Value);
			labelRuby.Value = characterInfo.GetWorthesItemCount(eEquipType.Ruby);
			UpdateLabelCounterTween(labelRuby, labelRuby.Value);
			UpdateAdmissionTicketCounter();
		}
    }

	public void UpdateGoodsTween()
    {
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (null != characterInfo)
        {
			UpdateLabelCounterTween(labelRiftStone, characterInfo.GetWorthesItemCount(eEquipType.RiftKeystone));
			UpdateLabelCounterTween(labelGamePlayMoney, characterInfo.GetWorthesItemCount(eEquipType.Gold));
			UpdateLabelCounterTween(labelFriendshipPoint, characterInfo.GetWorthesItemCount(eEquipType.FRIENDSHIP_POINT));
			UpdateLabelCounterTween(labelGameCashMoney, characterInfo.GetWorthesItemCount(eEquipType.Gem));
			UpdateLabelCounterTween(labelRuby, characterInfo.GetWorthesItemCount(eEquipType.Ruby));

			UpdateAdmissionTicketCounter();
		}
	}

	/// <summary>
	/// Restarts the tween from the counter's current Value to the new amount. For example, shown
	/// 100 and new 250 animates 100 to 250.
	/// </summary>
	private void UpdateLabelCounterTween(TweenLabelCounter target, int value)
    {
		target.from = target.Value;
		target.to = value;
		target.ResetToBeginning();
		target.Play(true);
	}

	public void UpdateNoticeMark()
	{
		// Uses GetCharacterInfo with no ID, unlike the other lookups here, which pass
		// SelectCharacterID.
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo();
		if (null != characterInfo)
		{
			bool noticeState = characterInfo.noticeStateInfo.GetNoticeCheckValue(eNoticeState.MailBox);
			mailboxNoticeMark.SetActive(noticeState);
		}
	}

	public void SetVisibleRuby(bool visible)
	{
		NGUITools.SetActive(rubyDisplayRoot, visible);
	}

	/// <summary>
	/// The cap is the level row's keySave, and the label format puts thousands separators on both
	/// numbers, for example "1,200/1,500". At or above the cap, the countdown label is hidden and
	/// any running countdown is stopped. Below it, the old countdown is stopped before a new one
	/// starts, so only one counts down at a time.
	/// </summary>
	void UpdateAdmissionTicketCounter()
    {
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo( EodDataManager.Get.SelectCharacterID );
		if( null != characterInfo )
        {
			PlayerLevelExperience playerLevelExpData = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(characterInfo.Level);
			if (null != playerLevelExpData)
			{
				int maxAdmission = playerLevelExpData.keySave;
				labelAdmissionTicket.text = string.Format("{0:#,##0}/{1:#,##0}", characterInfo.GetWorthesItemCount(eEquipType.Ticket), maxAdmission);

				if (characterInfo.GetWorthesItemCount(eEquipType.Ticket) >= maxAdmission)
				{
					labelAdmissionRechargeTime.gameObject.SetActive(false);

					if (null != ticketEnumerator)
					{
						StopCoroutine(ticketEnumerator);
					}
				}
				else
				{
					if( null != ticketEnumerator )
                    {
						StopCoroutine( ticketEnumerator );
                    }

					labelAdmissionRechargeTime.gameObject.SetActive(true);

					// A recharge time that IsMinimum reports as unset is replaced with the server
					// time, so the countdown starts from now.
					if (PelveBex.TimeUtility.MySQL.IsMinimum(characterInfo.AdmissionRechargeDateTime))
					{
						characterInfo.AdmissionRechargeDateTime = EodGameManager.Get.ServerdateTime;
					}

					ticketEnumerator = AdmissionRechargeTime(characterInfo);
					StartCoroutine(ticketEnumerator);
				}
			}
		}
	}

	/// <summary>
	/// The deadline is the recharge time plus keyRegenTime seconds. For example, a 12:00:00
	/// recharge time with a regen time of 600 gives 12:10:00. At a server time of 12:08:30 the
	/// label reads "00:01:30 ".
	/// </summary>
	IEnumerator AdmissionRechargeTime(CharacterInfo characterInfo)
	{
		PlayerLevelExperience playerLevelExpData = EodGameDatascriptManager.Get.PlayerLevelExperienceTable.GetData(characterInfo.Level);
		if(null == playerLevelExpData)
        {
			yield break;
        }

		System.DateTime delayTime = characterInfo.AdmissionRechargeDateTime.AddSeconds(playerLevelExpData.keyRegenTime);
		System.DateTime currentTime = EodGameManager.Get.ServerdateTime;

		int hours = delayTime.Subtract(currentTime).Hours;
		int minutes = delayTime.Subtract(currentTime).Minutes;
		int seconds = delayTime.Subtract(currentTime).Seconds;

		// A passed deadline gives negative parts, and these are clamped to zero so the label reads
		// "00:00:00 " and the grant branch runs.
		hours = (hours > 0) ? hours : 0;
		minutes = (minutes > 0) ? minutes : 0;
		seconds = (seconds > 0) ? seconds : 0;

		labelAdmissionRechargeTime.text = string.Format("{0:0#}:{1:0#}:{2:0#} ", hours, minutes, seconds);

		if (hours + minutes + seconds == 0)
		{
			// Adds keyGift tickets. Only a count strictly above keySave is clamped to keySave,
			// which hides the countdown and ends the chain. Any other count restarts the countdown
			// from the current server time.
			characterInfo.AddWorthesItemCount(eEquipType.Ticket, playerLevelExpData.keyGift, false);

			if (characterInfo.GetWorthesItemCount(eEquipType.Ticket) > playerLevelExpData.keySave)
            {
				characterInfo.SetWorthesItemCount(eEquipType.Ticket, playerLevelExpData.keySave);
				labelAdmissionTicket.text = string.Format("{0:#,##0}/{1:#,##0}", characterInfo.GetWorthesItemCount(eEquipType.Ticket), playerLevelExpData.keySave);
				labelAdmissionRechargeTime.gameObject.SetActive(false);

				yield break;
			}
			else
            {
				characterInfo.AdmissionRechargeDateTime = EodGameManager.Get.ServerdateTime;
				labelAdmissionTicket.text = string.Format("{0:#,##0}/{1:#,##0}", characterInfo.GetWorthesItemCount(eEquipType.Ticket), playerLevelExpData.keySave);

				ticketEnumerator = AdmissionRechargeTime(characterInfo);
				StartCoroutine(ticketEnumerator);
			}
			
		}
		else
		{
			// Waits one second, then starts a fresh copy of this coroutine to redraw the label,
			// rather than looping.
			yield return new WaitForSeconds(1.0f);

			ticketEnumerator = AdmissionRechargeTime(characterInfo);
			StartCoroutine(ticketEnumerator);
		}
	}


	#region UI 입력

	public void OnClickMailBox()
	{
		// Taps made with more than one finger are ignored; the other two handlers do the same.
		if (Input.touchCount > 1) return;

		EodStateManager.Get.InState(eStatePosition.MailBoxMode);

		EodUIManager.Get.SetVisible("MailBox", true);
	}

	public void OnClickSetting()
	{
		if (Input.touchCount > 1) return;

		EodStateManager.Get.InState(eStatePosition.SettingWindow);
		EodUIManager.Get.SetVisible("SettingWindow", true);
	}

	public void OnClickChatting()
	{
		if (Input.touchCount > 1) return;

		// The chatting state is only entered when GenerateUIUnit returns an EodUIChatting.
		EodUIChatting chatting = EodUIManager.Get.GenerateUIUnit("Chatting", null) as EodUIChatting;
		if (null != chatting)
		{
			EodStateManager.Get.InState(eStatePosition.ChattingWindow);
			chatting.SetVisible(true);

			chatting.OpenChattingWindow();
		}
	}
	#endregion
}
