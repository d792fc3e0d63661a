/*
 * Shows the outcome of one lorvitor imbue: a success or failure title, the item's name, icon,
 * ability caption and current value, and its tier badge. SetVisible(true) clears the labels, and
 * SetLorvitorItemAbilityChangeResult then fills them from the item and the success flag. The
 * enchant row is looked up with the item's tier as stored, which the caller has already raised to
 * the server's new value. When no row is found, only the title and success line are filled and the
 * name is blank. OnClickResultBack leaves the UI state, and OnClickClose removes this view by
 * name.
 */
using UnityEngine;
using System;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;

public sealed class EodUILorvitorItemAbilityChangeResult : EodUIBase
{
    public UILabel m_labelResultTitle;
    public UILabel m_labelEnchantSuccess;
    public UILabel m_labelItemName;
    public UILabel m_labelBaseAbiltyDesc;
    public UILabel m_labelNowAbilityValue;
    public UILabel m_labelButtonOK;
    public UILabel labelLorvitorItemTier;
    public EodUIInvenItemIcon m_SelectItemIcon;
    public ItemInfo m_ItemInfo = null;
    public ItemLorvitorEnchant m_itemLorvitorEnchant;
    /// <summary>
    /// Success flag from the server response; it chooses between the success and failure title and
    /// color.
    /// </summary>
    public bool m_checkSuccessState;

    private void Awake()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void Initialize()
    {
        InitializeText();
        m_checkSuccessState = false;
    }

    /// <summary>
    /// Only the OK caption is static; the rest is filled by SetLorvitorItemAbilityChangeResult.
    /// </summary>
    private void InitializeText()
    {
        m_labelResultTitle.text = string.Empty;
        m_labelEnchantSuccess.text = string.Empty;
        m_labelItemName.text = string.Empty;
        m_labelBaseAbiltyDesc.text = string.Empty;
        m_labelNowAbilityValue.text = string.Empty;
        m_labelButtonOK.text = string.Empty;

        // text
        m_labelButtonOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    public void SetLorvitorItemAbilityChangeResult(bool bSuccess, ItemInfo pItemInfo)
    {
        m_checkSuccessState = bSuccess;
        m_ItemInfo = pItemInfo;

        // No +1 is added here, unlike the change popup, because the tier passed in is already the
        // new one.
        m_itemLorvitorEnchant = EodGameDatascriptManager.Get.ItemLorvitorEnchantTable.GetItemTypeByGrade(m_ItemInfo.EquipType, m_ItemInfo.ItemGrade, (int)m_ItemInfo.LorvitorTierLevel);

        // SetItmeName reads m_itemLorvitorEnchant, so the enchant row must be looked up before
        // this call.
        SetItmeName();
        SetLorvitorItemAbilityChangeSuccessState();

        if (m_itemLorvitorEnchant != null)
        {
            m_SelectItemIcon.SetEodUIInvenItemIcon(m_ItemInfo);
            SetBaseAbility();
            SetLorvitorItemTier();
        }
    }

    private void SetItmeName()
    {        
        Item tableItemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);

        // The name is written only when the enchant row was found; otherwise the label is cleared.
        if (m_itemLorvitorEnchant != null)
        {
            m_labelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(tableItemData.nameTextKey).Replace("\n", string.Empty);
        }
        else
        {
            m_labelItemName.text = string.Empty;
        }
    }

    public void SetLorvitorItemAbilityChangeSuccessState()
    {
        m_labelResultTitle.text = string.Empty;
        m_labelEnchantSuccess.text = string.Empty;

        if (m_checkSuccessState == true)
        {
            m_labelResultTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21449);
            // On success the success line is formatted with 1 as its {0}, matching the single tier
            // step taken per imbue.
            m_labelEnchantSuccess.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21448), 1);
            m_labelResultTitle.color = EodDataManager.Get.GetLabelTextColor((int)eTextColor.LobbyBlue);
        }
        else
        {
            // On failure only the title is set, in the disabled color, and the success line stays
            // empty.
            m_labelResultTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21450);
            m_labelResultTitle.color = EodDataManager.Get.GetLabelTextColor((int)eTextColor.DisableText);
        }
    }

    public void SetLorvitorItemTier()
    {
        // The badge starts empty, so the SetActive call below hides it unless a tier number is
        // written.
        labelLorvitorItemTier.text = string.Empty;

        Item tableItemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        if (tableItemData != null)
        {
            if (tableItemData.lorvitorItem == true)
            {
                labelLorvitorItemTier.text = string.Format("{0}", m_ItemInfo.LorvitorTierLevel);
            }
        }
        else
        {

        }

        // Hides the tier badge when the item is not a lorvitor item or has no table row.
        labelLorvitorItemTier.gameObject.SetActive(!string.IsNullOrEmpty(labelLorvitorItemTier.text));
    }

    private void SetBaseAbility()
    {
        m_labelBaseAbiltyDesc.text = string.Empty;
        m_labelNowAbilityValue.text = string.Empty;

        // Equip types not listed here leave the caption empty while the value is still shown.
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

        float fNowAbility = m_ItemInfo.ImprovedAbility;

        SetNowAbility();
    }

    public void SetNowAbility()
    {
        m_labelNowAbilityValue.text = string.Empty;

        float fNowAbility = m_ItemInfo.ImprovedAbility;
        // Same format as the change popup: 1234.56 shows as "1,234.6".
        m_labelNowAbilityValue.text = string.Format("{0:#,##0.#}", fNowAbility);
    }

    public void OnClickResultBack()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // The back button leaves the UI state, while OnClickClose removes the view by name; both
        // ignore multi-touch taps.
        EodStateManager.Get.OutState();
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        EodUIManager.Get.RemoveUI("LorvitorItemAbilityChangeResult");
    }
}
