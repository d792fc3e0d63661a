/*
 * Draws one selectable entry in the guardian stone upgrade list. The parent popup calls
 * SetEodUIGuardianStoneUpgradeSlot with an ItemInfo. The slot first hides its markers, then shows
 * the equipped marker, the icon and the enhance level. The icon is found by going from the item
 * table to the image table. Tapping the slot calls the parent's ActiveAllSlotSelectObject,
 * switches on this slot's own selection marker and passes the item back to the parent. m_Parent
 * must therefore be assigned before any click.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;

public sealed class EodUIGuardianStoneUpgradeSlot : EodUIBase
{
    public EodUIGuardianStoneUpgradePopup m_Parent = null;

    public UISprite itemIcon = null;
    
    public GameObject m_selectStateIcon = null;
    public GameObject m_EquipStateInfo = null;

    public UILabel m_labelGuardianStoneCount = null;
    public UILabel m_labelEquipState = null;

    public ItemInfo m_itemInfo = null;

    //============================================================
    void Awake()
    {

    }

    void Start()
    {
    }

    void Update()
    {

    }

    public void ActiveSelectObject(bool bCheck)
    {
        NGUITools.SetActive(m_selectStateIcon, bCheck);
    }

    public void ActiveEquipObject(bool bCheck)
    {
        NGUITools.SetActive(m_EquipStateInfo, bCheck);
    }

    public void Initialize()
    {
        InitializeText();

        ActiveSelectObject(false);
        ActiveEquipObject(false);
    }

    void InitializeText()
    {
        m_labelGuardianStoneCount.text = string.Empty;
        m_labelEquipState.text = string.Empty;

        // The count label stays empty here until SetItemCountInfo fills it. The equip label always
        // gets its localized text, even though it is only seen when the equip marker is active.
        m_labelEquipState.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21182);
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    /// <summary>
    /// Initialize runs first so that markers left from a previously shown item are hidden. A null
    /// item leaves the slot with no icon update and both markers off.
    /// </summary>
    public void SetEodUIGuardianStoneUpgradeSlot(EodUIGuardianStoneUpgradePopup pParent, ItemInfo itemInfo)
    {
        Initialize();

        m_Parent = pParent;
        m_itemInfo = itemInfo;

        if (m_itemInfo != null)
        {
            SetEquipItemInfo();
            SetItemImageInfo();
            SetItemCountInfo();
        }
        else
        {
        }
    }

    public void SetEquipItemInfo()
    {
        ActiveEquipObject(m_itemInfo.IsEquipCheck);
    }

    public void SetItemImageInfo()
    {
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

        if (itemData != null)
        {
            SetSkillImage(itemData);
        }
        else
        {
        }
    }

    public void SetItemCountInfo()
    {
        m_labelGuardianStoneCount.text = string.Empty;

        // Only positive enhance levels are shown. For example, level 3 becomes "+3", while level 0
        // leaves the label empty.
        if (m_itemInfo.EnhanceLevel > 0)
        {
            m_labelGuardianStoneCount.text = string.Format("+{0}", m_itemInfo.EnhanceLevel);
        }
    }

    void SetSkillImage(Item itemData)
    {
        Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);

        if (imageData != null)
        {
            SetItemImage(imageData.atlasName, imageData.fileName);
        }
        else
        {
        }
    }

    /// <summary>
    /// filePath receives the image record's atlas name and is resolved through GetAtlas. fileName
    /// is used as the sprite name inside that atlas.
    /// </summary>
    void SetItemImage(string filePath, string fileName)
    {
        itemIcon.atlas = GetAtlas(filePath);
        itemIcon.spriteName = fileName;
    }

    public void OnClose()
    {
        if (Input.touchCount > 1)
            return;

        SetVisible(false);
    }

    public void OnClickGuardianStone()
    {
        // Taps made with more than one finger down are ignored, so nothing is selected during a
        // multi-touch.
        if (Input.touchCount > 1)
            return;

        // The parent call runs before this slot's marker is switched on, so whatever the parent
        // does to all slots cannot hide the marker set by this tap.
        m_Parent.ActiveAllSlotSelectObject();
        ActiveSelectObject(true);

        if (m_itemInfo != null)
        {
            m_Parent.OnClickSelectGuardianStone(m_itemInfo);
        }
        else
        {
        }
    }
}
