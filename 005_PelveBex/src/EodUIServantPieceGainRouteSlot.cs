/*
 * Fills one row of the piece-route list and handles its enter button. A slot is set up either as
 * an elite stage route, which holds stageData, or as the store route, which leaves stageData null,
 * and that null decides what the button does. For a stage, the button checks the character's entry
 * level and elite progress. A coroutine then requests stage data through the dungeon entrance UI
 * and opens the elite stage select window at that act and stage.
 */
using System.Collections;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIServantPieceGainRouteSlot : MonoBehaviour
{
	public UILabel labelStageName;

	public UILabel labelBtnEnter;

	public UILabel labelIconName;

	public UISprite spriteEliteIcon;

	public UISprite spriteStoreIcon;

	/// <summary>
	/// Null marks the store slot; OnClickGotoStage relies on that to choose its path.
	/// </summary>
	private PelveBex.EvilOfDarkness.GameDatascript.EliteStage stageData;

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
	}

	private void InitializeText()
	{
		labelBtnEnter.text = string.Empty;
		labelBtnEnter.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57058);
	}

	public void SetEodUIServantPieceGainRouteSlot(PelveBex.EvilOfDarkness.GameDatascript.EliteStage stageData)
	{
		Initialize();
		this.stageData = stageData;
		if (this.stageData == null)
		{
			return;
		}
		// The stage name comes from the stage's own text key, and the icon label from a fixed key.
		labelStageName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(stageData.nameTextKey);
		labelIconName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6029);
		// Shows the elite icon and hides the store icon; the store setup does the reverse.
		spriteEliteIcon.gameObject.SetActive(true);
		spriteStoreIcon.gameObject.SetActive(false);
	}

	public void SetEodUIServantPieceGainRouteSlot()
	{
		Initialize();
		labelStageName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57059);
		labelIconName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21025);
		spriteEliteIcon.gameObject.SetActive(false);
		spriteStoreIcon.gameObject.SetActive(true);
	}

	/// <summary>
	/// Compares the stage with the farthest elite act and stage played. Earlier acts are open, the
	/// same act is open up to the farthest stage, and the first stage of the next act opens once
	/// the farthest stage number is 10: with act 2 stage 10 played, act 3 stage 1 is open. Returns
	/// false when the character is missing; stageData must be set.
	/// </summary>
	public bool CheckEliteStageOpen()
	{
		bool result = false;
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if (characterInfo != null)
		{
			if (characterInfo.StageEliteInfoData.farPlayedActElite > stageData.actNumber)
			{
				result = true;
			}
			else if (characterInfo.StageEliteInfoData.farPlayedActElite == stageData.actNumber)
			{
				if (characterInfo.StageEliteInfoData.farPlayedStageNumberInActElite >= stageData.stageNumberInAct)
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			else if (characterInfo.StageEliteInfoData.farPlayedStageNumberInActElite == 10 && characterInfo.StageEliteInfoData.farPlayedActElite + 1 == stageData.actNumber && stageData.stageNumberInAct == 1)
			{
				result = true;
			}
			else
			{
				result = false;
			}
		}
		else
		{
		}
		return result;
	}

	public void OnClickGotoStage()
	{
		// Presses with more than one touch are ignored.
		if (Input.touchCount > 1)
		{
			return;
		}
		// Store slot: leaves the current state and switches the servant UI to its piece store
		// toggle.
		if (stageData == null)
		{
			EodStateManager.Get.OutState();
			EodUIServant eodUIServant = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
			if (eodUIServant != null)
			{
				eodUIServant.toggleServantPieceStore.value = true;
			}
			return;
		}
		CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		// A missing character skips the level check, and CheckEliteStageOpen then returns false,
		// so the locked message appears.
		if (characterInfo != null && characterInfo.Level < EodDataManager.Get.GetDungeonEntryLevel(eInGameMode.Elite))
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(291));
		}
		else if (!CheckEliteStageOpen())
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			string empty = string.Empty;
			// The locked message is formatted with the stage's act and stage numbers.
			empty = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(332), stageData.actNumber, stageData.stageNumberInAct);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, empty);
		}
		else
		{
			StartCoroutine(OpenEliteStageWindow());
		}
	}

	private IEnumerator OpenEliteStageWindow()
	{
		EodUIDungeonEntrance dungeonUI = EodUIManager.Get.GetUIUnit("DungeonEntrance") as EodUIDungeonEntrance;
		if (dungeonUI != null)
		{
			// Waits one frame at a time for the dungeon request to finish before touching the
			// stage select window.
			dungeonUI.SendNetworkGetStageEliteAccomplishmentsInAct();
			while (!dungeonUI.IsProtocolComplete)
			{
				yield return null;
			}
			EodUIEliteStageSelect uiEliteStage = EodUIManager.Get.GetUIUnit("EliteStageSelect") as EodUIEliteStageSelect;
			if (uiEliteStage != null)
			{
				uiEliteStage.SetActChange(stageData.actNumber);
				uiEliteStage.NowAct = stageData.actNumber;
				uiEliteStage.Nowstage = stageData.stageNumberInAct;
				// The window stays hidden until its own request completes; then the servant UI is
				// hidden and the info popup shown.
				uiEliteStage.gameObject.SetActive(false);
				while (!uiEliteStage.IsProtocolComplete)
				{
					yield return null;
				}
				uiEliteStage.gameObject.SetActive(true);
				EodUIServant eodUIServant = EodUIManager.Get.GetUIUnit("Servant") as EodUIServant;
				if (eodUIServant != null)
				{
					eodUIServant.SetVisible(false);
				}
				uiEliteStage.ShowInfomationPopup(true);
			}
		}
	}
}
