/*
 * Drives a story menu with two rows of NGUI slots: act slots for the acts the selected character
 * has unlocked, and stage slots for the cutscene units of the chosen act. Showing the window runs
 * Initialize, which resets the selection, picks the starting act, destroys old slots and rebuilds
 * both rows. Clicking an act slot leads to SetStageSelectSlot, which swaps the stage row. A stage
 * slot leads to SetStageRewardInfoPopup, which stores the cutscene unit and dialogue group id that
 * OnClickStageRewardProgress later hands to the story dialogue window. Which act slot is
 * highlighted follows m_registredActNumber.
 */
using System.Collections.Generic;
using UnityEngine;

using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIStorySelectWindow : EodUIBase
{
	//===================================
	public UITable m_actSelectUItable;
	public UITable m_stageSelectUItable;
	public EodUIStageActRewardInfoPopup m_stageRewardInfoPopup;

	/// <summary>
	/// The window owns every slot in these lists. The Delete methods destroy the objects and empty
	/// the list, and the Create methods only append, so a rebuild must delete first or the old
	/// slots stay in the table.
	/// </summary>
	public List<EodUIActSelectSlot> m_actSelectSlotList;
	public List<EodUIStageSelectSlot> m_stageSelectSlotList;

	//지정된 Act
	private StoryActGroupInfo m_selectStoryActInfo;


	//진행되고 있는 Cutscene group 정보 (대화창 인덱스)
	private PelveBex.EvilOfDarkness.GameDatascript.StoryCutscene.Unit m_progressStoryGroupInfo;

	//현재 진행중인 선택창
	public int m_registredActNumber;
	/// <summary>
	/// Set from the chosen cutscene unit in SetStageRewardInfoPopup and reset to -1 by Initialize.
	/// OnClickStageRewardProgress passes it on to the dialogue window.
	/// </summary>
	public int m_selectDialogueGroupID;



	//=====================

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{

	}

	private void DeleteStageSelectSlot()
	{
		foreach (var stageSelectSlot in m_stageSelectSlotList)
		{
			// DestroyImmediate removes each slot at once rather than at the end of the frame, so a
			// table reposition requested in the same frame lays out only the new slots.
			DestroyImmediate(stageSelectSlot.gameObject);
		}
		m_stageSelectSlotList.Clear();

	}

	private void DeleteActSelectSlot()
	{
		foreach (var actSelectSlot in m_actSelectSlotList)
		{
			DestroyImmediate(actSelectSlot.gameObject);
		}
		m_actSelectSlotList.Clear();
	}


	public void ActiveSelectActSlot()
	{
		foreach (var stageActSlot in m_actSelectSlotList)
		{
			// Only the slot whose index equals the registered act number is switched on, and the
			// other slots are left as they are. That is why SetStageSelectSlot turns them all off
			// first.
			if (stageActSlot.m_slotIndex == m_registredActNumber)
			{
				stageActSlot.ActiveActSelectIcon(true);
			}
		}

	}
	public void ActiveAllActSlot(bool bCheck)
	{
		foreach (var stageActSlot in m_actSelectSlotList)
		{
			stageActSlot.ActiveActSelectIcon(bCheck);
		}

	}

	public void ActiveStageRewardInfoPopup(bool bCheck)
	{
		NGUITools.SetActive(m_stageRewardInfoPopup.gameObject, bCheck);
	}

	//모든 진행 완료 리셋
	public void ResetStageSelectSlot()
	{
		foreach (var stageSelectSlot in m_stageSelectSlotList)
		{
			stageSelectSlot.SetCompleteState();
		}

	}

	public void Initialize()
	{
		InitializeText();
		// These are defaults only; SetRegistredActNumber below overwrites the act number and the
		// selected act info from the character data.
		m_registredActNumber = 1;
		m_selectDialogueGroupID = -1;
		m_selectStoryActInfo = null;
		m_progressStoryGroupInfo = null;
		ActiveStageRewardInfoPopup(false);
		//
		SetRegistredActNumber();
		// Old slots are removed before SetEodUIStorySelectWindow builds new ones, because the
		// create methods only append to the slot lists.
		DeleteActSelectSlot();
		DeleteStageSelectSlot();
		SetEodUIStorySelectWindow();
	}

	void InitializeText()
	{

	}

	//creator
	public void CreateActStorySlot()
	{
		var playerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if (playerInfo != null)
		{
			List<StoryActGroupInfo> activeStoryActGroupInfoList = new List<StoryActGroupInfo>();
			List<StoryActGroupInfo> allstoryActGroupList = EodGameDatascriptManager.Get.StoryActGroupInfoTable.Search(playerInfo.ClassType);

			foreach (StoryActGroupInfo stageActInfo in allstoryActGroupList)
			{
				// An act with a negative previous act number has no prerequisite and is always
				// listed. Any other act is listed once the farthest played act exceeds its
				// prerequisite; for example, farPlayedActNormal 2 unlocks acts whose previous act
				// is 0 or 1, but not 2.
				if (stageActInfo.previousActNumber < 0) activeStoryActGroupInfoList.Add(stageActInfo);
				//갈수있는 최대치 + 1 까지 더함.
				else
				{
					if (playerInfo.StageNormalInfoData.farPlayedActNormal > stageActInfo.previousActNumber)  activeStoryActGroupInfoList.Add(stageActInfo);
				}
			}
			//Stage 선택 생성
			GameObject sceneWrapper = EodUIManager.Get.CreateSubUI("ActSelectSlot");

			// With no slot prefab, the method returns before both repositions and before the
			// highlight step.
			if (sceneWrapper == null)
			{
				return;
			}//생성이 안됨.

			for (int i = 0; i < activeStoryActGroupInfoList.Count; i++)
			{
				GameObject go = NGUITools.AddChild(m_actSelectUItable.gameObject, sceneWrapper);
				EodUIActSelectSlot actSelectSlot = go.GetComponent<EodUIActSelectSlot>();

				actSelectSlot.SetActSelectSlot(this, activeStoryActGroupInfoList[i]);
				// The local transform is reset so every slot starts at the parent's origin before
				// the table repositions them.
				actSelectSlot.transform.localPosition = Vector3.zero;
				actSelectSlot.transform.localRotation = Quaternion.identity;
				actSelectSlot.transform.localScale = Vector3.one;
				m_actSelectSlotList.Add(actSelectSlot);
			}
			m_actSelectUItable.repositionNow = true;

			ActiveSelectActSlot();
		}
		else
		{

		}
		//reposition
		m_actSelectUItable.repositionNow = true;
	}

	public void CreateStageSelectSlot()
	{
		//해당 선택된 Act 의 Stage 들의 정보를 가져와서 생성.
		var playerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if (playerInfo != null)
		{
			// Stage slots depend on m_selectStoryActInfo, which SetRegistredActNumber or
			// SetStageSelectSlot sets. If it is null, or the act's cutscene group yields no list,
			// no stage slots are made.
			if (m_selectStoryActInfo != null)
			{

				List<StoryCutscene.Unit> storyCutSceneInfoList = EodGameDatascriptManager.Get.StoryCutsceneTable.GetListData(m_selectStoryActInfo.storyCutSceneGroupId);
				
				if (storyCutSceneInfoList != null)
				{
					//Stage 선택 생성
					GameObject sceneWrapper = EodUIManager.Get.CreateSubUI("StageSelectSlot");

					if (sceneWrapper == null)
					{
						return;
					}

					{
						for (int i = 0; i < storyCutSceneInfoList.Count; i++)
						{
							GameObject go = NGUITools.AddChild(m_stageSelectUItable.gameObject, sceneWrapper);
							EodUIStageSelectSlot stageSelectSlot = go.GetComponent<EodUIStageSelectSlot>();

							stageSelectSlot.SetEodUIStageSelectSlot(this, storyCutSceneInfoList[i]);
							stageSelectSlot.transform.localPosition = Vector3.zero;
							stageSelectSlot.transform.localRotation = Quaternion.identity;
							stageSelectSlot.transform.localScale = Vector3.one;
							m_stageSelectSlotList.Add(stageSelectSlot);
						}
						m_stageSelectUItable.repositionNow = true;

					}
				}
				else
				{

				}
			}
			else
			{

			}

		}
		else
		{

		}
		//reposition
		m_stageSelectUItable.repositionNow = true;
	}
	
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		// The window is rebuilt from the current character's data every time it is shown; hiding
		// it leaves the slots in place.
		if (visible) Initialize();
	}

	public void SetEodUIStorySelectWindow()
	{
		// Act slots are built first, then stage slots for the act already stored in
		// m_selectStoryActInfo.
		CreateActStorySlot();
		CreateStageSelectSlot();

	}

	void SetLobbyUIState(bool visible, bool bisiblTop)
	{
		var lobbyUI = EodUIManager.Get.GenerateUIUnit("Lobby", null) as EodUILobby;

		if (lobbyUI != null)
		{
			lobbyUI.SetVisibleSceneUI(bisiblTop);
			lobbyUI.SetVisibleLobbyButtonUI(visible);
		}
	}

	public void SetStageSelectSlot(StoryActGroupInfo pStoryActInfo)
	{
		// Clicking the act that is already registered does nothing, so the stage row is not
		// rebuilt for the same act.
		if (m_registredActNumber != pStoryActInfo.actNumber)
		{
			//생성된 데이터 삭제.
			DeleteStageSelectSlot();

			//선택된 StoryActInfo 세팅.
			m_selectStoryActInfo = pStoryActInfo;
			
			//등록 넘버 대체.
			m_registredActNumber = pStoryActInfo.actNumber;

			//버튼 위치 대체.
			ActiveAllActSlot(false);
			ActiveSelectActSlot();

			//Save
			SaveActNumber();

			//&& 해당각 Act Stage 생성.
			var playerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (playerInfo != null)
			{
				CreateStageSelectSlot();
			}
		}
		else
		{
			//이미 선택된 Act 슬롯.
		}
	}

	public void SetStageRewardInfoPopup(bool bReceipt, StoryCutscene.Unit pStoryGroupInfo)
	{
		// Both values are kept for OnClickStageRewardProgress, so this method must run before that
		// handler. The popup is shown first and then filled with the unit.
		m_selectDialogueGroupID = pStoryGroupInfo.dialogueGroupId;
		m_progressStoryGroupInfo = pStoryGroupInfo;
		ActiveStageRewardInfoPopup(true);
		m_stageRewardInfoPopup.SetEodUIStageActRewardInfoPopup(pStoryGroupInfo, bReceipt);
	}

	void SetRegistredActNumber()
	{
		var playerInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

		if (playerInfo != null)
		{
			m_registredActNumber = playerInfo.StageNormalInfoData.farPlayedActNormal;
			
			if(m_registredActNumber <=0)
				m_registredActNumber = 1;

			m_registredActNumber = 1; // 강제로 첫번쨰 값 할당.

			// Looks up the act group info for the registered act number and the character's class.
			// A null result leaves no selected act, so CreateStageSelectSlot builds no stage
			// slots.
			m_selectStoryActInfo = EodGameDatascriptManager.Get.StoryActGroupInfoTable.GetByClass(m_registredActNumber, playerInfo.ClassType);
			if (m_selectStoryActInfo != null)
			{
			}
			else
			{
				//에러.
			}
		}
		else
		{
			//Infor 에러
		}
	}

	void SaveActNumber()
	{
		var characterID = EodDataManager.Get.SelectCharacterID;
		// Each character ID from 0 to 4 writes its own registry key; any other ID writes nothing.
		switch (characterID)
		{
			case 0: //class1
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eStoryCutsceneActNumberClass_1, 1);
				break;
			case 1: //class2
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eStoryCutsceneActNumberClass_2, 2);
				break;
			case 2: //class3
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eStoryCutsceneActNumberClass_3, 3);
				break;
			case 3: //class4
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eStoryCutsceneActNumberClass_4, 4);
				break;
			case 4: //class5
				EodRegistManager.Get.SaveReg_Value(EodRegistManager.ERegID.eStoryCutsceneActNumberClass_5, 5);
				break;
		}
	}

	public void OnClickGoToBack()
	{
		//뒤로가기 아이콘 클릭 시 
		EodStateManager.Get.OutState();
	}

	public void OnClickClose()
	{
		// Restores both the lobby's top scene UI and its buttons before this window unregisters
		// from the UI manager and destroys itself.
		SetLobbyUIState(true, true);
		EodUIManager.Get.RemoveUI("StorySelectWindow");
		Destroy(gameObject);
	}

	public void OnClickStageRewardCancel()
	{
		ActiveStageRewardInfoPopup(false);
	}

	public void OnClickStageRewardProgress()
	{
		// The popup is hidden and the state manager enters the dialogue state. Then the dialogue
		// window is fetched and shown with the stored dialogue group id and cutscene unit.
		ActiveStageRewardInfoPopup(false);
		//진행 상태 진행 DILAOUGE ID - m_selectDialogueGroupID
		EodStateManager.Get.InState(eStatePosition.StoryDialogueWindow);
		var storyDialogueWindow = EodUIManager.Get.GenerateUIUnit("StoryDialogueWindow", null) as EodUIStoryDialogueWindow;

		if (storyDialogueWindow != null)
		{
			storyDialogueWindow.SetVisible(true);
			storyDialogueWindow.SetEodUIStoryDialogueWindow(m_selectDialogueGroupID, m_progressStoryGroupInfo);
		}
		else
		{
			//에러
		}

	}

}
