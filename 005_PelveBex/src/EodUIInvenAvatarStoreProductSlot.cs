/*
 * Drives one avatar slot in the inventory store. SetEodUIInvenAvatarStoreProductSlot keeps the
 * avatar table row in avatarData and fills the name, icon, price-currency icon and either the
 * price or the owned and equipped state. avatarData is read by every handler, so the slot has to
 * be set before any click. OnClickPurchase checks the currency balance and asks for confirmation,
 * whose OK callback sends the buy request. OnClickSelect either sends an equip toggle for an owned
 * avatar or, for an unowned one, adds it to the inventory's saved avatar set. Each request shows a
 * waiting UI, fills the request in its transfer callback, and on success updates the character's
 * avatar list and refreshes the inventory slots in the completion callback.
 */
using UnityEngine;

public sealed class EodUIInvenAvatarStoreProductSlot : MonoBehaviour
{
    public UILabel labelAvatarName;
    public UILabel labelAvatarPrice;
    public UILabel labelEquipped;
    public UISprite spriteAvatarIcon;
    public UITexture textureWorthIcon;
    
    /// <summary>
    /// Table row for this slot; null makes SetEodUIInvenAvatarStoreProductSlot skip all the display
    /// setters.
    /// </summary>
    private PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarData;
    public PelveBex.EvilOfDarkness.GameDatascript.Avatar AvatarData { get { return avatarData; } }

    /// <summary>
    /// Event handlers from the network manager, kept so their callbacks stay bound to this slot for
    /// the current request.
    /// </summary>
    private BuyAvatarItemEvent buyAvatarItemEvent;
    private ToggleAvatarItemEvent toggleAvatarItemEvent;
    
    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void SetEodUIInvenAvatarStoreProductSlot(PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarData)
    {
        this.avatarData = avatarData;

        if(avatarData != null)
        {
            SetAvatarName();
            SetAvatarImage();
            SetWorthImage();
            SetAvatarpriceOrState();
        }
    }

    private void SetAvatarName()
    {
        labelAvatarName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(avatarData.nameTextKey);
    }

    private void SetAvatarImage()
    {
        PelveBex.EvilOfDarkness.GameDatascript.Image iconImage = EodGameDatascriptManager.Get.ImageTable.GetData(avatarData.iconImageCode);

        if(iconImage != null)
        {
            spriteAvatarIcon.atlas = EodUIBase.GetAtlas(iconImage.atlasName);
            spriteAvatarIcon.spriteName = iconImage.fileName;
        }
    }

    private void SetWorthImage()
    {
        // The currency icon is the texture of the item whose type matches the avatar's price type;
        // with no such item the texture is left unchanged.
        eEquipType tempType = AvatarData.priceType;
        PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(tempType);

        if(item != null)
        {
            textureWorthIcon.mainTexture = EodUIBase.GetTexture(item);
        }
    }

    /// <summary>
    /// An owned avatar hides the currency icon, centers the label and shows one fixed label when it
    /// is unequipped and another when it is equipped, with labelEquipped filled only in the
    /// equipped case. An unowned avatar shows the price right-aligned with separators, e.g. 12000
    /// gives "12,000". SetWorthImage runs earlier in the setup, so clearing the icon here sticks
    /// for owned avatars.
    /// </summary>
    public void SetAvatarpriceOrState()
    {
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        PelveBex.EvilOfDarkness.Data.AvatarInfo avatarInfo = characterInfo.FindAvatarGeneralCode(avatarData.avatarIndex);

        if(avatarInfo != null)
        {
            textureWorthIcon.mainTexture = null;

            PelveBex.EvilOfDarkness.Data.AvatarInfo checkAvatarInfo = characterInfo.FindAvatarEquipGeneralCode(avatarData.avatarIndex);

            labelAvatarPrice.text = (checkAvatarInfo == null) ? "착용" : "해제";
            labelEquipped.text = (checkAvatarInfo == null) ? string.Empty : "착용중";
            
            labelAvatarPrice.pivot = UIWidget.Pivot.Center;
        }
        else
        {
            labelEquipped.text = string.Empty;
            labelAvatarPrice.text = avatarData.price.ToString("#,##0");

            labelAvatarPrice.pivot = UIWidget.Pivot.Right;
        }
    }

    #region Interaction
    public void OnClickPurchase()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // The currency is the avatar's price type and the cost is its price; the balance is read
        // per type from the selected character.
        eEquipType tempType = AvatarData.priceType;
        int needCost = avatarData.price;

        PelveBex.EvilOfDarkness.GameDatascript.Item item = EodGameDatascriptManager.Get.ItemTable.GetItemType(tempType);

        if(item != null)
        {
            // A balance below the price shows an OK-only message and stops, e.g. holding 900
            // against a price of 1000; holding exactly 1000 is enough.
            if (characterInfo.GetWorthesItemCount(tempType) < needCost)
            {
                string text = string.Format("{0}이(가) 부족합니다.", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey));
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, null, null, null);

                return;
            }

            // The confirmation shows the currency name and cost, and only its OK button sends the
            // buy request; when no item matches the price type, nothing happens at all.
            string msg = string.Format("{0} {1}이(가) 소모됩니다. 정말 구매하시겠습니까?", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(item.nameTextKey), needCost);
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, msg, SendNetworkBuyAvatarItem, null, null);
        }
    }

    public void OnClickSelect()
    {
        if (UnityEngine.Input.touchCount > 1)
            return;
        
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        
        // Ownership decides the action: owned avatars toggle equip on the server, unowned ones are
        // only added to the inventory's saved avatar set and their equip-type slot is refreshed.
        PelveBex.EvilOfDarkness.Data.AvatarInfo avatarInfo = characterInfo.FindAvatarGeneralCode(avatarData.avatarIndex);

        if (avatarInfo != null)
        {
            SendNetworkEquipAvatarItem();
        }
        else
        {
            EodUIItemInventory playingInven = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
            if (playingInven != null)
            {
                playingInven.m_AvatarItem.AddSaveAvatar(avatarData);
                playingInven.m_AvatarItem.RefreshAvatarProductSlot(avatarData.equipType);
            }
        }
    }
    #endregion

    #region Network
    public void SendNetworkBuyAvatarItem()
    {
        // The waiting UI is created before the request and removed first thing in the completion
        // callback, whatever the result.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        buyAvatarItemEvent = EodNetworkManager.Get.GetEventHandlerTest<BuyAvatarItemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.BuyAvatarItem);
        // Both callbacks are assigned before Transfer so the request is filled and the answer
        // handled by this slot.
        buyAvatarItemEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Response>.CallbackTransfer(OnTransferBuyAvatarItem);
        buyAvatarItemEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Response>.CallbackComplete(OnCompleteBuyAvatarItem);
        buyAvatarItemEvent.Transfer();
    }

    private void OnTransferBuyAvatarItem(PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Request request)
    {
        // Request fields are filled only when the saved auto-login data loads, with the
        // authentication number parsed from its stored string, and the character id and avatar
        // code are set only when the selected character exists.
        CAutoLoginAccount pAutoLogin = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, pAutoLogin, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE))
        {
            request.authenticationNumber = ulong.Parse(pAutoLogin.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                request.avatarItemCode = avatarData.avatarIndex;
            }
            else
            {
                //error.
            }
        }
        else
        {
            //error.
        }
    }

    private void OnCompleteBuyAvatarItem(int result, PelveBex.EvilOfDarkness.Protocol.Game.BuyAvatarItem.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
                if(response != null)
                {
                    // On success the bought avatar is found by the code in the response; with no
                    // matching row the character data and inventory are left as they are.
                    PelveBex.EvilOfDarkness.GameDatascript.Avatar avatar = EodGameDatascriptManager.Get.AvatarTable.GetData(response.avatarItemCode);

                    if(avatar != null)
                    {
                        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                        // The avatar found for the same equip type is marked unequipped before the
                        // new purchase is added as equipped with count 1.
                        PelveBex.EvilOfDarkness.Data.AvatarInfo removeAvatarInfo = characterInfo.FindAvatarItemType(avatar.equipType);
                        if(removeAvatarInfo != null)
                        {
                            removeAvatarInfo.IsEquipCheck = false;
                        }

                        PelveBex.EvilOfDarkness.Data.AvatarInfo buyAvatarInfo = new PelveBex.EvilOfDarkness.Data.AvatarInfo();
                        buyAvatarInfo.GeneralTypeCode = avatar.avatarIndex;
                        buyAvatarInfo.ClassType = avatar.classType;
                        buyAvatarInfo.EquipType = avatar.equipType;
                        buyAvatarInfo.Count = 1;
                        buyAvatarInfo.PartModelCode = avatar.avatarPartsGeneralCode;
                        buyAvatarInfo.IsEquipCheck = true;

                        characterInfo.AvatarRack.Add(buyAvatarInfo);
                    }

                    // The inventory's slot for that equip type is refreshed before the bought
                    // avatar is added to its saved set.
                    EodUIItemInventory playingInven = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                    if (playingInven != null && avatar != null)
                    {
                        playingInven.m_AvatarItem.RefreshAvatarProductSlot(avatar.equipType);
                        playingInven.m_AvatarItem.AddSaveAvatar(avatar);
                    }
                }
                else
                {
                    //error.
                }
                break;
            // Any result other than success only removes the waiting UI; both branches leave state
            // unchanged.
            default:
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                {
                    //error.
                }
                else
                {
                    //error.
                }
                break;
        }
    }

    public void SendNetworkEquipAvatarItem()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        toggleAvatarItemEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleAvatarItemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.ToggleAvatarItem);
        toggleAvatarItemEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Response>.CallbackTransfer(OnTransferEquipAvatarItem);
        toggleAvatarItemEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Response>.CallbackComplete(OnCompleteEquipAvatarItem);
        toggleAvatarItemEvent.Transfer();
    }

    private void OnTransferEquipAvatarItem(PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Request request)
    {
        CAutoLoginAccount pAutoLogin = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, pAutoLogin, PelveBex.EvilOfDarkness.Define.Character.eClass.NONE))
        {
            request.authenticationNumber = ulong.Parse(pAutoLogin.strAutoLoginNumber);

            PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

            if (characterInfo != null)
            {
                request.characterId = characterInfo.CharacterID;
                request.avatarItemCode = avatarData.avatarIndex;

                // The request asks for the opposite of the current equip flag, so an equipped
                // avatar is sent false and an unequipped one true; an avatar not found is sent
                // false.
                PelveBex.EvilOfDarkness.Data.AvatarInfo avatarInfo = characterInfo.FindAvatarGeneralCode(avatarData.avatarIndex);
                if (avatarInfo != null)
                {
                    request.equip = !avatarInfo.IsEquipCheck;
                }
                else
                {
                    request.equip = false;
                }
            }
        }
        else
        {
            //error.
        }
    }

    private void OnCompleteEquipAvatarItem(int result, PelveBex.EvilOfDarkness.Protocol.Game.ToggleAvatarItem.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            case PelveBex.EvilOfDarkness.Result.Common.SUCCESS:
                if(response != null)
                {
                    // Runs only for a valid avatar code in the response; the avatar found for this
                    // slot's equip type is unequipped first, then the answered avatar's flag is
                    // set from response.equipType, where 0 means unequipped and any other value
                    // means equipped.
                    if(PelveBex.EvilOfDarkness.Define.GeneralTypeCode.IsValid(response.avatarItemCode))
                    {
                        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                        PelveBex.EvilOfDarkness.Data.AvatarInfo removeAvatarInfo = characterInfo.FindAvatarItemType(avatarData.equipType);
                        if (removeAvatarInfo != null)
                        {
                            removeAvatarInfo.IsEquipCheck = false;
                        }

                        PelveBex.EvilOfDarkness.Data.AvatarInfo avatarInfo = characterInfo.FindAvatarGeneralCode(response.avatarItemCode);
                        if (avatarInfo != null)
                        {
                            avatarInfo.IsEquipCheck = (response.equipType == 0) ? false : true;
                        }

                        EodUIItemInventory playingInven = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                        if (playingInven != null)
                        {
                            playingInven.m_AvatarItem.RefreshAvatarProductSlot(avatarData.equipType);

                            // When the avatar ends up equipped it is saved in the inventory;
                            // otherwise a new avatar row with the same equip type and index and
                            // parts code 0 is saved in its place for that type.
                            if(avatarInfo != null && avatarInfo.IsEquipCheck)
                            {
                                playingInven.m_AvatarItem.AddSaveAvatar(avatarData);
                            }
                            else
                            {
                                PelveBex.EvilOfDarkness.GameDatascript.Avatar avatar = new PelveBex.EvilOfDarkness.GameDatascript.Avatar();
                                avatar.equipType = AvatarData.equipType;
                                avatar.avatarIndex = 0;
                                avatar.avatarPartsGeneralCode = 0;

                                playingInven.m_AvatarItem.AddSaveAvatar(avatar);
                            }
                        }
                    }
                }
                else
                {
                    //error.
                }
                break;
            // A failed toggle, like a failed purchase, only removes the waiting UI.
            default:
                if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                {
                    //error.
                }
                else
                {
                    //error.
                }
                break;
        }
    }
    #endregion
}
