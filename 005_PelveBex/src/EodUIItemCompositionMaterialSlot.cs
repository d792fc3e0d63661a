/*
 * Shows one material slot of item composition. The slot index picks the first composition-material
 * row of one grade, Normal through Legendary for indexes 0 to 5, and the slot shows that
 * material's name, icon and needed count. The count label turns white and m_MaterialCountCheck
 * becomes true when the selected character holds at least the needed amount; otherwise the label
 * is red. SetEodUIItemCompositionMaterialSlot fills the slot and resets the labels and the flag
 * first.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.Client;
using static PelveBex.EvilOfDarkness.Define.Item;
using GameDatascript = PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIItemCompositionMaterialSlot : MonoBehaviour
{
    public UITexture m_ItemIcon;
    // GameData/ItemTable/
    public GameDatascript.Item m_ItemData = null;
    /// <summary>
    /// Holds the material row for this slot, or null for an index with no grade or when no row
    /// matches.
    /// </summary>
    public UILabel m_LabelMaterialItemName;
    public UILabel m_LabelMaterialItemCount;

    public int m_SlotIndex;
    public int m_MaterialItemNeedCount;
    /// <summary>
    /// Tells whether this slot's requirement is met. Initialize resets it to false, and
    /// SetMaterialItemCount sets it.
    /// </summary>
    public bool m_MaterialCountCheck = false;

	void Awake () 
	{		
	}

    void Start()
    {
    }
	
	void Update () 
	{
	}

    public void Initialize()
    {
        InitializeText();
        m_MaterialCountCheck = false;
    }

    //==============================================================
    // Material Slot 
    //==============================================================
    private void InitializeText()
    {
        m_LabelMaterialItemName.text = "";
        m_LabelMaterialItemCount.text = "";
    }

    //==============================================================
    // Common
    //==============================================================
    public void SetEodUIItemCompositionMaterialSlot(int nSlot, int nNeedCount)
    {
        Initialize();

        m_SlotIndex = nSlot;
        m_MaterialItemNeedCount = nNeedCount;

        // GameData/ItemTable 에서 해당 slot 의 Data 를 검색한다.
        m_ItemData = null;

        // Each index maps to one grade of the composition material, and the table's first matching
        // row is used.
        switch (m_SlotIndex)
        {
            case 0:
                m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.CombinationOpera, eGrade.Normal);
                break;
            case 1:
                m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.CombinationOpera, eGrade.Magic);
                break;
            case 2:
                m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.CombinationOpera, eGrade.Rare);
                break;
            case 3:
                m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.CombinationOpera, eGrade.Unique);
                break;
            case 4:
                m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.CombinationOpera, eGrade.Epic);
                break;
            case 5:
                m_ItemData = EodGameDatascriptManager.Get.ItemTable.SearchFirst(eEquipType.CombinationOpera, eGrade.Legendary);
                break;
        }

        // The count is set after the data lookup, so each slot counts its own material; an index
        // outside 0 to 5 still shows the needed count.
        SetMaterialItemCount();

        if (m_ItemData != null)
        {
            SetItemName();
            SetItemImage();
        }
    }

    public void SetMaterialItemCount()
    {
        m_LabelMaterialItemCount.text = "";
        // The label shows the need, for example x3 for a need of 3, and is recolored below.
        m_LabelMaterialItemCount.text = string.Format("x{0}", m_MaterialItemNeedCount);
        m_MaterialCountCheck = false;

        // CharacterInfo -> ItemRack (List) 에서 CombinationOpera 의 수가 몇개인가 검색.
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);

        // Counts only the slot's own material, by its code, against the need: holding 3 of this
        // grade with a need of 3 turns the label white and marks it enough.
        PelveBex.EvilOfDarkness.Data.ItemInfo itemInfo = m_ItemData != null ? characterInfo.FindWorthes(m_ItemData.generalTypeCode) : null;
        // A material the character does not hold counts as 0, so any positive need turns the label
        // red, while a need of 0 always passes.
        if ((itemInfo != null ? itemInfo.Count : 0) >= m_MaterialItemNeedCount)
        {
            m_LabelMaterialItemCount.color = Color.white;
            m_MaterialCountCheck = true;
        }
        else
        {
            m_LabelMaterialItemCount.color = Color.red;
        }
    }

    public void SetItemName()
    {
        m_LabelMaterialItemName.text = "";
        m_LabelMaterialItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_ItemData.nameTextKey);
    }
    private void SetItemImage()
    {
        // Loads the icon through the material's image row. Nothing clears the icon first, so a
        // missing row or texture leaves the previous icon shown.
        string backgroundGradeName = string.Empty;

        // 바탕 배경색
        backgroundGradeName = PelveBex.EvilOfDarkness.Client.Define.BackgroundGradeName.GetBackgroundGradeName(m_ItemData.grade);

        // 아이템 아이콘 이미지
        GameDatascript.Image ImageData = EodGameDatascriptManager.Get.ImageTable.GetData(m_ItemData.iconImageCode);
        if (ImageData != null)
        {
            // 아이템 아이콘 
            SetItemImage(ImageData.filePath + ImageData.fileName);
        }
    }

    // 아이템 아이콘 셋팅
    private void SetItemImage(string filePathName)
    {
        // The path resolves under GameData/, and a failed load returns without touching the icon.
        string strFilePath = "GameData/" + filePathName;

        Texture texture = EodResourceManager.Get.LoadTexture(strFilePath);

        if (texture == null)
        {
            return;
        }

        m_ItemIcon.mainTexture = texture;
    }

    //==============================================================
    // OnClick Slot Event
    //==============================================================
    public void OnClose()
    {
        
    }
}
