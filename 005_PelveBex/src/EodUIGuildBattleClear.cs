/*
 * Fills the guild battle result panel the first time it is shown, reading guild name,
 * contribution, score and guild coin from the data manager. Each value is shown as the earlier
 * amount plus the gain in parentheses. A guild mark sub-UI is attached under the icon object, and
 * the confirm and retry buttons forward to callbacks assigned by the owner.
 */
using UnityEngine;
using System;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using Action = System.Action;

public class EodUIGuildBattleClear : EodUIBase
{
	public Action OnConfirm;
	public Action OnRetry;

	public GameObject objectGuildMarkIcon;
	public UILabel labelGuildName;


	public UILabel labelGuildScoreTitle;
	public UILabel labelGuildContributeTitle;

	public UILabel labelGuildScoreValue;
	public UILabel labelGuildScoreValueAdd;

	public UILabel labelGuildContributeValue;
	public UILabel labelGuildContributeValueAdd;


	public UILabel labelNowConsecutiveWinValue;

	public UILabel labelGuildCoinValue;
	public UILabel labelGuildCoinValueAdd;
	

	public bool isWin;

	/// <summary>
	/// Guards Initialize so labels and the guild mark are built only once; later shows keep the
	/// first values.
	/// </summary>
	bool isInitialize = false;

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		if (visible)
		{
			Initialize();
		}
	}

	void OnDestroy()
	{
		// Dropping the callbacks on destroy releases whatever the owner captured in them.
		OnConfirm = null;
		OnRetry = null;
	}

	void Initialize()
	{
		if (isInitialize) return;

		InitializeText();
		SetGuildMarkImage();
		
		isInitialize = true;
	}

	void InitializeText()
	{
		int coinReward = 0;

		CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if(info != null)
		{
			// The held coin count already includes this battle's gain, so subtracting
			// guildCoinAdded gives the earlier amount; with no character info the value stays 0.
			coinReward = info.GetWorthesItemCount(eEquipType.GuildCoin) - EodDataManager.Get.guildInfo.guildCoinAdded;
		}

		labelGuildName.text = EodDataManager.Get.m_GuildName;


		// Same before-plus-gain split: a contribution of 150 with 30 added shows "120" and
		// "(+30)".
		labelGuildContributeValue.text = (EodDataManager.Get.guildInfo.guildWarContribute - EodDataManager.Get.guildInfo.guildWarAddedContribute).ToString();
		labelGuildContributeValueAdd.text = string.Format("(+{0})", EodDataManager.Get.guildInfo.guildWarAddedContribute);

		labelGuildScoreValue.text = (EodDataManager.Get.guildInfo.guildWarRecord.warPoint - (ulong)EodDataManager.Get.guildInfo.guildWarAddedPoint).ToString();
		labelGuildScoreValueAdd.text = string.Format("(+{0})", EodDataManager.Get.guildInfo.guildWarAddedPoint);


		labelGuildCoinValue.text = coinReward.ToString();
		labelGuildCoinValueAdd.text = string.Format("(+{0})", EodDataManager.Get.guildInfo.guildCoinAdded);
	}

	void SetGuildMarkImage()
	{
		GameObject prefab = EodUIManager.Get.CreateSubUI("GuildMark");

		if (prefab == null)
		{
			return;
		}

		GameObject newlead = NGUITools.AddChild(objectGuildMarkIcon, prefab);
		EodUIGuildMark guildMark = newlead.GetComponent<EodUIGuildMark>();
		guildMark.SetEodUIGuildMark(EodDataManager.Get.guildInfo.data);
	}

	public void OnClickConfirm()
	{
		if (OnConfirm != null) OnConfirm();
	}
	public void OnClickRetry()
	{
		if (OnRetry != null) OnRetry();
	}
}
