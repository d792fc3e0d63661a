/*
 * Runs a popup that decomposes many inventory items in one request. The inventory window calls
 * SetEodUIInvenMultiDecompositionPopup to register itself as parent, give every grade slot the
 * ItemDecompositionCount callback and switch on the starting category toggle. Category toggles
 * pass the chosen type to all grade slots, and the slots report selection changes back through the
 * callback, which keeps a running material total and the category check marks. The decompose
 * button runs a chain of confirmation steps, each of which collects the selection from the slots
 * again and moves on either directly or through a dialog's OK callback. The last step sends a
 * DecomposeItem request, and a successful response updates the character's currency and item rack,
 * then plays the result effect.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;
using State = PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Game;
using static PelveBex.EvilOfDarkness.Define.Character;

public sealed class EodUIInvenMultiDecompositionPopup : EodUIBase
{
	public EodUIItemInventory m_Parent;
	public List<EodUIInvenGradeSelectItemSlot> m_GradeItemSlots = new List<EodUIInvenGradeSelectItemSlot>();
	public UILabel m_LabelItemDecompositionTitle = null;
	public UILabel m_LabelItemCatagorySelect = null;
	public UILabel m_LabelItemGradeSelect = null;
	public UILabel m_LabelDecompositionTip = null;
	public UILabel m_LabelBtnItemDecomposition = null;
	public UILabel m_LabelBtnItemDecompositionCount = null;
	public UILabel m_LabelBtnBack = null;
	public UILabel m_LabelExceptLorvitorItem = null;
	public UISprite m_SpriteWeaponCheckMark = null;
	public UISprite m_SpriteArmorCheckMark = null;
	public UISprite m_SpriteAccessoryCheckMark = null;
	public UIToggle m_ToggleWeapon = null;
	public UIToggle m_ToggleArmor = null;
	public UIToggle m_ToggleAccessory = null;
	public UIToggle m_ToggleExceptLorvitorItem = null;
	/// <summary>
	/// Taken from this GameObject in Awake; used only to fire the multi-decomposition effect
	/// trigger.
	/// </summary>
	private Animator m_Animator = null;
	/// <summary>
	/// Running material total for every item the slots have reported, changed only by
	/// ItemDecompositionCount and clamped at zero there.
	/// </summary>
	private int m_ItemDecompositionCount = 0;
	/// <summary>
	/// Set by SelectItemType to the last category passed in.
	/// </summary>
	private eTargetInventoryType m_eCurrentCatagoryType;
	/// <summary>
	/// Time in seconds used three ways after a success: as the result popup duration, as the Invoke
	/// delay for EffectAnimationEnd, and as the input stop time.
	/// </summary>
	public float m_EffectDuration = 2.0f;

	/// <summary>
	/// Fetched again and given new callbacks on every SendNetworkDecomposeItem call.
	/// </summary>
	private DecomposeItemEvent decomposeItemEvent;

	void Awake ()
	{
		m_Animator = GetComponent<Animator>();
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	// 팝업창이 출력될때 초기화 작업
	public override void SetVisible(bool visible)
	{
		// The base visibility change always runs; Initialize runs only when showing, so hiding
		// leaves labels and toggles as they are.
		base.SetVisible(visible);
		
		// Popup창이 열려있으면
		if(visible == true)
		{
			//요청 ItemCode가 존재하는 슬롯 Dataset재구축.
			Initialize();
		}
	}

	/// <summary>
	/// Resets labels, the except toggle and the three check marks only; category toggles and slot
	/// selections keep their values.
	/// </summary>
	public void Initialize()
	{
		// 텍스트
		InitializeText();
		
		// [x], [x]= false
		m_ToggleExceptLorvitorItem.value = true;

		// [v], [v]= false
		NGUITools.SetActive(m_SpriteWeaponCheckMark.gameObject, false);
		NGUITools.SetActive(m_SpriteArmorCheckMark.gameObject, false);
		NGUITools.SetActive(m_SpriteAccessoryCheckMark.gameObject, false);
	}

	void InitializeText()
	{
		// 분해 재료 수량 텍스트
		m_LabelBtnItemDecompositionCount.text = m_ItemDecompositionCount.ToString ();
		// "아이템 일괄 분해" 텍스트
		m_LabelItemDecompositionTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5085);
		// "아이템 종류 선택" 텍스트
		m_LabelItemCatagorySelect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5086);
		// "아이템 등급 선택" 텍스트
		m_LabelItemGradeSelect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5087);
		// "팁" 텍스트
		m_LabelDecompositionTip.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(100);
		// 분해하기" 텍스트
		m_LabelBtnItemDecomposition.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5083);
		// "뒤로" 텍스트
		m_LabelBtnBack.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5036);
		// "강려 아이템 제외 텍스트"
		m_LabelExceptLorvitorItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5122);
	}

	public void OnClose()
	{
		SetVisible(false);
	}

	public void SetEodUIInvenMultiDecompositionPopup(EodUIItemInventory parent, eTargetInventoryType invenType)
	{
		// 아이템 인벤창에서 생성되고 등록된 팝업창
		m_Parent = parent;

		//요청 ItemCode가 존재하는 슬롯 Dataset재구축.
		Initialize();

		//개별 ItemDecompositionCount 기능 등록.
		foreach(EodUIInvenGradeSelectItemSlot unit in m_GradeItemSlots)
		{
			// Every slot shares this one callback, so all slots add to and subtract from the same
			// m_ItemDecompositionCount.
			unit.SetEodUIInvenGradeSelectItemSlot(ItemDecompositionCount);
		}

		// 아이템 종류별 체크 토글 초기 실행
		switch (invenType)
		{
		case eTargetInventoryType.eTIT_Weapon:
			m_ToggleWeapon.value = true;
			break;
		case eTargetInventoryType.eTIT_Armor:
			m_ToggleArmor.value = true;
			break;
		case eTargetInventoryType.eTIT_Accessory:
			m_ToggleAccessory.value = true;
			break;
		}
	}
	
	
	public void OnClickCatagoryToggles()
	{
		// Presses made with more than one touch are ignored here and in the other click handlers.
		if(Input.touchCount > 1)
		{
			return;
		}
		
		// 무기류 체크 확인
		if(m_ToggleWeapon.value == true)
		{
			SelectItemType(eTargetInventoryType.eTIT_Weapon);
		}
		
		// 갑옷류 체크 확인
		if(m_ToggleArmor.value == true)
		{
			SelectItemType(eTargetInventoryType.eTIT_Armor);
		}
		
		// 장신구류 체크 확인
		if(m_ToggleAccessory.value == true)
		{
			SelectItemType(eTargetInventoryType.eTIT_Accessory);
		}
		
	}

	public void OnToggleExceptLorvitorItem()
	{
		foreach(EodUIInvenGradeSelectItemSlot unit in m_GradeItemSlots)
		{
			// Every slot receives the same current toggle value.
			unit.SetWhetherExceptLorvitorItemOrNot(m_ToggleExceptLorvitorItem.value);
		}
	}
	
	public void OnClickGuide()
	{
		// 터치 가능한 상태 여부 확인
		if(Input.touchCount > 1)
		{
			return;
		}
		
		// If the generated unit is not an EodUIGuidebook, the cast yields null and no state is
		// pushed.
		EodUIGuidebook ui = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;
		
		if(ui != null)
		{
			EodStateManager.Get.InState(eStatePosition.Guidebook);
			ui.SetVisible(true);
			ui.LinkGuideCatagory(1004009);
		}
	}

	private void SelectItemType(eTargetInventoryType invenType)
	{
		// 타입 저장
		m_eCurrentCatagoryType = invenType;

		foreach(EodUIInvenGradeSelectItemSlot unit in m_GradeItemSlots)
		{
			unit.SelectItemType(invenType);
		}
	}
	
	/// <summary>
	/// The sign scales each item's materials, so a positive value adds them to the total and a
	/// negative value removes them.
	/// </summary>
	public void ItemDecompositionCount(List<ItemInfo> items, int sign)
	{
		// 분해할수 있는 아이템 갯수 
		foreach(ItemInfo item in items)
		{
			// 아이템 정보
	        var itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)item.GeneralTypeCode);
			// 분해 재료 정보
	        ItemDecompose decompositon = EodGameDatascriptManager.Get.ItemDecomposeTable.GetData(itemData.decompositionCode);
			// 인챈 강화레벨에 대한 지급 추가 재료 획득
	        int additionalcount = (int)(Mathf.Pow((float)item.EnhanceLevel, 1.7f) * 1.25f);
			// (인챈 강화레벨에 대한 추가 획득 재료 + 개별 분해 재료 아이템의 수량)
	        int itemCount = additionalcount + decompositon.itemCount;
			
			// For example, a level-3 item whose decompose row gives 2 materials changes the total
			// by 10 times the sign.
			m_ItemDecompositionCount += (itemCount) * sign;
		}
		
		// Keeps the shown total from dropping below zero when removals exceed what was added.
		if(m_ItemDecompositionCount < 0)
		{
			m_ItemDecompositionCount = 0;
		}
		m_LabelBtnItemDecompositionCount.text = m_ItemDecompositionCount.ToString();
		
		// 아이템 종류별 체크 마크 설정 (SetActive)
		SetCatagoryCheckMark();
	}
	
	private void SetCatagoryCheckMark()
	{
		// A category's mark shows when at least one grade slot reports that category as toggled.
		EodUIInvenGradeSelectItemSlot weapon = m_GradeItemSlots.Find(target => target.GetWhetherToggledOrNot(eTargetInventoryType.eTIT_Weapon) == true);
		m_SpriteWeaponCheckMark.gameObject.SetActive(weapon == null ? false : true);
		
		EodUIInvenGradeSelectItemSlot armor = m_GradeItemSlots.Find(target => target.GetWhetherToggledOrNot(eTargetInventoryType.eTIT_Armor) == true);
		m_SpriteArmorCheckMark.gameObject.SetActive(armor == null ? false : true);
		
		EodUIInvenGradeSelectItemSlot accessory = m_GradeItemSlots.Find(target => target.GetWhetherToggledOrNot(eTargetInventoryType.eTIT_Accessory) == true);
		m_SpriteAccessoryCheckMark.gameObject.SetActive(accessory == null ? false : true);
	}
	
	public void OnClickItemDecomposition()
	{
		if(Input.touchCount > 1)
		{
			return;
		}
	
		// 현재 실행할수 있은 슬롯 배열 정보 취득.
		List<ItemInfo> items = new List<ItemInfo>();
		// Gathers the selection from every grade slot, in list order.
		m_GradeItemSlots.ForEach(target => items.AddRange(target.GetAllSelectedSlot()));

		// 1단계: 선택된 아이템 없음.
		if(items.Count == 0)
		{
			// "아이템을 선택하지 않았습니다."
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (220);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, message, null, null, null);
		}

		// 2단계: 강려 아이템 지정 여부
		else if(items.Exists(target => target.ItemData.lorvitorItem == true))
		{
			// "강려 아이템은 분해되지 않습니다. \n계속 진행하시겠습니까?"
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (221);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			// OK continues to the enhance-level check; Cancel has no callback, so the chain stops
			// there.
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, message, OnMessageItemEnhanceLevelCheck, null, null);
		}
		else
		{
			// 3번 단계로
			OnMessageItemEnhanceLevelCheck();
		}
	}
	
	private void OnMessageItemEnhanceLevelCheck()
	{
		// 현재 실행할수 있은 슬롯 배열 정보 취득.
		List<ItemInfo> items = new List<ItemInfo>();
		// Each step collects the selection again instead of receiving it from the step before.
		m_GradeItemSlots.ForEach(target => items.AddRange(target.GetAllSelectedSlot()));
		
		// 3단계: 인챈 강화된 아이템제거 경고
		if(items.Exists(target => (int)target.EnhanceLevel > 0))
		{
			// "강화 아이템은 강화 재료로 넣을 수 없습니다. \n분해 하시면 전부 제거 됩니다. \n계속 진행하시겠습니까?"
			string message = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (106), items.Find(target => (int)target.EnhanceLevel > 0).EnhanceLevel);
			// 다음 단계로
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			// OK continues to the grade check; Cancel ends the chain.
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, message, OnMessageItemGradeCheck, null, null);
		}
		else
		{
			// 4단계로
			OnMessageItemGradeCheck();
		}
	}
	
	private void OnMessageItemGradeCheck()
	{
		//현재 실행할수 있은 슬롯 배열 정보 취득.
		List<ItemInfo> items = new List<ItemInfo>();
		m_GradeItemSlots.ForEach(target => items.AddRange(target.GetAllSelectedSlot()));

		// 4단계: 유니크 등급 이상 아이템 제거 경고
		if(items.Exists(target => (int)target.ItemGrade >= 5) == true)
		{
			// "아이템 등급이 높은 아이템을 선택했습니다.\n높은 등급의 아이템을 분해하면 획득하는 재료가 감소합니다.\n계속 진행하시겠습니까?"
			string message = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage (107);
			EodStateManager.Get.InState(eStatePosition.OkMessageButton);
			// OK sends the request; Cancel ends the chain without sending.
			EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, message, SendNetworkDecomposeItem, null, null);
		}
		else
		{
			//  선택한 모든 아이템들을 분해.
			SendNetworkDecomposeItem();
		}
	}
	
    void SuccessDecomposition(ItemInfo itemInfo)
    {
        // Shows the result popup, fires the effect trigger, and schedules EffectAnimationEnd after
        // m_EffectDuration while input stays stopped for the same time.
        m_Parent.CreateResultPopup (itemInfo, EodUIInvenSelectItemInfo.eItemProccessType.eDecomposition, m_EffectDuration);
        m_Animator.SetTrigger ("MultiDecomposition_01");
        Invoke ("EffectAnimationEnd", m_EffectDuration);
        EodStateManager.Get.SetStopState (m_EffectDuration);
    }

    void EffectAnimationEnd()
    {
        // Clears the stop, pops the current state and pushes the result popup state, in that
        // order.
        EodStateManager.Get.SetStopState (0f);
        EodStateManager.Get.OutState ();
        EodStateManager.Get.InState (eStatePosition.InvenWorkResultPopup);
    }

	public void OnClickClose()
	{
		if(Input.touchCount > 1)
		{
			return;
		}

		// Closing only pops the state stack and does not call SetVisible here.
		EodStateManager.Get.OutState();
	}

    //분해 패킷
    private void SendNetworkDecomposeItem()
	{
		// The waiting UI opened here is removed in OnCompleteDecomposeItem, whatever the result.
		EodUIManager.Get.CreateWaitingUI(true, true, true);
		decomposeItemEvent = EodNetworkManager.Get.GetEventHandlerTest<DecomposeItemEvent>(State.DecomposeItem);
		// Both callbacks are attached before Transfer so the request can be filled in and its
		// result handled.
		decomposeItemEvent.OnTransfer = new NetworkEvent<DecomposeItem.Request, DecomposeItem.Response>.CallbackTransfer(OnTransferDecomposeItem);
		decomposeItemEvent.OnComplete = new NetworkEvent<DecomposeItem.Request, DecomposeItem.Response>.CallbackComplete(OnCompleteDecomposeItem);
		decomposeItemEvent.Transfer();
    }
	private void OnTransferDecomposeItem(DecomposeItem.Request request)
	{
		CAutoLoginAccount cAutoLoginAccount = new CAutoLoginAccount();
		// The request fields are filled in only when the auto-login account loads from the
		// registry.
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, cAutoLoginAccount, eClass.ECC_NONE))
		{
			// 패킷 
			request.authenticationNumber = ulong.Parse(cAutoLoginAccount.strAutoLoginNumber);
			var MyCharacterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			// 선택된 분해 아이템 정보 재취득
	        List<ItemInfo> items = new List<ItemInfo>();
	        m_GradeItemSlots.ForEach(target => items.AddRange(target.GetAllSelectedSlot()));
			
			request.characterId = MyCharacterInfo.CharacterID;
			// Item IDs go into the request in the same slot order used by the confirmation steps.
			request.items = new ulong[items.Count];
			for(int i=0; i<items.Count; i++)
			{
				request.items[i] = items[i].ID;
			}
			
		}
	}
	
	//분해한다를 클릭했을때 실행하는 이벤트 요청에 대한 결과처리
	private void OnCompleteDecomposeItem(int result, DecomposeItem.Response response)
	{
        EodUIManager.Get.RemoveWaitingUI();
		// Only result 0 is handled; any other code does nothing beyond removing the waiting UI.
		switch (result)
		{
			// 성공시
			case 0:
				
				// 응답이 존재하는지!
				if(response != null)
				{
					
					if(response.decomposedItems != null)
					{
						ItemInfo successDecompositionInfo;
						ItemDecompose decompositionInfo;
						ItemInfo essenceItemInfo;
						Item essenceObjectInfo;
						
						EodUIItemInventory ItemInvenWnd;
						
						CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
						
						// 보상 아이템 갱신
						// 제거 아이템들 반영.
						// 분해 아이템 보상 해놓고 지우기.

						decompositionInfo = EodGameDatascriptManager.Get.ItemDecomposeTable.GetDataFirst();
						if(decompositionInfo != null)
						{
	                        // 정상적으로 분해된 아이템에 대한 재화 반영.
							character.AddWorthesItemCount(decompositionInfo.decompositionItemCode,response.essenceAmount, false);
						}
						
						//분해된 아이템 제거.(인벤 아이템 리스트에서 제거.)
						foreach (ulong itemID in response.decomposedItems)
						{
							// IDs the server returns that are not in the character's items are
							// skipped.
							successDecompositionInfo = character.FindItem(itemID);
							
							if(successDecompositionInfo != null)
							{
								character.ItemRack.Remove(successDecompositionInfo);
							}
						}
						
						// 분해된 아이템 최종결과 출력하기.
						essenceObjectInfo = EodGameDatascriptManager.Get.ItemTable.GetData(decompositionInfo.decompositionItemCode);
						if(essenceObjectInfo != null)
						{
							// Builds a display-only item from the table data and the returned
							// amount for the result popup.
							essenceItemInfo = new ItemInfo();
							essenceItemInfo.GeneralTypeCode = essenceObjectInfo.generalTypeCode;
							essenceItemInfo.Count = response.essenceAmount;
							essenceItemInfo.EquipType = essenceObjectInfo.equipType;
							
							SuccessDecomposition(essenceItemInfo);
						}

                        ItemInvenWnd = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                        if(ItemInvenWnd != null)
                        {
                            ItemInvenWnd.RefreshNoticeMark();
                        }

						// 일괄분해
						EodQuestManager.Get.SetState(eQuestKindType.ItemDecompose, EodQuestEvent.eQuestState.Completed, -1);
					}
				}
				break;
			default:
				break;
		}
    }
}
