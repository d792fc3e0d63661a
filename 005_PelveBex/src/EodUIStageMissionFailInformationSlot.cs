/*
 * Sets up one slot of the stage mission fail popup and sends the player to the matching content
 * when its button is clicked. SetEodUIStageMissionFailInformationSlot stores the slot type, fills
 * the title and button labels and loads an icon from the FailPopup folder. OnClickGoContents later
 * switches on that stored type, adds the matching coroutine to the scene manager's additional
 * tasks and then starts the game-play scene's stage fail event. Each coroutine looks up a UI unit
 * by name and calls into it, skipping the call when that unit is not found.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex;

public sealed class EodUIStageMissionFailInformationSlot : MonoBehaviour 
{
	public UILabel			labelTitleName;
	public UITexture		textureInformationImage;
	public UILabel 			labelButtonName;

	/// <summary>
	/// Set by the setup method and read by OnClickGoContents, so setup has to run before the button
	/// can route anywhere.
	/// </summary>
	private EodUIStageMissionFailPopup.eSlotType slotType;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetEodUIStageMissionFailInformationSlot (EodUIStageMissionFailPopup.eSlotType slotType)
	{
		this.slotType = slotType;
		// Folder prefix; each case appends its own icon file name, and the texture is loaded once
		// after the switch.
		string filePath = "GameData/Icon/FailPopup/";
		switch (slotType)
		{
			case EodUIStageMissionFailPopup.eSlotType.LevelupPackage:
			{
				labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (21432);
				labelButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (21433);

				filePath += "icon_failpopup_Leveluppack";
			}
			break;

			case EodUIStageMissionFailPopup.eSlotType.PremiumPackage:
			{
				labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (21430);
				labelButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (21431);

				filePath += "icon_failpopup_PremirePack";
			}
			break;

			case EodUIStageMissionFailPopup.eSlotType.ItemInventory:
			{
				labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (21434);
				labelButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (21435);

				filePath += "icon_failpopup_Itemup";
			}
			break;

			case EodUIStageMissionFailPopup.eSlotType.Store:
			{
				labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (21436);
				labelButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (21437);

				filePath += "icon_failpopup_Lotto";
			}
			break;

			case EodUIStageMissionFailPopup.eSlotType.JewelryBox:
			{
				labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (21438);
				labelButtonName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (21439);

				filePath += "icon_failpopup_Runeup";
			}
			break;

			case EodUIStageMissionFailPopup.eSlotType.TranscendenceDungeon:
			{
				// This slot type sets its labels from literal strings instead of text table
				// entries.
				labelTitleName.text = "수호석 업그레이드";
				labelButtonName.text = "초월던전 바로가기";

				filePath += "icon_failpopup_GSrone";
			}
			break;

		}

		textureInformationImage.mainTexture = EodResourceManager.Get.LoadTexture (filePath);
	}

	public void OnClickGoContents()
	{
		// Ignores the click while more than one finger is touching the screen.
		if( Input.touchCount > 1 )
		{
			return;
		}

		// Coroutines are only added to the scene manager's task list here; this method does not
		// start them.
		switch (slotType)
		{
			case EodUIStageMissionFailPopup.eSlotType.LevelupPackage:
			{
				EodSceneManager.Get.additionalTasks.Add(this.LoadLevelupPackage());
			}
			break;

			case EodUIStageMissionFailPopup.eSlotType.PremiumPackage:
			{
				EodSceneManager.Get.additionalTasks.Add(this.LoadPremiumPackage());
			}
			break;

			case EodUIStageMissionFailPopup.eSlotType.ItemInventory:
			{
				EodSceneManager.Get.additionalTasks.Add(this.LoadItemInventory());
			}
			break;

			case EodUIStageMissionFailPopup.eSlotType.Store:
			{
				EodSceneManager.Get.additionalTasks.Add(this.LoadStore());
			}
			break;

			case EodUIStageMissionFailPopup.eSlotType.JewelryBox:
			{
				EodSceneManager.Get.additionalTasks.Add(this.LoadJewelryBox());
			}
			break;

			case EodUIStageMissionFailPopup.eSlotType.TranscendenceDungeon:
			{
				EodSceneManager.Get.additionalTasks.Add(this.LoadTranscendenceDungeon());
			}
			break;
		}

		// Called after the task is queued, for every slot type; when the current scene is not an
		// EodSceneGamePlay, the task stays queued and no fail event starts from here.
		EodSceneGamePlay tScene = EodSceneManager.Get.CurrentScene as EodSceneGamePlay;
		if( tScene != null )
		{
			tScene.StartStageFailEvent( );
		}
	}

	private IEnumerator LoadLevelupPackage()
	{
		EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
		if( lobbyUI != null )
		{
			lobbyUI.OnClickLevelupPackage();
		}

		// The single yield makes this method an iterator, so the lobby call above runs only when
		// the task is first advanced, not when the coroutine is created.
		yield return null;
	}

	private IEnumerator LoadPremiumPackage()
	{
		EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
		if( lobbyUI != null )
		{
			lobbyUI.OnClickPremiumPackage();
		}
		yield return null;
	}

	private IEnumerator LoadItemInventory()
	{
		EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
		if( lobbyUI != null )
		{
			lobbyUI.OnClickItemInventory();
		}
		yield return null;
	}

	private IEnumerator LoadStore()
	{
		EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
		if( lobbyUI != null )
		{
			lobbyUI.OnClickGoodsShop();
		}
		yield return null;
	}

	private IEnumerator LoadJewelryBox()
	{
		EodUILobby lobbyUI = EodUIManager.Get.GetUIUnit ("Lobby") as EodUILobby;
		if (lobbyUI != null)
		{
			lobbyUI.OnClickJewelryBox();
		}

		// Waits one frame after OnClickJewelryBox before looking up the "JewelryBoxWindow" unit
		// and selecting its rune stone tab.
		yield return null;

		EodUIJewelryBoxWindow jewelryBoxUI = EodUIManager.Get.GetUIUnit("JewelryBoxWindow") as EodUIJewelryBoxWindow;
		if( jewelryBoxUI != null )
		{
			jewelryBoxUI.OnClickRuneStoneTab();
		}
		yield return null;
	}

	private IEnumerator LoadTranscendenceDungeon()
	{
		EodUIDungeonEntrance tDungeonEntranceUI = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
		if (tDungeonEntranceUI != null)
		{
			tDungeonEntranceUI.SendNetworkGetStageTranscendenceAccomplishmentEvent ();

			// Polls once per frame until the dungeon entrance reports its request complete; when
			// that unit is missing, the wait is skipped entirely.
			while (true != tDungeonEntranceUI.IsProtocolComplete)
			{
				yield return null;
			}
		}

		// After half a second, hides all user names and the lobby's scene UI, even when the
		// dungeon entrance unit was not found.
		yield return new WaitForSeconds (0.5f);
		EodUserNameManager.Get.AllVisible (false);
		EodUILobby uiLobby = EodUIManager.Get.GetUIUnit ("Lobby") as EodUILobby;
		if (uiLobby != null)
		{
			uiLobby.SetVisibleSceneUI (false);
		}

	}
}
