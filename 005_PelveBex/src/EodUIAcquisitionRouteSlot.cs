/*
 * Shows one row of an item's acquisition-route list, with a localized title chosen from its stage
 * type. The parent popup fills the row through SetAcquisitionRouteSlot, passing itself, a stage
 * type and the item. When the row is tapped with a positive stage type, the type is written to the
 * shared data manager's CraftMaterialStageMoveType and the parent's SetStageMove is called.
 * Initialize clears the label and sets the stage type to -1, so a row that has only been reset
 * does nothing when tapped.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;


public sealed class EodUIAcquisitionRouteSlot : MonoBehaviour
{
    /// <summary>
    /// Parent popup that owns this row. Its own m_mainParent is read for the craft group type, and
    /// its SetStageMove runs when the row is tapped.
    /// </summary>
    public EodUIAcquisitionRoutePopup m_mainParent = null;

    public UILabel m_labelAcquisitionStage = null;

    public Item m_itemData = null;

    /// <summary>
    /// Holds an eAcquisitionRouteStageType value stored as an int. Initialize sets it to -1, and
    /// OnClickStageMove acts only when it is greater than zero.
    /// </summary>
    public int m_stageType;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void Initialize()
    {
        InitializeText();
        // -1 marks the row as having no stage, so the guard in OnClickStageMove skips it.
        m_stageType = -1;
    }


    private void InitializeText()
    {
        m_labelAcquisitionStage.text = string.Empty;
    }

    /// <summary>
    /// Initialize runs first so text from a previous use is cleared. The title is set last because
    /// SetAcquisitionStageTitle reads the stage type, item and parent stored just before it.
    /// </summary>
    public void SetAcquisitionRouteSlot(EodUIAcquisitionRoutePopup mainParent, int stageType, Item itemData)
    {
        Initialize();

        m_mainParent = mainParent;
        m_stageType = stageType;
        m_itemData = itemData;

        // 스테이지 타이틀 셋팅
        SetAcquisitionStageTitle();
    }

    public void SetAcquisitionStageTitle()
    {
        // The store and facility cases, and any value that no case matches, leave the label empty
        // as Initialize left it. Every other case sets one localized text looked up by its key.
        switch (m_stageType)
        {
            case (int)eAcquisitionRouteStageType.eStageType_Npc_Store: // 상점
                break;
            case (int)eAcquisitionRouteStageType.eStageType_Industrial_Facilities: // 시설
                break;
            case (int)eAcquisitionRouteStageType.eStageType_Drop_Normal:
                m_labelAcquisitionStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6067);
                break;
            case (int)eAcquisitionRouteStageType.eStageType_Drop_Mimicry:
                m_labelAcquisitionStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6068);
                break;
            case (int)eAcquisitionRouteStageType.eStageType_Drop_Transformation:
                m_labelAcquisitionStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6069);
                break;
            case (int)eAcquisitionRouteStageType.eStageType_Drop_Possession:
                m_labelAcquisitionStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6070);
                break;
            case (int)eAcquisitionRouteStageType.eStageType_Lorvitor_Spell_Book:
                int itemDivision = (int)m_itemData.itemDivision;
                // This case reads through two parent levels, so both the popup and its
                // m_mainParent must be set. The text key depends on whether that window's craft
                // group is the Lorvitor spell book group.
                if (m_mainParent.m_mainParent.m_eCraftGroupType == eCraftGroupType.eLorvitorSpellBook)
                {
                    m_labelAcquisitionStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6081);
                }
                else
                {
                    m_labelAcquisitionStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6071);
                }
                break;
            case (int)eAcquisitionRouteStageType.eStageType_Target_Search:
                m_labelAcquisitionStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6072);
                break;
            case (int)eAcquisitionRouteStageType.eStageType_Event_Item_Skill:
                m_labelAcquisitionStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6073);
                break;
            case (int)eAcquisitionRouteStageType.eStageType_Event_Continues:
                m_labelAcquisitionStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6074);
                break;
            case (int)eAcquisitionRouteStageType.eStageType_Powder_Item:
                m_labelAcquisitionStage.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(6082);
                break;
        }
    }

    public void OnClickClose()
    {
        // The tap is ignored while more than one finger touches the screen.
        if (Input.touchCount > 1)
        {
            return;
        }
    }

    public void OnClickStageMove()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // A stage type of 0 or the -1 reset makes the tap do nothing. A stage type of 5, for
        // example, is stored and then passed on to the parent.
        if (m_stageType > 0)
        {
            // The value is stored before the parent call, so it is already in the data manager
            // when SetStageMove runs.
            EodDataManager.Get.CraftMaterialStageMoveType = m_stageType;
            m_mainParent.SetStageMove();
        }
    }
}
