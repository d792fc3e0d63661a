/*
 * Builds the popup shown after a stage mission fails and handles its close button. Each time the
 * popup becomes visible, Initialize empties the slot grid and SetEodUIMissionFailPopup adds three
 * information slots chosen by the character's level. Closing queues a coroutine chosen by the
 * scene manager's current in-game mode, then starts the game-play scene's stage fail event. Each
 * coroutine asks the dungeon entrance unit for that mode's accomplishments, waits for the reply,
 * and after half a second hides user names and the lobby's scene UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIStageMissionFailPopup : EodUIBase
{
	/// <summary>
	/// Shared with EodUIStageMissionFailInformationSlot, which switches on these values both to
	/// fill its labels and icon and to pick its click coroutine.
	/// </summary>
	public enum eSlotType
	{
		LevelupPackage = 0,
		PremiumPackage,
		ItemInventory,
		Store,
		JewelryBox,
		TranscendenceDungeon,
	}


	public UIGrid gridSlots;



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

	public override void SetVisible(bool visible)
	{
		base.SetVisible( visible );

		if( visible  )
		{
			Initialize();
		}
	}

	/// <summary>
	/// 초기화.
	/// </summary>
	void Initialize()
	{
		// Walks children from last to first, so detaching one does not shift the index of those
		// still to be visited.
		for (int i = gridSlots.transform.childCount - 1; i >= 0; --i)
		{
			Transform tChild = gridSlots.transform.GetChild (i);
			// Detaching before Destroy, which only takes effect at the end of the frame, keeps the
			// old slots out of the grid while the new ones are added.
			tChild.parent = null;
			Destroy (tChild.gameObject);
		}

		SetEodUIMissionFailPopup ();
	}

	public void SetEodUIMissionFailPopup()
	{
		CharacterInfo tCharacterInfo = EodDataManager.Get.GetCharacterInfo ();

		// Level brackets: 10 or below gives level-up, premium and inventory slots; 11 to 29 gives
		// store, premium and jewelry box; 30 and above gives store, premium and transcendence
		// dungeon. For example, level 10 takes the first branch and level 30 the last.
		if ((int)tCharacterInfo.Level <= 10) // 렙업
		{
			CreateInformationSlot (eSlotType.LevelupPackage);
			CreateInformationSlot (eSlotType.PremiumPackage);
			CreateInformationSlot (eSlotType.ItemInventory);
		}
		else if ((int)tCharacterInfo.Level > 10 && (int)tCharacterInfo.Level < 30) // 골드
		{
			CreateInformationSlot (eSlotType.Store);
			CreateInformationSlot (eSlotType.PremiumPackage);
			CreateInformationSlot (eSlotType.JewelryBox);
		}
		else														// 루비
		{
			CreateInformationSlot (eSlotType.Store);
			CreateInformationSlot (eSlotType.PremiumPackage);
			CreateInformationSlot (eSlotType.TranscendenceDungeon);
		}
	}

	private void CreateInformationSlot(eSlotType slotType)
	{
		// The returned object is used as a template; NGUITools.AddChild instantiates a copy of it
		// under the grid, and a null result adds no slot.
		GameObject objItemGet = EodUIManager.Get.CreateSubUI ("StageMissionFailInformationSlot");
		if (objItemGet == null)
		{
			return;
		}

		GameObject tSlot = NGUITools.AddChild (gridSlots.gameObject, objItemGet);
		EodUIStageMissionFailInformationSlot tSlotInfo = tSlot.GetComponent<EodUIStageMissionFailInformationSlot> ();
		tSlotInfo.SetEodUIStageMissionFailInformationSlot (slotType);
	}

	/// <summary>
	/// 실패팝업을 꺼줍니다.
	/// </summary>
	public void OnClickClose()
	{
		// Ignores the click while more than one finger is touching the screen.
		if( Input.touchCount > 1 )
		{
			return;
		}

		// Only normal, elite, weekly and rift modes queue a coroutine; in any other mode nothing
		// is queued, but the stage fail event below still starts.
		if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.NormalDungeon)
		{
			EodSceneManager.Get.additionalTasks.Add(this.LoadNormalDungeon());
		}
		else if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.EliteDungeon)
		{
			EodSceneManager.Get.additionalTasks.Add(this.LoadEliteDungeon());
		}
		else if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.WeeklyDungeon)
		{
			EodSceneManager.Get.additionalTasks.Add(this.LoadWeeklyDungeon());
		}
		else if (EodSceneManager.Get.m_eInGameMode == PelveBex.EvilOfDarkness.TableEnum.eInGameMode.RiftCollapseDungeon)
		{
			EodSceneManager.Get.additionalTasks.Add(this.LoadRiftDungeon());
		}

		EodSceneGamePlay tScene = EodSceneManager.Get.CurrentScene as EodSceneGamePlay;
		if( tScene != null )
		{
			tScene.StartStageFailEvent( );
		}

	}

	private IEnumerator LoadNormalDungeon()
	{
		EodUIDungeonEntrance tDungeonEntranceUI = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
		if (tDungeonEntranceUI != null)
		{
			tDungeonEntranceUI.SendNetworkGetStageNormalAccomplishmentsInAct ();

			// Polls once per frame until the request is complete; the stage select setup after it
			// therefore uses data that has already arrived.
			while (true != tDungeonEntranceUI.IsProtocolComplete)
			{
				yield return null;
			}

			CharacterInfo tCharacterInfo = EodDataManager.Get.GetCharacterInfo ();

			EodUIStageSelect uiStageSelect = EodUIManager.Get.GetUIUnit ("StageSelect") as EodUIStageSelect;
			if (uiStageSelect != null)
			{
				// [2019-10-15] 마지막 플레이한 액트와 스테이지 정보를 메인 스테이지 선택창 열때 참조하도록 변환.
				uiStageSelect.SetActChange (tCharacterInfo.StageNormalInfoData.lastPlayedActNormal);
				// Applies the act change before setting NowAct and Nowstage, then opens the
				// information popup for the last played normal stage.
				uiStageSelect.NowAct = tCharacterInfo.StageNormalInfoData.lastPlayedActNormal;
				uiStageSelect.Nowstage = tCharacterInfo.StageNormalInfoData.lastPlayedStageNumberInActNormal;
				uiStageSelect.ShowInfomationPopup( true );
			}
		}

		// Runs whether or not the dungeon entrance unit was found: after half a second it hides
		// all user names and the lobby's scene UI.
		yield return new WaitForSeconds (0.5f);
		EodUserNameManager.Get.AllVisible (false);
		EodUILobby uiLobby = EodUIManager.Get.GetUIUnit ("Lobby") as EodUILobby;
		if (uiLobby != null)
		{
			uiLobby.SetVisibleSceneUI (false);
		}
	}

	private IEnumerator LoadEliteDungeon()
	{
		EodUIDungeonEntrance tDungeonEntranceUI = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
		if (tDungeonEntranceUI != null)
		{
			tDungeonEntranceUI.SendNetworkGetStageEliteAccomplishmentsInAct ();

			while (true != tDungeonEntranceUI.IsProtocolComplete)
			{
				yield return null;
			}

			CharacterInfo tCharacterInfo = EodDataManager.Get.GetCharacterInfo ();

			EodUIEliteStageSelect tEliteStageSelectUI = EodUIManager.Get.GetUIUnit ("EliteStageSelect") as EodUIEliteStageSelect;
			if (tEliteStageSelectUI != null)
			{
				// [2019-10-15] 마지막 플레이한 액트와 스테이지 정보를 메인 스테이지 선택창 열때 참조하도록 변환.
				tEliteStageSelectUI.SetActChange (tCharacterInfo.StageEliteInfoData.lastPlayedActElite);
				// Same order as the normal path, but it uses the elite stage data and the
				// "EliteStageSelect" unit.
				tEliteStageSelectUI.NowAct = tCharacterInfo.StageEliteInfoData.lastPlayedActElite;
				tEliteStageSelectUI.Nowstage = tCharacterInfo.StageEliteInfoData.lastPlayedStageNumberInActElite;
				tEliteStageSelectUI.ShowInfomationPopup( true );
			}

		}

		yield return new WaitForSeconds (0.5f);
		EodUserNameManager.Get.AllVisible (false);
		EodUILobby uiLobby = EodUIManager.Get.GetUIUnit ("Lobby") as EodUILobby;
		if (uiLobby != null)
		{
			uiLobby.SetVisibleSceneUI (false);
		}
	}

	private IEnumerator LoadWeeklyDungeon()
	{
		EodUIDungeonEntrance tDungeonEntranceUI = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
		if (tDungeonEntranceUI != null)
		{
			// Weekly and rift paths only refresh data and do not open a stage select window
			// afterwards.
			tDungeonEntranceUI.SendNetworkGetStageWeeklyAccomplishmentsInDayEvent ();

			while (true != tDungeonEntranceUI.IsProtocolComplete)
			{
				yield return null;
			}
		}

		yield return new WaitForSeconds (0.5f);
		EodUserNameManager.Get.AllVisible (false);
		EodUILobby uiLobby = EodUIManager.Get.GetUIUnit ("Lobby") as EodUILobby;
		if (uiLobby != null)
		{
			uiLobby.SetVisibleSceneUI (false);
		}
	}

	private IEnumerator LoadRiftDungeon()
	{
		EodUIDungeonEntrance tDungeonEntranceUI = EodUIManager.Get.GetUIUnit ("DungeonEntrance") as EodUIDungeonEntrance;
		if (tDungeonEntranceUI != null)
		{
			tDungeonEntranceUI.SendNetworkGetStageRiftAccomplishmentEvent ();

			while (true != tDungeonEntranceUI.IsProtocolComplete)
			{
				yield return null;
			}
		}

		yield return new WaitForSeconds (0.5f);
		EodUserNameManager.Get.AllVisible (false);
		EodUILobby uiLobby = EodUIManager.Get.GetUIUnit ("Lobby") as EodUILobby;
		if (uiLobby != null)
		{
			uiLobby.SetVisibleSceneUI (false);
		}
	}
}
