/*
 * Builds the popup that shows where pieces of a given servant can be obtained. Setup sets the
 * title and fills in the piece name and held count. It then adds one store slot plus one slot per
 * elite stage listed in the servant data, places a piece icon over a placeholder, and shrinks the
 * scroll clip when there are few rows. Closing goes through the state manager, and OnClose
 * destroys the popup object.
 */
using System;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIServantPieceGainRoutePopup : MonoBehaviour
{
	public UnityEngine.GameObject servantIconRoot;

	private EodUIServantIcon servantPieceIcon;

	public UILabel labelTitleName;

	public UILabel labelServantPiece;

	public UILabel labelServantPieceCount;

	public UITable slotUITable;

	public UIPanel scrollPanel;

	private ServantInfo servantInfo;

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
		InitializeText();
	}

	private void InitializeText()
	{
		labelTitleName.text = string.Empty;
		labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(57054);
	}

	public void SetEodUIServantPieceGainRootPopup(ServantInfo servantInfo)
	{
		Initialize();
		this.servantInfo = servantInfo;
		if (this.servantInfo != null)
		{
			SetServantPieceInfo();
			SetPieceGainRoot();
			SetServantIcon();
			ScrollClippingSize();
		}
		else
		{
		}
	}

	public void OnClickClose()
	{
		// Multi-touch presses are ignored, so a pinch cannot close the popup.
		if (Input.touchCount <= 1)
		{
			EodStateManager.Get.OutState();
		}
	}

	public void OnClose()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void SetServantIcon()
	{
		// The icon is created only once; later calls just refresh it with the new servant.
		if (servantPieceIcon == null)
		{
			GameObject gameObject = EodUIManager.Get.CreateSubUI("ServantIcon");
			if (gameObject == null)
			{
				return;
			}
			// The icon is added as a sibling of the placeholder and given its position and scale,
			// after which the placeholder is hidden.
			GameObject iconObject = NGUITools.AddChild(servantIconRoot.transform.parent.gameObject, gameObject);
			iconObject.transform.localPosition = servantIconRoot.transform.localPosition;
			iconObject.transform.localScale = servantIconRoot.transform.localScale;
			servantIconRoot.SetActive(false);
			servantPieceIcon = iconObject.GetComponent<EodUIServantIcon>();
			servantPieceIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.PieceItem);
		}
		else
		{
			servantPieceIcon.SetEodUIServantIcon(servantInfo, EodUIServantIcon.eIconType.PieceItem);
		}
	}

	private void SetServantPieceInfo()
	{
		// Cleared first so a missing item or character leaves blank labels instead of old text.
		labelServantPiece.text = string.Empty;
		labelServantPieceCount.text = string.Empty;
		Item pieceItemData = EodGameDatascriptManager.Get.ItemTable.GetData(servantInfo.ServantData.pieceTypeCode);
		if (pieceItemData != null)
		{
			labelServantPiece.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pieceItemData.nameTextKey);
			CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if (characterInfo != null)
			{
				ItemInfo itemInfo = characterInfo.Worthes.Find((ItemInfo target) => (int)target.GeneralTypeCode == pieceItemData.generalTypeCode);
				if (itemInfo != null)
				{
					// The count is shown with a fixed unit suffix; a character holding none of the
					// piece shows 0 with the same suffix.
					labelServantPieceCount.text = string.Format("{0}개", itemInfo.Count);
				}
				else
				{
					labelServantPieceCount.text = "0개";
				}
			}
			else
			{
			}
		}
	}

	private void SetPieceGainRoot()
	{
		// The parameterless setup makes this first slot the store route.
		GameObject gameObject = EodUIManager.Get.CreateSubUI("ServantPieceGainRouteSlot");
		if (gameObject != null)
		{
			GameObject storeSlotObject = NGUITools.AddChild(slotUITable.gameObject, gameObject);
			storeSlotObject.GetComponent<EodUIServantPieceGainRouteSlot>().SetEodUIServantPieceGainRouteSlot();
		}
		// Route codes missing from the elite stage table are skipped without a slot.
		foreach (int pieceGainRoot in servantInfo.ServantData.pieceGainRoot)
		{
			EliteStage data = EodGameDatascriptManager.Get.EliteStageTable.GetData(pieceGainRoot);
			if (data != null)
			{
				GameObject stageSlotTemplate = EodUIManager.Get.CreateSubUI("ServantPieceGainRouteSlot");
				if (stageSlotTemplate != null)
				{
					GameObject stageSlotObject = NGUITools.AddChild(slotUITable.gameObject, stageSlotTemplate);
					stageSlotObject.GetComponent<EodUIServantPieceGainRouteSlot>().SetEodUIServantPieceGainRouteSlot(data);
				}
			}
		}
		// Asks the UITable to lay out the newly added slots.
		slotUITable.repositionNow = true;
	}

	private void ScrollClippingSize()
	{
		// One row per route code plus the store row, with each row taken as 90 units tall.
		int num = servantInfo.ServantData.pieceGainRoot.Count + 1;
		Vector2 vector = new Vector2(scrollPanel.baseClipRegion.z, scrollPanel.baseClipRegion.w);
		if (num < 3)
		{
			// Below three rows, the clip height becomes rows × 90 and its y offset a quarter of
			// that: 1 route gives 2 rows, a height of 180 and a y offset of 45. From three rows
			// on, the original clip size is kept.
			scrollPanel.baseClipRegion = new Vector4(0f, num * 90f / 4f, vector.x, num * 90f);
		}
		else
		{
			scrollPanel.baseClipRegion = new Vector4(0f, 0f, vector.x, vector.y);
		}
	}
}
