/*
 * Shows the guardian stone returned by the selected character's GetNewGuardianStoneType(true),
 * then removes itself after a delay. Showing the panel runs Initialize. Initialize clears the icon
 * and the stored item, sets the title text and arms a four-second timer. It then fills the stone's
 * name and icon by going from the item table to the image table. When the timer runs out, Update
 * reports to the current scene through SetCheckRewardGuardianStone(true) and asks the UI manager
 * to remove "RewardGuardianStone".
 */
using UnityEngine;

using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using static PelveBex.EvilOfDarkness.TableEnum;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Define;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;

public sealed class EodUIRewardGuardianStone : EodUIBase
{
    public UISprite m_ItemIcon = null;
    public UILabel m_labelMainTitle;
    public UILabel m_LabelGuardianStoneName;

    public ItemInfo m_ItemInfo = null;

    public float m_delayTime = 0.0f;
    public float m_delayMaxTime = 0.0f;
    public bool m_checkDeleteRewardItemUI = false;       // UI 삭제 할지 확인

    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
        if (m_checkDeleteRewardItemUI)      // 해당 UI 를 삭제 할지 확인
        {
            m_delayTime += Time.deltaTime;

            // Example: at 30 frames per second, the 4.0 s limit is reached on about the 120th
            // frame. The scene flag is set before RemoveUI is called, and the timer is disarmed
            // afterwards so it fires only once per Initialize.
            if (m_delayTime >= m_delayMaxTime)
            {
                m_delayTime = 0.0f;

                EodSceneManager.Get.CurrentScene.SetCheckRewardGuardianStone(true);
                EodUIManager.Get.RemoveUI("RewardGuardianStone");

                m_checkDeleteRewardItemUI = false;
            }
        }
    }

    public void Initialize()
    {
        InitializeText();

        m_ItemIcon.atlas = null;
        m_ItemIcon.spriteName = string.Empty;

        m_ItemInfo = null;

        m_delayTime = 0.0f;
        m_delayMaxTime = 4.0f;
        m_checkDeleteRewardItemUI = true;

        SetRewardGuardianStoneInfo();
    }

    void InitializeText()
    {
        m_labelMainTitle.text = string.Empty;
        m_LabelGuardianStoneName.text = string.Empty;

        m_labelMainTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21174);
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
            Initialize();
        }
    }

    public void SetRewardGuardianStoneInfo()
    {
        CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // A null result or a missing item record leaves the name and icon blank. The timer still
        // runs and the panel is still removed.
        m_ItemInfo = characterInfo.GetNewGuardianStoneType(true);

        if (m_ItemInfo != null)
        {
            Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);

            if (itemData != null)
            {
                SetGuardianStoneName(itemData);
                SetSkillImage(itemData);
            }
            else
            {
            }
        }
        else
        {
        }
    }

    public void SetGuardianStoneName(PelveBex.EvilOfDarkness.GameDatascript.Item pItem)
    {
        m_LabelGuardianStoneName.text = string.Empty;

        m_LabelGuardianStoneName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(pItem.nameTextKey);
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
    /// is used as the sprite name.
    /// </summary>
    void SetItemImage(string filePath, string fileName)
    {
        m_ItemIcon.atlas = GetAtlas(filePath);
        m_ItemIcon.spriteName = fileName;
    }

    public void OnClose()
    {
        SetVisible(false);
    }
}
