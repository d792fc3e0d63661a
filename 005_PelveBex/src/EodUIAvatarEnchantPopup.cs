/*
 * Fills an avatar enchant confirmation popup from three table rows: an enchant type id, the
 * enchant material item and the avatar. SetAvatarEnchantPopup first resets every field and label
 * through Initialize. It then reads the material weight from the avatar upgrade table and the
 * needed material count from the enchant type table, at the selected character's current enchant
 * level for that avatar. Only after that does it build the description, success count range and
 * success rate labels from those values. Confirming hands the enhance request to the parent info
 * popup, and the back button leaves the current state.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIAvatarEnchantPopup : MonoBehaviour
{
    public EodUIAvatarInfoPopup m_avatarInfoParent;

    /// <summary>
    /// Player-owned avatar record for the selected character, looked up again by each method that
    /// needs its current enchant level.
    /// </summary>
    private AvatarInfo m_AvatarInfo;

    private PelveBex.EvilOfDarkness.GameDatascript.Avatar m_AvatarTabel;
    private Item m_enchantItemTable;

    public UILabel m_labelAvatarEnchantDesc;

    public UILabel m_labelEnchantSuccessCount;
    public UILabel m_labelEnchantSuccessRate;

    public UILabel m_labelButtonOK;
    public UILabel m_labelButtonCancel;

    public int     m_avatarUpgradeID;
    public int     m_avatarEnchantType;

    /// <summary>
    /// Both start at -1 after Initialize and keep that value when the matching table lookup returns
    /// null; the description multiplies them.
    /// </summary>
    public int     m_materialWeight;
    public int     m_needMaterialCount;

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Runs at the start of every SetAvatarEnchantPopup so values left from a previous avatar are
    /// cleared before the new lookups.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        
        m_AvatarInfo    = null;
        m_AvatarTabel   = null;
        m_enchantItemTable  = null;
        m_avatarUpgradeID   = -1;
        m_avatarEnchantType = -1;
        m_materialWeight    = -1;
        m_needMaterialCount = -1;

        return;
    }

    private void InitializeText()
    {
        m_labelAvatarEnchantDesc.text   = string.Empty;

        m_labelEnchantSuccessCount.text = string.Empty;
        m_labelEnchantSuccessRate.text  = string.Empty;

        m_labelButtonOK.text = string.Empty;
        m_labelButtonCancel.text = string.Empty;

        // Button captions come from the text table in the current language, looked up by fixed
        // text keys.
        m_labelButtonOK.text    = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
        m_labelButtonCancel.text= EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21086);

        return;
    }

    public void SetAvatarEnchantPopup(int avatarEnchantType, Item enchantItemTable, PelveBex.EvilOfDarkness.GameDatascript.Avatar avatarTabel)
    {
        Initialize();
        // AvatarEnchantTypeID(Avatarenchanttype.xml의 id 컬럼값) (1~3)
        m_avatarEnchantType = avatarEnchantType;
        // Item(item.xml의 id 컬럼값)
        m_enchantItemTable  = enchantItemTable;
        // Avatar(Avatar.xml의 id컬럼값) 
        m_AvatarTabel       = avatarTabel;


        // Without an avatar row the weight and count stay -1 and no labels beyond the two buttons
        // are filled.
        if (m_AvatarTabel != null)
        {
            m_avatarUpgradeID = m_AvatarTabel.avatarUpgradeGroupId;
            SetMaterialWeight();
            SetNeedMaterialCount();
        }

        // The labels need both rows and rely on weight and count being set by the two calls above,
        // so this block must stay after them.
        if (m_enchantItemTable != null && m_AvatarTabel != null)
        {        
            SetAvatarEnchantPopupDescription();
            SetAvatarEnchantSuccessCount();
            SetAvatarEnchantSuccessRate();
        }
    }

    // Avatarupgrade.xml의 id table.id
    public void SetMaterialWeight()
    {
        // Keyed by the avatar's upgrade group and the enchant type; m_AvatarTabel must be set, as
        // SetAvatarEnchantPopup ensures before calling.
        AvatarUpgrade.Unit nowEnchantLevelData = EodGameDatascriptManager.Get.AvatarUpgradeTable.GetNowEnchantLevelData(m_AvatarTabel.avatarUpgradeGroupId,
                                                                                                                        m_avatarEnchantType);

        if (nowEnchantLevelData != null)
        {
            m_materialWeight = nowEnchantLevelData.materialWeight;
        }
    }

    /// <summary>
    /// Resolves the avatar's current enchant level through the selected character, then takes the
    /// material count required at that level for this enchant type; m_AvatarTabel must be non-null.
    /// </summary>
    public void SetNeedMaterialCount()
    {        
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            // The avatar row's avatarIndex is the key into the character's owned avatars.
            m_AvatarInfo = characterInfo.FindAvatarGeneralCode(m_AvatarTabel.avatarIndex);

            if (m_AvatarInfo != null)
            { 
                PelveBex.EvilOfDarkness.GameDatascript.AvatarEnchantType nowEnchantLevelData = EodGameDatascriptManager.Get.AvatarEnchantTypeTable.GetNowEnchantLevelData(m_avatarEnchantType,
                                                                                                                m_AvatarInfo.EnchantLevel);
                if (nowEnchantLevelData != null)
                {
                    m_needMaterialCount = nowEnchantLevelData.materialNeedsCount;
                }
            }
        }
    }

    private void SetAvatarEnchantPopupDescription()
    {
        m_labelAvatarEnchantDesc.text = string.Empty;

        string enchantItemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_enchantItemTable.nameTextKey);

        // Total shown to the player; for example a weight of 3 and a required count of 5 gives 15.
        // If either lookup failed, the -1 left by Initialize enters the product.
        int enchantItemCount   = m_materialWeight * m_needMaterialCount;
        // The localized format text receives the item name and the total as its first and second
        // arguments.
        m_labelAvatarEnchantDesc.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(310), 
                                                      enchantItemName, enchantItemCount);
    }

    /// <summary>
    /// Repeats the selected character and avatar lookup to get the current-level enchant data, then
    /// formats its minimum and maximum success counts; the label stays empty if any lookup returns
    /// null.
    /// </summary>
    public void SetAvatarEnchantSuccessCount()
    {
        m_labelEnchantSuccessCount.text = string.Empty;

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            m_AvatarInfo = characterInfo.FindAvatarGeneralCode(m_AvatarTabel.avatarIndex);

            if (m_AvatarInfo != null)
            {
                PelveBex.EvilOfDarkness.GameDatascript.AvatarEnchantType nowEnchantLevelData = EodGameDatascriptManager.Get.AvatarEnchantTypeTable.GetNowEnchantLevelData(m_avatarEnchantType,
                                                                                    m_AvatarInfo.EnchantLevel);

                if (nowEnchantLevelData != null)
                {
                    int minCount = nowEnchantLevelData.successEnchantMin;
                    int maxCount = nowEnchantLevelData.successEnchantMax;

                    m_labelEnchantSuccessCount.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(311),minCount, maxCount);
                }
            }
        }
    }

    /// <summary>
    /// Same lookup chain as the success count; only the success ratio from the level data is
    /// formatted into the label.
    /// </summary>
    public void SetAvatarEnchantSuccessRate()
    {
        m_labelEnchantSuccessRate.text = string.Empty;

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            m_AvatarInfo = characterInfo.FindAvatarGeneralCode(m_AvatarTabel.avatarIndex);

            if (m_AvatarInfo != null)
            {
                PelveBex.EvilOfDarkness.GameDatascript.AvatarEnchantType nowEnchantLevelData = EodGameDatascriptManager.Get.AvatarEnchantTypeTable.GetNowEnchantLevelData(m_avatarEnchantType,
                                                                                    m_AvatarInfo.EnchantLevel);

                if (nowEnchantLevelData != null)
                {
                    m_labelEnchantSuccessRate.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(314), nowEnchantLevelData.enchantSuccessRatio);
                }
            }
        }
    }

    public void OnClickAvatarEnchantPopupBack()
    {   
        // Input is ignored while more than one finger is touching, so a multi-touch gesture cannot
        // trigger the button.
        if (Input.touchCount > 1)
        {
            return;
        }

        // Back is handled by asking the state manager to leave the current state.
        EodStateManager.Get.OutState();
    }

    public void OnClickClose()
    {
        if (Input.touchCount > 1)
        {
            return;
        }
        return;
    }

    public void OnClickOK()
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        // The popup only collects and shows data; the enhance request itself is sent by the parent
        // avatar info popup.
        m_avatarInfoParent.SendNetworkEnhanceAvatarItem();

        return;       
    }
}
