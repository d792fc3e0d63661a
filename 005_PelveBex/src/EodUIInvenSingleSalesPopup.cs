/*
 * Lets the player choose how many of one item to sell, using a slider and plus/minus buttons, and
 * then sells it through the server. CalculationSalesCount turns the slider value into m_SellCount
 * and a price label based on the item's storeSalePrice. The sell button checks the count, then
 * passes through optional OK/Cancel prompts for enhanced and grade-5-or-above items.
 * OnMessageSalesOK then picks a request by inventory type: worth items send a code and amount,
 * while other items send their single ID. A successful reply updates the character's items and
 * gold, and SuccessItemSell then refreshes open screens, leaves the state and calls the owner's
 * close handler.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Protocol.Game.SellItemEquipment;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Result;
using PelveBex.EvilOfDarkness.Protocol.Game;
using PelveBex.EvilOfDarkness.Protocol.Common;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIInvenSingleSalesPopup : MonoBehaviour
{
	#region Public Field
	/// <summary>
	/// Signature of the owner's close handler stored in m_OnCloseCallback.
	/// </summary>
	public delegate void OnCloseCallback();

	public GameObject m_ItemIconSpawn;
	/// <summary>
	/// Created once by SetItemIcon and reused on later calls.
	/// </summary>
	private EodUIInvenItemIcon m_InvenItemIcon;

	#region UI

	public UILabel m_LabelSalesTitle;
	public UILabel m_LabelDestItem;
	public UILabel m_LabelSalesCountDesc;
	public UILabel m_LabelBtnItemSales;
    public UILabel m_LabelItemCount;

    public UILabel m_LabelSalesCountValue;
    public UILabel m_LabelSalesPrice;
    public UISlider m_SlideController;

	#endregion //UI

    /// <summary>
    /// Item being sold; every handler reads it, so one of the setup overloads must run first.
    /// </summary>
    public ItemInfo m_ItemInfo;

    public UIPlaySound m_SoundSelling;

	#endregion //Public Field

	
    private EodUIInvenSelectItemInfo m_Parent = null;

    /// <summary>
    /// Quantity derived from the slider in CalculationSalesCount. Only the worth request sends it,
    /// and OnClickItemSales refuses values of 0 or less.
    /// </summary>
    private int m_SellCount = 0;

	/// <summary>
	/// Set to the owner's OnClickClose by either setup overload and called at the end of
	/// SuccessItemSell.
	/// </summary>
	public OnCloseCallback m_OnCloseCallback = null;

    private SellItemEquipmentEvent sellItemEquipmentEvent = null;
	private SellItemWorthEvent sellItemWorthEvent = null;

	
	private void Awake() 
	{

	}

	private void Start () 
	{

	}
	
	private void Update () 
	{
	}

	#region Initialize

	public void Initialize()
	{
		InitializeText();
	}

	private void InitializeText()
	{
        m_LabelSalesTitle.text = string.Empty;
		m_LabelSalesCountDesc.text = string.Empty;
        m_LabelBtnItemSales.text = string.Empty;

        // Labels are cleared, then filled from the current-language text table.
        m_LabelSalesTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5048);
        m_LabelSalesCountDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5102);
        m_LabelBtnItemSales.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5092);
	}

	#endregion // Initialize
	
	public void OnClose()
	{

	}


    /// <summary>
    /// Setup for an EodUIInvenSelectItemInfo owner; the overload below does the same for
    /// EodUIInvenSelectOthersItemInfo. The slider is reset to 0 before CalculationSalesCount, so
    /// each opening starts at a count of 0 with steps sized to this item. With a null item only the
    /// callback and text are set, and m_ItemInfo becomes null.
    /// </summary>
    public void SetEodUIInvenSingleSalesPopup(EodUIInvenSelectItemInfo parent, ItemInfo itemInfo)
    {
        m_OnCloseCallback = parent.OnClickClose;
        Initialize();
        m_ItemInfo = itemInfo;

        if (itemInfo != null)
        {
            SetItemIcon(itemInfo);
           SetItemName();
           SetLabelItemCount();
           m_SlideController.value = 0f;
           CalculationSalesCount();
        }
        else
        {
            
        }

    }

    public void SetEodUIInvenSingleSalesPopup(EodUIInvenSelectOthersItemInfo parent, ItemInfo itemInfo)
    {
        m_OnCloseCallback = parent.OnClickClose;
        Initialize();
        m_ItemInfo = itemInfo;

        if (itemInfo != null)
        {
            SetItemIcon(itemInfo);
            SetItemName();
            SetLabelItemCount();
            m_SlideController.value = 0f;
            CalculationSalesCount();
        }
        else
        {

        }

    }

    private void SetItemIcon(ItemInfo itemInfo)
    {
        // The first call spawns the icon; later calls just pass the new item to the existing one.
        if (m_InvenItemIcon == null)
        {
            GameObject uiunit = EodUIManager.Get.CreateSubUI("InvenItemIcon");
            // The placeholder is hidden before the null check, so it stays hidden even when no
            // icon could be created.
            m_ItemIconSpawn.GetComponent<UITexture>().enabled = false;
            if (uiunit == null)
            {
                return;
            }

            GameObject spawnedUI = NGUITools.AddChild(m_ItemIconSpawn, uiunit);
            m_InvenItemIcon = spawnedUI.GetComponent<EodUIInvenItemIcon>();
            m_InvenItemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
        else
        {
            m_InvenItemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
    }

	#region OnClick

    /// <summary>
    /// Recomputes the count and price labels from the slider's current value.
    /// </summary>
    public void SetSlideControll()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        CalculationSalesCount();
    }

    public void OnClickSalesCountPlus()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Moves the slider one step. With numberOfSteps = Count + 1, a step is 1/Count; for
        // example, Count 5 gives 0.2 per press. Only the slider value changes here, and the labels
        // update when CalculationSalesCount runs.
        m_SlideController.value += 1f / (m_SlideController.numberOfSteps - 1);
    }

    public void OnClickSalesCountMinus()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // Uses the same step size as the plus button, in the other direction.
        m_SlideController.value -= 1f / (m_SlideController.numberOfSteps - 1);
    }

	public void OnClickItemSales()
	{
		if (Input.touchCount > 1)
		{
			return;
		}

        // A count of zero shows a literal message string instead of a text-table entry and stops.
        if (m_SellCount <= 0)
        {
            string text = "판매 수량을 선택하세요.";
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, null, null, null);
            return;
        }

        // Enhanced items get a confirmation with text key 108; OK moves on to the grade check and
        // Cancel does nothing.
        if (m_ItemInfo.EnhanceLevel > 0)
        {
            string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(108);
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, text, OnMessageItemGradeCheck, OnMessageSalesCancel, null);
        }
        else
        {
            OnMessageItemGradeCheck();
        }
	}

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        EodStateManager.Get.OutState();
    }

	#endregion //OnClick

    #region PopupOK

    private void OnMessageItemGradeCheck()
    {
        // Grade 5 or higher needs one more confirmation before the sale request goes out.
        if ((int)m_ItemInfo.ItemGrade >= 5)
        {
            string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(109);
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, text, OnMessageSalesOK, OnMessageSalesCancel, null);
        }
        else
        {
            OnMessageSalesOK();
        }
    }

    private void OnMessageSalesOK()
    {
        // Worth items are sold by code and amount, so m_SellCount matters for them; any other item
        // is sold by its single ID, whatever the slider shows.
        if (m_ItemInfo.eTargetInvenType == eTargetInventoryType.Worth)
        {
            SendNetworkSellItemWorth();
        }
        else
        {
            SendNetworkSellItemEquipment();
        }
			
    }

    private void OnMessageSalesCancel()
    {

    }

    #endregion //PopupOK

    #region SetText

    private void SetItemName()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        if (item != null)
        {
            string no_Nback = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey).Replace("\n", string.Empty);
            m_LabelDestItem.text = no_Nback;
        }
        else
        {
        }
    }

    private void SetLabelItemCount()
    {
        // The count label is filled only for stacks above 1; single items get an empty label.
        if (m_ItemInfo.Count > 1)
        {
            m_LabelItemCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5103), m_ItemInfo.Count);
        }
        else
        {
            m_LabelItemCount.text =  "";
        }
    }

    #endregion //SetText
    
    /// <summary>
    /// The slider gets Count + 1 steps so its positions map to 0..Count, with a minimum of 2 steps
    /// so a single item still offers 0 and 1. The item row is dereferenced directly, so it must
    /// exist.
    /// </summary>
    private void CalculationSalesCount()
    {
        if (m_ItemInfo.Count <= 1)
        {
            m_SlideController.numberOfSteps = 1 + 1;
        }
        else
        {
            m_SlideController.numberOfSteps = m_ItemInfo.Count + 1;
        }

        // Count and price both come from value × (numberOfSteps − 1). For example, Count 5 and
        // value 0.6 give 6 steps, 0.6 × 5 = 3 to sell, and a price of storeSalePrice × 3 formatted
        // with thousand separators.
        m_LabelSalesCountValue.text = Mathf.RoundToInt((m_SlideController.value * (m_SlideController.numberOfSteps - 1))).ToString();

        m_SellCount = Mathf.RoundToInt((m_SlideController.value * (m_SlideController.numberOfSteps - 1)));

        PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        m_LabelSalesPrice.text = (Mathf.RoundToInt((item.storeSalePrice * m_SlideController.value * (m_SlideController.numberOfSteps -1)))).ToString("#,##0");
    }

    private void SuccessItemSell()
    {
        // Plays the sale sound, then refreshes the lobby goods display and the inventory slots
        // only if those screens are loaded.
        m_SoundSelling.Play();

        CharacterInfo Character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        if (lobby != null)
        {
            lobby.UpdateGoodsTween();
        }
        
        EodUIItemInventory inventory = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
        if (inventory != null)
        {
            inventory.InventorySlotRefresh();
        }

        // The popup's state is left first, then the owner's close handler runs; m_OnCloseCallback
        // must be set, which both setup overloads do.
        OnClickClose();
        m_OnCloseCallback();
    }

    #region Send & Receive Network

    private void SendNetworkSellItemEquipment()
    {
        // The waiting overlay stays until OnCompleteSellItemEquipment removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);
        
        sellItemEquipmentEvent = EodNetworkManager.Get.GetEventHandlerTest<SellItemEquipmentEvent>(eProtocolCode.SELL_ITEM_EQUIPMENT_REQUEST);
        sellItemEquipmentEvent.OnTransfer = OnTransferSellItemEquipment;
        sellItemEquipmentEvent.OnComplete = OnCompleteSellItemEquipment;
        sellItemEquipmentEvent.Transfer();
    }

    private void OnTransferSellItemEquipment(PelveBex.EvilOfDarkness.Protocol.Game.SellItemEquipment.Request request)
    {
        CAutoLoginAccount aDATA = new CAutoLoginAccount();

        // Request fields are filled only if the saved auto-login account loads; ulong.Parse throws
        // on a non-numeric stored number.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, aDATA))
        {
            request.authenticationNumber = ulong.Parse(aDATA.strAutoLoginNumber);
            CharacterInfo Character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            // sellItems always ends up as a fresh one-element array holding this item's ID.
            if (request.sellItems == null)
            {
                request.sellItems = new ulong[1];
            }
            else
            {
                request.sellItems = null;
                request.sellItems = new ulong[1];
            }

            request.characterId = Character.CharacterID;
            request.sellItems[0] = m_ItemInfo.ID;
        }
        else
        {
        }
    }

    private void OnCompleteSellItemEquipment(int result, PelveBex.EvilOfDarkness.Protocol.Game.SellItemEquipment.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        // Only result 0, with a response, a non-null sellItems and positive income, changes
        // anything; otherwise only the waiting UI is removed.
        switch (result)
        {
            case 0:
                {
                    if (response != null)
                    {
                        CharacterInfo Character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        if (response.sellItems != null && response.income > 0)
                        {
                            // Every returned ID found in the character's items is removed; IDs
                            // that are not found are skipped.
                            foreach (ulong ID in response.sellItems)
                            {
                                ItemInfo item = Character.FindItem(ID);
                                if (item != null)
                                {
                                    Character.ItemRack.Remove(item);
                                }
                                else
                                {
                                }
                            }
                            
                            if (response.income > 0)
                            {
                                // Gold comes from the server's income, not from the price label
                                // shown in the popup.
                                Character.AddWorthesItemCount(eEquipType.GOLD, response.income, false);
                                AnalyticsManager.Instance.LogSellItemGetGold(response.income, (int)Character.Level, (int)Character.GuardianLevel);
                            }
                            
                            SuccessItemSell();
                        }
                    }
                    else
                    {
                    }
                } break;
			
        }

        if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
        {
        }
    }

	private void SendNetworkSellItemWorth()
	{
		// Same request flow as the equipment sale, but using the worth protocol;
		// OnCompleteSellItemWorth removes this overlay.
		EodUIManager.Get.CreateWaitingUI(true, true, true);

		sellItemWorthEvent = EodNetworkManager.Get.GetEventHandlerTest<SellItemWorthEvent>(eProtocolCode.SELL_ITEM_WORTH_REQUEST);
		sellItemWorthEvent.OnTransfer = OnTransferSellItemWorth;
		sellItemWorthEvent.OnComplete = OnCompleteSellItemWorth;
		sellItemWorthEvent.Transfer();
	}
	
	private void OnTransferSellItemWorth(PelveBex.EvilOfDarkness.Protocol.Game.SellItemWorth.Request request)
	{
		CAutoLoginAccount aDATA = new CAutoLoginAccount();
		
		if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, aDATA))
		{
			request.authenticationNumber = ulong.Parse(aDATA.strAutoLoginNumber);
			CharacterInfo Character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
			
			// An existing sellItem object is reused; only its code and amount are overwritten
			// below.
			if (request.sellItem == null)
			{
                request.sellItem = new PelveBex.EvilOfDarkness.Protocol.Common.Data.Worth();
			}
			
			request.characterId = Character.CharacterID;
            request.sellItem.worthCode = (int)m_ItemInfo.GeneralTypeCode;
            // The amount is the slider-derived count, so a sale of 0 cannot reach here because
            // OnClickItemSales rejects it.
            request.sellItem.amount = m_SellCount;
		}
		else
		{
		}
	}
	
	private void OnCompleteSellItemWorth(int result, PelveBex.EvilOfDarkness.Protocol.Game.SellItemWorth.Response response)
	{
		EodUIManager.Get.RemoveWaitingUI();
		switch (result)
		{
		case 0:
		{
			if (response != null)
			{
				CharacterInfo Character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
				// As in the equipment reply, nothing changes unless the server returns the sold
				// item and positive income.
				if (response.sellItem != null && response.income > 0)
				{
					// Subtracts the amount the server reports as sold from the character's worth
					// stack with that code.
					Character.AddWorthesItemCount(response.sellItem.worthCode, -(response.sellItem.amount), false);
					
					if (response.income > 0)
					{
						Character.AddWorthesItemCount(eEquipType.GOLD, response.income, false);
						AnalyticsManager.Instance.LogSellItemGetGold(response.income, (int)Character.Level, (int)Character.GuardianLevel);
					}
					
					SuccessItemSell();
				}
			}
			else
			{
			}
		} break;
			
		}
		
		if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
		{
		}
	}
	
    #endregion //Send & Receive Network

}
