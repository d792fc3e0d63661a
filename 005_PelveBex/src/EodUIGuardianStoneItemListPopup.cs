/*
 * Builds and manages a popup that lists guardian stones inside a jewelry box window.
 * SetEodUIGuardianStoneItemListPopup stores the parent window and fills the localized labels. It
 * then clones one slot prefab under a UITable for each row of the guardian-stone table, or shows
 * an info panel when the table has no rows. Slots call back into this popup: a click first clears
 * every slot's selection icon through ActiveAllItemSlotSelect, then OnEventItemSlot forwards the
 * choice to the parent window. The move button opens the transcendence dungeon window for a
 * selected character of level 30 or more, and shows a message to anyone below that.
 */
using UnityEngine;

using System.Collections.Generic;    //List를 사용하기 위해서 사용함

using PelveBex.EvilOfDarkness.Data;                       // 같은 서버 끼리 묶어 프로젝트 한다.
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIGuardianStoneItemListPopup : EodUIBase
{
	/// <summary>
	/// Set by SetEodUIGuardianStoneItemListPopup and read by OnEventItemSlot, so the setup call has
	/// to run before any slot is clicked.
	/// </summary>
	private EodUIJewelryBoxWindow m_mainParent;
	/// <summary>
	/// Filled in table order by CreateGuardianStoneItemSlotList, so a slot's position in this list
	/// equals the slot index it was given.
	/// </summary>
	public List<EodUIGuardianStoneItemSlot> m_guardianStoneItemSlot = new List<EodUIGuardianStoneItemSlot>();

	public GameObject 	m_guardianStoneInfoPanel;
	public UILabel 	m_labelGetGuardianStoneDesc;
	public UILabel	m_labelBtnMoveTranscendenceDungeon;
	public UITable		 	m_UItable;

	// Use this for initialization
	void Awake()
	{

	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Despite the name, this turns the selection icon off on every slot; the clicked slot turns
	/// its own icon back on afterwards.
	/// </summary>
	public void ActiveAllItemSlotSelect()
	{
		for( int i = 0; i < m_guardianStoneItemSlot.Count ; ++i )
		{
			m_guardianStoneItemSlot[i].ActiveSelectIcon(false);
		}
	}

	public void ActiveGuardianStoneInfoPanel(bool bCheck)
	{
		NGUITools.SetActive(m_guardianStoneInfoPanel, bCheck);
	}

	/// <summary>
	/// Makes each slot re-read its equip marker from its item's SlotIndex, for use after an equip
	/// changes that value.
	/// </summary>
	public void ResetAllItemSlotEquipState()
	{
		for( int i = 0; i < m_guardianStoneItemSlot.Count ; ++i )
		{
			m_guardianStoneItemSlot[i].SetEquipState();
		}
	}

	// 초기 세팅
	public void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{
		m_labelGetGuardianStoneDesc.text = string.Empty;
		m_labelBtnMoveTranscendenceDungeon.text = string.Empty;

		m_labelGetGuardianStoneDesc.text 		= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextKey.GetGuardianStoneDesc);
		m_labelBtnMoveTranscendenceDungeon.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextKey.MoveTranscendenceDungeon);

	}

	public void CreateGuardianStoneItemSlotList()
	{
		// The prefab template for every slot; if it cannot be created, no slots are built and the
		// info panel keeps its current state.
		GameObject obj = EodUIManager.Get.CreateSubUI("GuardianStoneItemSlot");
		if( obj == null )
			return;

		// 데이타파일 인덱스들
		List<PelveBex.EvilOfDarkness.GameDatascript.GuardianStone> guardianStoneInfo = EodGameDatascriptManager.Get.GuardianStoneTable.List;
		// Counts rows from 0, so a table of three stones gives the slots indices 0, 1 and 2.
		int slot = 0;
		if( guardianStoneInfo.Count > 0 )
		{
			ActiveGuardianStoneInfoPanel(false);
			foreach( var list in guardianStoneInfo )
			{
				// AddChild clones the template under the table; the transform is then reset so the
				// UITable alone decides where the slot sits.
				GameObject slotObj = NGUITools.AddChild(m_UItable.gameObject, obj);
				EodUIGuardianStoneItemSlot bossSlot = slotObj.GetComponent<EodUIGuardianStoneItemSlot>();
				bossSlot.SetEodUIGuardianStoneItemSlot(this, list, slot);
				bossSlot.transform.localPosition = Vector3.zero;
				bossSlot.transform.localRotation = Quaternion.identity;
				bossSlot.transform.localScale = Vector3.one;
				m_guardianStoneItemSlot.Add(bossSlot);
				// repositionNow asks the UITable to lay out its children again, which picks up the
				// slots just added.
				m_UItable.repositionNow = true;
				slot++;
			}
			m_UItable.repositionNow = true;
		}
		else
		{
			// With an empty table there are no slots, so the info panel is shown in their place.
			ActiveGuardianStoneInfoPanel(true);
		}
	}

	public void SetEodUIGuardianStoneItemListPopup(EodUIJewelryBoxWindow pParent)
	{
		m_mainParent = pParent;
		// Hidden here first; CreateGuardianStoneItemSlotList shows it again only when the table is
		// empty.
		ActiveGuardianStoneInfoPanel(false);

		// 초기 세팅
		Initialize();

		CreateGuardianStoneItemSlotList();
	}

	public void OnEventItemSlot(int nSlot, ItemInfo pItemInfo, PelveBex.EvilOfDarkness.GameDatascript.GuardianStone pGuardianStone)
	{
		m_mainParent.OnSelectGuardianStoneItemInfo(eJewelryBoxType.eGuardianStone, pItemInfo, pGuardianStone);
	}

	public void OnClose()
	{
	}

	public void OnClickMoveTranscendenceDungeon()
	{
		// A tap made while more than one finger touches the screen is ignored.
		if( Input.touchCount > 1 )
			return;

		CharacterInfo info = EodDataManager.Get.SelectedCharacter;
		if( info != null )
		{
			// Characters below level 30 get an OK message and stay in this window.
			if( info.Level < 30 )
			{
				EodStateManager.Get.InState(eStatePosition.OkMessageButton);
				EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, 
				                         EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextKey.RequireTranscendenceDungeonLevelValue), null, null, null);
				return;
			}

			// The jewelry box window is removed before the dungeon state is entered; nothing at
			// all happens when no character is selected.
			EodUIManager.Get.RemoveUI("JewelryBoxWindow");
			EodStateManager.Get.InState(eStatePosition.TranscendentStageWindow);
			EodUIManager.Get.SetVisible("TranscendentDungeon", true);
		}
	}
}
