/*
 * Previews promoting one inventory item into the item its table row points to, then asks the
 * server to do it and applies the result locally. SetEodUIInvenPromotionPopup stores the parent
 * and the item, resets the labels and fills the popup in a fixed order, because later steps read
 * fields that earlier ones set. The promote button checks the held material, then the gold after
 * any event discount, before SendNetworkPromoteItem. On a successful response the old item is
 * swapped for the promoted one, material and gold are deducted, and an effect plays. When the
 * effect ends, the state stack is rewound to the result popup.
 */
using UnityEngine;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

using PelveBex;

using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol;
using PelveBex.EvilOfDarkness.Protocol.Game;
using Result = PelveBex.EvilOfDarkness.Result.Common;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;

/// <summary>
/// The object must carry an Animator: Awake caches it and SuccessItemPromotion fires a trigger on
/// it.
/// </summary>
public sealed class EodUIInvenPromotionPopup : MonoBehaviour
{
    public GameObject m_SourceItemIconSpawn;
    public GameObject m_DestItemIconSpawn;
    public GameObject m_ServiceEventObject;
    /// <summary>
    /// Created on first use by SetSourceItemIcon and reused when the popup is opened again, so only
    /// one icon child is ever added under the spawn point.
    /// </summary>
    private EodUIInvenItemIcon m_InvenSourceItemIcon;
    private EodUIInvenItemIcon m_InvenDestItemIcon;
    public UILabel m_LabelTitleName;
    public UILabel m_LabelPromotionDestItem;
    public UILabel m_LabelPromotionCostInfo;
    public UILabel m_LabelDestItem;
    public UILabel m_LabelPromotionItem;
    public UILabel m_LabelPromotionDesc;
    public UILabel m_LabelBtnItemPromotion;
    public UILabel m_LabelSourceItemName;
    public UILabel m_LabelSourceBasAbilityName;
    public UILabel m_LabelSourceBasAbilityValue;
    public UILabel m_LabelSourceFixedOptionName;
    public UILabel m_LabelSourceFixedOptionValue;
    public UILabel m_LabelDestItemName;
    public UILabel m_LabelDestBasAbilityName;
    public UILabel m_LabelDestBasAbilityValue;
    public UILabel m_LabelDestFixedOptionName;
    public UILabel m_LabelDestFixedOptionValue;
    public UILabel m_LabelBaseAbilityVariation;
    public UILabel m_LabelFixedOptionVariation;
    public UILabel m_LabelHoldPromotionItem;
    public UILabel m_LabelHoldPromotionItemValue;
    public UILabel m_LabelHoldGold;
    public UILabel m_LabelHoldGoldValue;
    public UILabel m_LabelNeedPromotionItem;
    public UILabel m_LabelNeedPromotionItemValue;
    public UILabel m_LabelNeedGold;
    public UILabel m_LabelNeedGoldValue;
    public UILabel m_LabelEventValue;
    public UITexture m_PromotionItemIcon;
    private Animator m_Animator;
    /// <summary>
    /// One duration in seconds drives three things: the result popup, the blocked-input window set
    /// through SetStopState, and the delay before EffectAnimationEnd.
    /// </summary>
    public float m_EffectDuration = 2f;

    private EodUIInvenSelectItemInfo m_Parent;
    private ItemInfo m_ItemInfo;
    /// <summary>
    /// Preview of the promoted item, built from table data by SetItemIcon and kept between
    /// openings; its lists are cleared and refilled rather than replaced.
    /// </summary>
    private ItemInfo m_PromotionItemInfo;
    /// <summary>
    /// Cached by SetHoldResources and SetNeedResources so the click handlers can compare amounts
    /// without reading the tables again; Refresh updates them.
    /// </summary>
    private int m_HoldPromotionItem;
    private int m_HoldGold;
    private int m_NeedPromotionItem;
    private int m_NeedGold;

    #region 네트워크
    /// <summary>
    /// Holds the handler fetched for the current request so its transfer and complete callbacks
    /// stay bound to this popup.
    /// </summary>
    private PromoteItemEvent promoteItemEvent;
    #endregion

    //////////////////////////////////////////////////////////////////////////
    private void Awake()
    {
        // Cached once here because SuccessItemPromotion needs the Animator to play the promotion
        // effect.
        m_Animator = GetComponent<Animator>();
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
    }

    private void InitializeText()
    {
        m_LabelTitleName.text = string.Empty;
        m_LabelPromotionDestItem.text = string.Empty;
        m_LabelPromotionCostInfo.text = string.Empty;
        m_LabelDestItem.text = string.Empty;
        m_LabelPromotionItem.text = string.Empty;
        m_LabelPromotionDesc.text = string.Empty;
        m_LabelHoldPromotionItem.text = string.Empty;
        m_LabelHoldGold.text = string.Empty;
        m_LabelNeedPromotionItem.text = string.Empty;
        m_LabelNeedGold.text = string.Empty;

        m_LabelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5104);
        m_LabelDestItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5105);
        m_LabelPromotionItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5106);
        m_LabelPromotionCostInfo.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5107);
        m_LabelBtnItemPromotion.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5108);
        m_LabelPromotionDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(110);
        // Joins two text entries into one label, with no separator added between them.
        m_LabelPromotionDestItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5052)
                                        + EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5105);
        m_LabelHoldPromotionItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5114);
        m_LabelNeedPromotionItem.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5115);
        m_LabelHoldGold.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5100);
        m_LabelNeedGold.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5101);
    }

    // =============================================================================================
    // 초기 진입시 설정
    // =============================================================================================
    public void SetEodUIInvenPromotionPopup(EodUIInvenSelectItemInfo parent, ItemInfo itemInfo)
    {
        // Both fields are set before anything else runs, since every setter below reads m_ItemInfo
        // and the success path reaches the inventory through m_Parent.
        m_ItemInfo = itemInfo;
        m_Parent = parent;

        Initialize();

        // With a null item only the static captions from Initialize are shown, and the cached
        // amounts keep whatever values they held before.
        if(itemInfo != null)
        {
            // Order matters. SetItemIcon builds m_PromotionItemInfo, which the ability, option and
            // variation steps read. SetHoldResources must precede SetNeedResources, whose colours
            // compare against m_HoldPromotionItem. SetSerivceEvent reads m_NeedGold, so it must
            // come last.
            SetItemIcon();
            SetPromotionItemIcon();
            SetItemName();
            SetItemBaseAbility();
            SetItemFixedOption();
            SetItemVariation();
            SetHoldResources();
            SetNeedResources();
            SetSerivceEvent();
        }
        else
        {
        }
    }

    /// <summary>
    /// Re-reads only the held and needed amounts, for example after gold is bought in the shop,
    /// without rebuilding icons or labels.
    /// </summary>
    public void Refresh()
    {
        SetHoldResources();
        SetNeedResources();
    }

    private void SetSerivceEvent()
    {
        CharacterInfo user = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        GameServiceData data = user.gameServiceInfo.FindEvent(eGameServiceEventType.ItemPromotion);
        if (data != null)
        {
            // 이벤트 수치는 %이다
            m_ServiceEventObject.SetActive(true);
            // Takes the discount as a fraction of the full gold cost. If PercentToRatio turns 20
            // into 0.2, the ratio is 0.8 and a 10,001 gold cost becomes 8,000 after the int cast
            // truncates 8,000.8.
            double dEventRatio = 1 - MathUtility.PercentToRatio(data.parameter);
            int nTransEventRatio = (int)(m_NeedGold * dEventRatio);
            // The event badge shows the discounted price. The need-gold label still shows the full
            // cost from SetNeedResources.
            m_LabelEventValue.text = string.Format("이벤트 DC {0}%\n{1:#,##0}", data.parameter, nTransEventRatio);
        }
        else
        {
            m_ServiceEventObject.SetActive(false);
        }
    }

    // 소스 아이콘
    private void SetSourceItemIcon(ItemInfo itemInfo)
    {
        // If the shared prefab can't be created, the method returns and the field stays null, so
        // the next call tries again.
        if (m_InvenSourceItemIcon == null)
        {
            GameObject itemPrefab = EodUIManager.Get.CreateSubUI("InvenItemIcon");
            if (itemPrefab == null)
                return;

            // Hides the placeholder texture on the spawn point so it doesn't show behind the added
            // icon.
            m_SourceItemIconSpawn.GetComponent<UITexture>().enabled = false;
            GameObject instantiateObject = NGUITools.AddChild(m_SourceItemIconSpawn, itemPrefab);
            m_InvenSourceItemIcon = instantiateObject.GetComponent<EodUIInvenItemIcon>();
            m_InvenSourceItemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
        else
        {
            m_InvenSourceItemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
    }

    // 대상 아이콘
    private void SetDestItemIcon(ItemInfo itemInfo)
    {
        if (m_InvenDestItemIcon == null)
        {
            GameObject itemPrefab = EodUIManager.Get.CreateSubUI("InvenItemIcon");
            if (itemPrefab == null)
                return;

            m_DestItemIconSpawn.GetComponent<UITexture>().enabled = false;
            GameObject instantiateObject = NGUITools.AddChild(m_DestItemIconSpawn, itemPrefab);
            m_InvenDestItemIcon = instantiateObject.GetComponent<EodUIInvenItemIcon>();
            m_InvenDestItemIcon.SetEodUIInvenItemIcon(itemInfo);;
        }
        else
        {
            m_InvenDestItemIcon.SetEodUIInvenItemIcon(itemInfo);
        }
    }

    public void OnClickClose()
    {
        // Ignores taps made while more than one finger is down, as the other buttons here do.
        if (Input.touchCount > 1)
            return;

        EodStateManager.Get.OutState();
    }

    public void OnClickGuide()
    {
        if (Input.touchCount > 1)
            return;

        // The guidebook state is entered only when the UI unit was created, so a failed creation
        // leaves the state stack untouched.
        EodUIGuidebook pSubUI = EodUIManager.Get.GenerateUIUnit("Guidebook", null) as EodUIGuidebook;
        if (pSubUI != null)
        {
            // State
            EodStateManager.Get.InState(eStatePosition.Guidebook);

            pSubUI.SetVisible(true);
            pSubUI.LinkGuideCatagory(1004005);
        }
    }

    // 재질 강화 버튼
    public void OnClickItemPromotion()
    {
        if (Input.touchCount > 1)
            return;

        // Material is checked first. A shortage shows an OK-only message and never reaches the
        // gold check or the request.
        if (m_HoldPromotionItem < m_NeedPromotionItem)
        {
            string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(265);
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, text, null, null, null);
        }
        else
        {
            OnMessageNeedGoldCheck();
        }
    }

    // 골드 심의
    private void OnMessageNeedGoldCheck()
    {
        CharacterInfo user = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        GameServiceData data = user.gameServiceInfo.FindEvent(eGameServiceEventType.ItemPromotion);
        // Recomputes the same discounted cost that SetSerivceEvent displays, so the check matches
        // the shown price and not the full m_NeedGold.
        int nTransNeedGold = m_NeedGold;
        if (data != null)
        {
            double dEventRatio = 1 - MathUtility.PercentToRatio(data.parameter);
            nTransNeedGold = (int)(m_NeedGold * dEventRatio);
        }

        // When gold is short, the OK choice opens the gold shop and Cancel does nothing. With
        // enough gold the request is sent right away, with no confirmation.
        if (m_HoldGold < nTransNeedGold)
        {
            string text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(123);
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OKCancel, text,
                                           OnMessageGoGoodsShop, OnMessagePromotionCancel, null);
        }
        else
        {
            OnMessagePromotionOK();
        }
    }

    private void OnMessagePromotionOK()
    {
        SendNetworkPromoteItem();
    }

    private void OnMessageGoGoodsShop()
    {
        // Pushes the shop state before creating the UI; if creation fails, the state stays pushed
        // with no visible shop.
        EodStateManager.Get.InState(eStatePosition.GoodsShop);

        EodUIGoodsShop pSubUI = EodUIManager.Get.GenerateUIUnit("GoodsShop", null) as EodUIGoodsShop;
        if (pSubUI != null)
        {
            pSubUI.SetVisible(true);
            pSubUI.SetGoodsType(EodUIGoodsShop.eGoodsType.Gold);
        }
    }

    /// <summary>
    /// Declining the shop leaves the popup and its cached amounts as they are.
    /// </summary>
    private void OnMessagePromotionCancel()
    {
    }

    // ================================================================================================================
    // 아이콘
    // ================================================================================================================
    private void SetItemIcon()
    {
        SetSourceItemIcon(m_ItemInfo);

        // 강화된 아템 정보

        Item itemT = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        // The preview row is the one named by the source row's promotionItemCode. Both lookups are
        // used without a null check, so the source item needs a valid promotion target in the
        // table.
        Item lpItem = EodGameDatascriptManager.Get.ItemTable.GetData(itemT.promotionItemCode);

        // Reused across openings; the fields below overwrite the values of the previously shown
        // item.
        if (m_PromotionItemInfo == null)
            m_PromotionItemInfo = new ItemInfo();

        m_PromotionItemInfo.GeneralTypeCode = lpItem.generalTypeCode;
        m_PromotionItemInfo.EquipType = lpItem.equipType;
        m_PromotionItemInfo.ItemGrade = lpItem.grade;
        m_PromotionItemInfo.Grade = lpItem.itemGrade;

        // 강화시, 추옵은 1개 증가한 형태로 보여줌
        FixedOptionGroup fixOptionGroup = EodGameDatascriptManager.Get.FixedOptionGroupTable.GetData(lpItem.fixedOptionGroup);
        // Cleared even when the new group is missing, so a stale option from an earlier item is
        // not shown for this one.
        if (m_PromotionItemInfo.FixedOptionList != null)
            m_PromotionItemInfo.FixedOptionList.Clear();
        if (fixOptionGroup != null)
        {
            // FixedOptionList is cleared above on each setup, so it holds only the current item's
            // entry. The displayed value always comes from index 0.
            if (m_PromotionItemInfo.FixedOptionList == null)
                m_PromotionItemInfo.FixedOptionList = new List<OptionData>();

            OptionData newOption = new OptionData();
            // The preview takes the first entry of the option group at its maximum value, showing
            // the best outcome of the promotion and not a rolled one.
            newOption.optionDivision = fixOptionGroup.groupList[0].optionDivision;
            newOption.value = fixOptionGroup.groupList[0].optionValueMax;
            newOption.dataType = fixOptionGroup.groupList[0].optionDataType;
            m_PromotionItemInfo.FixedOptionList.Add(newOption);
        }
        else
        {
        }

        // Picks which table constant counts as the preview's base ability by equipment type, using
        // the same grouping as the text keys in SetItemBaseAbility. Any other type gets 0.
        switch (lpItem.equipType)
        {
            case eEquipType.Equip_weapon_1h:
            case eEquipType.Equip_weapon_bow:
            case eEquipType.Equip_shield_1h:
            case eEquipType.Equip_armor_heavy:
            case eEquipType.Equip_armor_cloth:
                m_PromotionItemInfo.BaseAbility = lpItem.ibDfsPowConstant;
                break;
            case eEquipType.Equip_weapon_2h:
                m_PromotionItemInfo.BaseAbility = lpItem.ibAttkPowConstant;
                break;
            case eEquipType.Equip_gloves:
                m_PromotionItemInfo.BaseAbility = lpItem.ibHpConstant;
                break;
            case eEquipType.Equip_shoes:
                m_PromotionItemInfo.BaseAbility = lpItem.ibStReg;
                break;
            default:
                m_PromotionItemInfo.BaseAbility = 0.0f;
                break;
        }

        // Built last so the destination icon shows the filled preview, including its option list
        // and base ability.
        SetDestItemIcon(m_PromotionItemInfo);
    }

    private void SetPromotionItemIcon()
    {
        // The material's equipment type comes from the item's target inventory type. The same
        // mapping is used in SetHoldResources and SuccessItemPromotion, so the shown icon, the
        // counted stock and the deducted stock match.
        eEquipType equipType = PelveBex.EvilOfDarkness.Client.Define.PromotionItemCode.GetPromotionItemIcon(m_ItemInfo.eTargetInvenType);
        Item itemT = EodGameDatascriptManager.Get.ItemTable.GetItemType(equipType);

        // If no table row has this type, the icon keeps whatever texture it had.
        if (itemT != null)
        {
            m_PromotionItemIcon.mainTexture = EodUIBase.GetTexture(itemT);
        }
    }

    // ================================================================================================================
    // 이름
    // ================================================================================================================
    private void SetItemName()
    {
        Item itemT = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        if (itemT != null)
        {
            string textString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemT.nameTextKey);
            // 아이템 강화시에는 개행 문구 제거한다
            textString = textString.Replace("\n", string.Empty);
            // Both names come from the source row; the promoted item is shown under the same name.
            m_LabelSourceItemName.text = m_LabelDestItemName.text = textString;
        }
        else
        {
        }
    }

    // ================================================================================================================
    // 기본 능력치
    // ================================================================================================================
    private void SetItemBaseAbility()
    {
        // Cleared first so that a missing text leaves no caption from a previously shown item.
        m_LabelSourceBasAbilityName.text = m_LabelDestBasAbilityName.text = string.Empty;

        int optionTextKey = 0;
        // Types outside these cases leave the key at 0, which is still passed to the text lookup
        // below.
        switch (m_ItemInfo.EquipType)
        {
            case eEquipType.Equip_weapon_1h:
            case eEquipType.Equip_weapon_bow:
            case eEquipType.Equip_shield_1h:
            case eEquipType.Equip_armor_heavy:
            case eEquipType.Equip_armor_cloth:
                optionTextKey = 21007;
                break;
            case eEquipType.Equip_weapon_2h:
                optionTextKey = 21006;
                break;
            case eEquipType.Equip_gloves:
                optionTextKey = 21158;
                break;
            case eEquipType.Equip_shoes:
                optionTextKey = 21159;
                break;
        }

        // The same caption is shown on both sides, since the preview shares the source's grouping
        // of equipment types.
        string textString = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionTextKey);
        m_LabelSourceBasAbilityName.text = m_LabelDestBasAbilityName.text = textString;

        // The format gives thousands separators and at most one decimal, for example 1234.56
        // becomes "1,234.6" and 5 becomes "5".
        m_LabelSourceBasAbilityValue.text = string.Format("+ {0:#,##0.#}", m_ItemInfo.ImprovedAbility);
        m_LabelDestBasAbilityValue.text = string.Format("+ {0:#,##0.#}", m_PromotionItemInfo.ImprovedAbility);
    }

    // ================================================================================================================
    // 고유옵션
    // ================================================================================================================
    private void SetItemFixedOption()
    {
        // The source list is read without a null check, so the item must always carry a list,
        // possibly empty. The destination labels are cleared only on this path.
        if (m_ItemInfo.FixedOptionList.Count == 0)
        {
            m_LabelSourceFixedOptionName.text = string.Empty;
            m_LabelDestFixedOptionName.text = string.Empty;
            m_LabelSourceFixedOptionValue.text = string.Empty;
            m_LabelDestFixedOptionValue.text = string.Empty;
        }

        if (m_ItemInfo.FixedOptionList.Count > 0)
        {
            // Only the first option is shown. Its division picks the parameter row that supplies
            // both the caption and the percent or flat format.
            OptionParameter parameter = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(m_ItemInfo.FixedOptionList[0].optionDivision);
            if (parameter != null)
            {
                m_LabelSourceFixedOptionName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(parameter.optionTextCode);

                // Percentage options get a trailing %, for example 12.5 shows as "+ 12.5%" and a
                // flat 300 as "+ 300".
                if (parameter.optionDataType == eOptionDataType.Percentage)
                    m_LabelSourceFixedOptionValue.text = string.Format("+ {0:#,##0.#}%", m_ItemInfo.FixedOptionList[0].value);
                else
                    m_LabelSourceFixedOptionValue.text = string.Format("+ {0:#,##0.#}", m_ItemInfo.FixedOptionList[0].value);
            }
            else
            {
            }
        }

        // The preview side uses its own option's division, so the caption can differ from the
        // source's when the promoted item's group has another option.
        if (m_PromotionItemInfo.FixedOptionList.Count > 0)
        {
            OptionParameter parameter = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(m_PromotionItemInfo.FixedOptionList[0].optionDivision);
            if (parameter != null)
            {
                m_LabelDestFixedOptionName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(parameter.optionTextCode);
                if (parameter.optionDataType == eOptionDataType.Percentage)
                    m_LabelDestFixedOptionValue.text = string.Format("+ {0:#,##0.#}%", m_PromotionItemInfo.FixedOptionList[0].value);
                else
                    m_LabelDestFixedOptionValue.text = string.Format("+ {0:#,##0.#}", m_PromotionItemInfo.FixedOptionList[0].value);
            }
            else
            {
            }
        }
    }

    private void SetItemVariation()
    {
        m_LabelFixedOptionVariation.text = string.Empty;

        // The difference is preview minus source, for example 120 - 100 = 20 shows as a green "▲
        // 20", and 90 - 100 shows as a red "▼ 10".
        float fSumValue = m_PromotionItemInfo.ImprovedAbility - m_ItemInfo.ImprovedAbility;
        Color plusColor = new Color(0, 1, 0, 1);
        Color minusColor = new Color(1, 0, 0, 1);

        if (fSumValue > 0)
        {
            m_LabelBaseAbilityVariation.text = string.Format("▲ {0:#,##0.#}", fSumValue);
            m_LabelBaseAbilityVariation.color = plusColor;
        }
        else if (fSumValue < 0)
        {
            m_LabelBaseAbilityVariation.text = string.Format("▼ {0:#,##0.#}", Mathf.Abs(fSumValue));
            m_LabelBaseAbilityVariation.color = minusColor;
        }
        else
        {
            // An equal value hides the label's object; nothing in this popup shows it again.
            NGUITools.SetActive(m_LabelBaseAbilityVariation.gameObject, false);
        }

        // The option difference needs a first entry on both sides. When either list is empty the
        // option label stays blank from the start of this method.
        if (m_PromotionItemInfo.FixedOptionList.Count == 0 || m_ItemInfo.FixedOptionList.Count == 0)
            return;

        // Only the values are subtracted, so the difference is shown even when the two first
        // options have different divisions. The format follows the preview's option type.
        float fFixedSumValue = m_PromotionItemInfo.FixedOptionList[0].value - m_ItemInfo.FixedOptionList[0].value;
        OptionParameter parameter = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(m_PromotionItemInfo.FixedOptionList[0].optionDivision);

        if (fFixedSumValue > 0)
        {
            // The parameter is used without a null check, so the preview's division must exist in
            // the option table whenever both lists have entries.
            if (parameter.optionDataType == eOptionDataType.Percentage)
                m_LabelFixedOptionVariation.text = string.Format("▲ {0:#,##0.#}%", fFixedSumValue);
            else
                m_LabelFixedOptionVariation.text = string.Format("▲ {0:#,##0.#}", fFixedSumValue);

            m_LabelFixedOptionVariation.color = plusColor;
        }
        else if (fFixedSumValue < 0)
        {
            if (parameter.optionDataType == eOptionDataType.Percentage)
                m_LabelFixedOptionVariation.text = string.Format("▼ {0:#,##0.#}%", Mathf.Abs(fFixedSumValue));
            else
                m_LabelFixedOptionVariation.text = string.Format("▼ {0:#,##0.#}", Mathf.Abs(fFixedSumValue));

            m_LabelFixedOptionVariation.color = minusColor;
        }
        else
        {
            NGUITools.SetActive(m_LabelFixedOptionVariation.gameObject, false);
        }
    }

    // ================================================================================================================
    // 재화
    // ================================================================================================================
    private void SetHoldResources()
    {
        // Reads the selected character's live inventory each time, so Refresh picks up changes
        // made elsewhere.
        CharacterInfo user = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // 낱장
        eEquipType equipType = PelveBex.EvilOfDarkness.Client.Define.PromotionItemCode.GetPromotionItemIcon(m_ItemInfo.eTargetInvenType);
        ItemInfo itemInfo = user.GetWorthesType(equipType);

        // No stock of the material counts as 0. Both the cached value and the label fall back
        // together.
        m_HoldPromotionItem = itemInfo == null ? 0 : itemInfo.Count;
        m_LabelHoldPromotionItemValue.text = itemInfo == null ? "0" : itemInfo.Count.ToString();

        // 골드, 금화
        m_HoldGold = user.GetWorthesItemCount(eEquipType.Goods_gold);
        // The gold count is read a second time for the label; both reads come from the same
        // inventory call.
        m_LabelHoldGoldValue.text = user.GetWorthesItemCount(eEquipType.Goods_gold).ToString("#,##0");
    }

    private void SetNeedResources()
    {
        CharacterInfo user = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // 필요량
        float fValue1 = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1003003).value;
        // Two table values set the cost scale; the item's grade sets how fast each part grows.
        float fValue2 = EodGameDatascriptManager.Get.DefaultValueTable.GetData(1003002).value;

        // Material doubles per grade: with a scale of 5, grade 1 needs 5, grade 3 needs 5 × 2² =
        // 20. Gold grows with the square: a scale of 1,000 at grade 3 gives 9,000.
        float fNeedPromotionItem = fValue1 * Mathf.Pow(2, (int)m_ItemInfo.Grade - 1);
        float fNeedGold = fValue2 * Mathf.Pow((int)m_ItemInfo.Grade, 2);

        // 색상
        Color plusColor = new Color(0, 1, 0, 1);
        Color minusColor = new Color(1, 0, 0, 1);

        // Red when short and green when enough. The gold colour uses the full cost, not the
        // event-discounted one.
        if (fNeedPromotionItem > m_HoldPromotionItem)
            m_LabelNeedPromotionItemValue.color = minusColor;
        else
            m_LabelNeedPromotionItemValue.color = plusColor;

        if (fNeedGold > user.GetWorthesItemCount(eEquipType.Goods_gold))
            m_LabelNeedGoldValue.color = minusColor;
        else
            m_LabelNeedGoldValue.color = plusColor;

        // The material amount is shown with the float's default formatting and no separators,
        // while gold gets thousands separators.
        m_LabelNeedPromotionItemValue.text = fNeedPromotionItem.ToString();
        m_LabelNeedGoldValue.text = fNeedGold.ToString("#,##0");

        // The int casts truncate: a grade-0 item with scale 5 needs 2.5 material, cached as 2,
        // while the label shows 2.5.
        m_NeedPromotionItem = (int)fNeedPromotionItem;
        m_NeedGold = (int)fNeedGold;
    }

    // ================================================================================================================
    // 강화 처리
    // ================================================================================================================
    private void SuccessItemPromotion(ItemInfo itemInfo)
    {
        // Runs only after the server has accepted the promotion; the comment below notes that
        // costs are consumed on success only.
        CharacterInfo user = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // 성공했을 경우만 소모
        eEquipType equipType = PelveBex.EvilOfDarkness.Client.Define.PromotionItemCode.GetPromotionItemIcon(itemInfo.eTargetInvenType);
        // The promoted item's target inventory type picks the material, so this relies on
        // promotion keeping the same mapping as the source item.
        user.AddWorthesItemCount(equipType, -m_NeedPromotionItem, false);

        // 이벤트 받아서 처리
        GameServiceData data = user.gameServiceInfo.FindEvent(eGameServiceEventType.ItemPromotion);
        // The discount is read again at this point, so the deducted gold follows whatever event is
        // active when the response arrives.
        int nTransNeedGold = m_NeedGold;
        if (data != null)
        {
            double dEventRatio = 1 - MathUtility.PercentToRatio(data.parameter);
            nTransNeedGold = (int)(m_NeedGold * dEventRatio);
        }

        // Deducts the discounted gold and logs the same amount to analytics, so the logged amount
        // matches what was taken.
        user.AddWorthesItemCount(eEquipType.Goods_gold, -nTransNeedGold, false);

        // Analytics
        AnalyticsManager.Instance.LogGoldToItemPromotion(nTransNeedGold, (int)user.Level, (int)user.GuardianLevel);

        // 변경 내용 반영
        EodUILobby lobby = EodUIManager.Get.GetUIUnit("Lobby") as EodUILobby;
        // The lobby unit is cast and used without a null check, so the Lobby UI must exist while
        // this popup is open.
        lobby.UpdateGoodsTween();
        // Goes through the parent's parent to show the result popup for the new item, timed with
        // the same effect duration.
        m_Parent.m_Parent.CreateResultPopup(itemInfo, EodUIInvenSelectItemInfo.eItemProccessType.ePromotion, m_EffectDuration);

        // Invoke finds EffectAnimationEnd by its name string, so renaming that method stops the
        // effect from ever finishing. SetStopState holds state changes for the same span.
        m_Animator.SetTrigger("PromotionPopup_01");
        Invoke("EffectAnimationEnd", m_EffectDuration);
        EodStateManager.Get.SetStopState(m_EffectDuration);

        // 착용 상태라면 전투력 갱신
        if (itemInfo.IsEquipCheck == true)
        {
            // Battle power is recalculated only when the new item is equipped; inventory-only
            // promotions skip it.
            m_Parent.m_Parent.SetBattlePowerChanged(eCombatPowerChangeType.ChangeEquip);
        }
    }

    private void EffectAnimationEnd()
    {
        // Lifts the stop state first, then pops two states and pushes the result-popup state. The
        // count of pops assumes the stack depth that was set up when this popup opened.
        EodStateManager.Get.SetStopState(0);
        EodStateManager.Get.OutState();
        EodStateManager.Get.OutState();
        EodStateManager.Get.InState(eStatePosition.InvenWorkResultPopup);
    }

    // ================================================================================================================
    #region 강화
    // ================================================================================================================
    private void SendNetworkPromoteItem()
    {
        // The waiting UI stays up until OnCompletePromoteItem removes it, which keeps further
        // input out while the request is in flight.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        // The transfer and complete callbacks are set before Transfer, because Transfer fills the
        // request through OnTransferPromoteItem.
        promoteItemEvent = EodNetworkManager.Get.GetEventHandlerTest<PromoteItemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.PromoteItem);
        promoteItemEvent.OnTransfer = OnTransferPromoteItem;
        promoteItemEvent.OnComplete = OnCompletePromoteItem;
        promoteItemEvent.Transfer();
    }

    private void OnTransferPromoteItem(PromoteItem.Request request)
    {
        // When no saved login is found, the request is left as given, with no character or target
        // item filled in.
        CAutoLoginAccount kAutoLogin = new CAutoLoginAccount();
        // The login number is kept without a class, as every other request reads it.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, kAutoLogin, PelveBex.EvilOfDarkness.Define.Character.eClass.None))
        {
            // ulong.Parse throws if the stored number is empty or not numeric, which would stop
            // the request from being filled.
            request.authenticationNumber = ulong.Parse(kAutoLogin.strAutoLoginNumber);

            CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            // The target is the item the popup was opened for; the server returns the promoted
            // item in its place.
            request.characterId = charInfo.CharacterID;

            // 강화할 장비
            request.targetItemId = m_ItemInfo.ID;
        }
        else
        {
        }
    }

    private void OnCompletePromoteItem(int result, PromoteItem.Response response)
    {
        // Removed before looking at the result, so the waiting UI goes away on failure codes as
        // well as on success.
        EodUIManager.Get.RemoveWaitingUI();

        // Only the NONE code is acted on; any other result just closes the waiting UI and leaves
        // the inventory and resources unchanged.
        switch (result)
        {
            case Result.NONE:
                if (response != null)
                {
                    CharacterInfo charInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

                    // 강화에 성공
                    // success. 강화시 장비를 갈아 쳐준다
                    charInfo.ItemRack.Remove(m_ItemInfo);
                    // The old item leaves the rack before the new one is built from the response,
                    // and the new one is flagged as new for the inventory display.
                    ItemInfo newItem = new ItemInfo(response.promotedItem, null, true);
                    newItem.IsNewItem = true;

                    // 강화 처리
                    SuccessItemPromotion(newItem);

                    // Analytics
                    AnalyticsManager.Instance.LogGetItemInUP((int)newItem.Grade, newItem.ItemData.lorvitorItem, newItem.EquipType == eEquipType.Equip_weapon_2h);

                    // 퀘스트
                    EodQuestManager.Get.SetState(eQuestKindType.ItemPromote, EodQuestEvent.eQuestState.Completed, -1);

                    // Grades of 4 and up send a chat notice built from the new item and a table
                    // text.
                    if ((int)newItem.Grade >= 4)
                    {
                        string msg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21369);
                        EodChatServerManager.Get.SetNoticeMessageInfo(newItem, msg);
                    }
                }
                else
                {
                }
                break;
        }
    }
    #endregion
}
