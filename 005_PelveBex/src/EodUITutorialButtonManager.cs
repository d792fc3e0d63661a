/*
 * Routes the current tutorial step to the UI it targets. SetEodUITutorialButtonManager reads the
 * tutorial UI key name from EodTutorialManager and calls the matching handler. Each handler looks
 * up an already registered UI unit by name, casts it to its window type, and passes it the current
 * tutorial general code or group type. A key name with no case, or a unit that is missing or of
 * another type, leaves everything unchanged.
 */
using UnityEngine;


public sealed class EodUITutorialButtonManager : MonoBehaviour
{
	//전체 Button
	public EodUITutorialMainWindow m_mainParent;
	public eTutorialType m_eTutorialType;

	public EodUITutorialButtonManager()
	{

	}

	private void Awake()
	{
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Initialize()
	{
		InitializeText();
	}

	void InitializeText()
	{

	}

	//creator

	public void SetEodUITutorialButtonManager(eTutorialType eButtonType)
	{
		Initialize();
		m_eTutorialType = eButtonType;

		// Key names are matched exactly; an unknown name runs no handler.
		switch (EodTutorialManager.Get.GetNowTutorialUIKeyName())
		{
			case "Lobby":
				SetTutorialProgressLobbyUI();
				break;

			case "ItemInventory":
				SetTutorialProgressInventoryUI();
				break;

			case "MailBox":
				SetTutorialProgressMailBoxUI();
				break;

			case "InvenSelectItemInfo":
				SetTutorialProgressInvenSelectItemInfoUI();
				break;

			case "StageSelect":
				SetTutorialProgressStageSelectUI();
				break;

			case "StageInformationPopup":
				SetTutorialProgressStageInformationPopupUI();
				break;
			case "Skill":
				SetTutorialProgressSkillInventoryUI();
				break;
			case "GameButtons":
				SetTutorialProgressGameButtonsUI();
				break;
			case "StageClearResult":
				SetTutorialProgressStageClearResultUI();
				break;
		}
	}

	public void SetTutorialProgressLobbyUI()
	{
		//튜토리얼 창이 로비 창일시,
		var lobbyUI = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
		if (lobbyUI != null)
		{
			eTutorialGroutType tutorialGroutType = EodTutorialManager.Get.GetNowTutorialGroutType();

			// The lobby gets the tutorial code only for the lobby-state group type; other group
			// types do nothing here.
			if (tutorialGroutType == eTutorialGroutType.eLobbyState)
				lobbyUI.SetLobbyButtonClickTutorial(EodTutorialManager.Get.GetNowTutorialGeneralCode());
		}
		else
		{
			//에러 로비창이 없을경우.
		}
	}

	public void SetTutorialProgressInventoryUI()
	{
		var inventoryUI = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
		if (inventoryUI != null)
		{
			// Equip steps and close steps use different inventory setters; other group types pass
			// nothing on.
			switch (EodTutorialManager.Get.GetNowTutorialGroutType())
			{
				case eTutorialGroutType.eInventoryItemEquip:
					inventoryUI.SetInventoryButtonClickTutorialCode(EodTutorialManager.Get.GetNowTutorialGeneralCode());
					break;

				case eTutorialGroutType.eInventoryClose:
					inventoryUI.SetInventoryCloseButtonClickTutorialCode(EodTutorialManager.Get.GetNowTutorialGeneralCode());
					break;
			}
		}
		else
		{
			//에러 로비창이 없을경우.
		}
	}
	public void SetTutorialProgressMailBoxUI()
	{
		var mailBoxUI = EodUIManager.Get.GetUIUnit("MailBox") as EodUIMailBox;
		if (mailBoxUI != null)
		{
			//code 넘겨주기 mailBox
			switch (EodTutorialManager.Get.GetNowTutorialGroutType())
			{
				// Gacha steps and close steps use different mail box setters; other group types
				// pass nothing on.
				case eTutorialGroutType.eMailBoxGacha:
					mailBoxUI.SetMailBoxGachaButtonClickTutorialCode(EodTutorialManager.Get.GetNowTutorialGeneralCode());
					break;

				case eTutorialGroutType.eMailBoxClose:
					mailBoxUI.SetMailBoxCloseButtonClickTutorialCode(EodTutorialManager.Get.GetNowTutorialGeneralCode());
					break;
			}
		}
		else
		{
			//에러 로비창이 없을경우.
		}
	}

	public void SetTutorialProgressInvenSelectItemInfoUI()
	{
		// This step targets panels inside the item inventory, so it looks up that unit and updates
		// each child panel that is present.
		var invenUI = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;

		if (invenUI != null)
		{
			if (invenUI.m_InvenSelectItemInfo != null)
			{
				invenUI.m_InvenSelectItemInfo.SetInventorySelectItemEquipTutorialCode(EodTutorialManager.Get.GetNowTutorialGeneralCode());
			}
			if (invenUI.m_InvenEquipItemInfo != null)
			{
				invenUI.m_InvenEquipItemInfo.SetInvenEquipedItemTutorial(true);
			}
		}
		else
		{
			//에러 로비창이 없을경우.
		}
	}

	public void SetTutorialProgressStageSelectUI()
	{
		var stageSelectUI = EodUIManager.Get.GetUIUnit("StageSelect") as EodUIStageSelect;

		if (stageSelectUI != null)
		{
			//튜토리얼 버튼.
			stageSelectUI.ActiveTutorialMainPanel(true);
			// The main tutorial panel is switched on before its depths are set from the current
			// code and group type.
			stageSelectUI.SetTutorialBasePanelDepth(EodTutorialManager.Get.GetNowTutorialGeneralCode());
			stageSelectUI.SetNowProgressTutorialPanelDepth(EodTutorialManager.Get.GetNowTutorialGroutType());
		}
		else
		{
			//에러 로비창이 없을경우.
		}
	}

	public void SetTutorialProgressStageInformationPopupUI()
	{
		var stageSelectUI = EodUIManager.Get.GetUIUnit("StageInformationPopup") as EodUIStageInformationPopup;

		if (stageSelectUI != null)
		{
			stageSelectUI.SetTutorialButtonGameStart(EodTutorialManager.Get.GetNowTutorialGeneralCode());
		}
		else
		{
			//에러 로비창이 없을경우.
		}
	}

	public void SetTutorialProgressSkillInventoryUI()
	{
		var skillWindowUI = EodUIManager.Get.GetUIUnit("Skill") as EodUISkill;

		if (skillWindowUI != null)
		{
			skillWindowUI.SetTutorialSkill(EodTutorialManager.Get.GetNowTutorialGeneralCode());

			// The button state follows the group type of the step now in progress, read from
			// m_nowProgressTutorialData.
			skillWindowUI.SetButtonState(EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType);
		}
		else
		{
			//에러 스킬 창이 없을경우.
		}
	}

	public void SetTutorialProgressGameButtonsUI()
	{
		//튜토리얼 진행줄 위치에 따라 버튼 확인.

		var gameButtonsUI = EodUIManager.Get.GetUIUnit("GameButtons") as EodUIGameButtons;

		if (gameButtonsUI != null)
		{
			// InitTutorialBaseState runs before SetButtonState, so the base state is set first and
			// the step's state is applied on top of it.
			gameButtonsUI.InitTutorialBaseState();

			//튜토리얼 실행 액션 체크.
			gameButtonsUI.SetButtonState(EodTutorialManager.Get.m_nowProgressTutorialData.tutorialGroutType);
		}
		else
		{
			//에러 인게임 스킬 조작 바  창이 없을경우.
		}
	}

	public void SetTutorialProgressStageClearResultUI()
	{
		var stageSelectUI = EodUIManager.Get.GetUIUnit("StageClearResult") as EodUIStageClearResult;

		if (stageSelectUI != null)
		{
			//튜토리얼 진행
			stageSelectUI.SetTutorialProgress();
		}
		else
		{
			//에러 로비창이 없을경우.
		}
	}


	public void OnClose()
	{

	}
}
