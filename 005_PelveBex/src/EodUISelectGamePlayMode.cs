/*
 * Handles the buttons of the game mode selection screen by showing and hiding named panels through
 * EodUIManager. Scenario closes this screen and opens StageSelect, raid and guild war only close
 * this screen, and random dungeon and duel take no action.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUISelectGamePlayMode : EodUIBase 
{
	/// <summary>
	/// Each mode handler returns early while this is true; within this class it is only assigned,
	/// to false, by OnEventReturnToLobby.
	/// </summary>
	private bool selectGameMode = false;
	
	public void OnEventReturnToLobby()
	{
		selectGameMode = false;
		EodUIManager.Get.SetVisible("SelectGamePlayMode", false);
	}

	public void OnEventSelectGamePlayModeScenario()
	{
		if(selectGameMode)return;

		EodUIManager.Get.SetVisible("SelectGamePlayMode", false);
		EodUIManager.Get.SetVisible("StageSelect", true);
	}

	public void OnEventSelectGamePlayModeRandomDungeon()
	{
		if(selectGameMode)return;
	}

	public void OnEventSelectGamePlayModeDuel()
	{
		if(selectGameMode)return;
	}

	public void OnEventSelectGamePlayModeRaidToBoss()
	{
		if(selectGameMode)return;

		EodUIManager.Get.SetVisible("SelectGamePlayMode", false);
	}

	public void OnEventSelectGamePlayModeGuildWar()
	{
		if(selectGameMode)return;

		EodUIManager.Get.SetVisible("SelectGamePlayMode", false);
	}
}
