/*
 * Drives one potion row of the servant level-up popup: it shows how many of a potion the selected
 * character holds and what the potion grants, and it turns presses on the use button into
 * experience sent to the parent popup. A press first passes the max-level, summon and stock
 * checks, then starts a one-second timer. Releasing before the timer fires spends one potion,
 * while holding past it switches to an accelerating loop that spends more potions every 0.2
 * seconds. The shown count is only a local preview, since itemInfo.Count is never changed here,
 * and the parent learns the usage on release through SetUsedPotionCount.
 */
using System.Collections;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIServantLevelupPopupPotionInfo : MonoBehaviour
{
	private const float potionUseDuration = 0.2f;

	private const float pressedWaitTime = 1f;

	public UnityEngine.GameObject ButtonPotionUse;

	public UnityEngine.GameObject buttonInActiveCover;

	public UILabel labelPotionCount;

	public UILabel labelPotionName;

	public UILabel labelPotionDesc;

	private int potionExpValue;

	private PelveBex.EvilOfDarkness.GameDatascript.Item itemData;

	private EodUIServantLevelupPopup parent;

	private bool pressedCheck;

	private bool pressedEvent;

	private int servantMaxLevel;

	/// <summary>
	/// Static, so one value is seen by all instances. While it is true, a press does nothing beyond
	/// the max-level message, and a running hold loop stops spending potions.
	/// </summary>
	public static bool clickCheck = false;

	public ItemInfo itemInfo { get; set; }

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void Initialize()
	{
		// The max level is the row count of the level-experience table, so a table with 30 rows
		// makes level 30 the cap.
		servantMaxLevel = EodGameDatascriptManager.Get.ServantLevelExperienceTable.Count;
	}

	public void SetEodUIServantLevelupPopupPotionInfo(PelveBex.EvilOfDarkness.GameDatascript.Item itemData, EodUIServantLevelupPopup parent)
	{
		// Runs first so servantMaxLevel is known before any button handler compares against it.
		Initialize();
		this.itemData = itemData;
		this.parent = parent;
		// With a null item nothing below runs, leaving the labels, itemInfo and potionExpValue
		// unchanged.
		if (this.itemData != null)
		{
			SetItemInfoByTableData();
			SetPotionName();
			SetPotionCount();
			SetPotionDesc();
			SetButtonState();
		}
		else
		{
		}
	}

	public void OnPressPotionUse()
	{
		// This check uses equality, while the release and hold paths compare with >=.
		if (parent.servantInfo.Level == servantMaxLevel)
		{
			string empty = string.Empty;
			empty = "최대 레벨입니다.";
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, empty);
		}
		else if (!clickCheck)
		{
			if (!parent.servantInfo.IsSummonCheck)
			{
				string empty2 = string.Empty;
				empty2 = "조력자를 소환 후 강화할 수 있습니다.";
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, empty2);
			}
			else if (itemInfo == null || itemInfo.Count <= 0)
			{
				string empty3 = string.Empty;
				empty3 = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(136);
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, empty3);
			}
			else
			{
				// The string form lets OnPressReleasePotionUse stop this routine by name; the
				// one-second delay matches pressedWaitTime.
				StartCoroutine("PressTimeCheck", 1f);
				// Marks a pending tap; PressTimeCheck clears it once the hold threshold passes.
				pressedCheck = true;
			}
		}
	}

	public void OnPressReleasePotionUse()
	{
		// Stops either the pending timer or a running hold loop, so spending ends when the finger
		// lifts.
		StopCoroutine("PressTimeCheck");
		if (pressedCheck)
		{
			pressedCheck = false;
			if (parent.servantInfo.Level >= servantMaxLevel)
			{
				string empty = string.Empty;
				empty = "최대 레벨입니다.";
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, empty);
			}
			else
			{
				// Tap path: shows one fewer potion and sends one potion's worth of experience to
				// the parent with the 0.2 second duration.
				SetPotionCount(itemInfo.Count - 1);
				parent.StartPotionPress();
				parent.SetPotionExpValue(potionExpValue);
				parent.ThrowExpPotioinValue(potionExpValue, 0.2f);
				parent.SetUsedPotionCount(itemInfo);
			}
		}
		else if (pressedEvent)
		{
			pressedEvent = false;
			parent.SetUsedPotionCount(itemInfo);
		}
	}

	private IEnumerator PressTimeCheck(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		// Clearing this keeps the later release from also counting as a single tap.
		pressedCheck = false;
		parent.StartPotionPress();
		pressedEvent = true;
		int tempItemCount = itemInfo.Count;
		// The first step spends whatever accelerationConsumeValue the parent currently holds.
		tempItemCount -= parent.accelerationConsumeValue;
		SetPotionCount(tempItemCount);
		parent.SetPotionExpValue(potionExpValue);
		parent.ThrowExpPotioinValue(potionExpValue, 0.2f);
		float accTime = 0f;
		int accelerationCount = 0;
		// Runs once per frame until the preview count runs out or the parent's temporary servant
		// level reaches the cap; releasing the button stops it from outside.
		while (tempItemCount > 0 && parent.temporaryServantInfo.Level < servantMaxLevel)
		{
			accTime += Time.deltaTime;
			if (accTime >= 0.2f && !clickCheck)
			{
				accTime = 0f;
				accelerationCount++;
				// Consumption grows as 3 to the power of steps/5, truncated and clamped to 1..100:
				// step 1 gives 1, step 5 gives 3, step 10 gives 9, step 20 gives 81, and step 21
				// reaches 100.
				parent.accelerationConsumeValue = (int)Mathf.Pow(3f, accelerationCount / 5f);
				parent.accelerationConsumeValue = ((1 > parent.accelerationConsumeValue) ? 1 : parent.accelerationConsumeValue);
				parent.accelerationConsumeValue = ((parent.accelerationConsumeValue > 100) ? 100 : parent.accelerationConsumeValue);
				tempItemCount -= parent.accelerationConsumeValue;
				SetPotionCount((0 <= tempItemCount) ? tempItemCount : 0);
				// When the count overshoots, experience covers only the potions that were left: 5
				// potions with a step of 9 ends at -4, so 9 + (-4) = 5 potions of experience are
				// thrown.
				parent.ThrowExpPotioinValue(potionExpValue * ((0 <= tempItemCount) ? parent.accelerationConsumeValue : (parent.accelerationConsumeValue + tempItemCount)), 0.2f);
				// Snaps the button to 0.9 and tweens it to 0.85 over 0.2 seconds, giving one pulse
				// per step.
				ButtonPotionUse.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
				TweenScale.Begin(ButtonPotionUse, 0.2f, new Vector3(0.85f, 0.85f));
			}
			yield return null;
		}
		// Both messages can follow in turn when the last potions also reach the cap.
		if (tempItemCount <= 0)
		{
			string empty = string.Empty;
			empty = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(136);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, empty);
		}
		if (parent.temporaryServantInfo.Level >= servantMaxLevel)
		{
			string empty2 = string.Empty;
			empty2 = "최대 레벨입니다.";
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, empty2);
		}
	}

	private void SetItemInfoByTableData()
	{
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// May return null when the character holds none; the count and button methods treat null
		// as zero.
		itemInfo = characterInfo.FindWorthes(itemData.generalTypeCode);
	}

	private void SetPotionName()
	{
		if (itemData == null)
		{
			return;
		}
		labelPotionName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
	}

	public void SetPotionCount()
	{
		if (itemInfo == null)
		{
			labelPotionCount.text = "0";
		}
		else
		{
			labelPotionCount.text = itemInfo.Count.ToString();
		}
	}

	private void SetPotionCount(int count)
	{
		labelPotionCount.text = count.ToString();
	}

	private void SetPotionDesc()
	{
		if (itemData == null)
		{
			return;
		}
		int tableCode = 0;
		// Each grade picks a DefaultValue row; any other grade leaves tableCode at 0.
		switch (itemData.grade)
		{
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.Normal:
			tableCode = 1005005;
			break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.Rare:
			tableCode = 1005006;
			break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.Unique:
			tableCode = 1005007;
			break;
		case PelveBex.EvilOfDarkness.Define.Item.eGrade.Epic:
			tableCode = 1005008;
			break;
		}
		PelveBex.EvilOfDarkness.GameDatascript.DefaultValue data = EodGameDatascriptManager.Get.DefaultValueTable.GetData(tableCode);
		labelPotionDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57034), data.value);
		// The same table value fills the description and, truncated to int, is the experience per
		// potion.
		potionExpValue = (int)data.value;
	}

	public void SetButtonState()
	{
		// Mirrors the summon and stock checks of OnPressPotionUse, but not the max-level check.
		if (itemInfo == null || itemInfo.Count <= 0 || !parent.servantInfo.IsSummonCheck)
		{
			buttonInActiveCover.gameObject.SetActive(true);
			ButtonPotionUse.GetComponent<UIButtonScale>().enabled = false;
		}
		else
		{
			buttonInActiveCover.gameObject.SetActive(false);
			ButtonPotionUse.GetComponent<UIButtonScale>().enabled = true;
		}
	}
}
