/*
 * Shows what raising an equipment item's lorvitor tier by one will cost and change, then sends the
 * imbue request and applies the server's answer. SetVisible(true) wipes every label, and
 * SetLorvitorItemAbiliityChangePopup then fills them for one item from the enchant row keyed by
 * equip type, grade and current tier plus one. Each Set method repeats that table lookup itself
 * instead of reading the cached row. Along the way it caches the spell book name and the required
 * count. OnClickAbilityChange checks the owned material again and either shows a shortage message
 * or sends the request. The completion callback writes the new tier, deducts the material locally,
 * opens the result view and removes this popup.
 */
using UnityEngine;
using System;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.Define.Item;
using static PelveBex.EvilOfDarkness.Define.Character;
using PelveBex.EvilOfDarkness.Protocol.Common;
using PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Protocol.Game;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;

/// <summary>
/// Popup that raises an equipment item's lorvitor tier by one, spending the spell-book material named by
/// the enchant row for the next tier.
/// </summary>
public sealed class EodUILorvitorItemAbiliityChangePopup : EodUIBase
{
    public UILabel m_labelMainTitle;
    public UILabel m_labelLorvitorItemAbilityChangeDesc;
    public UILabel m_labelItemNameDesc;
    public UILabel m_labelBaseOptionDesc;
    public UILabel m_labelBaseAbiltyDesc;
    public UILabel m_labelAbilityEnchantLevelDesc;
    public UILabel m_labelNeedSpellBookCountDesc;
    public UILabel m_labelEnchantSuccesRate;
    public UILabel m_labelBtnAbilityChange;
    public UILabel m_labelRecautions;
    public UILabel m_labelItemName;
    public UILabel m_labelNowAbilityValue;
    public UILabel m_labelNextAbilityValue;
    public UILabel m_labelNowTierEnchantLevelValue;
    public UILabel m_labelNextTierEnchantLevelValue;
    public UILabel m_labelLorvitorItemChangeSpellBookName;
    public UILabel m_labelNeedSpellBookCountValue;
    public UILabel m_labelLorvitorItemTierIcon;
    public UITexture m_TextureIcon;
    public ItemInfo m_ItemInfo = null; 
    public EodUIInvenItemIcon m_SelectItemIcon;
    /// <summary>
    /// Enchant row for the next tier, fetched when the popup is filled; the success handler reads
    /// its material code to deduct the spent spell books.
    /// </summary>
    public ItemLorvitorEnchant m_itemLorvitorEnchant;
    /// <summary>
    /// Localized spell book name, set by SetLorvitorItemChangeSpellBookName and inserted into the
    /// shortage message.
    /// </summary>
    public string m_strSpellBookName;
    /// <summary>
    /// Required material count from the next-tier enchant row; stays 0 when no row is found and is
    /// subtracted from the owned stock after a success.
    /// </summary>
    public int m_needItemCount;
    public int m_enchantMaterialGtc;
    /// <summary>
    /// Network handler kept while the imbue request is in flight; its callbacks point back into
    /// this popup.
    /// </summary>
    private ImbueLorvitorItemEvent imbueLorvitorItemEvent = null;
    public float m_EffectDuration = 2.0f;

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
    /// Resets cached cost data as well as labels, so a reopened popup shows nothing from the
    /// previous item until SetLorvitorItemAbiliityChangePopup runs.
    /// </summary>
    public void Initialize()
    {
        InitializeText();        
        m_strSpellBookName = string.Empty;
        m_needItemCount = 0;
        m_enchantMaterialGtc = 0;
        m_EffectDuration = 2.0f;
    }

    private void InitializeText()
    {
        m_labelMainTitle.text = string.Empty;
        m_labelLorvitorItemAbilityChangeDesc.text = string.Empty;
        m_labelItemNameDesc.text = string.Empty;
        m_labelBaseOptionDesc.text = string.Empty;
        m_labelBaseAbiltyDesc.text = string.Empty;
        m_labelAbilityEnchantLevelDesc.text = string.Empty;
        m_labelNeedSpellBookCountDesc.text = string.Empty;
        m_labelEnchantSuccesRate.text = string.Empty;
        m_labelBtnAbilityChange.text = string.Empty;
        m_labelRecautions.text = string.Empty;
        m_labelItemName.text = string.Empty;
        m_labelNowAbilityValue.text = string.Empty;
        m_labelNextAbilityValue.text = string.Empty;
        m_labelNowTierEnchantLevelValue.text = string.Empty;
        m_labelNextTierEnchantLevelValue.text = string.Empty;
        m_labelLorvitorItemChangeSpellBookName.text = string.Empty;
        m_labelNeedSpellBookCountValue.text = string.Empty;

        // text
        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21440);
        m_labelLorvitorItemAbilityChangeDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(401);
        m_labelItemNameDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21441);
        m_labelBaseOptionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21442);
        m_labelBaseAbiltyDesc.text = string.Empty;
        m_labelAbilityEnchantLevelDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21443);
        m_labelNeedSpellBookCountDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21444);
        // This first holds the raw text of key 21445; SetAbilityChangeSuccesRate later reuses the
        // same text as a format string with the rate filled in.
        m_labelEnchantSuccesRate.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21445);
        m_labelBtnAbilityChange.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21446);
        m_labelRecautions.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(400);
        m_labelItemName.text = string.Empty;
        m_labelNowAbilityValue.text = string.Empty;
        m_labelNextAbilityValue.text = string.Empty;
        m_labelNowTierEnchantLevelValue.text = string.Empty;
        m_labelNextTierEnchantLevelValue.text = string.Empty;
        m_labelLorvitorItemChangeSpellBookName.text = string.Empty;
        m_labelNeedSpellBookCountValue.text = string.Empty;
    }

    /// <summary>
    /// Showing the popup always wipes it, so SetLorvitorItemAbiliityChangePopup must be called after
    /// SetVisible(true), not before.
    /// </summary>
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if(visible) 
        {
            Initialize();
        }
    }

    // 유닛 초기화
    public void SetLorvitorItemAbiliityChangePopup(ItemInfo itemInfo)
    {
        // With a null item nothing else runs, and the labels keep the captions written by
        // Initialize.
        m_ItemInfo = itemInfo;

        if(m_ItemInfo != null)
        {
            // The row is for the tier being bought, not the current one: an item at tier 3 uses
            // the tier 4 row for its equip type and grade.
            m_itemLorvitorEnchant = EodGameDatascriptManager.Get.ItemLorvitorEnchantTable.GetItemTypeByGrade(m_ItemInfo.EquipType, m_ItemInfo.ItemGrade, (int)m_ItemInfo.LorvitorTierLevel + 1);
            m_SelectItemIcon.SetEodUIInvenItemIcon(itemInfo);
            SetItmeName();
            SetAbilityEnchantLevel();
            SetBaseAbility();
            // These two calls fill m_strSpellBookName and m_needItemCount, which
            // OnClickAbilityChange and the success handler read later.
            SetLorvitorItemChangeSpellBookName();
            SetNeedSpellBookCountValue();
            SetAbilityChangeSuccesRate();
            SetSpellBookItemImage();
        }
    }

    private void SetItmeName()
    {
        Item tableItemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        if (tableItemData != null)
        {
            // Line breaks in the localized name are removed so it fits the single-line label.
            m_labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tableItemData.nameTextKey).Replace("\n", string.Empty);
        }
        else
        {
            m_labelItemName.text = string.Empty;
        }
    }

    private void SetBaseAbility()
    {
        m_labelBaseAbiltyDesc.text = string.Empty;

        // Equip types not listed here leave the caption empty, but the current and next values are
        // still shown.
        switch (m_ItemInfo.EquipType)
        {
            case eEquipType.WEAPON:
            case eEquipType.HEAD:
            case eEquipType.BODY:
            case eEquipType.GLOVES:
            case eEquipType.FOOTWEAR:
                m_labelBaseAbiltyDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21007);// 공격력
                break;
            case eEquipType.SHIELD:
                m_labelBaseAbiltyDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21006);// 방어력
                break;
            case eEquipType.BOOTS:
                m_labelBaseAbiltyDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21158);// 필드 이동 속도
                break;
            case eEquipType.BAG:
                m_labelBaseAbiltyDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21159);// 스태시 보관함
                break;
        }

        SetNowAbility();
        SetNextAbility();
    }

    public void SetNowAbility()
    {
        m_labelNowAbilityValue.text = string.Empty;

        float fNowAbility = m_ItemInfo.ImprovedAbility;
        // The format groups thousands and keeps at most one decimal: 1234.56 shows as "1,234.6"
        // and 5 as "5".
        m_labelNowAbilityValue.text = string.Format("{0:#,##0.#}", fNowAbility);
    }

    public void SetNextAbility()
    {
        m_labelNextAbilityValue.text = string.Empty;

        float fNextAbility = m_ItemInfo.NextImprovedAbility;
        m_labelNextAbilityValue.text = string.Format("{0:#,##0.#}", fNextAbility);
    }

    public void SetAbilityEnchantLevel()
    {
        m_labelNowTierEnchantLevelValue.text = string.Empty;
        m_labelNextTierEnchantLevelValue.text = string.Empty;

        m_labelNowTierEnchantLevelValue.text = string.Format("[{0} {1}]", m_ItemInfo.LorvitorTierLevel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21447));
        // For an item at tier 3 this shows "[3 …]" now and "[4 …]" next, both with the localized
        // suffix of key 21447.
        m_labelNextTierEnchantLevelValue.text = string.Format("[{0} {1}]", (int)m_ItemInfo.LorvitorTierLevel + 1, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21447));
    }

    /// <summary>
    /// The tier badge is filled only when the item's table row marks it as a lorvitor item;
    /// otherwise the label stays empty.
    /// </summary>
    public void SetLorvitorItemTier()
    {
        m_labelLorvitorItemTierIcon.text = string.Empty;

        Item tableItemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        if (tableItemData != null)
        {
            if (tableItemData.lorvitorItem  == true)
            {
                m_labelLorvitorItemTierIcon.text = string.Format("{0}", m_ItemInfo.LorvitorTierLevel);
            }
        }
        else
        {

        }
    }

    public void SetLorvitorItemChangeSpellBookName()
    {
        m_labelLorvitorItemChangeSpellBookName.text = string.Empty;

        // If the enchant row or the material's item row is missing, the label and
        // m_strSpellBookName stay empty.
        ItemLorvitorEnchant tableItemLorvitorEnchantData = EodGameDatascriptManager.Get.ItemLorvitorEnchantTable.GetItemTypeByGrade(m_ItemInfo.EquipType, m_ItemInfo.ItemGrade, (int)m_ItemInfo.LorvitorTierLevel+1);
        if (tableItemLorvitorEnchantData != null)
        {
            Item tableItemData = EodGameDatascriptManager.Get.ItemTable.GetData(tableItemLorvitorEnchantData.enchantMaterialGtc);
            if (tableItemData != null)
            {
                m_strSpellBookName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tableItemData.nameTextKey).Replace("\n", string.Empty);
                m_labelLorvitorItemChangeSpellBookName.text = m_strSpellBookName;
            }
            else
            {
            }
        }
        else
        {
        }
    }

    public void SetNeedSpellBookCountValue()
    {
        m_labelNeedSpellBookCountValue.text = string.Empty;

        int worthesItemCount = 0;
        ItemLorvitorEnchant tableItemLorvitorEnchantData = EodGameDatascriptManager.Get.ItemLorvitorEnchantTable.GetItemTypeByGrade(m_ItemInfo.EquipType, m_ItemInfo.ItemGrade, (int)m_ItemInfo.LorvitorTierLevel+1);
        if (tableItemLorvitorEnchantData != null)
        {
            m_needItemCount = tableItemLorvitorEnchantData.enchantMaterialCounts;

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                // Owned stock is found by the material's type code in the selected character's
                // worthes storage; when nothing is found the owned count stays 0.
                ItemInfo itemInfo = characterInfo.FindWorthes(tableItemLorvitorEnchantData.enchantMaterialGtc);
                if (itemInfo != null)
                {
                    worthesItemCount = itemInfo.Count;

                    // The shown owned count is capped at the requirement: owning 12 of 5 shows "5
                    // / 5", and owning 2 of 5 shows "2 / 5".
                    if (worthesItemCount >= m_needItemCount)
                    {
                        worthesItemCount = m_needItemCount;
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

        m_labelNeedSpellBookCountValue.text = string.Format("{0} / {1}", worthesItemCount, m_needItemCount);

        // The comparison uses the capped value, so reaching the requirement gives the default
        // color and falling short gives the disabled color. With no enchant row both numbers are
        // 0, and "0 / 0" is shown in the default color.
        if (worthesItemCount >= m_needItemCount)
        {
            m_labelNeedSpellBookCountValue.color = EodDataManager.Get.GetLabelTextColor((int)eTextColor.Default);
        }
        else
        {
            m_labelNeedSpellBookCountValue.color = EodDataManager.Get.GetLabelTextColor((int)eTextColor.DisableText);
        }
    }

    public void SetAbilityChangeSuccesRate()
    {
        m_labelEnchantSuccesRate.text = string.Empty;

        ItemLorvitorEnchant tableItemLorvitorEnchantData = EodGameDatascriptManager.Get.ItemLorvitorEnchantTable.GetItemTypeByGrade(m_ItemInfo.EquipType, m_ItemInfo.ItemGrade, (int)m_ItemInfo.LorvitorTierLevel+1);
        if (tableItemLorvitorEnchantData != null)
        {
            // The localized text of key 21445 is the format string, and the row's
            // lorvitorGradeEnchantRate fills its {0}.
            m_labelEnchantSuccesRate.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21445), tableItemLorvitorEnchantData.lorvitorGradeEnchantRate);
        }
        else
        {
        }
    }

    private void SetSpellBookItemImage()
    {
        // The icon path chains three tables: enchant row, then the material's item row, then its
        // image row; if any link is missing the icon is left as it was.
        ItemLorvitorEnchant tableItemLorvitorEnchantData = EodGameDatascriptManager.Get.ItemLorvitorEnchantTable.GetItemTypeByGrade(m_ItemInfo.EquipType, m_ItemInfo.ItemGrade, (int)m_ItemInfo.LorvitorTierLevel+1);
        if (tableItemLorvitorEnchantData != null)
        {
            Item tableItemData = EodGameDatascriptManager.Get.ItemTable.GetData(tableItemLorvitorEnchantData.enchantMaterialGtc);
            if (tableItemData != null)
            {
                Image tableImageData = EodGameDatascriptManager.Get.ImageTable.GetData(tableItemData.iconImageCode);
                if (tableImageData != null)
                {
                    SetItemImage(tableImageData.filePath + tableImageData.fileName);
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
    }

    private void SetItemImage(string filePathName)
    {
        // Table paths are relative, so the "GameData/" prefix is added before EodResourceManager
        // loads the texture.
        string textureName = "GameData/" + filePathName;

        Texture tex = EodResourceManager.Get.LoadTexture(textureName);
        // When no texture loads, the icon is switched to an atlas sprite.
        if (tex == null)
        {
            SetSpriteImage();
        }
        else
        {
            m_TextureIcon.mainTexture = tex;
        }
    }        

    private void SetSpriteImage()
    {
        Image tableImageData = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemInfo.ItemData.iconImageCode);
        if (tableImageData != null)
        {
            // The UISprite takes the UITexture's depth before the texture component is destroyed,
            // so draw order on the same object is unchanged. Its atlas prefab is loaded from
            // Resources by the image row's atlasName.
            UISprite uiSprite = m_TextureIcon.gameObject.AddComponent<UISprite>();
            uiSprite.depth = m_TextureIcon.depth;
            Destroy(m_TextureIcon);

            GameObject uiAtlas = Resources.Load(tableImageData.atlasName) as GameObject;
            if (uiAtlas != null)
            {
                uiSprite.atlas = uiAtlas.GetComponent<UIAtlas>();
                uiSprite.spriteName = tableImageData.fileName;
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Returns true only when an enchant row exists and the owned material, uncapped, is at least
    /// the required count.
    /// </summary>
    public bool CheckSpellBookCount()
    {
        bool bCheckSpellBookCount = false;

        int needItemCount = 0;
        int worthesItemCount = 0;

        ItemLorvitorEnchant tableItemLorvitorEnchantData = EodGameDatascriptManager.Get.ItemLorvitorEnchantTable.GetItemTypeByGrade(m_ItemInfo.EquipType, m_ItemInfo.ItemGrade, (int)m_ItemInfo.LorvitorTierLevel+1);
        if (tableItemLorvitorEnchantData != null)
        {
            needItemCount = tableItemLorvitorEnchantData.enchantMaterialCounts;

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterInfo != null)
            {
                ItemInfo itemInfo = characterInfo.FindWorthes(tableItemLorvitorEnchantData.enchantMaterialGtc);
                if (itemInfo != null)
                {
                    worthesItemCount = itemInfo.Count;
                }
                else
                {
                }
            }
            else
            {
            }

            // For example, needing 5 and owning 4 gives false; owning 5 or more gives true.
            if (worthesItemCount >= needItemCount)
            {
                bCheckSpellBookCount = true;
            }
        }
        else
        {
        }

        return bCheckSpellBookCount;
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // OnClickClose leaves the current UI state, while OnClickClosePopup removes this popup by
        // name without touching the state.
        EodStateManager.Get.OutState();
    }

    public void OnClickClosePopup()
    {
        EodUIManager.Get.RemoveUI("LorvitorItemAbiliityChangePopup");
    }

    public void OnClickAbilityChange()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // The stock is checked again at click time instead of trusting the colored label. On a
        // shortage the OK message state is entered and text 402 is formatted with the cached spell
        // book name.
        if (CheckSpellBookCount() == false)
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                , string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(402), m_strSpellBookName), null, null, null);
        }
        else
        {            
            SendNetworkLorvitorItemAbilityChange();            
        }
    }

    public void OnClickGuide() 
    {
        if (Input.touchCount > 1) 
        {
            return;
        }

        EodUIGuidebook guidebookUI = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;
        if (guidebookUI != null) 
        {
            // The Guidebook state is entered before the guide is shown and linked to its category.
            EodStateManager.Get.InState(eStatePosition.Guidebook);
            guidebookUI.SetVisible(true);
            guidebookUI.LinkGuideCatagory(1004007);
        }
    }

    private void SendNetworkLorvitorItemAbilityChange()
    {
        // Waiting UI blocks input until OnCompleteImbueLorvitorItem removes it.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // Both callbacks are set before Transfer, so the request filler and the completion handler
        // are in place when the event runs.
        imbueLorvitorItemEvent = EodNetworkManager.Get.GetEventHandlerTest<ImbueLorvitorItemEvent>(eProtocolCode.IMBUE_LORVITOR_ITEM_EVENT);
        imbueLorvitorItemEvent.OnTransfer = OnTransferImbueLorvitorItem;
        imbueLorvitorItemEvent.OnComplete = OnCompleteImbueLorvitorItem;
        imbueLorvitorItemEvent.Transfer();
    }

    private void OnTransferImbueLorvitorItem(ImbueLorvitorItem.Request request)
    {
        // The request is filled from the stored auto-login record; when that record does not load,
        // the request fields are left as they were.
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        bool bLoad = EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount, eClass.NONE);

        if(true == bLoad) 
        {            
            // The stored login number is kept as a string and parsed to ulong for the request.
            request.authenticationNumber = ulong.Parse(autoLoginAccount.strAutoLoginNumber);
            request.itemId = m_ItemInfo.ID;

            CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if(characterInfo != null)
            {
                // The character id is sent only when the selected character's info is found.
                request.characterId = characterInfo.CharacterID;
            }
            else
            {
            }
        }
        else
        {
        }
    }

    private void OnCompleteImbueLorvitorItem(int result, ImbueLorvitorItem.Response response)
    {
        // The waiting UI is removed first, on every result code, so input is unblocked whether or
        // not the imbue succeeded.
        EodUIManager.Get.RemoveWaitingUI();
        switch (result)
        {
            // Result 0 is the success path; every other code is handed to Result.Common.IsValid.
            case 0:
                {
                    // OutState is called twice before the result state is entered.
                    EodStateManager.Get.OutState();                    

                    EodStateManager.Get.OutState();

                    if (response != null)
                    {
                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        if (characterInfo != null)
                        {
                            // The server's adjustOptionFactor becomes the item's tier, so the
                            // result view and the analytics call below read the new tier.
                            m_ItemInfo.LorvitorTierLevel = response.adjustOptionFactor;

                            // The local stock is reduced by the count cached when the popup was
                            // filled, using the material code of the next-tier row fetched at that
                            // time.
                            characterInfo.AddWorthesItemCount(m_itemLorvitorEnchant.enchantMaterialGtc, -m_needItemCount, false);

                            EodStateManager.Get.InState(eStatePosition.LorvitorItemAbilityChangeResult);
                            // The result view is made visible first, because its SetVisible(true)
                            // wipes the labels, and is filled afterwards.
                            EodUIManager.Get.SetVisible("LorvitorItemAbilityChangeResult", true);
                            EodUILorvitorItemAbilityChangeResult lorvitorItemAbilityChangeResult = EodUIManager.Get.GetUIUnit("LorvitorItemAbilityChangeResult") as EodUILorvitorItemAbilityChangeResult;
                            if (lorvitorItemAbilityChangeResult != null)
                            {
                                lorvitorItemAbilityChangeResult.SetLorvitorItemAbilityChangeResult(response.result, m_ItemInfo);
                            }

                            EodUIItemInventory itemInventoryUI = EodUIManager.Get.GetUIUnit("ItemInventory") as EodUIItemInventory;
                            if (itemInventoryUI != null)
                            {
                                // The inventory is refreshed only while it is on screen.
                                if (itemInventoryUI.Visible)
                                {
                                    itemInventoryUI.InventorySlotRefresh();
                                }
                            }

                            // lorvitor reinforce analytics

                            AnalyticsManager.Instance.LogReinforceItem((int)m_ItemInfo.LorvitorTierLevel,
                                m_ItemInfo.EquipType == eEquipType.SHIELD);

                            // This popup removes itself last, after the result view and inventory
                            // have been updated.
                            EodUIManager.Get.RemoveUI("LorvitorItemAbiliityChangePopup");
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                    }
                    break;
                }
            default:
                {
                    // Non-zero codes are handed to the shared result handler; the popup and its
                    // states are left as they are.
                    PelveBex.EvilOfDarkness.Result.Common.IsValid(result);
                    break;
                }
        }
    }
}
