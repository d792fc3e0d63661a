/*
 * Shows both rosters of a guild battle while it loads: becoming visible builds one slot per
 * participant from EodDataManager, and hiding destroys them all. Initialize fills myGuildList and
 * enemyGuildList and ClearList empties them, so the lists also serve as a built flag.
 */
using PelveBex.EvilOfDarkness.Data;
using System.Collections.Generic;
using UnityEngine;

public class EodUIGuildLoading : EodUIBase
{
	public UITable MyGuildTable;

	public UITable EnemyGuildTable;

	public UILabel labelMyGuildName;

	public UILabel labelEnemyGuildTable;

	/// <summary>
	/// Slots currently under MyGuildTable; a non-empty list means the rosters are already built.
	/// </summary>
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
		// The early return keeps repeated shows from adding duplicate slots until ClearList runs.
		if (0 < myGuildList.Count || 0 < enemyGuildList.Count)
		{
			return;
		}
		// One sub-UI template is instantiated for every slot on both sides.
		GameObject gameObject = EodUIManager.Get.CreateSubUI("GuildBattleLoadingMember");
		// The current character takes the first slot of the own table, ahead of the war member
		// list, so 4 members give 5 slots.
		GameObject mySlotObject = NGUITools.AddChild(MyGuildTable.gameObject, gameObject);
		EodUIGuildBattleWindowReadyDeckSlot component = mySlotObject.GetComponent<EodUIGuildBattleWindowReadyDeckSlot>();
		component.InitInformation(EodDataManager.Get.GetCharacterInfo());
		myGuildList.Add(component);
		List<global::PelveBex.EvilOfDarkness.Data.CharacterInfo> guildWarMemberList = EodDataManager.Get.GetGuildWarMemberList();
		for (int i = 0; i < guildWarMemberList.Count; i++)
		{
			GameObject memberSlotObject = NGUITools.AddChild(MyGuildTable.gameObject, gameObject);
			EodUIGuildBattleWindowReadyDeckSlot memberSlot = memberSlotObject.GetComponent<EodUIGuildBattleWindowReadyDeckSlot>();
			memberSlot.InitInformation(guildWarMemberList[i]);
			myGuildList.Add(memberSlot);
		}
		// Reposition lays out the table after all children are added.
		MyGuildTable.Reposition();
		guildWarMemberList = EodDataManager.Get.GetGuildWarEnemyList();
		for (int j = 0; j < guildWarMemberList.Count; j++)
		{
			GameObject enemySlotObject = NGUITools.AddChild(EnemyGuildTable.gameObject, gameObject);
			EodUIGuildBattleWindowReadyDeckSlot enemySlot = enemySlotObject.GetComponent<EodUIGuildBattleWindowReadyDeckSlot>();
			enemySlot.InitInformation(guildWarMemberList[j]);
			enemyGuildList.Add(enemySlot);
		}
		EnemyGuildTable.Reposition();
		labelMyGuildName.text = EodDataManager.Get.guildInfo.data.name;
		labelEnemyGuildTable.text = EodDataManager.Get.guildInfo.guildWarEnemy.name;
	}

	private void ClearList()
	{
		foreach (EodUIGuildBattleWindowReadyDeckSlot item in myGuildList)
		{
			// Destroying the GameObjects and clearing both lists lets the next Initialize rebuild
			// from fresh data.
			Object.Destroy(item.gameObject);
		}
		myGuildList.Clear();
		foreach (EodUIGuildBattleWindowReadyDeckSlot enemySlot in enemyGuildList)
		{
			Object.Destroy(enemySlot.gameObject);
		}
		enemyGuildList.Clear();
	}
}
