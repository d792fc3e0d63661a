using PelveBex.EvilOfDarkness.Data;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pre-battle loading screen with one slot per member for your guild and for the enemy guild.
/// </summary>
public class EodUIGuildLoading : EodUIBase
{
	public UITable MyGuildTable;

	public UITable EnemyGuildTable;

	public UILabel labelMyGuildName;

	public UILabel labelEnemyGuildTable;

	private List<EodUIGuildBattleWindowReadyDeckSlot> myGuildList = new List<EodUIGuildBattleWindowReadyDeckSlot>();

	private List<EodUIGuildBattleWindowReadyDeckSlot> enemyGuildList = new List<EodUIGuildBattleWindowReadyDeckSlot>();

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		if (visible)
		{
			Initialize();
		}
		else
		{
			ClearList();
		}
	}

	public void Initialize()
	{
		// Slots are built only while both lists are empty, so showing the screen again without
		// hiding it first does not add duplicates.
		if (0 < myGuildList.Count || 0 < enemyGuildList.Count)
		{
			return;
		}
		GameObject gameObject = EodUIManager.Get.CreateSubUI("GuildBattleLoadingMember");
		GameObject gameObject2 = NGUITools.AddChild(MyGuildTable.gameObject, gameObject);
		EodUIGuildBattleWindowReadyDeckSlot component = gameObject2.GetComponent<EodUIGuildBattleWindowReadyDeckSlot>();
		// Your own character always takes the first slot, and the guild war member list follows
		// after it.
		component.InitInformation(EodDataManager.Get.GetCharacterInfo());
		myGuildList.Add(component);
		List<global::PelveBex.EvilOfDarkness.Data.CharacterInfo> guildWarMemberList = EodDataManager.Get.GetGuildWarMemberList();
		for (int i = 0; i < guildWarMemberList.Count; i++)
		{
			GameObject gameObject3 = NGUITools.AddChild(MyGuildTable.gameObject, gameObject);
			EodUIGuildBattleWindowReadyDeckSlot component2 = gameObject3.GetComponent<EodUIGuildBattleWindowReadyDeckSlot>();
			component2.InitInformation(guildWarMemberList[i]);
			myGuildList.Add(component2);
		}
		MyGuildTable.Reposition();
		guildWarMemberList = EodDataManager.Get.GetGuildWarEnemyList();
		for (int j = 0; j < guildWarMemberList.Count; j++)
		{
			GameObject gameObject4 = NGUITools.AddChild(EnemyGuildTable.gameObject, gameObject);
			EodUIGuildBattleWindowReadyDeckSlot component3 = gameObject4.GetComponent<EodUIGuildBattleWindowReadyDeckSlot>();
			component3.InitInformation(guildWarMemberList[j]);
			enemyGuildList.Add(component3);
		}
		EnemyGuildTable.Reposition();
		labelMyGuildName.text = EodDataManager.Get.guildInfo.data.name;
		labelEnemyGuildTable.text = EodDataManager.Get.guildInfo.guildWarEnemy.name;
	}

	/// <summary>
	/// Destroys the slot objects as well as clearing the lists, so the next Initialize starts again
	/// from empty tables.
	/// </summary>
	private void ClearList()
	{
		foreach (EodUIGuildBattleWindowReadyDeckSlot item in myGuildList)
		{
			Object.Destroy(item.gameObject);
		}
		myGuildList.Clear();
		foreach (EodUIGuildBattleWindowReadyDeckSlot item2 in enemyGuildList)
		{
			Object.Destroy(item2.gameObject);
		}
		enemyGuildList.Clear();
	}
}
