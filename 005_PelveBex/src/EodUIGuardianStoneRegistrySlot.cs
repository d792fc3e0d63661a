/*
 * One equip slot in the guardian-stone selection popup, bound to an equip slot number by
 * m_slotIndex. SetEodUIGuardianStoneRegistrySlot shows the stone the selected character has in
 * that slot, or a registration notice icon when the slot is empty. Clicking while the parent popup
 * has a stone selected sends a ToggleGuardianStone request, whose fields are written in
 * OnTransferEquipGuardianStone. OnCompleteEquipGuardianStone then moves the equipped state from
 * the old stone to the new one, redraws the popup and the list, and refreshes combat stats and
 * battle power. The parent popup's selected item, equipped item and selected slot fields are state
 * shared with this slot and written by it.
 */
using UnityEngine;

using System.Collections.Generic;    //List를 사용하기 위해서 사용함

using PelveBex.EvilOfDarkness.Data;                       // 같은 서버 끼리 묶어 프로젝트 한다.
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Game;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

public sealed class EodUIGuardianStoneRegistrySlot : MonoBehaviour
{
	/// <summary>
	/// The owning popup; its selection, equipped item and slot index fields are read and written
	/// here.
	/// </summary>
	public EodUISelectGuardianStoneInfoPopup 	m_guardianStoneInfoParent;
	/// <summary>
	/// The stone currently in this equip slot, or null when the slot is empty.
	/// </summary>
	public ItemInfo							m_itemInfo;

	public UISprite							m_itemIcon;
	public GameObject						m_registryNotiIcon;

	public GameObject						m_selectIcon;
	/// <summary>
	/// Equip slot number; it is sent as an sbyte, so it has to stay within -128 to 127.
	/// </summary>
	public int								m_slotIndex;

	/// <summary>
	/// Fetched from the network manager on each send; its callbacks are set just before the
	/// transfer.
	/// </summary>
	private ToggleGuardianStoneEvent 	toggleGuardianStoneEvent;

	// 초기 세팅
	public void Initialize()
	{
		InitializeText();

		m_itemInfo = null;

		m_itemIcon.atlas = null;
		m_itemIcon.spriteName = string.Empty;

		NGUITools.SetActive(m_registryNotiIcon, false);
	}

	private void InitializeText()
	{

	}

	public void ActiveRegistrySelectIcon(bool bCheck)
	{
		NGUITools.SetActive(m_selectIcon, bCheck);
	}

	public void SetEodUIGuardianStoneRegistrySlot()
	{
		// 초기 세팅
		Initialize();

		ActiveRegistrySelectIcon(false);

		// 인벤 아이템이 있는지 판단
		CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if( info != null )
		{
			// Asks the character which stone occupies this equip slot.
			m_itemInfo = info.GetNewGuardianStoneBySlot(m_slotIndex);
			if( m_itemInfo != null )
			{
				// 장착된 수호석이 있는 슬롯인 경우
				NGUITools.SetActive(m_registryNotiIcon, false);

				// 아이템 이미지 세팅
				SetItemImageInfo();
			}
			else
			{
				// 장착된 수호석이 없는 슬롯인 경우
				NGUITools.SetActive(m_registryNotiIcon, true);
				// An empty slot gets a blank icon so no earlier image stays visible.
				ResetImageInfo();
			}
		}
		else
		{
		}
	}

	public void SetItemImageInfo()
	{
		// Needs m_itemInfo to be non-null; in this file it is called only after that check.
		Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
		if( itemData != null )
		{
			SetSkillImage(itemData);
		}
		else
		{

		}
	}

	void SetSkillImage(Item itemData)
	{
		Image imageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);
		if( imageInfo != null )
		{
			SetItemImage(imageInfo.atlasName, imageInfo.fileName);
		}
		else
		{
		}
	}

	void SetItemImage(string filePath, string fileName)
	{
		m_itemIcon.atlas = EodDataManager.Get.GetAtlas(filePath);
		m_itemIcon.spriteName = fileName;
	}

	public void ResetImageInfo()
	{
		m_itemIcon.atlas = null;
		m_itemIcon.spriteName = string.Empty;
	}

	/// <summary>
	/// True when the parent's registry slot at this index holds a stone whose GeneralTypeCode
	/// matches the parent's selected item. It needs m_selectItemInfo to be set and the list to have
	/// an entry at m_slotIndex.
	/// </summary>
	public bool CheckSamGuardianStone()
	{
		bool bCheck = false;
		if( m_guardianStoneInfoParent.m_guardianStoneRegistrySlotList[m_slotIndex].m_itemInfo != null )
		{
			if( m_guardianStoneInfoParent.m_guardianStoneRegistrySlotList[m_slotIndex].m_itemInfo.GeneralTypeCode == m_guardianStoneInfoParent.m_selectItemInfo.GeneralTypeCode )
			{
				bCheck = true;
			}
		}

		return bCheck;
	}

	/// <summary>
	/// Besides returning whether the slot is filled, this stores the slot's stone in the parent's
	/// m_equipedItemInfo, which OnCompleteEquipGuardianStone later unequips.
	/// </summary>
	public bool CheckSlotGuardianStoneEquipState()
	{
		bool bCheck = false;
		if( m_itemInfo != null )
		{
			bCheck = true;
			m_guardianStoneInfoParent.m_equipedItemInfo = m_itemInfo;
		}
		return bCheck;
	}

	public void OnClose()
	{
	}

	public void OnClickGuardianStoneRegistrySlot()
	{
		// There are three cases: an owned stone is selected, so the equip request is sent; only a
		// table stone is set, giving the not-owned message; nothing is selected, giving the
		// no-stone message.
		if( m_guardianStoneInfoParent.m_selectItemInfo != null )
		{
			// Records which slot was clicked on the parent before the request is built.
			m_guardianStoneInfoParent.m_selectSlotIndex = m_slotIndex;

			// 장착된 수호석인지 판단
			if( CheckSlotGuardianStoneEquipState() == true )
			{
			}

			// 수호석 등록(착용) 프로토콜 요청
			CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if( info != null )
			{
				// The request goes out only when a selected character exists.
				SendNetworkEquipGuardianStone();
			}
		}
		else if( m_guardianStoneInfoParent.m_guardianStone != null )
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextKey.NotExistGuardianStone), null, null, null);
		}
		else
		{
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(TextKey.NotExistEquipGuardianStone), null, null, null);
		}
	}

	// 수호석 착용 프로토콜
	private void SendNetworkEquipGuardianStone()
	{
		// A waiting UI is shown here; OnCompleteEquipGuardianStone removes it on every path.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		toggleGuardianStoneEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleGuardianStoneEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ToggleGuardianStone);

		// Both callbacks are assigned before Transfer: OnTransfer fills the request, and
		// OnComplete handles the reply.
		toggleGuardianStoneEvent.OnTransfer = OnTransferEquipGuardianStone;
		toggleGuardianStoneEvent.OnComplete = OnCompleteEquipGuardianStone;

		toggleGuardianStoneEvent.Transfer();
	}

	private void OnTransferEquipGuardianStone(PelveBex.EvilOfDarkness.Protocol.Game.ToggleGuardianStone.Request request)
	{
		CAutoLoginAccount autoLoginAccountInfo = new CAutoLoginAccount();
		// The authentication number comes from the saved auto-login account; if that record cannot
		// be loaded, the field keeps the request's default.
		if(EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccountInfo) == true)
		{
			request.authenticationNumber = ulong.Parse(autoLoginAccountInfo.strAutoLoginNumber);
		}
		else
		{
		}

		CharacterInfo kCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
		if( kCharacterInfo != null )
		{
			request.characterId = kCharacterInfo.CharacterID;
		}
		else
		{
		}

		// The slot and stone code sent here are the clicked slot and the parent's selected item.
		request.equipSlotIndex = (sbyte)m_slotIndex;
		request.guardianStoneCode = (int)m_guardianStoneInfoParent.m_selectItemInfo.GeneralTypeCode;
	}

	private void OnCompleteEquipGuardianStone(int result, PelveBex.EvilOfDarkness.Protocol.Game.ToggleGuardianStone.Response response)
	{
		// With a null response nothing changes except removing the waiting UI at the end.
		if( response != null )
		{
			EodQuestManager.Get.SetState(eQuestKindType.GuardianStoneRegistration, EodQuestEvent.eQuestState.Completed);
			
			CharacterInfo info = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			if( info != null )
			{
				// 기존에 있던 착용되었던 수호석의 착용 상태 해제 필요
				if( m_guardianStoneInfoParent.m_equipedItemInfo != null )
				{
					// The previously equipped stone is looked up by type code and marked
					// unequipped with SlotIndex -1, which the list slot reads as not equipped.
					ItemInfo itemInfo = info.FindGuardianStone((int)m_guardianStoneInfoParent.m_equipedItemInfo.GeneralTypeCode);
					if( itemInfo != null )
					{
						itemInfo.SlotIndex = -1;
						itemInfo.IsEquipCheck = false;
					}

					// Cleared so the next equip does not unequip the same stone again.
					m_guardianStoneInfoParent.m_equipedItemInfo = null;
				}

				// 선택한 수호석의 착용 상태 설정 필요
				m_guardianStoneInfoParent.m_selectItemInfo.SlotIndex = response.equipSlotIndex;
				m_guardianStoneInfoParent.m_selectItemInfo.IsEquipCheck = true;

				// Popup Info 갱신
				m_guardianStoneInfoParent.SetEodUISelectGuardianStoneInfoPopup(m_guardianStoneInfoParent.m_mainParent, m_guardianStoneInfoParent.m_selectItemInfo, m_guardianStoneInfoParent.m_guardianStone);

				// 장착 아이템 슬롯 상태 갱신
				m_guardianStoneInfoParent.m_mainParent.ResetGuardianStoneItemListPopup();

				// 전투 능력치 갱신
				EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(info);
				
				// 전투력 UI에 반영 UPEVENT_CHAR_POWER_CHANGED
				m_guardianStoneInfoParent.m_mainParent.SetBattlePowerChanged(eCombatPowerChangeType.EquipGuardianStone);
			}
			else
			{
			}
		}
		else
		{
		}

		EodUIManager.Get.RemoveWaitingUI();
	}
}
