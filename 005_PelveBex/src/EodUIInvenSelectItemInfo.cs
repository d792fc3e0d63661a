/*
 * Drives the inventory detail panel for one selected item: it shows the item's data, gates the
 * item actions, and sends equip and lock toggles to the server. SetInvenItem must run first,
 * because it stores the item, the owning inventory and the slot index that every other method
 * reads through m_itemInfo, m_Parent and m_SelectItemSlot. Action handlers check the item's equip,
 * lock, enhance and grade state in a fixed order, then either push an OK-message state or push a
 * popup state and spawn the popup. Network actions fill their request from the saved auto-login
 * account, the selected character and m_itemInfo. On success they update the local ItemInfo and
 * refresh the parent inventory. Rune socket clicks record the chosen slot in
 * m_SelectRuneStoneSlotIndex, shift the panel and open a list popup; SetRuneStoneEquip later
 * writes the chosen rune into that item's socket list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;

using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;

using ToggleItem = PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem;
using ToggleLockItem = PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem;

/// <summary>
/// Sealed NGUI panel component; each public field is a scene reference or shared state that the
/// methods below read after SetInvenItem has populated the item fields.
/// </summary>
public sealed class EodUIInvenSelectItemInfo : EodUIBase
{
    /// <summary>
    /// Process kinds passed to the parent's result popup; within this class only eDecomposition is
    /// sent, from SetItemDecomposition.
    /// </summary>
    public enum eItemProccessType
    {
        eNone = 0,
        eComposition,
        ePromotion,
        eDecomposition,
        eUpgrade,
    }

    /// <summary>
    /// Owning inventory, assigned on every SetInvenItem call; it receives result popups, slot
    /// deletion, slot refreshes and character refreshes, and hosts the composition popup.
    /// </summary>
    public EodUIItemInventory m_Parent;
    public EodUIInvenSetItemLabels m_InvenSetItemLabels;
    /// <summary>
    /// Set when OnClickDecomposition spawns the popup and cleared by OnCloseDecomposition, which
    /// also destroys its GameObject.
    /// </summary>
    public EodUIInvenSingleDecompositionPopup m_InvenSingleDecompositionPopup;
    /// <summary>
    /// Set by OnClickEnchant and cleared by OnCloseItemUpgrade in the same spawn and destroy
    /// pattern.
    /// </summary>
    public EodUIInvenItemUpgradePopup m_InvenItemUpgradePopup;
    /// <summary>
    /// Set by OnClickInvenItemPromotion and cleared by OnCloseItemPromotion.
    /// </summary>
    public EodUIInvenPromotionPopup m_InvenPromotionPopup;

    /// <summary>
    /// Panel whose depth is switched between m_mainPanelDepth and m_tutorialPanelDepth, so that the
    /// panel draws above or at its normal layer during tutorials.
    /// </summary>
    public UIPanel m_mainPanel;

    /// <summary>
    /// Tutorial overlays toggled only through ActiveTutorialMainPanel and ActiveTutorialBtnEquip.
    /// </summary>
    public GameObject m_tutorialMainPanel;
    public GameObject m_tutorialBtnEquip;
    public GameObject m_IconSpawn;
    public GameObject m_BtnItemEquip;
    public GameObject m_BtnItemClear;
    public GameObject m_BtnItemItemSale;
    public GameObject m_BtnItemItemEnchant;
    public GameObject m_BtnItemItemDecomposition;
    public GameObject m_BtnItemComposition;
    public GameObject m_BtnItemPromotion;
    public GameObject m_BtnRuneStoneSlot1;
    public GameObject m_BtnRuneStoneSlot2;
    public GameObject m_BtnOptionChange;
    public GameObject m_btnBaseAbilityChange;
    /// <summary>
    /// Overlay shown on top of the base ability change button when CheckNoxitemTierLevel reports
    /// the tier is already at its limit.
    /// </summary>
    public GameObject m_btnBaseAbilityChangeBlock;

    /// <summary>
    /// Lock indicator that mirrors m_itemInfo.IsLock; SetLockStateCheck and OnCompleteLockItem keep
    /// it in step.
    /// </summary>
    public GameObject m_SpriteBtnLockActive;
    // 좌측 정보
    public UILabel m_LabelItemName;
    public UILabel m_LabelEnchantLevel;
    public UILabel m_LabelBaseOption;
    public UILabel m_LabelRandomOption;
    public UILabel m_LabelRuneOption;
    public UILabel m_LabelSetEffect;
    public UILabel m_labelFixedOption;

    // 기본 옵션
    public UILabel m_LabelBaseOptionName1;
    public UILabel m_LabelBaseOptionName2;
    /// <summary>
    /// Parallel with m_LabelRandomOptionValue: random option i writes name i and value i, so the
    /// value array must be at least as long as this one.
    /// </summary>
    public UILabel[] m_LabelRandomOptionName;

    public UILabel[] m_LabelRandomOptionValue;

    public UILabel m_LabelLevelValue;
    public UILabel m_LabelBaseOptionValue1;
    public UILabel m_LabelBaseOptionValue2;
    public UILabel m_LabelRuneOption1Value1;
    public UILabel m_LabelRuneOption1Value2;
    public UILabel m_LabelItemGradeValue;

    /// <summary>
    /// Difference label comparing this item's ImprovedAbility with the equipped item of the same
    /// EquipType; SetBaseAbility hides it for equipped items and for zero differences.
    /// </summary>
    public UILabel m_LabelBaseOptionVariation;

    public UILabel m_LabelBtnItemComposition;
    public UILabel m_LabelBtnItemPromotion;
    public UILabel m_LabelBtnItemDecomposition;
    public UILabel m_labelBtnLorvitorEnchant;
    public UILabel m_LabelBtnItemSale;
    public UILabel m_LabelBtnItemEnchant;
    public UILabel m_LabelBtnItemClear;
    public UILabel m_LabelBtnItemEquip;
    public UILabel m_LabelBtnRuneEquip1;
    public UILabel m_LabelBtnRuneEquip2;

    /// <summary>
    /// Reparented under whichever rune slot button is selected, and visible only while the rune
    /// stone list popup exists.
    /// </summary>
    public UISprite m_SpriteSelectRuneSlotMark;  // 보석 슬롯 선택 표시


    public UITexture m_TextureRuneIcon1;
    public UITexture m_TextureRuneIcon2;

    /// <summary>
    /// Item shown by this panel; null leaves the panel with only the labels reset by Initialize.
    /// </summary>
    public ItemInfo m_itemInfo;
    /// <summary>
    /// Inventory slot index of the shown item, passed back to the parent when decomposition deletes
    /// that slot.
    /// </summary>
    public int m_SelectItemSlot;
    /// <summary>
    /// Tutorial code waiting for an equip; -1 means none. A successful equip completes the tutorial
    /// only when this matches the tutorial manager's current code.
    /// </summary>
    public int m_progressTutorialCode;
    /// <summary>
    /// Normal panel depth, captured from m_mainPanel by Initialize and restored when tutorial mode
    /// ends.
    /// </summary>
    public int m_mainPanelDepth;
    public int m_tutorialPanelDepth;

    /// <summary>
    /// Fetched again from the network manager on each send, and its callbacks rebound to this panel
    /// before Transfer.
    /// </summary>
    private ToggleItemEvent toggleItemEvent;
    private ToggleLockItemEvent toggleLockItemEvent;

    /// <summary>
    /// Icon sub-UI created on the first SetItemIcon call and reused afterwards.
    /// </summary>
    private EodUIInvenItemIcon m_InvenItemIcon;

    /// <summary>
    /// Selected rune socket, cast to int to index SocketOptionList; any value other than FIRST is
    /// treated as the second slot when placing the mark and effects.
    /// </summary>
    public PelveBex.EvilOfDarkness.TableEnum.eSlotID m_SelectRuneStoneSlotIndex;
    public List<EodUIRuneStoneSocketSlot> m_RuneStoneSocketSlotList; // 룬슬롯 정보 

    #region HelperFunctions
    /// <summary>
    /// Tutorial overlay switches wrap NGUITools.SetActive, which also changes the active state of
    /// the object's children.
    /// </summary>
    public void ActiveTutorialMainPanel(bool bCheck)
    {
        NGUITools.SetActive(m_tutorialMainPanel, bCheck);
    }
    public void ActiveTutorialBtnEquip(bool bCheck)
    {
        NGUITools.SetActive(m_tutorialBtnEquip, bCheck);
    }

    #endregion
    #region Operations
    /// <summary>
    /// Resets all text, hides both tutorial overlays, clears the pending tutorial code and re-reads
    /// the panel's current depth as the normal depth; SetInvenItem calls it before showing any
    /// item.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        ActiveTutorialMainPanel(false);
        ActiveTutorialBtnEquip(false);

        m_progressTutorialCode = -1;
        // Fixed depth that the tutorial setters apply to m_mainPanel.
        m_tutorialPanelDepth = 530;
        m_mainPanelDepth = m_mainPanel.depth;
    }

    /// <summary>
    /// Blanks every static label, then refills the headings and button captions from the text table
    /// in the current language. Rune equip captions stay blank here and are set later by
    /// SetRuneStoneAbility.
    /// </summary>
    private void InitializeText()
    {
        m_LabelEnchantLevel.text = string.Empty;
        m_LabelBaseOption.text = string.Empty;
        m_LabelRandomOption.text = string.Empty;
        m_LabelRuneOption.text = string.Empty;
        m_LabelSetEffect.text = string.Empty;
        m_labelFixedOption.text = string.Empty;

        // 기본 옵션이름들
        m_LabelBaseOptionName1.text = string.Empty;
        m_LabelBaseOptionName2.text = string.Empty;

        // Button
        m_LabelBtnItemComposition.text = string.Empty;
        m_LabelBtnItemPromotion.text = string.Empty;
        m_LabelBtnItemEquip.text = string.Empty;
        m_LabelBtnItemClear.text = string.Empty;
        m_LabelBtnItemSale.text = string.Empty;
        m_LabelBtnItemEnchant.text = string.Empty;
        m_LabelBtnItemDecomposition.text = string.Empty;
        m_labelBtnLorvitorEnchant.text = string.Empty;
        m_LabelBtnRuneEquip1.text = string.Empty;
        m_LabelBtnRuneEquip2.text = string.Empty;


        // Each heading and caption is looked up by a numeric text code, so changing a caption
        // means changing the code or the table, not these lines.
        m_LabelEnchantLevel.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5077);// "강화 레벨";
        m_LabelBaseOption.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5065);// "기본 옵션";
        m_labelFixedOption.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5073); //고정 옵션
        m_LabelRandomOption.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5074); //"랜덤 옵션";
        m_LabelRuneOption.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5079); //"룬 옵션";
        m_LabelSetEffect.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5080); //"세트 효과";
        m_LabelBtnItemComposition.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5081);// "재 조합";
        m_LabelBtnItemPromotion.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5052);// "신 화";
        m_LabelBtnItemEquip.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5046);// "장착";
        m_LabelBtnItemClear.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5047);// "해제";
        m_LabelBtnItemSale.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5048);// "판매";
        m_LabelBtnItemEnchant.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5049);// "강화";
        m_LabelBtnItemDecomposition.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5064);// "분 해";
        m_labelBtnLorvitorEnchant.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21446);
    }

    /// <summary>
    /// Enters equip-tutorial mode: stores the code that OnCompleteEquipItem will match, lifts the
    /// panel to the tutorial depth and shows both the panel overlay and the equip button overlay.
    /// </summary>
    public void SetInventorySelectItemEquipTutorialCode(int nCode)
    {
        m_progressTutorialCode = -1;
        m_progressTutorialCode = nCode;

        m_mainPanel.depth = m_tutorialPanelDepth;
        ActiveTutorialMainPanel(true);
        ActiveTutorialBtnEquip(true);
    }

    /// <summary>
    /// Clears any pending tutorial code. True lifts the panel to tutorial depth and shows the main
    /// overlay; false restores the normal depth and hides it. Either way the equip button overlay
    /// is hidden.
    /// </summary>
    public void SetInvenEquipedItemTutorial(bool bCheck)
    {
        m_progressTutorialCode = -1;
        if (bCheck)
        {
            m_mainPanel.depth = m_tutorialPanelDepth;
            ActiveTutorialMainPanel(true);
        }
        else
        {
            m_mainPanel.depth = m_mainPanelDepth;
            ActiveTutorialMainPanel(false);
        }
        ActiveTutorialBtnEquip(false);

    }

    /// <summary>
    /// Leaves tutorial mode completely: no pending code, normal depth, both overlays hidden.
    /// </summary>
    public void SetSelectItemEquipBaseTutorial()
    {
        m_progressTutorialCode = -1;

        m_mainPanel.depth = m_mainPanelDepth;
        ActiveTutorialMainPanel(false);
        ActiveTutorialBtnEquip(false);
    }


    /// <summary>
    /// Entry point for showing an item. Initialize runs first so stale text and tutorial state from
    /// a previous item are cleared, then the parent, item and slot are stored before any setter
    /// reads them.
    /// </summary>
    public void SetInvenItem(EodUIItemInventory pParent, ItemInfo pitemInfo, int nSlot)
    {
        Initialize();

        m_Parent = pParent;

        m_itemInfo = pitemInfo;
        m_SelectItemSlot = nSlot;

        // Setters run only for a non-null item. Rune images and abilities are rebuilt from the
        // socket list, and the slot mark is placed last so it reflects the current
        // m_SelectRuneStoneSlotIndex.
        if (m_itemInfo != null)
        {
            SetBaseAbility();
            SetFixedOption();
            SetRandomOption();
            SetLockStateCheck();

            UpdateItemGrade();
            SetItemColor();
            SetButtonState();
            SetItmeName();
            SetItemUpgrade();

            SetRuneStoneImage();
            SetRuneStoneAbility();


            SetItemIcon();


            // Set-item labels need the currently selected character as well as the item, to
            // evaluate set membership for that character.
            CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            m_InvenSetItemLabels.SetEodUIInvenSetItemLabels(m_itemInfo, character);
            SetSelectRuneSlotMark();
        }
        else
        {

        }
    }

    /// <summary>
    /// Break-down output merges into the material stack of the same item, or is added as a new entry
    /// when there is none; the broken item is then removed from the rack and its slot deleted.
    /// </summary>
    public void SetItemDecomposition(ItemInfo itemInfo, float delay)
    {
        // Applies a break-down result locally. The parameter is the produced material, while
        // m_itemInfo is the item being broken.
        CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // Takes the first MATERIAL entry with the same GeneralTypeCode as the output. For example,
        // a stack of 5 plus an output of 3 becomes 8, and the output object itself is not added.
        ItemInfo material = character.ItemRack.Find(target => target.EquipType == eEquipType.MATERIAL && target.GeneralTypeCode == itemInfo.GeneralTypeCode);

        if (material != null)
        {
            material.Count += itemInfo.Count;
        }
        else
        {
            // With no matching stack, the output object itself joins the rack as a new entry.
            character.ItemRack.Add(itemInfo);
        }

        // Removes the shown item, not the output, from the character's rack.
        character.ItemRack.Remove(m_itemInfo);

        // The result popup is created before the slot is deleted, and the deletion uses the slot
        // index stored by SetInvenItem.
        m_Parent.CreateResultPopup(itemInfo, eItemProccessType.eDecomposition, delay);
        m_Parent.DeleteSelectInvenItemSlot(m_SelectItemSlot);
    }

    /// <summary>
    /// Fills the base ability row: a modifier caption chosen by equip type, the ImprovedAbility
    /// value, and a comparison against the equipped item of the same type.
    /// </summary>
    private void SetBaseAbility()
    {
        m_LabelBaseOptionName1.text = string.Empty;
        m_LabelBaseOptionValue1.text = string.Empty;

        string strModifierText = string.Empty;

        // Equip types not listed here keep an empty modifier caption.
        switch (m_itemInfo.EquipType)
        {
            case eEquipType.WEAPON:
            case eEquipType.HELM:
            case eEquipType.ARMOR:
            case eEquipType.GLOVE:
            case eEquipType.BOOT:
                strModifierText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21007);
                break;
            case eEquipType.SHIELD:
                strModifierText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21006);
                break;
            case eEquipType.NECKLACE:
                strModifierText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21158);
                break;
            case eEquipType.RING:
                strModifierText = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21159);
                break;
        }
        
        // The item table row decides whether the caption gets a tier suffix. Without a row, the
        // plain modifier caption is shown.
        Item data = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
        if (data != null)
        {
            if (data.lorvitorItem)
            {
                // LORVITOR items append their tier level in orange to the modifier text.
                m_LabelBaseOptionName1.text = string.Format("[E6DCD2FF]{0} [FF7F00FF][{1} {2}]", strModifierText, m_itemInfo.LorvitorTierLevel, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21447));
            }
            else
            {
                m_LabelBaseOptionName1.text = strModifierText;
            }
        }
        else
        {
            m_LabelBaseOptionName1.text = strModifierText;
        }

        CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        
        // Format "#,##0.#" keeps at most one decimal, for example 1234.56 shows as "1,234.6".
        float baseValue = m_itemInfo.ImprovedAbility;
        m_LabelBaseOptionValue1.text = string.Format("{0:#,##0.#}", baseValue);

        // Only an unequipped item is compared. The comparison target is the first equipped rack
        // entry with the same EquipType.
        if (!m_itemInfo.IsEquipCheck)
        {
            NGUITools.SetActive(m_LabelBaseOptionVariation.gameObject, true);
            ItemInfo equipItem = character.ItemRack.Find((ItemInfo target) =>
            {
                return (target.IsEquipCheck && (target.EquipType == m_itemInfo.EquipType));
            });

            if (equipItem != null)
            {
                // For example, 120 against an equipped 100 shows a green "▲ 20", and 80 against
                // 100 shows a red "▼ 20". An exact zero hides the label. A difference of 0.4 still
                // counts as positive but prints "▲ 0", because the format has no decimals.
                float diffValue = m_itemInfo.ImprovedAbility - equipItem.ImprovedAbility;
                if (diffValue > 0)
                {
                    m_LabelBaseOptionVariation.text = string.Format("▲ {0:#,##0}", diffValue);
                    m_LabelBaseOptionVariation.color = new Color(0.0f, 1.0f, 0.0f, 1.0f);
                }
                else if (diffValue < 0)
                {
                    m_LabelBaseOptionVariation.text = string.Format("▼ {0:#,##0}", Mathf.Abs(diffValue));
                    m_LabelBaseOptionVariation.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
                }
                else
                {
                    NGUITools.SetActive(m_LabelBaseOptionVariation.gameObject, false);
                }

            }
            else
            {
                // With nothing of this type equipped, the whole ImprovedAbility is shown as a
                // gain.
                m_LabelBaseOptionVariation.text = string.Format("▲ {0:#,##0}", m_itemInfo.ImprovedAbility);
                m_LabelBaseOptionVariation.color = new Color(0.0f, 1.0f, 0.0f, 1.0f);
            }
        }
        else
        {
            // An equipped item is not compared with itself, so the difference label is hidden.
            NGUITools.SetActive(m_LabelBaseOptionVariation.gameObject, false);
        }

        
    }

    /// <summary>
    /// Shows only the first fixed option; any further entries in FixedOptionList are not displayed.
    /// </summary>
    private void SetFixedOption()
    {
        m_LabelBaseOptionName2.text = string.Empty;
        m_LabelBaseOptionValue2.text = string.Empty;


        if ((m_itemInfo.FixedOptionList != null) && (m_itemInfo.FixedOptionList.Count > 0))
        {
            // Option metadata is looked up by the option's division; an unknown division leaves
            // both labels blank.
            PelveBex.EvilOfDarkness.GameDatascript.OptionParameter data = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(m_itemInfo.FixedOptionList[0].optionDivision);

            if (data != null)
            {
                m_LabelBaseOptionName2.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data.optionTextCode);

                // A "+ " prefix is added when optionInitial contains "Adjust". GENERAL_RATIO
                // values use "0.##" plus " %", so 12.5 shows "12.5 %" and 12.0 shows "12 %". Other
                // values are truncated to int and grouped, so 1234.9 shows "1,234".
                bool isFloat = (data.optionDataType == eOptionDataType.GENERAL_RATIO);
                m_LabelBaseOptionValue2.text = string.Format("{0}{1}{2}", (data.optionInitial.Contains("Adjust") ? "+ " : string.Empty), (isFloat ? m_itemInfo.FixedOptionList[0].value.ToString("0.##") : ((int)(float)m_itemInfo.FixedOptionList[0].value).ToString("#,##0")), (isFloat ? " %" : string.Empty));
            }
            else
            {

            }
        }

        // 캐릭터.
        CharacterInfo character = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
    }

    /// <summary>
    /// Blanks every random option label pair, then writes option i into pair i. The item's random
    /// option count must therefore not exceed the label arrays' length.
    /// </summary>
    private void SetRandomOption()
    {
        for (int i = 0; i < m_LabelRandomOptionName.Length; i++)
        {
            m_LabelRandomOptionName[i].text = string.Empty;
            m_LabelRandomOptionValue[i].text = string.Empty;
        }

        if ((m_itemInfo.RandomOptionList != null) && (m_itemInfo.RandomOptionList.Count > 0))
        {
            for (int i = 0; i < m_itemInfo.RandomOptionList.Count; i++)
            {
                PelveBex.EvilOfDarkness.GameDatascript.OptionParameter data = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(m_itemInfo.RandomOptionList[i].optionDivision);
                // The stored value is converted to a plain float once, and both format branches
                // use it.
                float value = (float)m_itemInfo.RandomOptionList[i].value;

                if (data != null)
                {
                    m_LabelRandomOptionName[i].text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data.optionTextCode);

                    bool isFloat = (data.optionDataType == eOptionDataType.GENERAL_RATIO);
                    // Unlike the fixed option, non-ratio values are formatted as a float with
                    // "#,##0", which rounds: 1234.6 shows "1,235". Ratio values show like "7.25
                    // %".
                    m_LabelRandomOptionValue[i].text = string.Format("{0}{1}{2}", (data.optionInitial.Contains("Adjust") ? "+ " : string.Empty), (isFloat ? value.ToString("0.##") : value.ToString("#,##0")), (isFloat ? " %" : string.Empty));
                }
                else
                {

                }
            }
        }
    }

    /// <summary>
    /// Maps ItemGrade to a grade caption text code; any grade not listed falls back to the same
    /// code as COMMON.
    /// </summary>
    private void UpdateItemGrade()
    {
        int textCode = 0;
        switch (m_itemInfo.ItemGrade)
        {
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.COMMON:
                textCode = 21065;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.UNCOMMON:
                textCode = 21066;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.RARE:
                textCode = 21067;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.EPIC:
                textCode = 21068;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.LEGEND:
                textCode = 21069;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.MYTH:
                textCode = 21070;
                break;
            case PelveBex.EvilOfDarkness.Define.Item.eGrade.LORVITOR:
                textCode = 21157;
                break;
            default:
                textCode = 21065;
                break;
        }

        m_LabelItemGradeValue.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(textCode);
    }

    /// <summary>
    /// Colours the grade label from Grade, used as a 1-based index into ItemGradeColor. Grade 3
    /// picks entry 2. A grade below 1 returns early and leaves the label's previous colour.
    /// </summary>
    private void SetItemColor()
    {
        if ((int)m_itemInfo.Grade < 1)
            return;

        m_LabelItemGradeValue.color = EodDataManager.Get.ItemGradeColor[(int)m_itemInfo.Grade - 1];
    }

    /// <summary>
    /// Rebuilds the action buttons from scratch: everything is hidden and greyed first, then the
    /// item's division, equip and lock state and enhance level decide what to show. It runs on open
    /// and again after a lock change.
    /// </summary>
    private void SetButtonState()
    {
        Color disableLabelColor = new Color(0.4f, 0.4f, 0.4f, 1.0f);
        Color ableLabelColor = new Color(0.86f, 0.82f, 0.78f, 1.0f);

        NGUITools.SetActive(m_BtnItemEquip, false);
        NGUITools.SetActive(m_BtnItemClear, false);
        NGUITools.SetActive(m_BtnItemItemSale, false);
        NGUITools.SetActive(m_BtnItemItemEnchant, false);
        NGUITools.SetActive(m_BtnItemItemDecomposition, false);
        NGUITools.SetActive(m_BtnItemComposition, false);
        NGUITools.SetActive(m_BtnItemPromotion, false);

        // The option change button depends only on whether the item has random options, whatever
        // its division.
        NGUITools.SetActive(m_BtnOptionChange, m_itemInfo.RandomOptionList.Count > 0 ? true : false);

        NGUITools.SetActive(m_btnBaseAbilityChange, false);
        NGUITools.SetActive(m_btnBaseAbilityChangeBlock, false);

        // Only the action captions are greyed here; the equip and clear captions keep their
        // colour.
        m_LabelBtnItemSale.color = disableLabelColor;
        m_LabelBtnItemEnchant.color = disableLabelColor;
        m_LabelBtnItemDecomposition.color = disableLabelColor;
        m_LabelBtnItemComposition.color = disableLabelColor;
        m_LabelBtnItemPromotion.color = disableLabelColor;

        if (m_itemInfo != null)
        {
            // Equipment divisions: an equipped item offers only Clear. An unequipped item offers
            // Equip, plus Sale and Decomposition when it is not locked.
            switch (m_itemInfo.Division)
            {
                case PelveBex.EvilOfDarkness.TableEnum.eItemDivision.WEAPON:
                case PelveBex.EvilOfDarkness.TableEnum.eItemDivision.PROTECTION:
                case PelveBex.EvilOfDarkness.TableEnum.eItemDivision.JEWELRY:
                    {
                        if (m_itemInfo.IsEquipCheck)
                        {
                            NGUITools.SetActive(m_BtnItemClear, true);
                        }
                        else
                        {
                            NGUITools.SetActive(m_BtnItemEquip, true);

                            if (!m_itemInfo.IsLock)
                            {
                                NGUITools.SetActive(m_BtnItemItemSale, true);
                                NGUITools.SetActive(m_BtnItemItemDecomposition, true);
                                m_LabelBtnItemSale.color = ableLabelColor;
                                m_LabelBtnItemDecomposition.color = ableLabelColor;
                            }
                        }

                        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
                        // Enhancing stays available below the upgrade limit, or when the item has
                        // no table row; once at the limit, non-LORVITOR items offer recombine and
                        // promote instead.
                        if (itemData == null || itemData.upgradeLimit > m_itemInfo.EnhanceLevel)
                        {
                            NGUITools.SetActive(m_BtnItemItemEnchant, true);
                            m_LabelBtnItemEnchant.color = ableLabelColor;
                        }
                        else if (m_itemInfo.ItemGrade != PelveBex.EvilOfDarkness.Define.Item.eGrade.LORVITOR)
                        {
                            // Reached only with a table row and EnhanceLevel at or above
                            // upgradeLimit. For example, limit 15 and level 15 shows recombine and
                            // promote. A LORVITOR-grade item at its limit gets neither these nor
                            // Enhance.
                            NGUITools.SetActive(m_BtnItemComposition, true);
                            NGUITools.SetActive(m_BtnItemPromotion, true);
                            m_LabelBtnItemComposition.color = ableLabelColor;
                            m_LabelBtnItemPromotion.color = ableLabelColor;
                        }

                        // The table's lorvitorItem flag, rather than the grade, decides whether
                        // the base ability change button appears.
                        if (itemData != null)
                        {
                            if (itemData.lorvitorItem)
                            {
                                NGUITools.SetActive(m_btnBaseAbilityChange, true);

                                // The block overlay is shown once the tier has reached the
                                // maximum, i.e. when CheckNoxitemTierLevel returns false.
                                if (!CheckNoxitemTierLevel())
                                {
                                    NGUITools.SetActive(m_btnBaseAbilityChangeBlock, true);
                                }
                            }
                        }
                        else
                        {

                        }
                        break;
                    }
                // Non-equipment divisions offer only Sale, whatever their lock or equip state.
                default:
                    NGUITools.SetActive(m_BtnItemItemSale, true);
                    m_LabelBtnItemSale.color = ableLabelColor;
                    break;
            }
        }
        else
        {
           
        }
    }

    /// <summary>
    /// Newlines are stripped so a multi-line table name fits the single-line name label; an item
    /// with no table row shows an empty name.
    /// </summary>
    private void SetItmeName()
    {
        Item data = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

        if (data != null)
        {
            m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(data.nameTextKey).Replace("\n", string.Empty);
        }
        else
        {
            m_LabelItemName.text = string.Empty;
        }
    }
    /// <summary>
    /// Mirrors the lock flag onto the lock sprite; both branches only differ in the active state
    /// passed.
    /// </summary>
    private void SetLockStateCheck()
    {
        if (m_itemInfo.IsLock)
        {
            NGUITools.SetActive(m_SpriteBtnLockActive, true);
            return;
        }
        else
        {
            NGUITools.SetActive(m_SpriteBtnLockActive, false);
        }
    }
    /// <summary>
    /// Shows enhance progress as "level / limit", for example "7 / 15", using the item table's
    /// upgradeLimit.
    /// </summary>
    private void SetItemUpgrade()
    {
        m_LabelLevelValue.text = string.Empty;

        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

        m_LabelLevelValue.text = string.Format("{0} / {1}", m_itemInfo.EnhanceLevel, itemData.upgradeLimit);
    }

    /// <summary>
    /// The icon prefab is instantiated under m_IconSpawn only once. The spawn point's own UITexture
    /// is then disabled so that only the icon shows. Later calls only rebind the new item.
    /// </summary>
    public void SetItemIcon()
    {

        if (m_InvenItemIcon == null)
        {
            GameObject prefabTarget = EodUIManager.Get.CreateSubUI("InvenItemIcon");
            if (prefabTarget == null)
            {
                // With no prefab, m_InvenItemIcon stays null, so the next call tries to create it
                // again.
                return;
            }
            
            GameObject targetObject = NGUITools.AddChild(m_IconSpawn, prefabTarget);
            m_IconSpawn.GetComponent<UITexture>().enabled = false;

            m_InvenItemIcon = targetObject.GetComponent<EodUIInvenItemIcon>();
            m_InvenItemIcon.SetEodUIInvenItemIcon(m_itemInfo);
        }
        else
        {
            m_InvenItemIcon.SetEodUIInvenItemIcon(m_itemInfo);
        }
    }

    /// <summary>
    /// Returns true when the item's LORVITOR tier is below the number of tier rows for its equip type
    /// and grade; with no rows the limit is 10, so tier 9 returns true and tier 10 false.
    /// </summary>
    public bool CheckNoxitemTierLevel()
    {
        // A null m_itemInfo skips the check and returns false.
        bool bCheck = false;

        // Fallback limit used when the tier table search returns no list.
        int noxitemTierLevel = 10;
        if (m_itemInfo != null)
        {
            // The tier limit is the number of tier rows found for this equip type and grade. With
            // 5 rows, tier 4 returns true and tier 5 returns false.
            var tierList = EodGameDatascriptManager.Get.ItemLorvitorEnchantTable.Search(m_itemInfo.EquipType, m_itemInfo.ItemGrade);
            if (tierList != null)
            {
                noxitemTierLevel = tierList.Count;
            }
            else
            {
                
            }

            if (m_itemInfo.LorvitorTierLevel < noxitemTierLevel)
            {
                bCheck = true;
            }
        }
      

        return bCheck;
    }
    #endregion
    #region EventFunctions

    /// <summary>
    /// Destroying the popup and clearing the reference lets the next open spawn a fresh one;
    /// calling it with no popup does nothing.
    /// </summary>
    public void OnCloseDecomposition()
    {
        if (m_InvenSingleDecompositionPopup != null)
        {
            Destroy(m_InvenSingleDecompositionPopup.gameObject);
            m_InvenSingleDecompositionPopup = null;
        }
    }

    public void OnCloseItemUpgrade()
    {
        if (m_InvenItemUpgradePopup != null)
        {
            Destroy(m_InvenItemUpgradePopup.gameObject);
            m_InvenItemUpgradePopup = null;
        }
    }

    public void OnCloseItemPromotion()
    {
        if (m_InvenPromotionPopup != null)
        {
            Destroy(m_InvenPromotionPopup.gameObject);
            m_InvenPromotionPopup = null;
        }
    }




    /// <summary>
    /// Pops one state for this panel, plus one more first when the option change popup is visible,
    /// so both close together.
    /// </summary>
    public void OnClickClose()
    {
        // Taps made while more than one finger touches the screen are ignored; every click handler
        // here uses the same guard.
        if (Input.touchCount > 1)
            return;

        if (EodUIManager.Get.GetVisible("InvenOptionChangePopup") == true)
        {
            EodStateManager.Get.OutState();
        }

        EodStateManager.Get.OutState();
    }

    //Button
    public void OnClickTutorialInvenItemEquip()
    {
        if (Input.touchCount > 1)
            return;

        // Uses the normal equip request; tutorial completion is decided later in
        // OnCompleteEquipItem by matching m_progressTutorialCode.
        SendNetworkEquipItem();
    }

    public void OnClickInvenItemEquip()
    {
        if (Input.touchCount > 1)
            return;

        SendNetworkEquipItem();
    }

    public void OnClickInvenItemClear()
    {
        if (Input.touchCount > 1)
            return;

        // Sends the same toggle request as equip; the direction comes from the item's current
        // IsEquipCheck in OnTransferEquipItem.
        SendNetworkUnequipItem();
    }

    public void OnClickInvenItemComposition()
    {
        if (Input.touchCount > 1)
            return;

        // Checks run in order: a LORVITOR-grade item is refused first, then any item below its
        // upgrade limit or without a table row; each case shows its own message.
        Item data = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

        //녹스 등급 재조합 불가
        if (m_itemInfo.ItemGrade == PelveBex.EvilOfDarkness.Define.Item.eGrade.LORVITOR)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(111);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                         , strMsg
                                         , null, null, null);
            return;
        }

        //강화단계 대상이 아니면 리턴
        if (data == null || data.upgradeLimit > m_itemInfo.EnhanceLevel)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(112);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                         , strMsg
                                         , null, null, null);
            return;
        }


        // Pops this panel's state before pushing the composition state, unlike promotion, which
        // stacks its state on top.
        EodStateManager.Get.OutState();
        EodStateManager.Get.InState(eStatePosition.InvenCompositionPopup);

        GameObject prefabTarget = EodUIManager.Get.CreateSubUI("InvenCompositionPopup");
        if (prefabTarget == null)
        {
            return;
        }

        // The composition popup is attached to the parent inventory and stored in the parent's
        // field, and the parent is told which item is being recombined.
        GameObject targetObject = NGUITools.AddChild(m_Parent.gameObject, prefabTarget);
        m_Parent.m_InvenCompositionPopup = targetObject.GetComponent<EodUIInvenCompositionPopup>();
        m_Parent.m_InvenCompositionPopup.SetEodUIInvenCompositionPopup(m_Parent, m_itemInfo);

        m_Parent.SetCompositionState(m_itemInfo);
		
    }

    public void OnClickInvenItemPromotion()
    {
        if (Input.touchCount > 1)
            return;

        // Same refusal order as composition, with separate message codes: LORVITOR grade first,
        // then not yet at the upgrade limit.
        Item data = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

        //녹스 등급 신화 불가
        if (m_itemInfo.ItemGrade == PelveBex.EvilOfDarkness.Define.Item.eGrade.LORVITOR)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(113);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                         , strMsg
                                         , null, null, null);
            return;
        }

        //강화단계 대상이 아니면 리턴
        if (data == null || data.upgradeLimit > m_itemInfo.EnhanceLevel)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(114);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                         , strMsg
                                         , null, null, null);
            return;
        }

        // The promotion popup is a child of this panel and is tracked in m_InvenPromotionPopup
        // until OnCloseItemPromotion destroys it.
        EodStateManager.Get.InState(eStatePosition.InvenPromotionPopup);

        GameObject prefabTarget = EodUIManager.Get.CreateSubUI("InvenPromotionPopup");
        if (prefabTarget == null)
        {
            return;
        }

        GameObject targetObject = NGUITools.AddChild(this.gameObject, prefabTarget);
        m_InvenPromotionPopup = targetObject.GetComponent<EodUIInvenPromotionPopup>();
        m_InvenPromotionPopup.SetEodUIInvenPromotionPopup(this, m_itemInfo);
    }

    public void OnClickInvenItemItemSale()
    {
        if (Input.touchCount > 1)
            return;

        // Equipped and locked is checked before the single cases, so an item that is both shows
        // the combined message rather than either individual one.
        if (m_itemInfo.IsEquipCheck && m_itemInfo.IsLock)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(115);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                         , strMsg
                                         , null, null, null);
            return;
        }

        if (m_itemInfo.IsEquipCheck)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(116);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                         , strMsg
                                         , null, null, null);
            return;
        }

        if (m_itemInfo.IsLock)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(117);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                         , strMsg
                                         , null, null, null);
            return;
        }

        EodStateManager.Get.InState(eStatePosition.InvenSingleSalesPopup);

        GameObject prefabTarget = EodUIManager.Get.CreateSubUI("InvenSingleSalesPopup");
        if (prefabTarget == null)
        {
            return;
        }

        // The sales popup is parented to this panel but stored in the parent's field, with this
        // panel passed as its owner.
        GameObject targetObject = NGUITools.AddChild(this.gameObject, prefabTarget);
        m_Parent.m_InvenSingleSalesPopup = targetObject.GetComponent<EodUIInvenSingleSalesPopup>();
        m_Parent.m_InvenSingleSalesPopup.SetEodUIInvenSingleSalesPopup(this, m_itemInfo);
    }

    public void OnClickEnchant()
    {
        if (Input.touchCount > 1)
            return;

        Item data = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
        // Refuses exactly where SetButtonState hides Enhance: no table row, or EnhanceLevel at or
        // above upgradeLimit, for example level 15 with limit 15.
        if (data == null || data.upgradeLimit <= m_itemInfo.EnhanceLevel)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(118);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                            , strMsg
                                            , null, null, null);
            return;
        }

        EodStateManager.Get.InState(eStatePosition.InvenItemUpgradePopup);

        GameObject prefabTarget = EodUIManager.Get.CreateSubUI("InvenItemUpgradePopup");
        if (prefabTarget == null)
        {
        }

        // The upgrade popup is a child of this panel and is tracked in m_InvenItemUpgradePopup for
        // OnCloseItemUpgrade.
        GameObject targetObject = NGUITools.AddChild(this.gameObject, prefabTarget);
        m_InvenItemUpgradePopup = targetObject.GetComponent<EodUIInvenItemUpgradePopup>();
        m_InvenItemUpgradePopup.SetEodUIInvenItemUpgradePopup(this, m_itemInfo);
    }

    public void OnClickDecomposition()
    {
        if (Input.touchCount > 1)
            return;

        // Same refusal order as Sale: equipped and locked, then equipped, then locked, each with
        // its own message.
        if (m_itemInfo.IsEquipCheck && m_itemInfo.IsLock)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(119);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                         , strMsg
                                         , null, null, null);
            return;
        }

        if (m_itemInfo.IsEquipCheck)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(120);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                         , strMsg
                                         , null, null, null);
            return;
        }

        if (m_itemInfo.IsLock)
        {
            string strMsg = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(121);

            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                            , strMsg
                                            , null, null, null);

            return;
        }

        EodStateManager.Get.InState(eStatePosition.InvenSingleDecompositionPopup);

        GameObject prefabTarget = EodUIManager.Get.CreateSubUI("InvenSingleDecompositionPopup");
        if (prefabTarget == null)
        {
            return;
        }

        // The decomposition popup receives this panel as its owner; the applied result comes back
        // through SetItemDecomposition.
        GameObject targetObject = NGUITools.AddChild(this.gameObject, prefabTarget);
        m_InvenSingleDecompositionPopup = targetObject.GetComponent<EodUIInvenSingleDecompositionPopup>();
        m_InvenSingleDecompositionPopup.SetEodUIInvenSingleDecompositionPopup(this, m_itemInfo);
    }


    public void OnClickLorvitorEnchant()
    {
        if (Input.touchCount > 1)
            return;

        

        // LORVITOR enhancing is refused once the tier has reached the table's tier count.
        if (!CheckNoxitemTierLevel())
        {
            EodStateManager.Get.InState(eStatePosition.OkMessageButton);
            EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK
                                            , EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(403)
                                            , null, null, null);
            return;
        }

        string prefabFindName = "LorvitorItemAbiliityChangePopup";

        // The state is pushed before the popup is generated; the UI manager creates it with no
        // parent transform and then makes it visible.
        EodStateManager.Get.InState(eStatePosition.LorvitorItemAbiliityChangePopup);
        EodUILorvitorItemAbiliityChangePopup popupUnit = EodUIManager.Get.GenerateUIUnit(prefabFindName, null) as EodUILorvitorItemAbiliityChangePopup;
        if (popupUnit != null)
        {
            popupUnit.SetVisible(true);


            if (m_itemInfo != null)
            {
                popupUnit.SetLorvitorItemAbiliityChangePopup(m_itemInfo);
            }
            else
            {
                
            }
        }
    }

    public void OnClickLockIcon()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // The lock icon sends a toggle; the requested state is the inverse of the current IsLock.
        SendNetworkLockItem();
    }

    public void OnClickOptionChange()
    {
        if (Input.touchCount > 1)
            return;

        string prefabFindName = "InvenOptionChangePopup";

        // The option change popup is created under the parent's selected-item object. Its state is
        // pushed only when a popup unit is returned, and OnClickClose pops it again.
        EodUIInvenOptionChangePopup popupUnit = EodUIManager.Get.GenerateUIUnit(prefabFindName, m_Parent.m_SelectItemObject.transform) as EodUIInvenOptionChangePopup;

        EodUIManager.Get.SetVisible(prefabFindName, true);

        if (popupUnit != null)
        {
            EodStateManager.Get.InState(eStatePosition.InvenOptionChangePopup);

            popupUnit.SetEodUIInvenOptionChangePopup(this, m_itemInfo);
        }
    }

    #region _RUNE STONE

    public void OnClickFirstRuneStoneButton()
    {
        // The slot index is set before the open-popup check, so clicking a slot while the list is
        // already open still moves the mark to that slot.
        m_SelectRuneStoneSlotIndex = PelveBex.EvilOfDarkness.TableEnum.eSlotID.FIRST;

        if (ActivatedRuneStonePopupCheck() == true)
            return;

        // Shifts this panel left to make room for the list popup; OnCloseRuneStoneItemListPopup
        // moves it back to x 260.
        this.transform.localPosition = new Vector3(-260, -21, 0);

        // The parent receives this panel before the list popup is created and the mark is shown.
        m_Parent.FindRuneStoneSelectPopup(this);
        CreateRuneStoneItemListPopup();
        SetSelectRuneSlotMark();    
    }

    public void OnClickSecondRuneStoneButton()
    {
        // Same flow as the first slot button, with the second slot selected.
        m_SelectRuneStoneSlotIndex = PelveBex.EvilOfDarkness.TableEnum.eSlotID.SECOND;

        if (ActivatedRuneStonePopupCheck() == true)
            return;

        this.transform.localPosition = new Vector3(-260, -21, 0);

        m_Parent.FindRuneStoneSelectPopup(this);
        CreateRuneStoneItemListPopup();
        SetSelectRuneSlotMark();
    }

    public void SetRuneStoneEquip(PelveBex.EvilOfDarkness.GameDatascript.Item itemData, sbyte slotIndex)
    {
        // Walks the item's socket count, padding SocketOptionList with empty OptionData until each
        // socket has an entry. With 2 sockets, an empty list and slotIndex 1, two entries are
        // added and only the second is filled. A slotIndex at or beyond socketCount writes
        // nothing.
        for (int i = 0; i < m_itemInfo.ItemData.socketCount; i++)
        {
            if (i >= m_itemInfo.SocketOptionList.Count)
            {
                m_itemInfo.SocketOptionList.Add(new OptionData());
            }

            if (i == slotIndex)
            {
                // 장비 종류에 따른 아이템 옵션 선택
                var runeOptionData = EodGameDatascriptManager.Get.RuneOptionGroupTable.GetRuneOptionByEquipType(itemData.runeOptionGroupId, m_itemInfo.EquipType);
                if (runeOptionData != null)
                {
                    m_itemInfo.SocketOptionList[i].generalCode = itemData.generalTypeCode;// 아이템 원본 테이블 참조용.
                    m_itemInfo.SocketOptionList[i].optionDivision = runeOptionData.optionDivision;
                    m_itemInfo.SocketOptionList[i].dataType = (int)runeOptionData.optionDataType;
                    // The rune always grants its group's maximum option value, stored into the
                    // obscured float field.
                    m_itemInfo.SocketOptionList[i].value = (ObscuredFloat)runeOptionData.optionValueMax;
                }
            }
        }

        // The rune display is refreshed from the updated socket list. The effect plays on
        // m_SelectRuneStoneSlotIndex, not on the slotIndex argument.
        SetRuneStoneImage();
        SetRuneStoneAbility();

        CreateSelectRuneStoneEquipFX();

        m_Parent.InventorySlotRefresh();

        // The state manager's Delay flag is cleared, then two states are popped.
        EodStateManager.Get.Delay = false;

        // 젬장착 팝업
        EodStateManager.Get.OutState();
        EodStateManager.Get.OutState();
    }

    public OptionData GetEquippedRuneStoneInfo()
    {
        // Returns null when the selected slot index has no socket entry yet, or when that entry's
        // generalCode is 0 or less, which marks an empty socket.
        if (m_itemInfo.SocketOptionList.Count <= (int)m_SelectRuneStoneSlotIndex)
            return null;
        
        if (m_itemInfo.SocketOptionList[(int)m_SelectRuneStoneSlotIndex].generalCode <= 0)
            return null;

        return m_itemInfo.SocketOptionList[(int)m_SelectRuneStoneSlotIndex];
    }

    /// <summary>
    /// Closes the rune equip and detail popups by popping one state for each that exists. It
    /// returns true when the list popup is already open, after moving the mark, so callers neither
    /// recreate it nor shift the panel.
    /// </summary>
    private bool ActivatedRuneStonePopupCheck()
    {
        if (EodUIManager.Get.ExistUIUnit("RuneStoneEquipPopup") == true)
        {
            EodStateManager.Get.OutState();
        }

        if (EodUIManager.Get.ExistUIUnit("RuneStoneDetailInfoPopup") == true)
        {
            EodStateManager.Get.OutState();
        }

        if (EodUIManager.Get.ExistUIUnit("RuneStoneItemListPopup") == true)
        {
            SetSelectRuneSlotMark();
            return true;
        }

        return false;
    }

    private void SetSelectRuneSlotMark()
    {
        if (m_SelectRuneStoneSlotIndex == PelveBex.EvilOfDarkness.TableEnum.eSlotID.FIRST)
        {
            // Reparenting and then resetting local scale and position centres the mark on the
            // chosen slot button.
            m_SpriteSelectRuneSlotMark.transform.parent = m_BtnRuneStoneSlot1.transform;
        }
        else
        {
            m_SpriteSelectRuneSlotMark.transform.parent = m_BtnRuneStoneSlot2.transform;
        }

        m_SpriteSelectRuneSlotMark.transform.localScale = Vector3.one;
        m_SpriteSelectRuneSlotMark.transform.localPosition = Vector3.zero;

        string findPopupName = "RuneStoneItemListPopup";
        EodUIRuneStoneItemListPopup popupUnit = EodUIManager.Get.GetUIUnit(findPopupName) as EodUIRuneStoneItemListPopup;

        // The mark is visible only while the list popup is registered with the UI manager.
        m_SpriteSelectRuneSlotMark.gameObject.SetActive(popupUnit == null ? false : true);
    }

    private void CreateSelectRuneStoneEquipFX()
    {
        // The effect prefab is loaded from Resources on every equip; if it is missing, no effect
        // is shown.
        GameObject particlePrefab = Resources.Load("GameData/UI/JewelBox/EodUIRuneStone_Equip_FX") as GameObject;
        if (particlePrefab == null)
        {
            return;
        }

        if (m_SelectRuneStoneSlotIndex == PelveBex.EvilOfDarkness.TableEnum.eSlotID.FIRST)
        {
            GameObject targetObject = NGUITools.AddChild(m_BtnRuneStoneSlot1, particlePrefab);
            // The effect object is destroyed after the start lifetime of the first ParticleSystem
            // found in its children.
            float lifeTime = targetObject.GetComponentInChildren<ParticleSystem>().startLifetime;

            StartCoroutine(DestroyEquipFX(targetObject, lifeTime));
        }
        else
        {
            GameObject targetObject = NGUITools.AddChild(m_BtnRuneStoneSlot2, particlePrefab);
            float lifeTime = targetObject.GetComponentInChildren<ParticleSystem>().startLifetime;

            StartCoroutine(DestroyEquipFX(targetObject, lifeTime));
        }
    }

    /// <summary>
    /// Runs as a coroutine on this component, so it stops without destroying the effect if this
    /// panel is deactivated or destroyed first.
    /// </summary>
    private IEnumerator DestroyEquipFX(GameObject slotObject, float lifeTime)
    {
        yield return new WaitForSeconds(lifeTime);

        Destroy(slotObject);
    }

    private void CreateRuneStoneItemListPopup()
    {
        string popupPrefabFindName = "RuneStoneItemListPopup";
        // The list popup is generated under the parent's selected-item object, placed at x 255
        // beside this panel, and given this panel as its owner.
        EodUIRuneStoneItemListPopup runeStoneItemListPopup = EodUIManager.Get.GenerateUIUnit(popupPrefabFindName, m_Parent.m_SelectItemObject.transform) as EodUIRuneStoneItemListPopup;

        if (runeStoneItemListPopup != null)
        {
            EodUIManager.Get.SetVisible(popupPrefabFindName, true);

            runeStoneItemListPopup.transform.localPosition = new Vector3(255f, 0f, 0f);
            runeStoneItemListPopup.SetEodUIJewelryItemListPopup(this);
        }
    }

    private void SetRuneStoneImage()
    {
        // Both icons are cleared first, so runes of a previously shown item never remain; only
        // sockets 0 and 1 are displayed.
        m_TextureRuneIcon1.mainTexture = null;
        m_TextureRuneIcon2.mainTexture = null;

        if (m_itemInfo.SocketOptionList.Count > 0 && m_itemInfo.SocketOptionList[0].generalCode > 0)
        {
            SetRuneStoneImage(m_itemInfo.SocketOptionList[0].generalCode, m_TextureRuneIcon1);
        }

        if (m_itemInfo.SocketOptionList.Count > 1 && m_itemInfo.SocketOptionList[1].generalCode > 0)
        {
            SetRuneStoneImage(m_itemInfo.SocketOptionList[1].generalCode, m_TextureRuneIcon2);
        }
    }

    private void SetRuneStoneImage(int itemCode, UITexture iconTexture)
    {
        // Resolves item row, then image row, then the texture at "GameData/" + filePath +
        // fileName; if any step returns null, the icon stays cleared.
        Item data = EodGameDatascriptManager.Get.ItemTable.GetData(itemCode);
        if (data != null)
        {
            PelveBex.EvilOfDarkness.GameDatascript.Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(data.iconImageCode);
            if (imageData != null)
            {
                string path = "GameData/" + imageData.filePath + imageData.fileName;
                Texture texture = EodResourceManager.Get.LoadTexture(path);
                if (texture != null)
                {
                    iconTexture.mainTexture = texture;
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

    private void SetRuneStoneAbility()
    {
        // 정령해일 때
        if (m_itemInfo.eTargetInvenType == PelveBex.EvilOfDarkness.TableEnum.eTargetInventoryType.PET)
        {
            m_BtnRuneStoneSlot1.SetActive(false);
            m_BtnRuneStoneSlot2.SetActive(false);
            return;
        }

        // Socket count 0 hides both buttons, 1 shows only the first, and 2 or more shows both.
        m_BtnRuneStoneSlot1.SetActive(m_itemInfo.ItemData.socketCount >= 1 ? true : false);
        m_BtnRuneStoneSlot2.SetActive(m_itemInfo.ItemData.socketCount >= 2 ? true : false);

        // A fixed literal placeholder is shown for empty sockets, not a text-table entry; filled
        // sockets overwrite it below.
        m_LabelRuneOption1Value1.text = "비어 있음";
        m_LabelRuneOption1Value2.text = "비어 있음";

        m_LabelBtnRuneEquip1.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5046);
        m_LabelBtnRuneEquip2.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5046);


        if (m_itemInfo.SocketOptionList.Count > 0)
        {
            OptionData optionData = m_itemInfo.SocketOptionList[0];

            if (optionData.generalCode > 0)
            {
                PelveBex.EvilOfDarkness.GameDatascript.OptionParameter optionParamenterData = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(optionData.optionDivision);

                string optionTextStr = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionParamenterData.optionTextCode);
                // The value uses default float-to-string conversion and the data type stored in
                // the socket entry, so ratio 5 shows "+5%" and a flat 120 shows "+120".
                string valueStr = "+" + optionData.value + (optionData.dataType == (int)(eOptionDataType.GENERAL_RATIO) ? "%" : "");
                m_LabelRuneOption1Value1.text = optionTextStr + " " + valueStr;

                // A filled socket switches its button caption from the equip text to another text
                // code.
                m_LabelBtnRuneEquip1.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5082);
            }
        }


        if (m_itemInfo.SocketOptionList.Count > 1)
        {
            OptionData optionData = m_itemInfo.SocketOptionList[1];

            if (optionData.generalCode > 0)
            {
                PelveBex.EvilOfDarkness.GameDatascript.OptionParameter optionParamenterData = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(optionData.optionDivision);

                string optionTextStr = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(optionParamenterData.optionTextCode);
                string valueStr = "+" + optionData.value + (optionData.dataType == (int)(eOptionDataType.GENERAL_RATIO) ? "%" : "");
                m_LabelRuneOption1Value2.text = optionTextStr + " " + valueStr;

                m_LabelBtnRuneEquip2.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5082);
            }
        }
    }

    public void OnCloseRuneStoneItemListPopup()
    {
        // Restores the panel to x 260 after the list popup closes, mirroring the shift to x -260
        // made when a slot was clicked.
        Vector3 OldPosition = new Vector3(260f, -21f, 0f);
        this.transform.localPosition = OldPosition;

        // Re-evaluating the mark hides it once the list popup is no longer registered.
        SetSelectRuneSlotMark();
    }
    #endregion

    #region Equip Item

    public void SendNetworkEquipItem()
    {
        // A waiting UI blocks input until OnCompleteEquipItem removes it, whatever the result.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        toggleItemEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleItemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.TOGGLE_ITEM_BASE_CODE);

        // Callbacks are rebound on every send, so the shared handler reports back to this panel
        // and item. Unequip reuses these same callbacks.
        toggleItemEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Response>.CallbackTransfer(OnTransferEquipItem);
        toggleItemEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Response>.CallbackComplete(OnCompleteEquipItem);

        toggleItemEvent.Transfer();
    }

    void OnTransferEquipItem(PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Request request)
    {
        // The request is filled only when the saved auto-login account loads; otherwise it is sent
        // with whatever defaults it already holds.
        CAutoLoginAccount autoSave = new CAutoLoginAccount();
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount,
                                               autoSave,
                                               Character.eClass.None) == true)
        {
            // The authentication number is stored as text and parsed with UInt64.Parse, which
            // throws on empty or non-numeric text.
            request.authenticationNumber = System.UInt64.Parse(autoSave.strAutoLoginNumber);

            CharacterInfo characterinfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            if (characterinfo != null)
            {
                request.characterId = characterinfo.CharacterID;
            }
            else
            {
            }

            if (m_itemInfo != null)
            {
                request.itemId = m_itemInfo.ID;
                // Requests the opposite of the current equip state, so one request type serves
                // both equip and unequip.
                request.equip = !m_itemInfo.IsEquipCheck;// 장착했나 안했나?
            }
            else
            {
                
            }
        }
        else
        {
            
        }
    }

    void OnCompleteEquipItem(int result, PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Response response)
    {
        EodUIManager.Get.RemoveWaitingUI();
        // Result 0 with a response applies the change locally; any other result only removes the
        // waiting UI.
        switch (result)
        {
            case 0:
                {
                    if (response != null)
                    {
                        if (EodTutorialManager.Get.m_nowProgressTutorialData != null)
                        {
                            // The tutorial step completes only when its current code matches the
                            // one stored by SetInventorySelectItemEquipTutorialCode. The code is
                            // reset to -1 so it is not sent twice.
                            if (EodTutorialManager.Get.GetNowTutorialGeneralCode() == m_progressTutorialCode)
                            {
                                m_progressTutorialCode = -1;

                                EodTutorialManager.Get.SendCompleteTutorialCode();

                                EodTutorialManager.Get.EndNowProgressTutorial();
                            }
                        }

                        var sb = new System.Text.StringBuilder();
                        sb.AppendLine("아이템 장착 성공");
                        sb.AppendLine("아이템 타입 : " + response.equipType);
                        sb.AppendLine("아이템 번호 : " + response.itemId);

                        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
                        if (characterInfo != null)
                        {

                            // Finds another equipped item of the same EquipType; clearing its flag
                            // keeps at most one equipped entry per type in the rack.
                            ItemInfo equipItem = characterInfo.ItemRack.Find((ItemInfo act) =>
                            {
                                return (act.ID != m_itemInfo.ID && act.IsEquipCheck && act.EquipType == m_itemInfo.EquipType);
                            });


                            if (equipItem != null)
                            {
                                equipItem.IsEquipCheck = false;
                            }

                            // IsEquipCheck becomes true only when Item.IsValid accepts the
                            // returned item id, and false otherwise; this one assignment covers
                            // both equip and unequip replies.
                            m_itemInfo.IsEquipCheck = PelveBex.EvilOfDarkness.Define.Item.IsValid(response.itemId) ? true : false;


                            // The rack flags are updated before these refreshes, so character
                            // parts, set effects, slots, character info and combat options all
                            // read the new equip state.
                            StartCoroutine(m_Parent.ChangeInvenCharacterParts(null));

                            characterInfo.SetGroupItemEffect();

                            m_Parent.ResetInvenEquipItemSlot();
                            m_Parent.ResetCharacterInformation();
                            m_Parent.InventorySlotRefresh();

                            EodEntityManager.Get.MyEntity.GetCombateAblility().RefreshOptionMakager(characterInfo);
                            m_Parent.m_InvenCharacterInfo.SetCharacterInformation();
                            // Pops the current state once after the refreshes.
                            EodStateManager.Get.OutState();

                            // #. 퀘스트 - "아이템 세트 장착갯수" 
                            if (EodQuestManager.Get.QuestUnitData != null)
                            {
                                // The set-piece quest completes when the number of active set
                                // effects reaches the quest's condition count.
                                if (characterInfo.SetItemEffectRack.Count >= EodQuestManager.Get.QuestUnitData.conditionCount)
                                {
                                    EodQuestManager.Get.SetState(eQuestKindType.ItemSetPiece, PelveBex.EvilOfDarkness.Data.EodQuestEvent.eQuestState.Completed, -1);
                                }
                            }
                        }
                        else
                        {

                        }

                        if (m_Parent != null)
                        {
                            // The battle power change is reported after the local state is final,
                            // and only when the parent reference exists.
                            m_Parent.SetBattlePowerChanged(eCombatPowerChangeType.InvenItemEquip);
                        }
                    }
                    else
                    {
                    }
                    break;
                }
            default:
                {
                    if (PelveBex.EvilOfDarkness.Result.Common.IsValid(result))
                    {
                       
                    }
                    break;
                }
        }
    }

    // 장비해제
    public void SendNetworkUnequipItem()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        toggleItemEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleItemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.TOGGLE_ITEM_BASE_CODE);

        // Same toggle handler and callbacks as equip; the direction comes from IsEquipCheck when
        // the request is filled.
        toggleItemEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Response>.CallbackTransfer(OnTransferEquipItem);
        toggleItemEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleItem.Response>.CallbackComplete(OnCompleteEquipItem);

        toggleItemEvent.Transfer();
    }

    #endregion
    #region LockItem

    public void SendNetworkLockItem()
    {
        // Lock toggling follows the same pattern as equip: waiting UI, rebound callbacks, then
        // Transfer.
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        toggleLockItemEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleLockItemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.TOGGLE_LOCK_ITEM_BASE_CODE);

        toggleLockItemEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Response>.CallbackTransfer(OnTransferLockItem);
        toggleLockItemEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Response>.CallbackComplete(OnCompleteLockItem);

        toggleLockItemEvent.Transfer();
    }

    void OnTransferLockItem(PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Request m_Request)
    {
        // Filled only when the saved auto-login account loads, with the same parse rule for the
        // authentication number as the equip request.
        CAutoLoginAccount autoSave = new CAutoLoginAccount();

        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoSave, Character.eClass.None) == true)
        {
            m_Request.authenticationNumber = System.UInt64.Parse(autoSave.strAutoLoginNumber);

            CharacterInfo characterinfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
            m_Request.characterId = characterinfo.CharacterID;

            m_Request.itemId = m_itemInfo.ID;
            // Requests the opposite of the current lock state.
            m_Request.isLock = !m_itemInfo.IsLock;// 잠금했나 인했나?
        }
        else
        {
            
        }
    }

    void OnCompleteLockItem(int m_Result, PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Response m_response)
    {
        // Result 0 with a response applies the server's lock state; other results only remove the
        // waiting UI.
        EodUIManager.Get.RemoveWaitingUI();
        switch (m_Result)
        {
            case 0:
                {
                    if (m_response != null)
                    {
                        // The new lock state is read from the response's locking field.
                        m_itemInfo.IsLock = m_response.locking;
                        NGUITools.SetActive(m_SpriteBtnLockActive, m_response.locking);
                        // Buttons are rebuilt because Sale and Decomposition on an unequipped item
                        // depend on the lock state.
                        SetButtonState();
                        m_Parent.InventorySlotRefresh();
                    }
                    else
                    {
                    }
                    break;
                }
            default:
                {
                    if (PelveBex.EvilOfDarkness.Result.Common.IsValid(m_Result))
                    {
                        
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Wires the same lock handlers as SendNetworkLockItem, so it also toggles the lock based on
    /// the current IsLock.
    /// </summary>
    public void SendNetworkUnlockItem()
    {
        EodUIManager.Get.CreateWaitingUI(true, true, true);

        toggleLockItemEvent = EodNetworkManager.Get.GetEventHandlerTest<ToggleLockItemEvent>(PelveBex.EvilOfDarkness.Protocol.Common.Define.eProtocolCode.TOGGLE_LOCK_ITEM_BASE_CODE);

        toggleLockItemEvent.OnTransfer = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Response>.CallbackTransfer(OnTransferLockItem);
        toggleLockItemEvent.OnComplete = new NetworkEvent<PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Request, PelveBex.EvilOfDarkness.Protocol.Game.ToggleLockItem.Response>.CallbackComplete(OnCompleteLockItem);

        toggleLockItemEvent.Transfer();
    }
    #endregion
    #endregion
}
