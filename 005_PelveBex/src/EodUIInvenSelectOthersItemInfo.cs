/*
 * Fills an inventory detail panel for one selected item (icon, name, owned count and description)
 * and decides which action buttons it shows: sell, equip or release for potions, and title
 * registration. SetEodUIInvenSelectOthersItemInfo is the entry point. It resets the panel through
 * Initialize and then runs the setters in order, all of which read the stored m_ItemInfo. Equip
 * and release share one server request: the click handler sets m_checkEquipState,
 * SendNetworkEquipPotion binds the callbacks, the transfer callback copies that flag into the
 * request, and the completion callback applies it to the item and swaps the visible button.
 * Selling opens a single-item sale popup whose reference is kept on the parent inventory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using Define = PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Define;

public sealed class EodUIInvenSelectOthersItemInfo : EodUIBase
{
    #region Unity Editor

    /// <summary>
    /// Parent that the item icon prefab is instantiated under; its own UITexture is turned off once
    /// an icon is requested.
    /// </summary>
    public GameObject   m_ItemIconSpawn                                 = null;             // 아이템 아이콘 스폰

    public GameObject   m_btnEquipConsume                               = null;             // 장비 / 소모품
    public GameObject   m_btnClearConsume                               = null;             // 장비해체       
    public GameObject   m_BtnSales                                      = null;             // 판매버튼
    public GameObject   m_btnRegistraionTitle                           = null;             // 칭호 등록
    public GameObject   m_spriteSalesBlock                              = null;
   
    #endregion

    /// <summary>
    /// Created on the first SetItemIcon call and reused for every later item shown by this panel.
    /// </summary>
    private EodUIInvenItemIcon              m_InvenItemIcon             = null;             // 아이템 아이콘

    public UILabel                          m_LabelItemName             = null;             // 아이템 이름
    public UILabel                          m_LabelItemCount            = null;             // 보유한 아이템 수                                
    public UILabel                          m_LabelDescription          = null;             // 아이템 설명    
    public UILabel                          m_LabelBtnItemSales         = null;             // 판매 버튼
    public UILabel                          m_labelBtnRegistraionTitle  = null;             // 칭호버튼 
    
    /// <summary>
    /// Item currently shown; every setter and click handler reads it, so it must be set before any
    /// of them run.
    /// </summary>
    private ItemInfo                        m_ItemInfo                  = null;
    /// <summary>
    /// Inventory that opened this panel; it receives the sale popup reference and is asked to
    /// refresh after a potion toggle.
    /// </summary>
    private EodUIItemInventory              m_Parent                    = null;             // 부모 인벤토리

    /// <summary>
    /// Requested equip state for the potion toggle: true from the equip button, false from the
    /// release button. It is copied into the outgoing request and, on success, into the item, so it
    /// must be set before SendNetworkEquipPotion runs.
    /// </summary>
    private bool                            m_checkEquipState           = false;
    /// <summary>
    /// Handler for the potion toggle protocol, fetched again and given fresh callbacks on every
    /// send.
    /// </summary>
    private TogglePotionEvent               togglePotionEvent           = null;

    private void Awake()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    /// <summary>
    /// Showing the panel resets it through Initialize; hiding it leaves labels and buttons as they
    /// were.
    /// </summary>
    public override void SetVisible(bool visible)                                                                // SetVisible override
    {
        base.SetVisible(visible);

        if (visible == true)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Reloads the localized button captions and hides the equip and release buttons; the sale and
    /// title buttons are left to SetButtonState and SetConsumeItem.
    /// </summary>
    public void Initialize()                                                                                // 초기화
    {
        InitializeText();

        m_checkEquipState = false;
        ActiveButtonEquipConsume(false);  
        ActiveButtonClearConsume(false);       
    }



    void InitializeText()                                                                                   // 텍스트 초기
    {
        m_LabelBtnItemSales.text = string.Empty;
        m_labelBtnRegistraionTitle.text = string.Empty;

        // Captions come from the text table in the current language, so they are looked up again
        // each time the panel is initialized.
        m_LabelBtnItemSales.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5048);           // 판매
        m_labelBtnRegistraionTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21412);   // 칭호 등록
    }



    /// <summary>
    /// NGUITools.SetActive toggles the whole button object, hiding it rather than greying it out.
    /// </summary>
    public void ActiveButtonEquipConsume(bool bCheck)                                                      // 장비 소모품 버튼 
    {
        NGUITools.SetActive(this.m_btnEquipConsume, bCheck);
    }

    public void ActiveButtonClearConsume(bool bCheck)                                                        // 장비 해체 버튼
    {
        NGUITools.SetActive(this.m_btnClearConsume, bCheck);
    }

    public void ActiveButtonSale(bool bCheck)
    {
        NGUITools.SetActive(this.m_BtnSales, bCheck);
    }

    public void ActiveButtonRegistraionTitle(bool bCheck)
    {
        NGUITools.SetActive(this.m_btnRegistraionTitle, bCheck);
    }




    /// <summary>
    /// Entry point used by the inventory. Initialize runs before the new item is stored, so equip
    /// buttons left over from the previous item are hidden. With a null item only that reset
    /// happens, and the name, count, description and icon keep what they showed before.
    /// </summary>
    public void SetEodUIInvenSelectOthersItemInfo(EodUIItemInventory parent, ItemInfo itemInfo)
    {
        Initialize();

        m_Parent = parent;
        m_ItemInfo = itemInfo;

        if (m_ItemInfo != null)
        {
            // Icon, name, count and description are filled first; SetButtonState and
            // SetConsumeItem then pick the action buttons, each hiding its buttons before
            // deciding.
            SetItemIcon(m_ItemInfo);
            SetItemName();
            SetItemCount();
            SetItemDescription();

            SetButtonState();
            SetConsumeItem();
        }
        else
        { }
    }



    private void SetItemIcon(ItemInfo itemInfo)                                                                 // 아이템 아이콘 설정
    {
        // On the first call the icon prefab is created and attached under m_ItemIconSpawn; later
        // calls only rebind the existing icon to the new item.
        if (m_InvenItemIcon == null)
        {
            GameObject preIcon = EodUIManager.Get.CreateSubUI("InvenItemIcon");
            // The spawn texture is hidden before the prefab check, so a missing prefab leaves an
            // empty slot and the next call tries to create the icon again.
            m_ItemIconSpawn.GetComponent<UITexture>().enabled = false;

            if (preIcon == null) { return; }
         
            GameObject newIcon       = NGUITools.AddChild(m_ItemIconSpawn, preIcon);
            m_InvenItemIcon          = newIcon.GetComponent<EodUIInvenItemIcon>();
            m_InvenItemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
        else
        {
            m_InvenItemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
    }

    private void SetItemName()                                                                                 // 아이템 이름 설정
    {
        m_LabelItemName.text = string.Empty;

        // The name comes from the item table entry for the item's GeneralTypeCode; if that code
        // has no entry the label stays empty.
        var itemData        = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        if (itemData != null)
        {
            m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey); 
        }
        else
        { }
    }

    private void SetItemCount()                                                                                 // 아이템 개수 설정
    {
        m_LabelItemCount.text = string.Empty;
        
        // The count is formatted with thousands separators and no decimals, so Count 12345 gives
        // "12,345", which is then placed into the localized text at {0}.
        m_LabelItemCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5103),
                                                                                                         m_ItemInfo.Count.ToString("#,##0")); 
        // *개 보유중   
    }

    private void SetItemDescription()                                                                           // 아이템 설명 셋
    {
        // The description key comes from the item's own ItemData rather than from an ItemTable
        // lookup, and is converted to int for the text table.
        m_LabelDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(Convert.ToInt32(m_ItemInfo.ItemData.descriptionTextCode));
    }



    private void SetButtonState()                                                                               // 버튼 상태
    {
        // Hidden first so that an item missing from the item table shows no sale button.
        ActiveButtonSale(false);                                                                                // 판매 버튼 활성화 설정
        var itemData         = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);

        if (itemData != null)
        {
            if (itemData.enableToSell == eEnableToSellType.Enable)                                       // 판매 버튼 기본 보이기
            {               
                ActiveButtonSale(true);
                m_BtnSales.SetActive(true);
            }
            else                                                                                                 // 판매할 수 없다면 비활성화
            {
                // For an unsellable item the sale caption is also set to a darker grey (102/255
                // per channel) while the button object is hidden.
                m_LabelBtnItemSales.color    = new Color(102 / 255.0f, 102 / 255.0f, 102 / 255.0f, 1.0f);
                m_BtnSales.SetActive(false);
            }
        }      
    }

    private void SetConsumeItem()                                                                               // 소모품 / 장비 아이템 슽팅부분
    {
        // All three action buttons are hidden first and only the branch matching the item's
        // EquipType turns one back on, so other types show none of them.
        ActiveButtonEquipConsume(false);         
        ActiveButtonClearConsume(false);
        ActiveButtonRegistraionTitle(false);

        switch (m_ItemInfo.EquipType)                                                                            // 장비 부분
        {
            case eEquipType.Equipment_Potion:                                                             // 소모품                      
            {
                // Potion buttons appear only while a selected character exists; an equipped potion
                // offers release and an unequipped one offers equip.
                CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                if (characterInfo != null)
                {
                    if (m_ItemInfo.IsEquipCheck == true)                                                        // 이미 착용된 아이템   
                    {
                        ActiveButtonClearConsume(true);
                    }
                    else                                                                                        // 처음 착용하는 아이템 
                    {
                        ActiveButtonEquipConsume(true);
                    }
                }
                else
                { }
            } 
            break;    
            case eEquipType.Consume_RegistrationTitle:
            {
                ActiveButtonRegistraionTitle(true);
            } 
            break; 
            default:
                break;
        }       
    }



    public void OnClickClose()                                                                                  // 나가기 버튼
    {
        // Taps made with more than one finger on screen are ignored; the same guard opens each
        // click handler below.
        if (Input.touchCount > 1) { return; }
        
        // Closing pops the current UI state instead of hiding this object directly.
        EodStateManager.Get.OutState();
    }

    public void OnClickSales()                                                                                    // 아이템 판매
    {
        if (Input.touchCount > 1) { return; }

        // Sellability is checked again from the item table before the popup opens.
        PelveBex.EvilOfDarkness.GameDatascript.Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);

        if (itemData.enableToSell == eEnableToSellType.Disable)                                // 아이템을 판매할 수 없다면
        {
            // This message is a fixed string rather than a text table entry, and it is shown
            // through the OK message state.
            string salesMessage  = "판매할 수 없는 아이템입니다.";
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, salesMessage, null, null, null);

            return;
        }

        // The popup state is entered before the prefab is created; the popup becomes a child of
        // this panel and is given this panel and the item.
        EodStateManager.Get.InState(eStatePosition.InvenSingleSalesPopup);
        GameObject preSingleSales   = EodUIManager.Get.CreateSubUI("InvenSingleSalesPopup");
            
        if (preSingleSales == null) { return; }

        GameObject newSingleSales   = NGUITools.AddChild(this.gameObject, preSingleSales);
        m_Parent.m_InvenSingleSalesPopup    = newSingleSales.GetComponent<EodUIInvenSingleSalesPopup>();

        m_Parent.m_InvenSingleSalesPopup.SetEodUIInvenSingleSalesPopup(this, m_ItemInfo);
    }

    public void OnClickEquipConsume()                                                                           //★ 장비 / 소모품
    {
        if (Input.touchCount > 1) { return; }

        // Only potions send a request; for other types this handler just updates the flag.
        m_checkEquipState = true;                                                                               // 착용  

        if (m_ItemInfo != null)
        {
            switch(m_ItemInfo.EquipType)
            {
                case eEquipType.Equipment_Potion:                                                        // 소모품
                {
                    SendNetworkEquipPotion();
                } 
                break; 
            }
        }
        else
        { }
    }

    public void OnClickClearConsume()                                                                           // ★ 장비 해체 / 소모품 착용 해제
    {
        if (Input.touchCount > 1) { return; }

        // Sends the same request as equipping; only the flag differs, and the transfer callback
        // sends it as equip = false.
        m_checkEquipState = false;                                                                              // 착용해제

        if (m_ItemInfo != null)
        {
            switch (m_ItemInfo.EquipType)
            {
                case eEquipType.Equipment_Potion:                                                        // 소모품
                {
                    SendNetworkEquipPotion();
                } 
                break;
            }
        }
        else
        { }
    }

    public void OnClickRegistrationTitle()
    {
        if (Input.touchCount > 1) { return; }

        // The current state is left before entering the title registration ticket state and
        // showing the TitleRegistration UI.
        EodStateManager.Get.OutState();

        EodStateManager.Get.InState(eStatePosition.TitleRegistrationTicket);
        EodUIManager.Get.SetVisible("TitleRegistration", true);
    }


    #region Network      


    //-------------------------------------------------------------------------------------------------
    //  가진 포션으로 장착 해제                                                                             
    void SendNetworkEquipPotion()
    {   
        // A waiting UI is shown here and removed at the start of OnCompleteEquipPotion, whatever
        // the result.
        EodUIManager.Get.CreateWaitingUI(true, true);

        togglePotionEvent                   = EodNetworkManager.Get.GetEventHandlerTest<TogglePotionEvent>(Define.eProtocolCode.TogglePotion);
        // The callbacks are assigned before Transfer so that this panel fills the request and
        // handles the answer.
        togglePotionEvent.OnTransfer        = OnTransferEquipPotion;
        togglePotionEvent.OnComplete        = OnCompleteEquipPotion;

        togglePotionEvent.Transfer();
    }

    void OnTransferEquipPotion(PelveBex.EvilOfDarkness.Protocol.Game.TogglePotion.Request request)                     // OnTransfer //
    {
        CAutoLoginAccount autoLogin                   = new CAutoLoginAccount();
                                                                                                              
        // Request fields are filled only if the stored auto-login account loads; otherwise the
        // request keeps its defaults.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLogin, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE) == true)         // 레지스터 캐릭터 인증 ID
        {    
            // UInt64.Parse throws if the stored number is not a plain unsigned integer.
            request.authenticationNumber                    = UInt64.Parse(autoLogin.strAutoLoginNumber);
            request.potionGtc                               = (int)m_ItemInfo.GeneralTypeCode;
            // Sends the flag chosen by the last click: true to equip, false to release.
            request.equip                                   = m_checkEquipState;

            CharacterInfo characterInfo                     = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                // The character ID is set only if a selected character is found.
                request.characterId                         = characterInfo.CharacterID;
            }
            else
            { }
        }
        else
        { }  
    }

    void OnCompleteEquipPotion(int result, PelveBex.EvilOfDarkness.Protocol.Game.TogglePotion.Response response)       // OnComplete //
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case 0:                                                                                                       // Success      
            {
                if (response != null)
                {
                    // Both buttons are hidden before the correct one is shown again from the new
                    // state.
                    ActiveButtonClearConsume(false); 
                    ActiveButtonEquipConsume(false);

                    CharacterInfo characterInfo     = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                    if (characterInfo != null)  
                    {
                       // Every potion in the character's Worthes list is marked unequipped before
                       // this item receives the new flag, so an equip moves the flag here and a
                       // release leaves no potion in that list flagged.
                       List<ItemInfo> findItem      = characterInfo.Worthes.FindAll(n => n.EquipType == eEquipType.Equipment_Potion);
                        
                        foreach (ItemInfo removeItem in findItem) 
                        {
                            removeItem.IsEquipCheck = false;
                        }

                        m_ItemInfo.IsEquipCheck         = m_checkEquipState;

                        // After an equip the release button is offered; after a release the equip
                        // button is offered.
                        if (m_checkEquipState == true)
                        {                    
                            ActiveButtonClearConsume(true);      
                        }
                        else
                        {                    
                            ActiveButtonEquipConsume(true);                  
                        } 

                        // 보여지는 포션 이펙트 아이콘 (상의 영역)
                        m_Parent.RefreshConsumeItem();
                    }
                    else
                    { }
                }
                else
                { }
            }
            break;
            
            // Each listed nonzero result code opens an OK message with its own localized text; the
            // buttons and the item's flag stay as they were before the click.
            case 2109:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, 
                                               EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(322), null, null, null);
            } 
            break;  
            
            case 2034:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, 
                                               EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(323), null, null, null);
            }
            break;

            case 2104:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK,
                                               EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(324), null, null, null);
            }
            break; 

            default:

                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result) == true) { }

                break;
        }
    }
    #endregion
}
